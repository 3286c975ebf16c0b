/*
 * Spawner that passes its two lifecycle hooks on to an inspector-assigned array of default preset
 * builders. Init hands each builder this spawner, and stop tells each builder to stop its active
 * objects.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public class DefaultSpawner : AbstractSpawner
    {
        [SerializeField]
        private DefaultPresetBuilder[] _spawnBuilders;

        protected override void InitBuilders()
        {
            foreach(DefaultPresetBuilder _builder in _spawnBuilders) 
            {
                // Builders are visited in array order, and an empty array makes both hooks do
                // nothing.
                _builder.InitBuilder(this);
            }
        }

        protected override void StopBuilders()
        {
            foreach(DefaultPresetBuilder _builder in _spawnBuilders) 
            {
                _builder.StopActiveObjects();
            }
        }
    }
}
