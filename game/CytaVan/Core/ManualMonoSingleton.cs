using System;
using UnityEngine;

namespace CytaVan.Core
{
    public class AppSingletonAttribute:Attribute
    {}

    /* simple singleton for Monobehaviour */
    public class ManualMonoSingleton<T> : MonoBehaviour where T : ManualMonoSingleton<T>
    {
        private static T _instance;

        public static T ManualInstance
        {
            get { return _instance; }
        }

        protected virtual void OnCreate()
        {}

        /// <summary>
        /// The first instance wins. A later duplicate destroys only its component, not its
        /// GameObject, and skips OnCreate.
        /// </summary>
        private void Awake()
        {
            if (_instance != null)
            {
                DestroyImmediate(this);
                return;
            }

            _instance = GetComponent<T>();
            OnCreate();
        }

        protected virtual void OnReleaseResource()
        {}
        
        private void OnDestroy()
        {
            // A destroyed duplicate leaves the instance alone. The instance is cleared before the
            // release hook runs, so ManualInstance is null inside OnReleaseResource.
            if (_instance != this) return;
            _instance = null;
            OnReleaseResource();
        }
    }
}
