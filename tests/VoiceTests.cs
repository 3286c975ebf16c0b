using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Com;
using Com.Audio;
using UnityEngine;
using Xunit;

public class VoiceTests : GameTest
{
	private AudioSource _pitchSource;
	private AudioSource _endSource;
	private Animator _animator;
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
		var analyzer = voice.AddComponent<MicrophoneSoundAnalyzer>();
		var controller = voice.AddComponent<VoicePlaybackController>();
		_pitchSource = new GameObject("Pitch").AddComponent<AudioSource>();
		_pitchSource.pitch = 1.7f;
		_endSource = new GameObject("End").AddComponent<AudioSource>();
		_animator = new GameObject("Pet").AddComponent<Animator>();
		_circle = new GameObject("Circle").AddComponent<tk2dSprite>();
		Host.SetField(controller, "_soundAnalyzer", analyzer);
		Host.SetField(controller, "_pitchSource", _pitchSource);
		Host.SetField(controller, "_playbackEndSource", _endSource);
		Host.SetField(controller, "_playbackEndClips", new List<AudioClip> { AudioClip.Create("Hooray", 8820, 1, 44100, false) });
		Host.SetField(controller, "_playerAnimator", _animator);
		Host.SetField(controller, "_circles", new List<tk2dSprite> { _circle });
		Host.SetField(controller, "_darkCircleColor", Color.black);
		Host.SetField(controller, "_ligthCircleColor", Color.white);
	}

	// Frames paced by the wall clock, as the analyzer times speech with DateTime.Now.
	private static bool RealFramesUntil(Func<bool> done, double seconds)
	{
		var end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			if (DateTime.Now > end) return false;
			Thread.Sleep(16);
			Host.Frame();
		}
		return true;
	}

	// 16-bit mono PCM: 0.3 s of silence, 0.4 s of a loud 440 Hz tone, 0.8 s of silence.
	private static string MakeRecording()
	{
		const int rate = 22050;
		var samples = new short[(int)(rate * 1.5f)];
		for (int i = (int)(rate * 0.3f); i < (int)(rate * 0.7f); i++) samples[i] = (short)(16000 * Math.Sin(2 * Math.PI * 440 * i / rate));
		var path = Path.Combine(Application.persistentDataPath, "voice.wav");
		Directory.CreateDirectory(Application.persistentDataPath);
		using (var w = new BinaryWriter(File.Create(path)))
		{
			w.Write("RIFF".ToCharArray()); w.Write(36 + samples.Length * 2); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(samples.Length * 2);
			foreach (var s in samples) w.Write(s);
		}
		return path;
	}

	[Fact]
	public void SpeechIsRecordedTrimmedAndPlayedBackPitchedForEnergy()
	{
		Microphone.wavFile = MakeRecording();
		BuildScene();
		int energy = GlobalValues.Energy;

		Host.Run(1.05f);
		Assert.Contains(Host.Logs, l => l.StartsWith("[microphone] recording"));
		Assert.True(RealFramesUntil(() => _animator.triggers.Contains("StartListening"), 1.5));
		Assert.True(_circle.color.r > 0.5f);
		Assert.True(RealFramesUntil(() => _pitchSource.isPlaying, 2));

		var clip = _pitchSource.clip;
		var data = new float[clip.samples];
		clip.GetData(data, 0);
		int firstLoud = Array.FindIndex(data, s => Math.Abs(s) > 0.1f);
		Assert.InRange(firstLoud, 1, (int)(0.15f * 44100));
		Assert.Equal(1.7f, _pitchSource.pitch);
		Assert.Equal(new[] { "StartListening", "SrartPlayback" }, _animator.triggers);
		Assert.Equal(energy + 1, GlobalValues.Energy);
		Assert.InRange(AudioListener.volume, 1.8f, 2.2f);

		Assert.True(Host.RunUntil(() => _endSource.isPlaying, 1.5f));
		Assert.Equal("EndPlayback", _animator.triggers.Last());
		Microphone.wavFile = null;
		Host.Run(1.3f);
		Assert.Equal(2, Host.Logs.Count(l => l.StartsWith("[microphone] recording")));
		Assert.Equal(Color.black, _circle.color);
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]"));
	}

	[Fact]
	public void SilenceTimesOutAndListeningRestartsAtOnce()
	{
		BuildScene();
		int energy = GlobalValues.Energy;

		Host.Run(1.05f);
		Assert.True(RealFramesUntil(() => _animator.triggers.Contains("WaitingToListening"), 7));
		Host.Frame();
		Host.Frame();

		Assert.Equal(2, Host.Logs.Count(l => l.StartsWith("[microphone] recording silence")));
		Assert.DoesNotContain("StartListening", _animator.triggers);
		Assert.False(_pitchSource.isPlaying);
		Assert.False(_endSource.isPlaying);
		Assert.Equal(energy, GlobalValues.Energy);
	}
}
