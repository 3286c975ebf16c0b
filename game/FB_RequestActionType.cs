/// <summary>
/// Request action kinds, with Undefined last at value 3.
/// </summary>
public enum FB_RequestActionType
{
	Send,
	AskFor,
	Turn,
	Undefined
}
