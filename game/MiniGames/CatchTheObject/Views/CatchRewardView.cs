/*
 * Pop-up reward marker that grows, floats up and fades. ShowReward stops any running show and its
 * tweens first, so repeated calls restart the effect instead of stacking it. The sequence resets
 * to zero scale at the local origin and makes the sprite and text opaque. It scales to one over
 * 0.35 s, moves three units up over 1 s after a 0.5 s delay, and starts a 0.3 s fade at 1.2 s.
 */
using System.Collections;
using MiniGames.CatchTheObject.Data;
using UnityEngine;

namespace MiniGames.CatchTheObject.Views
{
    public class CatchRewardView : MonoBehaviour
    {
        [SerializeField] 
        private tk2dSprite _rewardSprite;
        [SerializeField] 
        private tk2dTextMesh _textMesh;

        [SerializeField] 
        private int _keyId;
        [SerializeField] 
        private int _energyId;

        [SerializeField] 
        private CatchObjectType _rewardType;
        
        private void Start()
        {
            if (_rewardType == CatchObjectType.Energy)
            {
                // Energy rewards show ten times the global multiplier, for example +20 for
                // multiplier 2. The text is set once, at Start.
                var value = GlobalValues.EnergyMultiplier * 10;
                _textMesh.text = $"+{value}";
            }
        }

        public void ShowReward(CatchObjectType objectType)
        {
            StopAllCoroutines();
            LeanTween.cancel(gameObject);
            StartCoroutine(ShowRewardCoroutine(objectType));
        }

        private IEnumerator ShowRewardCoroutine(CatchObjectType objectType)
        {
            // Resetting scale, position and alpha lets an interrupted show start again from a
            // clean state.
            transform.localScale = Vector3.zero;
            transform.localPosition = Vector3.zero;

            _rewardSprite.SetAlpha(1);
            _textMesh.SetAlpha(1);
            
            LeanTween.scale(gameObject, Vector3.one, 0.35f)
                .setEase(LeanTweenType.easeOutBack);

            LeanTween.moveLocal(gameObject, Vector3.up * 3, 1f)
                .setDelay(0.5f);

            yield return new WaitForSeconds(1.2f);

            _rewardSprite.HideToAlpha(0.3f, null);
            _textMesh.HideToAlpha(0.3f, null);
        }
    }
}
