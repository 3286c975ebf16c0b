/*
 * Holds a fixed table of daily bonuses, each with its amount and the static method that adds it to
 * keys or energy. A lookup returns the first entry of the requested kind, or null.
 */
using System.Collections.Generic;
using System.Linq;

public class DailyBonusDictionary {
    private static List<DailyBonusData> _bonuses = new List<DailyBonusData>() {
        new DailyBonusData(DailyBonus.keys, 1, AddKeys),
        new DailyBonusData(DailyBonus.energy, 50, AddEnergy),
        new DailyBonusData(DailyBonus.doubleEnergy, 100, AddEnergy),
    };

    private static void AddKeys(int value) {
        GlobalValues.Key += value;
    }

    private static void AddEnergy(int value) {
        GlobalValues.Energy += value;
    }

    public static DailyBonusData GetBonus(DailyBonus bonus) {
        return _bonuses.FirstOrDefault(a => a.Bonus == bonus);
    }
}
