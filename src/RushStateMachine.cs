/// <summary>
/// States of a rush game: the shared states of GameStateMachine, plus the start countdown
/// (readyForGame, which waits for the Invoke'd NoticeNextStatus) and the wait after the time runs
/// out (waitForOver). The rival's arrows are driven by RushControl.CheckOtherShooting, not by a
/// state.
/// </summary>
public class RushStateMachine : GameStateMachine
{
    protected override void InitStateFunctions()
    {
        base.InitStateFunctions();
        stateFunctions.Add(ShootStatus.readyForGame, new DoNothingFunc());
        stateFunctions.Add(ShootStatus.waitForOver, new WaitForOver());
    }
}
