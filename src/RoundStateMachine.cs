/// <summary>
/// States of a battle. RoundControl is a ClassicControl and goes through the same states, mapped
/// as in ClassicControl.UpdateProc: the shared states of GameStateMachine plus the rival's turn.
/// States that only wait for an Invoke'd NoticeNextStatus (otherIdle, aimTimeOut,
/// overTimePrepaer) do nothing each frame.
/// </summary>
public class RoundStateMachine : GameStateMachine
{
    protected override void InitStateFunctions()
    {
        base.InitStateFunctions();
        stateFunctions.Add(ShootStatus.otherShooting, new OtherShootingFunc());
        stateFunctions.Add(ShootStatus.otherTurn, new GotoPlayerTurnFunc());
        stateFunctions.Add(ShootStatus.selfTurn, new GotoPlayerTurnFunc());
        stateFunctions.Add(ShootStatus.otherDrawArrow, new OtherDrawArrowFunc());
        stateFunctions.Add(ShootStatus.otherAim, new OtherAimingFunc());
        stateFunctions.Add(ShootStatus.otherShowResult, new OtherShowResultFunc());
        stateFunctions.Add(ShootStatus.otherMoveToBridleCenter, new OtherMoveToCenterFunc());
        stateFunctions.Add(ShootStatus.nextArrow, new NextArrowFunc());
        stateFunctions.Add(ShootStatus.judgeWhoWin, new JudeWhoWinFunc());
        stateFunctions.Add(ShootStatus.otherIdle, new DoNothingFunc());
        stateFunctions.Add(ShootStatus.aimTimeOut, new DoNothingFunc());
        stateFunctions.Add(ShootStatus.overTimePrepaer, new DoNothingFunc());
    }
}
