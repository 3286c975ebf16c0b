/// <summary>
/// Two quest sort orders, with the recently updated first at 0.
/// </summary>
public enum GP_QuestSortOrder
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST,
	SORT_ORDER_ENDING_SOON_FIRST
}
