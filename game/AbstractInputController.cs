/*
 * Base for input controllers: a slot for the active input routine and a helper that turns a screen
 * point into a ray. The three input hooks are empty virtuals for subclasses to override.
 */
using UnityEngine;

public abstract class AbstractInputController : AbstractGameController
{
    protected delegate void InputMethodDelegate();

    protected InputMethodDelegate _inputMethod;

    protected Ray CastedRay(Vector3 input)
    {
        // Camera.main is the camera tagged MainCamera; without one this throws.
        return Camera.main.ScreenPointToRay(input);
    }

    protected virtual void KeyboardInput()
    {

    }

    protected virtual void TouchInput()
    {

    }

    protected virtual void MouseInput()
    {


    }


}
