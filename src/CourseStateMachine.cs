/// <summary>
/// States of the tutorial: the shared states of GameStateMachine, plus waitForOver, where
/// CourseControl.WaitForOver waits for the last tap.
/// </summary>
public class CourseStateMachine : GameStateMachine
{
    protected override void InitStateFunctions()
    {
        base.InitStateFunctions();
        stateFunctions.Add(ShootStatus.waitForOver, new WaitForOver());
    }
}
