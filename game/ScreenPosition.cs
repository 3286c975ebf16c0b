/// <summary>
/// Nine screen anchors in row-major order, from UpperLeft (0) to LowerRight (8).
/// </summary>
public enum ScreenPosition
{
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
