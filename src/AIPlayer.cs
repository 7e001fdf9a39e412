/*
 * Simulates one AI archer. InitLevData scripts a whole run in advance: it picks a target total in
 * the player's level band and decides how many arrows that takes. It then splits those arrows into
 * bonus shots (9, 10, or 11 for a perfect) and ordinary shots scoring 0 to 8, and orders them so
 * the player never runs out of arrows early. SimulateOneShoot replays the script one entry per
 * call through CalOneShootResult() and books each result, plus its bonus arrows, into
 * aiChallengeData. InitData must run first because it creates aiChallengeData; the
 * difficulty-based methods draw results from the random traits set there.
 */
using UnityEngine;
using System.Collections.Generic;

//AI玩家　个人数据
public class AIPlayer 
{
	private int id; 
	/// <summary>
	/// Percentage that damps difficulty: the difficulty-based methods scale each difficulty step by
	/// (100 - this) / 100.
	/// </summary>
	private int diffcultResistance;
    public int preTotalRings;//预计所有的环数　已放大10倍
    public int preTotalArrowCount;//预计所有的箭数
    /// <summary>
    /// Scripted result per arrow, in shot order: 0 to 8 for ordinary shots, 9 and 10 for bonus
    /// shots, and 11 for a perfect that scores 10.
    /// </summary>
    public List<int> arrowRst;
    private int normPlayProb = 100;//一般选手概率
	private int normFluctuateRange = 1; //一般选手波动范围 +-步数单位
	/// <summary>
	/// 1-based band index into GameConfig.challegeLevValue; InitLevData reads it, so set it first.
	/// </summary>
	public int level = 1;//能力水平　1基础
    public string playerName = string.Empty;//玩家名称
    public ChallegeAIData aiChallengeData = null;

    public AIPlayer()
	{
	}

