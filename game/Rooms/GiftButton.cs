/*
 * Opens the map popup when the gift button is clicked. Before that it clears
 * GiftController.IsBought and the item the map would focus on, and afterwards it completes the
 * tutorial's gift phase if that phase is current. Meanwhile a looping coroutine draws attention to
 * the button: each cycle waits, shakes it, blinks the cross sprite four times and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Com.Game;
using LevelChangerFramework;
using UnityEngine;

namespace Rooms {
    public class GiftButton : AbstractGUIButton {

        [SerializeField]
        private GameObject _button;

        [SerializeField]
        private tk2dSprite _buttonCross;
        [SerializeField]
        private float _hideTime = 5f;
        [SerializeField]
        private float _showTime = 1.5f;
        [SerializeField]
        private float _showHideTime = 0.3f;

        private void Start() {
            StartCoroutine(AnimButton());
        }

        /// <summary>
        /// One cycle lasts 2 + 4 + 7 × 0.2 + 2 = 9.4 seconds before the coroutine restarts itself.
        /// </summary>
        private IEnumerator AnimButton() {
            yield return new WaitForSeconds(2f);
            iTween.ShakeRotation(_button, iTween.Hash("z", 3f, "time", 2f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(4);

            _buttonCross.HideToAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.ShowFromAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.HideToAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.ShowFromAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.HideToAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.ShowFromAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.HideToAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _buttonCross.ShowFromAlpha(0.2f);


            yield return new WaitForSeconds(2);

            StartCoroutine(AnimButton());
        }

        protected override void OnClickHandler() {
            GiftController.IsBought = false;
            // With none, the map skips to its later fallbacks for choosing an item, unless some
            // locked item has type none.
            MapScrollStartManager.CurrentRepairDetail = RoomRepairedDetail.none;
            PopupManager.ShowPopup(PopupType.Map);

            if(TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseGift) {
                TamaTutorialManager.TutorialPhaseComplete();
            }
        }
    }
}
