/*
 * Holds a gift's cost as separate key and energy amounts, set at construction.
 */
using Assets.Scripts.Com.Services.InApp;
using LevelChangerFramework;
using UnityEngine;

namespace Rooms {
    public class GiftPrice {
        public int Key;
        public int Energy;

        public GiftPrice(int key, int energy) {
            Key = key;
            Energy = energy;
        }
    }
}
