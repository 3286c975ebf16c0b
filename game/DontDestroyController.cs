using UnityEngine;

/// <summary>
/// Don destroy controller sample
/// </summary>
public class DontDestroyController : MonoBehaviour {

	[SerializeField] private GameObject[] dontDestroyOnLoadObjects;
	
	/// <summary>
    /// This script belogns to game object which should not be destroyed
    /// i.e destroyed when you have attached monobehaviour scripts and want it to 
    /// be incordinal to when ever you move from one scene to another
    /// Manual "don't destroy on load" script
	/// </summary>
	void Start()
	{
		// Keeps this controller across scene loads along with the listed objects.
		DontDestroyOnLoad(gameObject);
        
        for (int i = 0; i < dontDestroyOnLoadObjects.Length; i++)
        {
            // Empty slots in the serialized array are skipped, so unassigned elements cause no
            // error.
            if (dontDestroyOnLoadObjects[i] != null)
            {
                DontDestroyOnLoad(dontDestroyOnLoadObjects[i]);
            }
        }
	}
}
