/*
 * Relays this object's trigger and collision callbacks as C# events that carry the other
 * GameObject. Each enter raises its specific event first and then the shared OnEnter; each exit
 * does the same with OnExit. A subscriber to OnEnter or OnExit therefore hears both triggers and
 * collisions. Events with no subscribers are skipped by null checks.
 */
using System;
using UnityEngine;

public class CollisionReciever : MonoBehaviour
{
    /// <summary>
    /// Shared events, raised after the trigger- or collision-specific one.
    /// </summary>
    public event Action<GameObject> OnEnter, OnExit;
    public event Action<GameObject> OnTriggerEnterEvent, OnTriggerExitEvent;
    public event Action<GameObject> OnCollisionEnterEvent, OnCollisionExitEvent;

    void OnTriggerEnter(Collider c) {
        RaiseOnTriggerEnter(c.gameObject);
        RaiseOnEnter (c.gameObject);
    }
    void OnTriggerExit(Collider c) {
        RaiseOnTriggerExit(c.gameObject);
        RaiseOnExit (c.gameObject);
    }
    /// <summary>
    /// Collision.gameObject is the object that was hit, matching Collider.gameObject in the trigger
    /// handlers.
    /// </summary>
    void OnCollisionEnter(Collision c) {
        RaiseOnCollisionEnter(c.gameObject);
        RaiseOnEnter (c.gameObject);
    }
    void OnCollisionExit(Collision c) {
        RaiseOnCollisionExit(c.gameObject);
        RaiseOnExit (c.gameObject);
    }

    private void RaiseOnTriggerEnter(GameObject go)
    {
        if(OnTriggerEnterEvent != null)
        {
            OnTriggerEnterEvent(go);
        }
    }

    private void RaiseOnTriggerExit(GameObject go)
    {
        if (OnTriggerExitEvent != null)
        {
            OnTriggerExitEvent(go);
        }
    }

    private void RaiseOnCollisionEnter(GameObject go)
    {
        if (OnCollisionEnterEvent != null)
        {
            OnCollisionEnterEvent(go);
        }
    }

    private void RaiseOnCollisionExit(GameObject go)
    {
        if (OnCollisionExitEvent != null)
        {
            OnCollisionExitEvent(go);
        }
    }

    private void RaiseOnEnter(GameObject go)
    {
        if (OnEnter != null)
        {
            OnEnter(go);
        }
    }

    private void RaiseOnExit(GameObject go)
    {
        if (OnExit != null)
        {
            OnExit(go);
        }
    }
}
