/*
 * Drives a voice playback controller through whole scenes. BuildScene sets the controller's
 * private fields by name and runs the scene, and the static Microphone.wavFile decides whether the
 * microphone gets a generated WAV recording or none. Each test then checks the pet's triggers, the
 * circle color, the playback sources, energy and the microphone logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Com;
using Com.Audio;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

public class VoiceTests : GameTest
{
	private AudioSource _pitch, _end;
	private Animator _pet;
	private tk2dSprite _circle;

	public override void Dispose()
	{
		Microphone.wavFile = null;
		base.Dispose();
	}

	// The VoicePlayback scene: the listening pet, its pitched playback source and the end sounds.
	private void BuildScene()
	{
		var voice = new GameObject("Voice", typeof(AudioSource));
		var controller = voice.AddComponent<VoicePlaybackController>();
		SetField(controller, "_soundAnalyzer", voice.AddComponent<MicrophoneSoundAnalyzer>());
		SetField(controller, "_pitchSource", _pitch = new GameObject("Pitch").AddComponent<AudioSource>());
		_pitch.pitch = 1.7f;
		SetField(controller, "_playbackEndSource", _end = new GameObject("End").AddComponent<AudioSource>());
		SetField(controller, "_playbackEndClips", new List<AudioClip> { AudioClip.Create("Hooray", 8820, 1, 44100, false) });
		SetField(controller, "_playerAnimator", _pet = new GameObject("Pet").AddComponent<Animator>());
		SetField(controller, "_circles", new List<tk2dSprite> { (_circle = new GameObject("Circle").AddComponent<tk2dSprite>()) });
		SetField(controller, "_darkCircleColor", Color.black);
		SetField(controller, "_ligthCircleColor", Color.white);
		Run(1.05f);
	}

	// Frames paced by the wall clock, as the analyzer times speech with DateTime.Now.
	private static bool RealFramesUntil(Func<bool> done, double seconds)
	{
		var end = DateTime.Now.AddSeconds(seconds);
		// The deadline is checked before each sleep. A condition that already holds returns true
		// without a frame, and a timeout returns false for the caller to assert.
		for (; !done(); Frame())
		{
			if (DateTime.Now > end) return false;
			Thread.Sleep(16);
		}
		return true;
	}

	// 16-bit mono PCM at 22050 Hz: 0.3 s of silence, 0.4 s of a loud 440 Hz tone, 0.8 s of silence.
	private static string MakeRecording()
	{
		var path = Path.Combine(Application.persistentDataPath, "voice.wav");
		using (var w = new BinaryWriter(File.Create(path)))
		{
			w.Write("RIFF\0\0\0\0WAVEfmt ".ToCharArray());
			// The fmt chunk is PCM, one channel, 22050 Hz, 44100 bytes per second (22050 × 2),
			// two-byte blocks and 16 bits.
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(22050); w.Write(44100); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(33075 * 2);
			// 33075 samples last 1.5 s, and the tone runs from sample 6615 (0.3 s) to 15435 (0.7
			// s) at amplitude 16000, about half of full scale.
			for (int i = 0; i < 33075; i++) w.Write((short)(i >= 6615 && i < 15435 ? 16000 * Math.Sin(2 * Math.PI * 440 * i / 22050) : 0));
		}
		return path;
	}

	[Fact]
	public void SpeechIsRecordedTrimmedAndPlayedBackPitchedForEnergy()
	{
		Microphone.wavFile = MakeRecording();
		BuildScene();
		int energy = GlobalValues.Energy;

		Assert.True(RealFramesUntil(() => _pet.triggers.Contains("StartListening"), 3));
		Thread.Sleep(50);
		Frame();
		Assert.Equal(Color.white, _circle.color);
		Assert.True(RealFramesUntil(() => _pitch.isPlaying, 4));
		var data = new float[_pitch.clip.samples];
		_pitch.clip.GetData(data, 0);
		// 0.2 × 44100 = 8820 samples. The tone starts 0.3 s into the recording, so loud sound this
		// early shows that leading silence was cut.
		Assert.InRange(Array.FindIndex(data, s => Math.Abs(s) > 0.1f), 0, 0.2f * 44100);
		Assert.Equal(new[] { "StartListening", "SrartPlayback" }, _pet.triggers);
		Assert.Equal(energy + 1, GlobalValues.Energy);
		Assert.InRange(AudioListener.volume, 1.8f, 2.2f);

		Assert.True(RunUntil(() => _end.isPlaying, 1.5f));
		Assert.Equal("EndPlayback", _pet.triggers.Last());
		Microphone.wavFile = null;
		// With the file cleared, the run is expected to end with two recording logs and the dark
		// circle color.
		Run(1.3f);
		Assert.Equal(2, Logs.Count(l => l.StartsWith("[microphone] recording")));
		Assert.Equal(Color.black, _circle.color);
		AssertNoExceptions();
	}

	[Fact]
	public void SilenceTimesOutAndListeningRestartsAtOnce()
	{
		BuildScene();
		int energy = GlobalValues.Energy;

		// With no file set, the microphone hears silence, and up to 9 s of wall-clock frames are
		// allowed for the timeout.
		Assert.True(RealFramesUntil(() => _pet.triggers.Contains("WaitingToListening"), 9));
		Frame();
		Frame();
		Assert.Equal(2, Logs.Count(l => l.StartsWith("[microphone] recording silence")));
		Assert.DoesNotContain("StartListening", _pet.triggers);
		Assert.False(_pitch.isPlaying || _end.isPlaying);
		Assert.Equal(energy, GlobalValues.Energy);
	}
}
