/*
 * Pairs a bonus kind and amount with the callback that applies it; GetBonus passes the stored
 * amount to that callback.
 */
using System;

public class DailyBonusData {

    public DailyBonus Bonus;
    public int BonusValue;
    private Action<int> GetingBonus;

    public DailyBonusData(DailyBonus bonus, int bonusValue, Action<int> getingBonus) {
        Bonus = bonus;
        BonusValue = bonusValue;
        GetingBonus = getingBonus;
    }

    public void GetBonus() {
        GetingBonus(BonusValue);
    }
}
