/*
 * Base MonoBehaviour that runs the subclass's Init once from Awake, before any Start.
 */
using UnityEngine;

public abstract class AbstractGameController : MonoBehaviour
{
    protected abstract void Init();

    void Awake()
    {
        Init();
    }
}
