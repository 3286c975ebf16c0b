/// <summary>
/// Four input directions, numbered Left 0 through Down 3.
/// </summary>
public enum InputSide
{
	Left,
	Right,
	Up,
	Down
}
