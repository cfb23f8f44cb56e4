/// <summary>
/// A DCCost's currency; cash counts cents and none formats as "Max".
/// </summary>
public enum DCCostType
{
	coin = 0,
	bucks = 1,
	cash = 2,
	none = 3,
}
