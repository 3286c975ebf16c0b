/*
 * Serializable preset builder that adds nothing of its own, so all of its behaviour comes from
 * AbstractPresetBuilder.
 */
using System;

namespace FlyMiniGame
{
    [Serializable]
    public class DefaultPresetBuilder : AbstractPresetBuilder
    {

    }
}