    /// <summary>
    /// 根据AI玩家的　平均等级值，初始化挑战需要的基础数据
    /// </summary>
    public void InitLevData()
    {
        arrowRst = new List<int>();
        // Past the top band nothing is scripted, and the empty list makes CalOneShootResult()
        // return 0 for every shot.
        if (level > GameConfig.challegeLevValue.Length)
        {
            return;
        }
        int ringsMin = 0;
        if (level > 1)
        {
            ringsMin = GameConfig.challegeLevValue[level - 2];
        }
        int ringsMax = GameConfig.challegeLevValue[level - 1];
        // Integer Random.Range excludes ringsMax, so the target runs from the previous threshold
        // up to one below this level's threshold.
        preTotalRings = Random.Range(ringsMin, ringsMax);
        Debug.Log("preTotalRings=" + preTotalRings);
        // An arrow scores at most 10, so the minimum is the target divided by 10, rounded up: a
        // target of 137 needs 14 arrows.
        int minArrowCount = preTotalRings / 10;
        if (preTotalRings % 10 > 0)
        {
            minArrowCount += 1;
        }
        int minIndex = 0;//随机的区间最小值 部分人随机区间较高，部分人较低
        int maxIndex = 0;//随机的区间最大值
        int index = 0;//　随机值

        // Targets within 3 of a perfect score get 0 to 2 spare arrows and all others get 1 to 4;
        // the spares make room for shots below 10.
        if (preTotalRings >= ChallengeDataManager.fullRings - 3)
        {
            minIndex = 0;
            maxIndex = 2;

        }
        else
        {
            minIndex = 1;
            maxIndex = 4;
        }
        index = Random.Range(minIndex, maxIndex + 1);
        preTotalArrowCount = minArrowCount + index;

        // Clamped between the starting allotment and the maximum. The example below assumes 16
        // arrows and a starting allotment of 10.
        if (preTotalArrowCount > ChallengeDataManager.fullArrowCounts)
        {
            preTotalArrowCount = ChallengeDataManager.fullArrowCounts;//限制增加的箭数　不能大于最大箭数
        }
        else if(preTotalArrowCount < GameConfig.challengeArrowCount)
        {
            preTotalArrowCount = GameConfig.challengeArrowCount;//不能少于初始箭数
        }

        // incRings is the gap to a perfect score: 16 arrows allow 160, so a target of 137 leaves
        // 23 rings to lose.
        int fullTotalRings = preTotalArrowCount * 10;
        int incRings = fullTotalRings - preTotalRings;
        //决定玩家增加箭　和不增加箭的数量==============================================
        int incArrowCount = preTotalArrowCount - GameConfig.challengeArrowCount;
        
        int incCountMin = 0;
        int addCountMax = 0;
        int incCountMax = 0;
        int realAddCount = 0;
        int notAddCount = 0;
        int maxFromNotAddCount = 0;

        // Ordinary shots score at most 8 and so lose at least 2 rings each, which means no more
        // than gap / 2 of them fit. That sets a floor on bonus shots, as does ceil(incArrowCount /
        // 2), since a perfect earns two arrows in this script's count. Example: 23 / 2 = 11, so at
        // least 16 - 11 = 5 bonus shots, above the ceil(6 / 2) = 3 floor.
        maxFromNotAddCount = (fullTotalRings - preTotalRings) / 2;
        incCountMin = incArrowCount / 2;
        if (incArrowCount % 2 > 0)
        {
            incCountMin += 1;
        }
        if (incCountMin < (preTotalArrowCount - maxFromNotAddCount))
        {
            incCountMin = preTotalArrowCount - maxFromNotAddCount;
        }
        int tempV = (fullTotalRings - preTotalRings) / 10;
        incCountMax = incArrowCount;
        // At the arrow cap, bonus shots may go beyond the need, up to the arrow count minus gap /
        // 10.
        if (preTotalArrowCount == ChallengeDataManager.fullArrowCounts && incCountMax < (preTotalArrowCount - tempV))
        {
            incCountMax = (preTotalArrowCount - tempV);
        }
        if (incCountMin == incCountMax)
        {
            realAddCount = incCountMin;
        }
        else
        {
            realAddCount = Random.Range(incCountMin, incCountMax + 1);
        }
        // realAddCount is the number of bonus shots and notAddCount the number of ordinary ones;
        // the example takes 6 and 10.
        notAddCount = preTotalArrowCount - realAddCount;
        Debug.Log("realAddCount = :" + realAddCount);
        Debug.Log("notAddCount = :" + notAddCount);
        //结束　决定玩家增加箭　和不增加箭的数量=======================================================

        int restAddCount = 0; //　不增加箭　分配的 9环数量
        int restAddCount2 = 0;//不增加箭 分配的10环数量
        int restAddCount3 = 0;
        int differentValue9_10 = 0;
        int notAddCountRings = notAddCount * 10;
        int restRingsMin = 0;
        addCountMax = -1;
        int addCountMin = -1;
        int rightAddCount = -1;

        // Splits the bonus shots into plain 9-or-10 shots (addCountMax, one arrow each) and
        // perfects (differentValue9_10, two arrows each). Below the cap, the earned arrows must
        // equal incArrowCount exactly, which gives 2 * realAddCount - incArrowCount plain shots.
        // That is 6 in the example, or 4 plain shots plus 1 perfect if realAddCount were 5. At the
        // cap the loop continues while enough arrows are earned, and rightAddCount ends as the
        // largest plain count allowed.
        while (addCountMin < realAddCount)
        {
            addCountMax++;
            differentValue9_10 = realAddCount - addCountMax;
            if (preTotalArrowCount == ChallengeDataManager.fullArrowCounts)
            {
                if ((addCountMax + differentValue9_10 * 2) >= incArrowCount)
                {
                    if (addCountMin == -1)
                    {
                        addCountMin = addCountMax;
                    }
                    if (rightAddCount < realAddCount)
                    {
                        rightAddCount++;
                    }
                    else
                    {
                        break;
                    }

                }
                else
                {
                    break;
                }
            }
            else
            {
                if ((addCountMax + differentValue9_10 * 2) == incArrowCount)
                {
                    if (addCountMin == -1)
                    {
                        addCountMin = addCountMax;
                    }
                    rightAddCount = addCountMin;
                    break;
                }
            }

        }

        // If the ordinary shots cannot absorb the gap even by scoring 0, the remainder must come
        // from 9s, one ring each. So at least restRingsMin of the plain shots are 9s.
        if (notAddCountRings < incRings)
        {
            restRingsMin = incRings - notAddCountRings;

            //最少的增加数量　满足不增加箭可以分配的环数　补不上的　由增加的箭补齐
            if (rightAddCount > restRingsMin)
            {
                restAddCount = restRingsMin;
                addCountMax = Random.Range(restAddCount, rightAddCount + 1);
                restAddCount2 = addCountMax - restAddCount;
            }
            else
            {
                addCountMax = rightAddCount;
                restAddCount = addCountMax;
                restAddCount2 = 0;
            }

        }
        else
        {//不增加箭所能分配的最大数量小于 环数缺口　减少增加箭的数量
            // Otherwise ordinary shots lose at least 2 rings each (20 in the example), and the
            // rest of the gap (3) limits the plain count. In the example addCountMin equals
            // rightAddCount, so all 6 plain shots are kept and split at random into 9s and 10s,
            // say 2 and 4.
            int maxNotAdd9_10 = notAddCount * 2;
            int differentValue = incRings - maxNotAdd9_10;
            if (rightAddCount <= differentValue)
            {
                differentValue = rightAddCount;
            }
            if(addCountMin == rightAddCount)
            { 
                addCountMax = addCountMin;
            }else
            {
                addCountMax = Random.Range(addCountMin, differentValue + 1);
            }
            restAddCount = Random.Range(0, addCountMax + 1);
            restAddCount2 = addCountMax - restAddCount;
        }

        // Perfects are the bonus shots not taken as plain 9s or 10s; there are none in the
        // example.
        differentValue9_10 = realAddCount - addCountMax;

        // Rings still to lose across the ordinary shots once the 9s are counted: 23 - 2 = 21.
        int lastGapValue = incRings - restAddCount;
        
        List<int> remainArrowRstNoOrder = new List<int>();
        int nineRing = 2;//最少的环数 
        int oneTimeNo = notAddCount;
        // Each ordinary shot loses 2 to 10 rings, so it scores 0 to 8 and never earns an arrow.
        // The bounds keep the rest of the gap reachable by the shots left. For the first of 10
        // shots with 21 to lose, the minimum is 21 - 90, clamped to 2, and the maximum is 21 - 18
        // = 3. The 10 shots then score 100 - 21 = 79, and with two 9s and four 10s the run totals
        // 137.
        for (int k = 0; k < notAddCount; k++)
        {
            int currentRingValue = 0;
            int minTemp = 0;
            int maxTemp = 0;
            minTemp = lastGapValue - (oneTimeNo - 1) * 10;
            if (minTemp < nineRing)
            {
                minTemp = nineRing;
            }else if(minTemp > 10)
            {
                minTemp = 10;
            }
            //剩下的最大值减去　剩下次数-1 与10　的最小值  得到当前的最小值
            maxTemp = lastGapValue - nineRing * (oneTimeNo - 1);
            maxTemp = maxTemp > 10 ? 10 : maxTemp;

            if (maxTemp <= minTemp)
            {
                currentRingValue = minTemp;
            }
            else
            {
                currentRingValue = Random.Range(minTemp, maxTemp + 1);
            }
            int currentArroerValue = 10 - currentRingValue;
            remainArrowRstNoOrder.Add(currentArroerValue);
            lastGapValue -= currentRingValue;
            oneTimeNo--;
        }

        // Ordinary values sit at the front of the pool, followed by the 9s, the 10s and then the
        // 11s.
        for (int k = 0; k < restAddCount; k++)
        {
            remainArrowRstNoOrder.Add(9);
        }
        for (int k = 0; k < restAddCount2; k++)
        {
            remainArrowRstNoOrder.Add(10);
        }
        for (int k = 0; k < differentValue9_10; k++)
        {
            remainArrowRstNoOrder.Add(11);
        }
        //到这里   remainArrowRstNoOrder　已经得出无增加箭 9，10环的玩家的数据（包括9代表的环10的　箭数　及 增加箭的9 10的数据）
        //将这些数据 随机填充到  arrowRstNoOrder　数据中



        int lastNine = restAddCount;
        int lastTen = restAddCount2;
        int lastPerf = differentValue9_10;
        int unAddArrowCount = notAddCount;
        int count = GameConfig.challengeArrowCount;
        // The loop must use up the whole pool, so the pool's length replaces the planned count.
        if (preTotalArrowCount != remainArrowRstNoOrder.Count)
        {
            preTotalArrowCount = remainArrowRstNoOrder.Count;
        }
        if(lastNine < 0 || lastTen < 0 || lastPerf < 0 || unAddArrowCount < 0)
        {
            Debug.Log("error, lastNine or lastTen or lastPerf or lastFault is small than 0");
        }
        //计算最后　玩家实际产生的环数===============
        int realTotalRings = 0;
        // Orders the pool into arrowRst. count tracks arrows in hand, starting from the allotment:
        // each shot spends one, a 9 or 10 gives one back, and an 11 gives two. When the last arrow
        // in hand is due and bonus shots remain, a bonus shot is forced so the run does not end
        // early. Once no bonus shots remain, only ordinary shots are drawn; otherwise the kind is
        // drawn at random, weighted by how many of each remain.
        for (int i = 0; i < preTotalArrowCount; i++)
        {
            
            int remainRstCount = remainArrowRstNoOrder.Count;
            int currentTypeIndex = -1;
            bool isFault = false;
            if (count == 1 && (lastNine > 0 || lastTen > 0 || lastPerf > 0))
            {
                isFault = false;
                currentTypeIndex = GetAddType(ref lastNine, ref lastTen,ref lastPerf);//如果循环过程中数量为0 就不会被计算
            }
            else if (lastNine == 0 && lastTen == 0 && lastPerf == 0)
            {//如果剩下的增加箭　分别为０　就不用计算随机数　全部剩下不增加箭的数据
                isFault = true;
                
            }else
            {
                int random = UnityEngine.Random.Range(0, unAddArrowCount + lastNine + lastTen + lastPerf);
                if (random < unAddArrowCount)
                {
                    if (unAddArrowCount == 0)
                    {
                        isFault = false;
                        currentTypeIndex = GetAddType(ref lastNine, ref lastTen, ref lastPerf);
                        
                    }else
                    {
                        isFault = true;
                        
                    }
                }
                else if (random >= unAddArrowCount && random < (unAddArrowCount + lastNine))
                {
                    currentTypeIndex = 0;
                    isFault = false;

                }else if(random >= (unAddArrowCount + lastNine) && random < (unAddArrowCount + lastNine + lastTen))
                {
                    currentTypeIndex = 1;
                    isFault = false;
                }else
                {
                    currentTypeIndex = 2;
                    isFault = false;
                }
            }
            
            int removeIndex = -1;
            count--; 
            if (isFault)
            {//如果是无增加箭的情况
                // Ordinary values always fill the first unAddArrowCount slots, because bonus
                // values are removed from behind them, so this index always lands on an ordinary
                // value.
                removeIndex = Random.Range(0, unAddArrowCount);
                if (removeIndex < 0 || removeIndex >= remainArrowRstNoOrder.Count)
                {
                    Debug.Log("error, index " + removeIndex + " is out of arrowRstNoOrder fault");
                }
                int tempRst = remainArrowRstNoOrder[removeIndex];
                arrowRst.Add(tempRst);
                realTotalRings += tempRst;
                unAddArrowCount--;
            }
            else if (currentTypeIndex == 0)
            {
                
                removeIndex = remainArrowRstNoOrder.IndexOf(9);
                if (removeIndex < 0 || removeIndex >= remainArrowRstNoOrder.Count)
                {
                    Debug.Log("error, index " + removeIndex + " is out of arrowRstNoOrder 9");
                }
                arrowRst.Add(9);
                realTotalRings += 9;
                lastNine--;
                count += 1;
            }
            else
            if (currentTypeIndex == 1)
            {
                removeIndex = remainArrowRstNoOrder.IndexOf(10);
                if (removeIndex < 0 || removeIndex >= remainArrowRstNoOrder.Count)
                {
                    Debug.Log("error, index " + removeIndex + " is out of arrowRstNoOrder 10");
                }
                arrowRst.Add(10);
                realTotalRings += 10;
                lastTen--;
                count += 1;
            }
            else
            {
                removeIndex = remainArrowRstNoOrder.IndexOf(11);
                if (removeIndex < 0 || removeIndex >= remainArrowRstNoOrder.Count)
                {
                    Debug.Log("error, index " + removeIndex + " is out of arrowRstNoOrder 11");
                }
                arrowRst.Add(11);
                // A perfect is stored as 11 but counts 10 rings, as in SimulateOneShoot.
                realTotalRings += 10;
                lastPerf--;
                count += 2;
            }
            if (removeIndex >= 0)
            {
                remainArrowRstNoOrder.RemoveAt(removeIndex);
            }
        }

        
        Debug.Log("id :" + id + " realTotalRings = :" + realTotalRings);
    }
    
