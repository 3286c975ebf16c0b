// Stand-in for the engine's services: the clock, the application and its scenes, resources, saved
// preferences, input, the screen, cameras, the log, device info and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; }
		public static float fixedDeltaTime { get; set; }

		internal static void Reset()
		{
			time = unscaledTime = deltaTime = unscaledDeltaTime = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		static Time() { Reset(); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, Russian, Unknown }

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		private static string _dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stand-in-player");

		/// <summary>Where saved data lives: the GAME_DATA_PATH setting, else a folder in the user's data. It exists, as on a device.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(_dataPath); return _dataPath; }
			set { _dataPath = value; }
		}
		/// <summary>The network state the game sees: the machine's, unless the OFFLINE=1 setting or the host sets one.</summary>
		public static NetworkReachability? reachability = Environment.GetEnvironmentVariable("OFFLINE") == "1" ? NetworkReachability.NotReachable : (NetworkReachability?)null;
		/// <summary>
		/// The platform and the language are fixed values in this stub, whatever machine runs it,
		/// unlike the engine, which reports the real ones.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get; set; }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		public static NetworkReachability internetReachability
		{
			get
			{
				return reachability ?? (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			}
		}

		public static void LoadLevel(string name) { Host.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name, true); }
		public static void OpenURL(string url) { Host.Note("[OpenURL] " + url); }
		public static void Quit() { Host.Note("[Quit]"); Host.Quit(); }

		internal static void Reset()
		{
			loadedLevelName = null;
			loadedLevel = -1;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	public static class Resources
	{
		/// <summary>The game's resources folder, shipped beside the program.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			var asset = Host.Resource(path);
			if (asset != null) return asset;
			// Any file whose path without its extension matches comes back as a TextAsset,
			// whatever kind of file it is. Load<T> for any other asset type therefore gives null
			// here, where the engine would load the asset.
			var file = Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
				.FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/') == path) : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	/// <summary>Saved preferences, kept in a file under persistentDataPath so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _values = new Dictionary<string, string>();
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			_values = File.Exists(FilePath)
				? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
				: new Dictionary<string, string>();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(_values));
		}

		/// <summary>
		/// Each change is written to disk at once, whereas the engine writes preferences only on
		/// Save or when the application quits.
		/// </summary>
		private static void Set(string key, string value) { _values[key] = value; Save(); }
		private static string Get(string key) { string v; return _values.TryGetValue(key, out v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { _values.Remove(key); Save(); }
		public static void DeleteAll() { _values.Clear(); Save(); }

		static PlayerPrefs() { Load(); }
	}

	public enum KeyCode { None, Space, Escape, A, D, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Gyroscope
	{
		/// <summary>Set by the host: the device's tilt.</summary>
		public Vector3 gravity { get; set; }
	}

	/// <summary>Input as the host fed it: what was queued before a frame takes effect in that frame.</summary>
	public static class Input
	{
		private static readonly List<Action> _queue = new List<Action>();
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		private static bool _mouseHeld, _mouseDown, _mouseUp;
		private static Touch[] _touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Gyroscope gyro { get; private set; }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		/// <summary>
		/// Only mouse button 0 is tracked; any other button always reads false here, unlike the
		/// engine.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }

		internal static void Queue(Action change) { _queue.Add(change); }

		internal static void NextFrame()
		{
			_up.Clear();
			_mouseDown = _mouseUp = false;
			foreach (var change in _queue.ToList()) change();
			_queue.Clear();
		}

		internal static void SetKey(KeyCode key, bool held)
		{
			if (held) _held.Add(key);
			if (!held && _held.Remove(key)) _up.Add(key);
		}

		internal static void SetMouse(Vector2 position, bool held)
		{
			mousePosition = position;
			if (held && !_mouseHeld) _mouseDown = true;
			if (!held && _mouseHeld) _mouseUp = true;
			_mouseHeld = held;
		}

		internal static void SetTouches(Touch[] touches)
		{
			_touches = touches;
			if (touches.Length > 0) SetMouse(touches[0].position, touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled);
		}

		internal static void Reset()
		{
			_queue.Clear();
			_held.Clear();
			_touches = new Touch[0];
			_mouseHeld = false;
			mousePosition = Vector3.zero;
			gyro = new Gyroscope { gravity = new Vector3(0, -1, 0) };
			NextFrame();
		}

		static Input() { Reset(); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 unless these fields are assigned; in the engine
		/// it follows the real display.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout { get; set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).CompareTag("MainCamera")); }
		}

		/// <summary>
		/// The camera is always treated as orthographic, so a perspective camera maps points
		/// differently here than in the engine.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((screen.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (screen.y / Screen.height - 0.5f) * 2 * orthographicSize, screen.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			float aspect = (float)Screen.width / Screen.height;
			var local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3((local.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (local.y / (2 * orthographicSize) + 0.5f) * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 screen) { return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), transform.forward); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Note(Convert.ToString(message)); }
		public static void LogError(object message) { Host.Note("[error] " + message); }
		public static void LogException(Exception exception) { Host.Note("[exception] " + exception); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in player"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
