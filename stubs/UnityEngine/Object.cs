// Stand-in for the engine's object model: objects that read as null once destroyed, game objects with
// components and a hierarchy, and Instantiate copying a whole hierarchy as the engine serializes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int _nextId;
		[NonSerialized] private readonly int _id = ++_nextId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return _id; }

		private static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return _id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Given a child object, or a component on one, this marks the root of its hierarchy to
			// be kept. Unity keeps only root game objects and, for anything else, logs a warning
			// and does nothing.
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; }); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Host.LiveObjects().Where(g => g.activeInHierarchy))
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool keepOnLoad;
		[NonSerialized] internal bool isAsset;
		private bool _activeSelf = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Host.BuildingAssets;
			AddComponent(typeof(Transform));
			if (!isAsset) Host.Register(this);
			foreach (var type in components) AddComponent(type);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !isAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
		}

		internal void SetActiveSilently(bool value) { _activeSelf = value; }

		public bool CompareTag(string value) { return tag == value; }
		/// <summary>
		/// A tag that was never defined gives null in this stub, the same as a tag no live object
		/// carries, whereas Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
		/// <summary>
		/// The name is compared whole, whereas Unity also accepts a path of names joined by slashes
		/// and walks the hierarchy to find it.
		/// </summary>
		public static GameObject Find(string name) { return Host.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var needed in new[] { req.m_Type0, req.m_Type1 })
				{
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			var component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			if (activeInHierarchy) Host.Wake(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			component.name = name;
			components.Add(component);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.Subtree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				received |= Messages.Send(behaviour, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		[NonSerialized] private GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string value) { return gameObject.CompareTag(value); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour) Host.EnabledChanged((MonoBehaviour)this, value);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	/// <summary>The engine's message lookup: by name, most derived type first, any visibility.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (_cache.TryGetValue((type, name), out found)) return found;
			for (var t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			return _cache[(type, name)] = found;
		}

		internal static bool Send(MonoBehaviour target, string name, object arg)
		{
			var method = Find(target.GetType(), name);
			if (method == null) return false;
			Invoke(target, method, arg);
			return true;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo method, object arg)
		{
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}

	/// <summary>Instantiate: copies a hierarchy's serialized state and points inner references at the copies.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Action<Transform> place)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject root = null;
			foreach (var source in go.transform.Subtree().Select(t => t.gameObject).ToList())
			{
				var clone = new GameObject(source == go ? source.name + "(Clone)" : source.name, false) { tag = source.tag, layer = source.layer };
				clone.SetActiveSilently(source.activeSelf);
				map[source] = clone;
				foreach (var component in source.components)
				{
					var copy = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.Attach(copy);
					map[component] = copy;
					pairs.Add((component, copy));
				}
				if (source == go) root = clone;
				else ((GameObject)map[source.transform.parent.gameObject]).transform.AdoptSilently(clone.transform);
			}
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			root.transform.parentTransform = null;
			place?.Invoke(root.transform);
			foreach (var t in root.transform.Subtree()) Host.Register(t.gameObject);
			if (root.activeInHierarchy) Host.ActivationChanged(root, true);
			return (Object)map[original];
		}

		private static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (IsStandIn(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		private static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in Fields(from.GetType()))
			{
				object value;
				if (Copy(f.GetValue(from), f.FieldType, IsStandIn(f.DeclaringType), map, out value)) f.SetValue(to, value);
			}
		}

		// False where the engine would not serialize the value: the copy keeps its own default.
		private static bool Copy(object value, Type type, bool standIn, Dictionary<object, object> map, out object result)
		{
			result = value;
			// A null reference stays null on the copy. Unity cannot store null for a plain
			// serializable class, so after Instantiate such a field holds a new default instance.
			if (value == null || type.IsPrimitive || type.IsEnum || value is string) return true;
			if (value is Object)
			{
				object mapped;
				if (map.TryGetValue(value, out mapped)) result = mapped;
				return true;
			}
			var valueType = value.GetType();
			// Arrays and lists are copied here at any depth of nesting. Unity does not serialize
			// an array or list whose elements are themselves arrays or lists, so on a Unity clone
			// such a field keeps its default.
			if (valueType.IsArray)
			{
				var source = (Array)value;
				var array = Array.CreateInstance(valueType.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					if (Copy(source.GetValue(i), valueType.GetElementType(), standIn, map, out item)) array.SetValue(item, i);
				}
				result = array;
				return true;
			}
			if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(valueType);
				foreach (var element in (IList)value)
				{
					object item;
					list.Add(Copy(element, valueType.GetGenericArguments()[0], standIn, map, out item) ? item : null);
				}
				result = list;
				return true;
			}
			bool serializable = valueType.IsDefined(typeof(SerializableAttribute), false);
			if (valueType.IsValueType && (IsStandIn(valueType) || !serializable)) return serializable || standIn;
			if (!serializable) return standIn;
			object copy;
			// Through the map, two fields that share one instance still share one copy, and a
			// cycle ends at the copy already made. The copy also keeps the value's runtime type.
			// Unity stores plain serializable classes inline by declared field type, so shared
			// instances become separate copies and a subclass instance becomes the declared type.
			if (map.TryGetValue(value, out copy)) { result = copy; return true; }
			copy = valueType.IsValueType || valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(valueType, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(valueType);
			map[value] = copy;
			CopyFields(value, copy, map);
			result = copy;
			return true;
		}
	}
}
