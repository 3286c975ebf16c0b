/*
 * Runs the voice echo loop: listen, replay what the player said, then listen again. Start connects
 * the analyzer's callbacks to an animator trigger, to playback and to circle tinting.
 * PrepairToListening then resets the analyzer and starts listening; it waits 1 s first on the
 * first run and after a successful playback. A success plays the recorded clip, raises
 * GlobalValues.Energy and then plays a random closing clip before the loop restarts. A failure
 * restarts it at once.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Audio;
using UnityEngine;

namespace Com
{
    public class VoicePlaybackController : MonoBehaviour
    {
        #region fields
        private const string StartListeningStateTrigger = "StartListening";
        private const string StartPlaybackStateTrigger = "SrartPlayback";
        private const string EndPlaybackStateTrigger = "EndPlayback";
        private const string WaitingToListeningStateTrigger = "WaitingToListening";

        private const float PitchValue = 1.7f;
        public const float CirclesSwitchedSoundBorder = 0.1f;

        //static
        public static LevelChangerFramework.LevelID LevelToBack;

        [SerializeField]
        private AudioSource _playbackEndSource;

        [SerializeField]
        private List<AudioClip> _playbackEndClips;

        [SerializeField]
        private AudioSource _pitchSource;

        [SerializeField]
        private MicrophoneSoundAnalyzer _soundAnalyzer;

        [SerializeField]
        private Animator _playerAnimator;
        
        [SerializeField]
        private List<tk2dSprite> _circles;
        
        [SerializeField]
        private Color _darkCircleColor;

        [SerializeField]
        private Color _ligthCircleColor;
        /// <summary>
        /// False at first and after each successful playback. It decides whether listening waits 1
        /// s first.
        /// </summary>
        private bool _isPrepairedToListen;
        #endregion

        #region Methods

        private void Start()
        {
            _soundAnalyzer.Init(StartListeningAnim, StartPlayback, CirclesPulse);
            PrepairToListening();
        }

        private void PrepairToListening()
        {
            _soundAnalyzer.EndPlayback();
            if (_isPrepairedToListen)
            {
                StartListening();
            }
            else
            {
                CirclesPulse(0);
                _isPrepairedToListen = true;
                // Invoke looks up a method by name, so this string calls StartListening after 1 s.
                Invoke(StartListeningStateTrigger, 1f);
            }
        }

        private void StartListeningAnim()
        {
            _playerAnimator.SetTrigger(StartListeningStateTrigger);
        }

        private void StartListening()
        {
            _soundAnalyzer.StartListening();
        }

        private void StartPlayback(bool recordingSuccess, AudioClip audioClip, float clipLength)
        {
            if (recordingSuccess)
            {
                _pitchSource.clip = audioClip;
                _pitchSource.PlayDelayed(0);
                _isPrepairedToListen = false;
                _playerAnimator.SetTrigger(StartPlaybackStateTrigger);
                GlobalValues.Energy ++;
                // The 0.1 s border is added after the voiced length that the analyzer reports.
                StartCoroutine(EndPlayback(clipLength + CirclesSwitchedSoundBorder));
            }
            else
            {
                _playerAnimator.SetTrigger(WaitingToListeningStateTrigger);
                StartCoroutine(EndPlayback(0));
            }
        }

        private IEnumerator EndPlayback(float delay)
        {
            yield return new WaitForSeconds(delay);
            float clipLength = 0;
            // A zero delay marks the failure path, which skips the closing clip and restarts
            // straight away.
            if (delay != 0)
            {
                _playerAnimator.SetTrigger(EndPlaybackStateTrigger);
                var clip = _playbackEndClips.PeekRandomItem();
                _playbackEndSource.clip = clip;
                clipLength = clip.length;
                _playbackEndSource.Play();
            }

            // Waits for the closing clip to finish, if one played, before listening again.
            Invoke("PrepairToListening", clipLength);
        }

        private void CirclesPulse(float phase)
        {
            _circles.ForEach(a =>
            {
                // Phase 0 gives the dark colour and phase 1 the light one. The analyzer sends
                // loudness here every analyzed frame.
                a.color = Color.Lerp(_darkCircleColor, _ligthCircleColor, phase);
            });
        }
        #endregion
    }
}