    /// <summary>
    /// Picks a bonus kind at random (0 = 9, 1 = 10, 2 = perfect) and then steers away from
    /// exhausted kinds, re-checking after each switch. The caller only calls it while at least one
    /// kind remains.
    /// </summary>
    int GetAddType(ref int lastNine,ref int lastTen,ref int lastPerf)
    {
        int index = UnityEngine.Random.Range(0,3);
        if(index == 0 && lastNine == 0)
        {
            if(lastTen > 0)
            {
                index = 1;
            }else
            {
                index = 2;
            }
        }
        if (index == 1 && lastTen == 0)
        {
            if (lastNine > 0)
            {
                index = 0;
            }
            else
            {
                index = 2;
            }
        }
        if (index == 2 && lastPerf == 0)
        {
            if (lastTen > 0)
            {
                index = 1;
            }
            else
            {
                index = 0;
            }
        }
        return index;
    }

    /// <summary>
    /// Draws this player's traits from the GameConfig ranges, with exclusive upper bounds for
    /// integer Random.Range. It then resets the challenge record to a fresh start holding the
    /// starting allotment of arrows.
    /// </summary>
    public void InitData(int index, string name)
	{
        id = index;
        normPlayProb = UnityEngine.Random.Range(GameConfig.minNormPlayProb, GameConfig.maxNormPlayProb);
		normFluctuateRange = UnityEngine.Random.Range(GameConfig.minNormFluctuateRange, GameConfig.maxNormFluctuateRange);	
		diffcultResistance = UnityEngine.Random.Range(GameConfig.minDiffcultResistance, GameConfig.maxDiffcultResistance);
		playerName = name;
	    aiChallengeData = new ChallegeAIData ();
		aiChallengeData.round = 0;
		aiChallengeData.surplusArrowCount = GameConfig.challengeArrowCount;
		aiChallengeData.curRoundArrows = 0;
		aiChallengeData.totalArrows = 0;
		aiChallengeData.totalRings = 0;
		aiChallengeData.curArrowRing = 0;
		aiChallengeData.isFinish = false;

	}

