/*
 * Empty component in the global namespace, separate from RopeMiniGame.RopePlayer.
 */
using UnityEngine;

public class RopePlayer : MonoBehaviour {

	void Start () 
    {}
	
	void Update () 
    {}
}
