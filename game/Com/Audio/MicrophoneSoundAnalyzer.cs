/*
 * Detects a spoken phrase on the first microphone, records it and hands the trimmed clip to a
 * callback for playback. StartListening starts a looping 20 s, 44100 Hz recording through the
 * AudioSource. Update then measures loudness each frame and moves a state machine from start
 * (waiting for voice) through recording and ending (waiting for silence) to playback. EndRecording
 * reports success or failure, and the analyzer stays idle until EndPlayback sets it back to
 * active, the only state in which StartListening does anything. Init must run first, because
 * Update calls the stored callbacks and sample buffer.
 */
using System;
using UnityEngine;

namespace Com.Audio
{
    public class MicrophoneSoundAnalyzer:MonoBehaviour
    {
        #region fields
        /// <summary>
        /// While in the start state, RMS above this level counts as the beginning of speech.
        /// </summary>
        private const float MinRmsValue = 0.03f;
        /// <summary>
        /// Used as the divisor for the 0..1 level sent to the listening callback, so an RMS of 0.05
        /// becomes 0.5.
        /// </summary>
        private const float EditorMinRmsValue = 0.1f;

        private AudioSource _source;
        private AudioClip _clip;

        [SerializeField]
        private AnalyzerStates _currentAnalyzerState;
        
        private DateTime _startListenTime;
        private DateTime _startRecordTime;
        private DateTime _endRecordTime;
        private int _qSamples = 1024;

        private Action<bool, AudioClip, float> _playbackAction;
        private Action _startListenAction;
        private Action<float> _onListening;
        
        private float _rmsValue;
        private float[] _samples;
        /// <summary>
        /// Peak RMS since the last StartListening. It includes frames from before speech begins,
        /// and it sets the listener volume after a successful recording.
        /// </summary>
        private float _cachedRmsValue;

        private bool _isAnalyze
        {
            get { return _currentAnalyzerState != AnalyzerStates.active && _currentAnalyzerState != AnalyzerStates.playback; }
        }
        #endregion

        #region Methods
        public void Init(Action startListenAction, Action<bool, AudioClip, float> playbackAction, Action<float> onListening)
        {
            _startListenAction = startListenAction;
            _playbackAction = playbackAction;
            _onListening = onListening;

            _source = GetComponent<AudioSource>();
            _samples = new float[_qSamples];
        }

        public void StartListening()
        {
            if (_currentAnalyzerState == AnalyzerStates.active)
            {
                _cachedRmsValue = 0;
                _currentAnalyzerState = AnalyzerStates.start;
                _clip = Microphone.Start(Microphone.devices[0], true, 20, 44100);
                _source.clip = _clip;
            
                // Blocks until the microphone has delivered samples, so the listen timer starts
                // from real input.
                while (!(Microphone.GetPosition(null) > 0))
                {}
                _startListenTime = DateTime.Now;
                _source.Play();
            }
        }

        public void EndPlayback()
        {
            _currentAnalyzerState = AnalyzerStates.active;
        }
        
        private void AnalyzeSound()
        {
            _source.GetOutputData(_samples, 0);
            
            var sum = 0f;

            for (var i = 0; i < _qSamples; i++)
            {
                sum += _samples[i]*_samples[i];
            }
            
            _rmsValue = Mathf.Sqrt(sum/_qSamples);
            if (_cachedRmsValue < _rmsValue)
            {
                _cachedRmsValue = _rmsValue;
            }
        }

        private void Update()
        {
            if (_isAnalyze)
            {
                AnalyzeSound();

                switch (_currentAnalyzerState)
                {
                    case AnalyzerStates.start:
                        OnStartState();
                        break;
                    case AnalyzerStates.recording:
                    case AnalyzerStates.ending:
                        OnRecordingState();
                        break;
                }
                // Sent on every analyzed frame in any state. An RMS of 0.1 or more gives 1.
                _onListening(Mathf.Clamp(_rmsValue/EditorMinRmsValue, 0, 1));
            }
        }

        private void OnStartState()
        {
            // If no voice arrives within 6 s of listening, the attempt ends as a failure.
            if (DateTime.Now.Subtract(_startListenTime).TotalSeconds > 6)
            {
                EndRecording(false);
                return;
            }

            if (_rmsValue > MinRmsValue)
            {
                _startListenAction();
                _currentAnalyzerState = AnalyzerStates.recording;
                _startRecordTime = DateTime.Now;
            }
        }


        private void OnRecordingState()
        {
           // During the first 3 s of recording, silence means RMS below 0.005 held for 0.5 s;
           // after that it means below 0.01 held for 0.3 s. For example, an RMS of 0.008 at 4 s
           // counts as silence.
           var noiseThershold = DateTime.Now.Subtract(_startRecordTime).TotalSeconds < 3 ? 0.005f : 0.01f; 
           var endSoundStateEpsilon = DateTime.Now.Subtract(_startRecordTime).TotalSeconds < 3 ? 0.5f : 0.3f; 

            if (_rmsValue < noiseThershold)
            {
                // The first quiet frame stamps the end time, and later quiet frames keep it. A
                // louder frame switches back to recording, so the next quiet frame stamps the time
                // again.
                if (_currentAnalyzerState == AnalyzerStates.recording)
                {
                    _currentAnalyzerState = AnalyzerStates.ending;
                    _endRecordTime = DateTime.Now;
                }

                if (DateTime.Now.Subtract(_endRecordTime).TotalSeconds > endSoundStateEpsilon)
                {
                    EndRecording(true);
                }
            }
            else
            {
                _currentAnalyzerState = AnalyzerStates.recording;
            }
        }

        private void EndRecording(bool recordingSuccess)
        {
            Microphone.End(null);
            _currentAnalyzerState = AnalyzerStates.playback;

            if (recordingSuccess)
            {
                Debug.Log("RmsValue = " + _cachedRmsValue);
                // The playback length is the voiced span plus 0.5 s, so voice from 2.0 s to 4.5 s
                // gives 3.0.
                _playbackAction(true, GetTrimmedClip(_clip), (float)_endRecordTime.Subtract(_startRecordTime).TotalSeconds + 0.5f);
                // Louder peaks lower the global volume: a peak of 0.2 gives about 2.97, a peak of
                // 0.5 about 1.04, and 0.6 or more reaches the 0.4 floor.
                AudioListener.volume = Mathf.Clamp((2.384f - 3.6f * _cachedRmsValue)/0.56f, 0.4f , 6);
            }
            else
            {
                _playbackAction(false, null, 0);
            }
        }

        private AudioClip GetTrimmedClip(AudioClip clip)
        {
            // Keeps 0.1 s before the detected voice. Voice found 1.6 s after listening starts
            // gives 1.5 s, an offset of 66150 samples. If voice came within 0.1 s, the clip is
            // returned unchanged.
            var startTime = Mathf.Clamp((float)_startRecordTime.Subtract(_startListenTime).TotalSeconds - 0.1f, 0f, 20f);
            if (startTime > 0)
            {
                var sampleOffset = (int) (44100f*startTime);
                var trimmedData = new float[(_clip.samples - sampleOffset)*_clip.channels];

                // Copies the data from the offset to the end and writes it back at position zero,
                // so the voice starts the same clip object.
                clip.GetData(trimmedData, sampleOffset);
                clip.SetData(trimmedData, 0);
                return clip;
            }
            return clip;
        }
        #endregion

        private enum AnalyzerStates
        {
            active,
            start,
            recording,
            ending,
            playback
        }
    }
}
