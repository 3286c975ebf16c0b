/*
 * MonoBehaviour with empty Start and Update callbacks, so attaching it adds no behaviour.
 */
using UnityEngine;

public class FlyGameControllerV2 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
