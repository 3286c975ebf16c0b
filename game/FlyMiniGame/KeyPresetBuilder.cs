/*
 * Preset builder whose spawn interval depends on the player's key count. Before init and before
 * each preset, it takes _spawnTick from the first table row whose inclusive key range contains
 * GlobalValues.Key. When no row matches, it falls back to the last row.
 */
using System;
using UnityEngine;

namespace FlyMiniGame
{
    [Serializable]
    public class KeyPresetBuilder : AbstractPresetBuilder
    {
        [SerializeField] private SpawnTickTable[] _tickTable;

        public override void InitBuilder(AbstractSpawner sp)
        {
            SetNewSpawnTick();
            base.InitBuilder(sp);
        }

        protected override void CreatePreset()
        {
            SetNewSpawnTick();
            base.CreatePreset();
            Debug.Log("WANNA SPAWN KEYYYY!!!!");
        }

        private void SetNewSpawnTick()
        {
            // Rows are checked in order, so with overlapping ranges the earlier row wins. With
            // rows 0–2 → 5 s and 3–5 → 8 s, four keys give 8 s.
            foreach(var st in _tickTable)
            {
                if(st.InBounds(GlobalValues.Key))
                {
                    _spawnTick = st.SpawnTick;
                    return;
                }
            }

            Debug.Log("key count so high! set max tick time");
            // Used when no row matches: with the rows above, nine keys give 8 s. An empty table
            // throws here.
            _spawnTick = _tickTable[_tickTable.Length-1].SpawnTick;
        }

        [Serializable]
        public struct SpawnTickTable
        {
            public int KeyCountMin;
            public int KeyCountMax;
            public float SpawnTick;

            public bool InBounds(int keyCount)
            {
                bool resalt = false;

                // Both bounds are inclusive, so a row with min 3 and max 5 accepts 3 and 5.
                if(keyCount >= KeyCountMin && keyCount <= KeyCountMax)
                    resalt = true;

                return resalt;
            }
        }

    }

}
