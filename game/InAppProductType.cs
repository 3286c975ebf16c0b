/// <summary>
/// Product kinds where value 2 is skipped: keys200 is 3, and the later entries run from 4 to 9.
/// </summary>
public enum InAppProductType
{
	keys50,
	keys100,
	keys200 = 3,
	addHearts,
	removeAds,
	energyPack1,
	energyPack2,
	energyPack3,
	energyMultiplier
}
