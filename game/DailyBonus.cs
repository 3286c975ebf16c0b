/// <summary>
/// The daily bonus kinds, each with its entry in DailyBonusDictionary.
/// </summary>
public enum DailyBonus
{
    keys,
    energy,
    doubleEnergy
}
