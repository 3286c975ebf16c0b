/*
 * Base MonoBehaviour for fly mini-game objects. Unity's Awake and Start only forward to the
 * virtual AwakeInit and StartInit hooks. AwakeInit caches the transform, so subclasses can use
 * _cachedTransform from Start on.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public abstract class AbstractFlyBase : MonoBehaviour
    {
        protected Transform _cachedTransform {get; set;}

        protected virtual void OnEnable()
        {
            
        }

        protected virtual void OnDisable()
        {
            
        }

        #region UnityMethods

        void Awake()
        {
            AwakeInit();
        }

        void Start ()
        {
            StartInit();
        }
        #endregion
        
        #region Init
        /// <summary>
        /// Overrides should call base.AwakeInit. Otherwise _cachedTransform stays null, and code
        /// that uses it, such as SetPosition, throws.
        /// </summary>
        protected virtual void AwakeInit()
        {
            _cachedTransform = this.transform;
        }
        
        protected virtual void StartInit()
        {
            
        }	
        #endregion

    }
}
