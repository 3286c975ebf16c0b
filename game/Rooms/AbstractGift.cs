/*
 * Base for unlockable gifts. It exposes a price and an Unlocked property whose reads and writes go
 * to subclass storage methods. The constants give the stored values for the unlocked and locked
 * states and a suffix for preference keys.
 */
using LevelChangerFramework;
using UnityEngine;

namespace Rooms {
    public abstract class AbstractGift {

        protected const string IsUnlockedPrefs = "_IS_UNLOCKED";

        public GiftPrice Price {
            get {
                return _price;
            }
        }


        public bool Unlocked {
            get {
                return GetIsUnlocked();
            }
            set {
                SetIsUnlocked(value);
            }
        }

        protected GiftPrice _price;

        protected int _defaultUnlockedState;

        public const int UnlockedState = 1, LockedState = 0;

        protected abstract bool GetIsUnlocked();
        protected abstract void SetIsUnlocked(bool isUnlocked);
    }
}
