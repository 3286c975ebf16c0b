/*
 * Fades the alpha of tk2d sprites and labels by tweening a float linearly with LeanTween from the
 * current alpha to 0 or 1. Each step goes back through SetAlpha, which replaces only the alpha
 * channel of the color. The tween is created on the element's GameObject, so a LeanTween cancel on
 * that GameObject also stops the fade. The completion callback is optional and is passed through
 * unchanged.
 */
using System;
using Assets.Scripts.Utility;
using UnityEngine;

/// <summary>
/// Alpha fades for tk2d sprites and labels. The tween is bound to the element's GameObject.
/// </summary>
public static class AlphaExtension
{
    public static void SetAlpha(this tk2dSprite sprite, float alpha)
    {
        sprite.color = sprite.color.WithA(alpha);
    }

    public static void SetAlpha(this tk2dTextMesh label, float alpha)
    {
        label.color = label.color.WithA(alpha);
    }

    public static void HideToAlpha(this tk2dSprite sprite, float time, Action onComplete = null)
    {
        // The fade starts from the current alpha, not from 1. A hide begun at 0.4 over 1 s
        // therefore drops 0.4 per second, not 1.
        FadeAlpha(sprite.gameObject, sprite.color.a, 0f, time, a => sprite.SetAlpha(a), onComplete);
    }

    public static void HideToAlpha(this tk2dTextMesh label, float time, Action onComplete = null)
    {
        FadeAlpha(label.gameObject, label.color.a, 0f, time, a => label.SetAlpha(a), onComplete);
    }

    public static void ShowFromAlpha(this tk2dSprite sprite, float time, Action onComplete = null)
    {
        FadeAlpha(sprite.gameObject, sprite.color.a, 1f, time, a => sprite.SetAlpha(a), onComplete);
    }

    private static void FadeAlpha(GameObject go, float from, float to, float time, Action<float> setAlpha, Action onComplete)
    {
        LeanTween.value(go, from, to, time).setEase(LeanTweenType.linear).setOnUpdate(setAlpha).setOnComplete(onComplete);
    }
}
