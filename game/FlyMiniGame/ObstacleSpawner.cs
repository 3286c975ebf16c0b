/*
 * Spawner that combines several default builders with one key builder. Init starts the default
 * builders first and the key builder last, and collects all of them in one list so that stopping
 * reaches every builder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FlyMiniGame
{
    public class ObstacleSpawner : AbstractSpawner
    {
        [SerializeField] private DefaultPresetBuilder[] _defaultBuilders;
        [SerializeField] private KeyPresetBuilder _keyBuilder;

        private List<AbstractPresetBuilder> _allBuilders;

        protected override void InitBuilders()
        {
            // The list is rebuilt on each init, so StopBuilders reaches only the builders from the
            // latest init and needs InitBuilders to have run first.
            _allBuilders = new List<AbstractPresetBuilder>();

            foreach (DefaultPresetBuilder defBuild in _defaultBuilders)
            {
                defBuild.InitBuilder(this);
                _allBuilders.Add(defBuild);
            }

            _keyBuilder.InitBuilder(this);
            _allBuilders.Add(_keyBuilder);
        }

        protected override void StopBuilders()
        {
            foreach (AbstractPresetBuilder builder in _allBuilders)
            {
                builder.StopActiveObjects();
            }
        }
    }
}
