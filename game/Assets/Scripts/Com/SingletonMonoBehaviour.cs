/*
 * Generic singleton: Instance returns the registered component or builds a new object named "~"
 * plus the type name, and Awake keeps the first instance across scene loads, destroys later
 * duplicates and then calls OnAwake.
 */
using UnityEngine;

namespace Assets.Scripts.Com
{
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		#region Private variables
		private static T _instance;
		#endregion
		
		#region Properties
		public static T Instance {
			get {
			    if (_instance == null)
				{
					var gameObject = new GameObject("~" + typeof(T).Name);
					_instance = gameObject.AddComponent<T>();
				}
				
				return _instance;
			}
		}
		#endregion
		
		#region Unity lifecycle
		void Awake () {
			
			if (_instance != null && _instance != this) {
				// Removes the whole duplicate GameObject, so any other components on it go too.
				Destroy(this.gameObject);

				return;
			}
			
			SingletonMonoBehaviour<T>._instance = this as T;
			DontDestroyOnLoad(this.gameObject);
			
			this.OnAwake();
		}
		#endregion

		#region Instance methods
		protected virtual void OnAwake () {}
		#endregion
	}
}
