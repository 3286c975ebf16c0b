/// <summary>
/// Two match sort orders, with most recent first at 0.
/// </summary>
public enum GP_TBM_MatchesSortOrder
{
	SORT_ORDER_MOST_RECENT_FIRST,
	SORT_ORDER_SOCIAL_AGGREGATION
}
