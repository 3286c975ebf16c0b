/*
 * Adds three things to the fly base: an object type set in the inspector, an abstract Move driven
 * by a speed, and positioning through the transform cached in AwakeInit.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public abstract class AbstractFlyGameObject : AbstractFlyBase
    {
        [SerializeField] private FlyObjectType _objType;

        public FlyObjectType ObjectType
        {
            get { return _objType; }
        }

        public abstract void Move(float speed);

        public void SetPosition(Vector3 newPos)
        {
            _cachedTransform.position = newPos;
        }
    }
}
