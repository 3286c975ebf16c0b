/*
 * Describes one repairable room detail: its level, its enum value, two resource paths, a gift
 * price and a repair price, plus flags kept in PlayerPrefs. Every key is the detail's enum name
 * plus a suffix, e.g. TableFan gives "TableFan_IS_BROKEN". Two entries with the same Detail would
 * therefore share all stored state.
 */
using LevelChangerFramework;
using UnityEngine;

namespace Rooms
{
    public class RoomRepairedDetailData : AbstractGift
    {
        public LevelID Level;
        public RoomRepairedDetail Detail;
        public string RepairResourcesPath;
        public string GiftResourcesPath;
        public int RepairPrice;

        public RoomRepairedDetailData(LevelID level, RoomRepairedDetail detail, string repairResourcesPath, string giftResourcesPath, GiftPrice price, int repairPrice, int defaultState)
        {
            Level = level;
            Detail = detail;
            RepairResourcesPath = repairResourcesPath;
            GiftResourcesPath = giftResourcesPath;
            _price = price;
            RepairPrice = repairPrice;
            _defaultUnlockedState = defaultState;
        }

        public string Name
        {
            get { return Detail.ToString(); }
        }

        private const string IsBrokenPrefs = "_IS_BROKEN";

        public bool Broken
        {
            // With nothing stored the default is BrokenState, so a detail counts as broken until
            // it is set otherwise. Any stored value other than 1 reads as not broken.
            get { return PlayerPrefs.GetInt(Name + IsBrokenPrefs, RoomRepairedDetailData.BrokenState) == RoomRepairedDetailData.BrokenState; }
            set { PlayerPrefs.SetInt(Name + IsBrokenPrefs, value ? RoomRepairedDetailData.BrokenState : RoomRepairedDetailData.NotBrokenState); }
        }

        private const string BrokenPriorityPrefs = "_BROKEN_PRIORITY";

        public int BrokenPriority
        {
            get { return PlayerPrefs.GetInt(Name+ BrokenPriorityPrefs, 0); }
            set {PlayerPrefs.SetInt(Name + BrokenPriorityPrefs, value);}
        }

        public const int BrokenState = 1;
        public const int NotBrokenState = 0;

        protected override bool GetIsUnlocked()
        {
            // Only a stored 1 means unlocked. When nothing is stored, the constructor's
            // defaultState decides, and the dictionary passes 0 for every detail.
            return PlayerPrefs.GetInt(Name + IsUnlockedPrefs, _defaultUnlockedState) == 1;
        }

        protected override void SetIsUnlocked(bool isUnlocked)
        {
           PlayerPrefs.SetInt(Name + IsUnlockedPrefs, isUnlocked ? 1 : 0);
        }
    }
}
