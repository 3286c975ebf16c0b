// Stand-in for the engine's rendering and animation components: they keep the state the game sets, for the host to read back; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			_colors = new Dictionary<string, Color>(source._colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { _colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color value;
			_colors.TryGetValue(propertyName, out value);
			return value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material _material;
		[NonSerialized] private bool _ownMaterial;

		// The first read gives this renderer its own copy of the assigned material, as the engine does.
		public Material material
		{
			get
			{
				if (!_ownMaterial && _material != null) _material = new Material(_material);
				_ownMaterial = true;
				return _material;
			}
			set
			{
				_material = value;
				_ownMaterial = false;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>The line's points, as SetVertexCount and SetPosition leave them.</summary>
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position)
		{
			if (index < positions.Length) positions[index] = position;
			else Debug.LogError("LineRenderer.SetPosition index out of bounds!");
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order.</summary>
		public readonly List<string> triggers = new List<string>();
		/// <summary>The last value set for each bool, float and integer parameter.</summary>
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}
}
