/*
 * Requests a target of 60 frames per second when its scene starts.
 */
using UnityEngine;

public class ResetTargetFPS : MonoBehaviour {
    private void Start() {
        Application.targetFrameRate = 60;
    }
}
