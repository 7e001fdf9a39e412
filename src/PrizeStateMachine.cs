/// <summary>
/// States of the prize-draw game. PrizeDrawControl uses only the shared states of
/// GameStateMachine (waitContinue runs its WaitForContinue, the extra-arrow offer).
/// </summary>
public class PrizeStateMachine : GameStateMachine
{
}
