/*
 * A serializable float range of Min and Max; nothing checks their order.
 */
using System;

namespace Assets.Scripts.Lightning.data
{
    [Serializable]
    public class MinMaxPairFloat
    {
        public float Min;
        public float Max;
    }
}
