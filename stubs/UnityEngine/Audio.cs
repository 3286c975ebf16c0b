// Stand-in for the engine's audio: clips hold samples, sources play them on the simulated clock, and the microphone records a WAV file (the MICROPHONE_WAV setting) in real time; nothing is heard.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		private AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		// Both wrap around the clip's end, as in the engine.
		public bool GetData(float[] values, int offsetSamples)
		{
			for (int i = 0; i < values.Length; i++) values[i] = data[(offsetSamples * channels + i) % data.Length];
			return true;
		}

		public bool SetData(float[] values, int offsetSamples)
		{
			for (int i = 0; i < values.Length; i++) data[(offsetSamples * channels + i) % data.Length] = values[i];
			return true;
		}
	}

	// Audio runs on the unscaled clock: a paused game still plays its sounds.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		[NonSerialized] private float? _startAt;

		private float Played { get { return (Time.unscaledTime - _startAt.Value) * pitch; } }
		public bool isPlaying { get { return _startAt != null && clip != null && (loop || Played < clip.length); } }

		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay) { _startAt = Time.unscaledTime + delay; }

		// The latest samples played; a clip the microphone is recording is heard as it arrives.
		public void GetOutputData(float[] samples, int channel)
		{
			Array.Clear(samples, 0, samples.Length);
			if (!isPlaying || Played < 0) return;
			bool live = Microphone.IsRecording(clip);
			long end = live ? Microphone.GetPosition(null) : (long)(Played * clip.frequency);
			for (int i = 0; i < samples.Length; i++)
			{
				long n = end - samples.Length + i;
				if (loop || live) n = (n % clip.samples + clip.samples) % clip.samples;
				if (n >= 0 && n < clip.samples) samples[i] = clip.data[n * clip.channels + channel];
			}
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// <summary>
	/// The device records from wavFile (16-bit PCM; the first channel) at the real rate since Start, as a
	/// microphone hears the room whatever the frame rate; silence after its end, or with none.
	/// </summary>
	public static class Microphone
	{
		public static string wavFile = Environment.GetEnvironmentVariable("MICROPHONE_WAV");
		private static AudioClip _clip;
		private static bool _loop;
		private static Stopwatch _clock;
		private static long _written;
		private static float[] _input;
		private static int _inputRate;

		public static string[] devices { get { return new[] { "Stand-in microphone" }; } }

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			_input = ReadWav(wavFile, out _inputRate);
			_clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			_loop = loop;
			_written = 0;
			_clock = Stopwatch.StartNew();
			Host.Note("[microphone] recording " + (_input == null ? "silence" : wavFile));
			return _clip;
		}

		public static int GetPosition(string deviceName)
		{
			Record();
			return _clip == null ? 0 : (int)(_written % _clip.samples);
		}

		public static void End(string deviceName)
		{
			if (_clip == null) return;
			Record();
			Host.Note("[microphone] stopped after " + _clock.Elapsed.TotalSeconds.ToString("F1") + " s");
			_clip = null;
		}

		internal static bool IsRecording(AudioClip clip) { return _clip != null && ReferenceEquals(clip, _clip); }

		private static void Record()
		{
			if (_clip == null) return;
			long now = (long)(_clock.Elapsed.TotalSeconds * _clip.frequency);
			if (!_loop) now = Math.Min(now, _clip.samples);
			for (; _written < now; _written++)
			{
				long at = _written * _inputRate / _clip.frequency;
				_clip.data[_written % _clip.samples] = _input != null && at < _input.Length ? _input[at] : 0;
			}
		}

		private static float[] ReadWav(string path, out int rate)
		{
			rate = 1;
			if (string.IsNullOrEmpty(path)) return null;
			var bytes = File.ReadAllBytes(path);
			int channels = 1;
			for (int at = 12; at + 8 <= bytes.Length;)
			{
				var id = Encoding.ASCII.GetString(bytes, at, 4);
				int size = BitConverter.ToInt32(bytes, at + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(bytes, at + 10);
					rate = BitConverter.ToInt32(bytes, at + 12);
				}
				if (id == "data")
				{
					var values = new float[Math.Min(size, bytes.Length - at - 8) / 2 / channels];
					for (int i = 0; i < values.Length; i++) values[i] = BitConverter.ToInt16(bytes, at + 8 + i * 2 * channels) / 32768f;
					return values;
				}
				at += 8 + size + (size & 1);
			}
			throw new InvalidDataException("Microphone: no sound data in " + path);
		}

		#pragma warning disable CA2255 // the stand-in is the engine: its hooks start with it
		[ModuleInitializer]
		internal static void Hook()
		{
			Host.Resetting += () =>
			{
				_clip = null;
				AudioListener.volume = 1;
				AudioListener.pause = false;
			};
		}
	}
}
