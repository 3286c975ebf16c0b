/*
 * Pulses a lamp sprite's alpha while the item works and stops the pulse when it breaks.
 */
using System.Resources;
using UnityEngine;

public class LampPulsAnim : AbstractRepairItemAnim {
    [SerializeField]
    private tk2dSprite _pulsLamp;
    [SerializeField]
    private float _pulsTime = 3f;

    protected override void SetBroken() {
        // Cancelling by the lamp's GameObject stops every LeanTween on it, leaving alpha at its
        // current value.
        LeanTween.cancel(_pulsLamp.gameObject);
    }

    protected override void SetNotBroken() {
        LeanTween.value(_pulsLamp.gameObject, 1f, 0f, _pulsTime).setEase(LeanTweenType.linear)
            .setOnUpdate((float alpha) => {
            _pulsLamp.color = new Color(_pulsLamp.color.r, _pulsLamp.color.g, _pulsLamp.color.b, alpha);
        }).setLoopPingPong();
    }
}