	//初始化AI玩家数据
	public void InitData(int index)
	{
		id = index;
        normPlayProb = UnityEngine.Random.Range(GameConfig.minNormPlayProb, GameConfig.maxNormPlayProb);
		normFluctuateRange = UnityEngine.Random.Range(GameConfig.minNormFluctuateRange, GameConfig.maxNormFluctuateRange);	
		diffcultResistance = UnityEngine.Random.Range(GameConfig.minDiffcultResistance, GameConfig.maxDiffcultResistance);
       
        // Same as the named overload, but names the player by 1-based index: index 0 gives "Player
        // 1".
        playerName = "Player " + (index +1).ToString();

	    aiChallengeData = new ChallegeAIData ();
		aiChallengeData.round = 0;
		aiChallengeData.surplusArrowCount = GameConfig.challengeArrowCount;
		aiChallengeData.curRoundArrows = 0;
		aiChallengeData.totalArrows = 0;
		aiChallengeData.totalRings = 0;
		aiChallengeData.curArrowRing = 0;
		aiChallengeData.isFinish = false;

	}

	//刷新数据以进行新一回合挑战
	public void RefreshAiRoundData()
	{
		// Only the round number and the per-round count reset; totals and remaining arrows carry
		// over.
		aiChallengeData.round = ChallengeDataManager.curIndex;
		aiChallengeData.curRoundArrows = 0;
	}


