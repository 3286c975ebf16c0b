/*
 * Concrete rope item that needs no extra setup when it starts.
 */
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeObstacle : RopeAbstractObstacle {

        protected override void StartInit()
        {}

    }
}
