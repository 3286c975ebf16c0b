/*
 * Three-step tutorial for the lamps mini-game. The player taps a thrown lamp, then picks up a
 * bonus drifting across the screen, then taps the tesla while the thrown lamps' colliders are off.
 * Each step slows time to 0.001, scales fixedDeltaTime to match, shows a repeating tap hint and
 * enables input. The matching event handler resets time, stops the coroutines and starts the next
 * step. When the doors start closing, time is reset, coroutines stop and _isEnableTutor blocks any
 * further slowdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LampsMiniGame;
using System;

namespace TutorialFramework.FlyMiniGame
{
    public class LampsTutorial : AbstractTutorial
    {
        private GenericPool<LampObject> _lampsPool;

        [SerializeField]
        private GameObject
        _lampPrefab,
        _bonusPrefab;
        [SerializeField]
        private LampTesla _tesla;
        [SerializeField]
        private AbstractInputController _input;

        [SerializeField]
        private float _bonusMoveTime = 5f;
        /// <summary>
        /// fixedDeltaTime as it was before the tutorial changed it; each handler puts it back.
        /// </summary>
        private float _stdFixedTime;

        private bool _isEnableTutor = true;

        public override void StartTutorial()
        {
            _stdFixedTime = Time.fixedDeltaTime;
            DoorsController.OnDoorsStartClose += SetDefaultTime;
            InitPool();
            StartCoroutine(TutorialPart0());
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
            LampObject.OnLampSwichOn -= LampSwitchOnHandler;
            DoorsController.OnDoorsStartClose -= SetDefaultTime;
        }

        private void OnDestroy()
        {
            LampTesla.OnTeslaClick -= TeslaClicked;
        }

        private void InitPool()
        {
            _lampsPool = new GenericPool<LampObject>(_lampPrefab, 7);
        }

        private void ThrowLamp()
        {
            LampObject lamp = _lampsPool.GetObjectFromPool();
            // Each lamp gets the pool's ReleaseObject, so it can hand itself back.
            lamp.Init(_lampsPool.ReleaseObject);
        }

        private IEnumerator TutorialPart0()
        {
            _input.enabled = false;
            ThrowLamp();
            yield return new WaitForSeconds(1.25f);

            if (_isEnableTutor)
            {
                Time.timeScale = 0.001f;
                // Keeps the number of physics steps per scaled second the same; e.g. 0.02 becomes
                // 0.00002 at timeScale 0.001.
                Time.fixedDeltaTime *= Time.timeScale;
            }

            LampObject activeLamp = _lampsPool.GetFirstActiveObject();

            // Subscribed only now, so switching a lamp on after the hint starts step 1.
            LampObject.OnLampSwichOn += LampSwitchOnHandler;
            ShowTapGesture(activeLamp.transform.position, 1f);
            _input.enabled = true;
        }

        private IEnumerator TutorialPart1()
        {
            _input.enabled = false;

            GameObject createdBonus =  UnityEngine.Object.Instantiate(_bonusPrefab);
            // The bonus enters at x -4.5 with a random y between -2 and 4, drifts to x 4.5 over
            // _bonusMoveTime, and is destroyed when it arrives.
            createdBonus.transform.position = new Vector3(-4.5f, UnityEngine.Random.Range(-2f, 4f), 0f);
            LeanTween.move(createdBonus, new Vector3(4.5f, UnityEngine.Random.Range(-2f, 4f), 0f), _bonusMoveTime)
                .setOnComplete(() => { 
                    UnityEngine.Object.Destroy(createdBonus);
                });
            createdBonus.GetComponent<LampBonusObject>().SetPickUpCallback(BonusPicked);

            // The hint appears halfway through the flight, e.g. 2.5 s into the default 5 s.
            yield return new WaitForSeconds(_bonusMoveTime * 0.5f);

            if (_isEnableTutor)
            {
                Time.timeScale = 0.001f;
                Time.fixedDeltaTime *= Time.timeScale;
            }

            SceneSoundManager.SoundPlayRandom("Собирай энергию", false);
            ShowTapGesture(createdBonus.transform.position, 1f);
            _input.enabled = true;         
        }

        private IEnumerator TutorialPart2()
        {
            _input.enabled = false;
            // Six lamps, thrown 0.2 scaled seconds apart.
            for (int i = 0; i < 6; i++)
            {
                yield return new WaitForSeconds(0.2f);
                ThrowLamp();                
            }

            List<LampObject> all_lamps = _lampsPool.GetAllActiveObjects();
            foreach (LampObject item in all_lamps)
            {
                // With their colliders off, the lamps thrown here cannot take the tap.
                item.GetComponent<Collider>().enabled = false;
            }

            if (_isEnableTutor)
            {
                Time.timeScale = 0.001f;
                Time.fixedDeltaTime *= Time.timeScale;
            }

            _tesla.Show(false, true);
            // The wait is scaled by timeScale; when slowed, 0.5 × 0.001 = 0.0005 scaled seconds,
            // which is about 0.5 real seconds.
            yield return new WaitForSeconds(0.5f * Time.timeScale);
            ShowTapGesture(_tesla.transform.position + Vector3.up * 1.5f, 1f);
            LampTesla.OnTeslaClick += TeslaClicked;
            _input.enabled = true;
        }

        /// <summary>
        /// Each handler resets time and the fixed step, stops the current step's coroutines
        /// including the hint loop, and moves on.
        /// </summary>
        private void LampSwitchOnHandler()
        {
            TimeService.DefaultTime();
            Time.fixedDeltaTime = _stdFixedTime;
            LampObject.OnLampSwichOn -= LampSwitchOnHandler;
            StopAllCoroutines();
            StartCoroutine(TutorialPart1());
        }

        private void BonusPicked()
        {
            TimeService.DefaultTime();
            Time.fixedDeltaTime = _stdFixedTime;
            StopAllCoroutines();
            StartCoroutine(TutorialPart2());
        }

        private void TeslaClicked()
        {
            TimeService.DefaultTime();
            Time.fixedDeltaTime = _stdFixedTime;
            _tesla.Hide();
            LampTesla.OnTeslaClick -= TeslaClicked;
            StopAllCoroutines();
            RaiseOnTutorialComplete();
        }

        protected override void RaiseOnTutorialComplete()
        {
            // The flag is cleared before listeners are notified.
            GlobalValues.NeedLampsTutorial = false;
            base.RaiseOnTutorialComplete();
        }

        /// <summary>
        /// Runs when the doors start closing and cancels the current step and its hint loop.
        /// </summary>
        private void SetDefaultTime()
        {
            Debug.Log("SetDefaultTime");
            _isEnableTutor = false;
            TimeService.DefaultTime();
            Time.fixedDeltaTime = _stdFixedTime;
            StopAllCoroutines();
        }
    }
}
