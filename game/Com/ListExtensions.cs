using System.Collections.Generic;

namespace Com
{
    public static class ListExtensions
    {
        /// <summary>
        /// A random item, left in the list. Throws on an empty list.
        /// </summary>
        public static T PeekRandomItem<T>(this List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// A random item, taken out of the list.
        /// </summary>
        public static T PopRandomItem<T>(this List<T> list)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            T item = list[index];
            list.RemoveAt(index);
            return item;
        }
    }
}
