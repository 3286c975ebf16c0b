/// <summary>
/// Tutorial phases in declared order, from phaseNolikBody (0) to phaseFreeGame (7).
/// </summary>
public enum TamaTutorialPhase
{
	phaseNolikBody,
	phaseNolikHead,
	phaseMoveLeft,
	phaseMoveRight,
	phaseGift,
	phaseUnlockGift,
	phaseGoToItem,
	phaseFreeGame
}
