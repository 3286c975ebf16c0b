/// <summary>
/// Popup kinds from LevelChoose (0) through MiniGameChoose (10).
/// </summary>
public enum PopupType
{
	LevelChoose,
	RepairWindow,
	GameOver,
	Store,
	Gift,
	DailyBonus,
	Cup,
	Pause,
	RepairMiniGameEnd,
	Map,
	MiniGameChoose
}
