/*
 * Base for items placed on rope blocks: the group picks which anchor holds the item, and the type
 * picks its pool and its effect on the player. SetManager must be called before Free, which
 * returns the item to that pool.
 */
using UnityEngine;

namespace RopeMiniGame
{
    public abstract class RopeAbstractObstacle : MonoBehaviour {
        [SerializeField]
        private RopeObjectGroup _mGroup;

        public RopeObjectGroup mObjectGroup {
            get { return _mGroup; }
        }

        [SerializeField]
        private RopeObjectType _mType;

        public RopeObjectType mObjectType {
            get { return _mType; }
        }

        protected GenericPool<RopeAbstractObstacle> _manager;

        void Start()
        {
            StartInit();
        }

        protected abstract void StartInit();

        public virtual void SetManager(GenericPool<RopeAbstractObstacle> manager) 
        {
            _manager = manager;
        }

        public virtual void Free()
        {
            _manager.ReleaseObject(this);
        }

    }

    
}