	//模拟挑战一箭
	public void SimulateOneShoot( float difficulty)
	{
		// Finished players are skipped, so extra calls change nothing.
		if (aiChallengeData.isFinish)
			return;

		// Takes the next scripted result; difficulty plays no part in it.
		int currentRing = CalOneShootResult();
		aiChallengeData.surplusArrowCount -= 1;
		int arrowAddCount = 0;
		// 9 and 10 earn addArrowWhenGood arrows, and 11 earns addArrowWhenPerf, is booked as 10,
		// and sets isCurArrowPerf. Lower results earn nothing.
		if (currentRing >= 9 && currentRing < 11)
		{
			arrowAddCount = GameConfig.addArrowWhenGood;
			aiChallengeData.isCurArrowPerf = false;
		} else if (currentRing == 11)
		{
			arrowAddCount = GameConfig.addArrowWhenPerf;
			currentRing = 10;
			aiChallengeData.isCurArrowPerf = true;
		}


		aiChallengeData.curArrowRing = currentRing;
		aiChallengeData.totalRings += currentRing;
		aiChallengeData.surplusArrowCount += arrowAddCount;
		aiChallengeData.round = ChallengeDataManager.curIndex;
		aiChallengeData.curRoundArrows += 1;
		aiChallengeData.totalArrows += 1;

		// The player finishes once no arrows remain after any bonus has been added.
		if (aiChallengeData.surplusArrowCount <= 0)
		{
			aiChallengeData.isFinish = true;
			
		}
		
	}


