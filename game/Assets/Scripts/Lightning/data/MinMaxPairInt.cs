/*
 * A serializable int range of Min and Max; nothing checks their order.
 */
using System;

namespace Assets.Scripts.Lightning.data
{
    [Serializable]
    public class MinMaxPairInt
    {
        public int Min;
        public int Max;
    }
}
