/*
 * ScriptableObject asset that holds a list of Cup entries, each with one integer, ValueToOpen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ScriptableObjects.Cup
{
    [System.Serializable]
    public class CupHolder : ScriptableObject
    {
        public List<Cup> Cups;
    }

    [System.Serializable]
    public class Cup
    {
        public int ValueToOpen;
    }
}
