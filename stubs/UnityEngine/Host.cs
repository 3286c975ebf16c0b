// Stand-in for the engine's player loop, with the controls a host (an example, a test) uses to play
// the engine's part: build scenes and prefabs, run frames, feed input, read the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<(Object obj, float at)> _pendingDestroy = new List<(Object, float)>();
		private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		private static readonly List<string> _sceneOrder = new List<string>();
		private static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
		private static (string name, AsyncOperation operation, int frame)? _pendingLoad;
		private static float _fixedTimeLeft;
		private static int _assetScopes;

		/// <summary>Every log line of the game and the host, in order.</summary>
		public static readonly List<string> Logs = new List<string>();
		/// <summary>Also print the log lines as they come.</summary>
		public static bool Echo;
		public static bool QuitRequested { get; private set; }
		public static int frameCount { get; private set; }

		public static event Action Ticked;
		public static event Action FixedTicked;
		public static event Action Resetting;

		internal static bool BuildingAssets { get { return _assetScopes > 0; } }

		/// <summary>A fresh world: no objects, scenes or resources, the clock at 0; PlayerPrefs read again from their file.</summary>
		public static void Reset()
		{
			foreach (var go in _objects.ToList()) DestroyNow(go);
			_objects.Clear();
			_pendingDestroy.Clear();
			_scenes.Clear();
			_sceneOrder.Clear();
			_resources.Clear();
			_pendingLoad = null;
			_fixedTimeLeft = 0;
			_assetScopes = 0;
			frameCount = 0;
			QuitRequested = false;
			Logs.Clear();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			PlayerPrefs.Load();
			if (Resetting != null) Resetting();
		}

		public static void Note(string line)
		{
			Logs.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		#region Scenes and assets

		public static void RegisterScene(string name, Action build)
		{
			if (!_sceneOrder.Contains(name)) _sceneOrder.Add(name);
			_scenes[name] = build;
		}

		public static void RegisterResource(string path, Object asset) { _resources[path] = asset; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { RegisterResource(path, Prefab(build)); }

		/// <summary>Builds a prefab: an asset that is not in the scene and wakes nothing until it is instantiated.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			_assetScopes++;
			try { return build(); }
			finally { _assetScopes--; }
		}

		internal static Object Resource(string path)
		{
			Object asset;
			return _resources.TryGetValue(path, out asset) ? asset : null;
		}

		internal static void MakeAsset(GameObject go)
		{
			foreach (var t in go.transform.Subtree())
			{
				t.gameObject.isAsset = true;
				_objects.Remove(t.gameObject);
			}
		}

		internal static AsyncOperation RequestLoad(string name, bool async)
		{
			var operation = new AsyncOperation();
			_pendingLoad = (name, operation, frameCount + (async ? 1 : 0));
			return operation;
		}

		private static void LoadPending()
		{
			if (_pendingLoad == null || _pendingLoad.Value.frame > frameCount) return;
			var load = _pendingLoad.Value;
			_pendingLoad = null;
			if (!_scenes.ContainsKey(load.name))
			{
				Debug.LogError("Scene '" + load.name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var go in _objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			Note("[scene] " + load.name);
			Application.loadedLevelName = load.name;
			Application.loadedLevel = _sceneOrder.IndexOf(load.name);
			_scenes[load.name]();
			load.operation.isDone = true;
			foreach (var b in Behaviours().Where(b => b.gameObject.activeInHierarchy).ToList()) Messages.Send(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		/// <summary>Sets a serialized field as the engine does from scene data; a dotted path reaches into nested values.</summary>
		public static void SetField(object target, string path, object value)
		{
			var parts = path.Split(new[] { '.' }, 2);
			var field = FindField(target.GetType(), parts[0]);
			if (parts.Length > 1)
			{
				var inner = field.GetValue(target) ?? Activator.CreateInstance(field.FieldType, true);
				SetField(inner, parts[1], value);
				value = inner;
			}
			field.SetValue(target, value);
		}

		/// <summary>Reads a field the way SetField writes it.</summary>
		public static T GetField<T>(object target, string path)
		{
			foreach (var part in path.Split('.')) target = FindField(target.GetType(), part).GetValue(target);
			return (T)target;
		}

		private static System.Reflection.FieldInfo FindField(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new MissingFieldException(type.Name, name);
		}

		#endregion

		#region Frames

		/// <summary>One frame of the player loop.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			frameCount++;
			Time.Advance(dt);
			Input.NextFrame();
			LoadPending();
			foreach (var b in Live(b => !b.started)) CallStart(b);
			_fixedTimeLeft += Time.deltaTime;
			while (Time.timeScale > 0 && _fixedTimeLeft >= Time.fixedDeltaTime)
			{
				_fixedTimeLeft -= Time.fixedDeltaTime;
				foreach (var b in Live(b => b.started)) Messages.Send(b, "FixedUpdate", null);
				if (FixedTicked != null) FixedTicked();
			}
			foreach (var b in Live(b => b.started)) Messages.Send(b, "Update", null);
			foreach (var b in Behaviours().ToList()) { if (b.gameObject.activeInHierarchy) b.RunInvokes(); }
			foreach (var b in Behaviours().ToList()) b.StepCoroutines(false);
			if (Ticked != null)
			{
				// The plug-ins' callbacks run here: the engine logs what one throws and goes on with the frame.
				foreach (Action tick in Ticked.GetInvocationList())
				{
					try { tick(); }
					catch (Exception e) { Debug.LogException(e); }
				}
			}
			foreach (var b in Live(b => b.started)) Messages.Send(b, "LateUpdate", null);
			foreach (var b in Behaviours().ToList()) b.StepCoroutines(true);
			foreach (var d in _pendingDestroy.Where(d => d.at <= Time.time).ToList())
			{
				_pendingDestroy.Remove(d);
				DestroyNow(d.obj);
			}
		}

		// Start may be a coroutine: the engine runs it as one.
		private static void CallStart(MonoBehaviour b)
		{
			b.started = true;
			var start = Messages.Find(b.GetType(), "Start");
			var routine = start == null ? null : Messages.Invoke(b, start, null) as System.Collections.IEnumerator;
			if (routine != null) b.StartCoroutine(routine);
		}

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			float end = Time.unscaledTime + seconds - dt / 2;
			while (Time.unscaledTime < end && !QuitRequested) Frame(dt);
		}

		/// <summary>Runs frames until done() holds; false when maxSeconds of unscaled time passed first.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds = 30f, float dt = 1f / 60f)
		{
			float end = Time.unscaledTime + maxSeconds;
			while (!done())
			{
				if (Time.unscaledTime >= end || QuitRequested) return false;
				Frame(dt);
			}
			return true;
		}

		internal static void Quit() { QuitRequested = true; }

		#endregion

		#region Input

		public static void PressKey(KeyCode key) { Input.Queue(() => Input.SetKey(key, true)); }
		public static void ReleaseKey(KeyCode key) { Input.Queue(() => Input.SetKey(key, false)); }
		public static void MouseDown(Vector2 position) { Input.Queue(() => Input.SetMouse(position, true)); }
		public static void MouseUp(Vector2 position) { Input.Queue(() => Input.SetMouse(position, false)); }
		public static void MouseMove(Vector2 position) { Input.Queue(() => Input.SetMouse(position, Input.GetMouseButton(0))); }
		/// <summary>The touches of the next frames (phases as given), until set again; the first also moves the mouse as a device does.</summary>
		public static void SetTouches(params Touch[] touches) { Input.Queue(() => Input.SetTouches(touches)); }

		#endregion

		#region Object lifetime

		internal static void Register(GameObject go) { if (!_objects.Contains(go)) _objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects() { return _objects.Where(g => !g.destroyed).ToList(); }

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			return _objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed);
		}

		private static List<MonoBehaviour> Live(Func<MonoBehaviour, bool> which)
		{
			return Behaviours().Where(b => b.enabled && b.gameObject.activeInHierarchy && which(b)).ToList();
		}

		internal static void Wake(Component component)
		{
			var b = component as MonoBehaviour;
			if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Messages.Send(b, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (var t in go.transform.Subtree().ToList())
			{
				if (t.gameObject != go && !t.gameObject.activeSelf) continue;
				foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive) Wake(b);
					else
					{
						b.StopAllCoroutines();
						b.CancelInvoke();
						if (b.enabled) Messages.Send(b, "OnDisable", null);
					}
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour b, bool enabled)
		{
			if (enabled) Wake(b);
			else Messages.Send(b, "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float delay) { _pendingDestroy.Add((obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var t in go.transform.Subtree().Reverse().ToList())
				{
					foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c);
					t.gameObject.destroyed = true;
					_objects.Remove(t.gameObject);
				}
				go.transform.Detach();
				return;
			}
			var component = obj as Component;
			if (component == null) { obj.destroyed = true; return; }
			DestroyComponent(component);
			component.gameObject.components.Remove(component);
		}

		private static void DestroyComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && b.awoken && !b.destroyed)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Messages.Send(b, "OnDisable", null);
				Messages.Send(b, "OnDestroy", null);
				b.StopAllCoroutines();
				b.CancelInvoke();
			}
			c.destroyed = true;
		}

		#endregion
	}
}
