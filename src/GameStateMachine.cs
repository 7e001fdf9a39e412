/*
 * Maps each ShootStatus to a small GameStateFunction object whose Execute forwards to one
 * GameControl method. GameStateMachine fills this table in Start. On each StateUpdate it looks up
 * the control's current status and runs the matching function once, and MissionController calls
 * StateUpdate from its Update. The base table registers sixteen statuses. The Other* functions,
 * NextArrowFunc, JudeWhoWinFunc, GotoPlayerTurnFunc, DoNothingFunc, OtherShootingFunc and
 * WaitForOver are not added by it. Their statuses only log an error unless a subclass's
 * InitStateFunctions adds them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base Execute does nothing, so mapping a status to a plain GameStateFunction makes that state
/// a silent no-op.
/// </summary>
public class GameStateFunction
{
    public virtual void Execute(GameControl gamecontrol)
    {
    }
}
/// <summary>
/// Runs once per StateUpdate while the status is idle. Like every function here it keeps no state,
/// so one instance per status is enough.
/// </summary>
public class IdleFuc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.IdleProc();
    }
}

public class ShowSenceFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShowPlayerTurn();
    }
}

public class DrawPrepareFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DrawPrepare();
    }
}
public class DrawArrowFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DrawArrow();
    }
}

/// <summary>
/// Runs every frame while aiming. GameMoveController turns the shooter in the same state on its
/// own, apart from this table.
/// </summary>
public class AimFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.aimBeforeShoot();
    }
}
public class ShootForecastFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShootForecast();
    }
}
public class ShootingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShootingProc();
    }
}
public class ShowResultFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShowResultProc();
    }
}
public class MoveToCenterFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.MoveToBridleCenter();
    }
}
public class WaitForContinueFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.WaitForContinue();
    }
}
public class WaitForOver : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.WaitForOver();
    }
}
public class NextRoundFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GotoNextRound();
    }
}
public class FinishGameFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.FinishGame();
    }
}
public class GameSuccessFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GameSuccessProc();
    }
}
public class DoNothingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DoNothing();
    }
}
public class GameFailedFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GameFailedProc();
    }
}
public class GameOverFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GameOverProc();
    }
}

/// <summary>
/// The Other* functions forward to the second-player versions of the turn steps.
/// </summary>
public class OtherShootingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherShootingProc();
    }
}

public class GotoPlayerTurnFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GotoPlayerTurn();
    }
}
public class OtherDrawArrowFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherDrawArrow();
    }
}
public class OtherAimingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherAiming();
    }
}
public class OtherIdleFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherIdle();
    }
}

public class OtherShowResultFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherShowResult();
    }
}

public class OtherMoveToCenterFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherMoveToBridleCenter();
    }
}

public class NextArrowFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.NextArrowPrapre();
    }
}

public class JudeWhoWinFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.JudeWhoWin();
    }
}
/// <summary>
/// Pause reuses DoNothing, so the state machine simply stands still. MissionController's countdown
/// also skips time while paused.
/// </summary>
public class PauseGameFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DoNothing();
    }
}

//方便显示的类
public class GameStateMachine : MonoBehaviour
{
    /// <summary>
    /// Passed to every Execute; StateUpdate reads this field directly rather than calling
    /// GetGameControl.
    /// </summary>
    public GameControl gameControl;
    //key 状态 value 状态的功能实现
    protected Dictionary<ShootStatus, GameStateFunction> stateFunctions;

    /// <summary>
    /// The table exists only after Start, so calling StateUpdate earlier would use a null
    /// dictionary.
    /// </summary>
    void Start()
    {
        InitStateFunctions();
    }

    protected virtual void InitStateFunctions()
    {
        // A new dictionary replaces any earlier table. Dictionary.Add throws on a duplicate key,
        // so each status can be registered only once.
        stateFunctions = new Dictionary<ShootStatus, GameStateFunction>();
        stateFunctions.Add(ShootStatus.idle, new IdleFuc());
        stateFunctions.Add(ShootStatus.showSence, new ShowSenceFunc());
        stateFunctions.Add(ShootStatus.nextDrawPrepare, new DrawPrepareFunc());
        stateFunctions.Add(ShootStatus.drawArrow, new DrawArrowFunc());
        stateFunctions.Add(ShootStatus.aiming, new AimFunc());
        stateFunctions.Add(ShootStatus.shootForecast, new ShootForecastFunc());
        stateFunctions.Add(ShootStatus.shooting, new ShootingFunc());
        stateFunctions.Add(ShootStatus.moveToBridleCenter, new MoveToCenterFunc());
        stateFunctions.Add(ShootStatus.showResult, new ShowResultFunc());
        stateFunctions.Add(ShootStatus.nextRound, new NextRoundFunc());
        stateFunctions.Add(ShootStatus.waitContinue, new WaitForContinueFunc());
        stateFunctions.Add(ShootStatus.finish, new FinishGameFunc());
        stateFunctions.Add(ShootStatus.Sucess, new GameSuccessFunc());
        stateFunctions.Add(ShootStatus.Fail, new GameFailedFunc());
        stateFunctions.Add(ShootStatus.gameOver, new GameOverFunc());
        stateFunctions.Add(ShootStatus.pause, new PauseGameFunc());
    }

    /// <summary>
    /// Overriding this does not change which control StateUpdate drives, because StateUpdate uses
    /// the field.
    /// </summary>
    protected virtual GameControl GetGameControl()
    {
        return gameControl;
    }
    //根据状态调用对应的函数
    public void StateUpdate()
    {
        // The status is read again for the lookup, but both reads happen before Execute can change
        // it.
        if (stateFunctions.ContainsKey(gameControl.getShootStatus()))
        {
            stateFunctions[gameControl.getShootStatus()].Execute(gameControl);
        }
        else
        {
            // A status with no entry logs this on every call, which is every frame from
            // MissionController's Update.
            Debug.LogError("not exit state:" + gameControl.getShootStatus());
        }
    }


}