    //计算一箭的结果
    public int CalOneShootResult(float difficulty)
	{
		if (IsNormPlayer (difficulty))
		{
			return CalNormPalyResult (difficulty);
		}
		else
		{
			return CalFaultPalyResult (difficulty);
		}
	}

	//是否是一般选手
	private bool IsNormPlayer(float difficulty)
	{
		bool isNorm = true;
        // The roll is 0 to 99 and the check uses <=, so a playProb of 78 gives a 79% chance. Each
        // difficulty step above 1 removes 10 points, scaled by (100 - diffcultResistance) / 100,
        // never dropping below 20. Example: 90 at difficulty 3 with resistance 40 loses 10 * 2 *
        // 0.6 = 12, giving 78.
        int random = UnityEngine.Random.Range(0, 100);

		//为了保证难度值过小时后后面的计算有意义
		if (difficulty < 1)
			difficulty = 1;

		int playProb = normPlayProb;
		float playProbStep = 10; //每一个整数难道层级间的单位

		playProb -= Mathf.FloorToInt (playProbStep * (difficulty - 1) * (100 - diffcultResistance) / 100);
		int minProb = 20; //难度层级间对失误率修改最小值
		if (playProb < minProb)
			playProb = minProb;

		if (random <= playProb)
			isNorm = true;
		else
			isNorm = false;

		return isNorm;
	}
    

	//计算正常发挥情况下的结果
	private int CalNormPalyResult(float difficulty)
	{
		int result = 0;

		if (difficulty < 1)
			difficulty = 1;
		int normPalyFluctuateRange = normFluctuateRange;
		float onStepFluctuateRange = 3; //每一个整数难道层级间的单位

		// The spread grows by 3 per difficulty step, scaled the same way and capped at 11. Results
		// run from 12 - spread up to 11, so a spread of 3 gives 9, 10 or 11.
		normPalyFluctuateRange += Mathf.FloorToInt (onStepFluctuateRange * (difficulty - 1) * (100 - diffcultResistance) / 100);
		if (normPalyFluctuateRange > 11)
			normPalyFluctuateRange = 11;
        int random = UnityEngine.Random.Range(0, normPalyFluctuateRange);
		result = 11 - random;

		return result;
	}

	//计算失误时的成绩
	private int CalFaultPalyResult(float difficulty)
	{
		int totalFaultNum = normFluctuateRange; //　失误总数量
		float onStepFluctuateRange = 3; //每一个整数难道层级间的单位

		// Uses the same spread as a normal shot and returns 0 up to 10 - spread: a spread of 3
		// gives 0 to 7, and a spread of 11 always gives 0.
		totalFaultNum += Mathf.FloorToInt (onStepFluctuateRange * (difficulty - 1) * (100 - diffcultResistance) / 100);
		if (totalFaultNum > 11)
			totalFaultNum = 11;
		int faultNum = 11 - totalFaultNum;

		if (faultNum == 0)
			return 0;
		else
		return UnityEngine.Random.Range(0, faultNum);
	}


	//忽略难度情况下计算一箭的结果
	public int CalOneShootResult()
	{
		// totalArrows counts the shots already booked, so it indexes the next scripted entry. Past
		// the end of the script every shot scores 0 and earns no arrows.
		if(aiChallengeData.totalArrows < arrowRst.Count)
        {
            return arrowRst[aiChallengeData.totalArrows];
        }
		return 0;

	}


}
