/// <summary>
/// Purchase states, with PURCHASED as the default value 0.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
