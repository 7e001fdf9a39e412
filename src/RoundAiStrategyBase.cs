/*
 * Base for per-round AI strategies. RoundMatchBase.GeneralAiRuleStrategy picks a subclass by
 * target family and calls Init, then asks it for shot and extra-time results, which this base
 * leaves empty. GetAiMustFailedArrow turns the round's expected result into an arrow the AI must
 * miss, or -1 for none.
 */
using UnityEngine;

public class RoundAiStrategyBase  {
    protected AiFaultType aiFaultType;
    public RoundAiStrategyBase() { }    

    /// <summary>
    /// 每局赋值的Ai相关参数的初始化，先要调用回合前的初始化方法
    /// </summary>
    public virtual void Init() { }


    public virtual TargetAndScore CalAiOneShootResult()
    {
        return new TargetAndScore();
    }

    /// <summary>
    /// 用于失误算法的，一直到失误出现的时候，确定本回合算法是否是失误
    /// </summary>
    protected virtual void GenaralFaultType()
    {
        int result = UnityEngine.Random.Range(0,3);
        aiFaultType = (AiFaultType)result;
    }

    public AiFaultType GetFaultType()
    {
       return  aiFaultType;
    }

    public virtual TargetAndScore CalExtraTimeResult()
    {
        return new TargetAndScore();
    }

    protected virtual int GetPlayerCurAvgScore()
    {
        return 0;
    }

	/// <summary>
	/// 加时阶段获取玩家的射击的平均分（针对投63,62010,61019时会变）
	/// </summary>
	/// <returns>The ref avg score.</returns>
    public virtual int GetRefAvgScore()
    {
        return 0;
    }

    public virtual int GetAiMustFailedArrow(RoundExpectResult result)
    {
        if (result == RoundExpectResult.faultAndPursue)
        {
            // Unity's integer Random.Range excludes its upper bound, so this gives arrow 1 or 2,
            // and the lastFault branch gives 4 or 5.
            return UnityEngine.Random.Range(1,3);
        }else if (result == RoundExpectResult.lastFault)
        {
            return UnityEngine.Random.Range(4, 6);
        }
        return -1;
    }
}
