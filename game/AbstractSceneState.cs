/*
 * Base component for scene states whose subclasses must implement Init.
 */
using UnityEngine;

public abstract class AbstractSceneState : MonoBehaviour {
    public abstract void Init();
}
