/// <summary>
/// States of a battle. RoundControl is a ClassicControl and goes through the same states, mapped
/// as in ClassicControl.UpdateProc, so the battle keeps the classic table.
/// </summary>
public class RoundStateMachine : ClassicStateMachine
{
}
