// Stand-in for the LeanTween tweening plug-in: tweens that the engine's frame loop moves, eases and completes.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear, easeInQuad, easeOutQuad, easeInCubic, easeOutCubic, easeOutQuart, easeInExpo, easeInBack, easeOutBack
}

public class LTDescr
{
	internal GameObject go;
	internal bool dead;
	Func<Vector4> get;
	Action<Vector4> set;
	Vector4 from, to;
	float time, delay, passed;
	bool started, fromSet, realTime, loop, pingPong, completeOnRepeat, backwards;
	LeanTweenType ease = LeanTweenType.linear;
	Action<float> onUpdate;
	Action<Color> onUpdateColor;
	Action onComplete;

	internal LTDescr(GameObject go, Vector4 to, float time, Func<Vector4> get, Action<Vector4> set)
	{
		this.go = go; this.to = to; this.time = time; this.get = get; this.set = set;
	}

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
	public LTDescr setOnUpdateColor(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { realTime = useEstimatedTime; return this; }
	public LTDescr setLoopPingPong() { loop = pingPong = true; return this; }
	public LTDescr setLoopClamp() { loop = true; pingPong = false; return this; }
	public LTDescr setOnCompleteOnRepeat(bool isOn) { completeOnRepeat = isOn; return this; }
	public LTDescr setFrom(float from) { return From(new Vector4(from, 0f, 0f, 0f)); }
	public LTDescr setFromColor(Color from) { return From(from); }

	LTDescr From(Vector4 v) { from = v; fromSet = true; return this; }

	// One frame of the tween; false when it has ended.
	internal bool Step()
	{
		if (go == null) return false;
		float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f) return true;
			dt = -delay;
		}
		if (!started)
		{
			started = true;
			if (!fromSet) from = get();
		}
		passed += dt;
		float p = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
		float e = Ease(backwards ? 1f - p : p);
		Vector4 v = new Vector4(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e, from.w + (to.w - from.w) * e);
		if (set != null) set(v);
		if (onUpdate != null) onUpdate(v.x);
		if (onUpdateColor != null) onUpdateColor(v);
		if (p < 1f) return true;
		if (!loop)
		{
			if (onComplete != null) onComplete();
			return false;
		}
		passed = Mathf.Max(passed - time, 0f);
		backwards ^= pingPong;
		if (completeOnRepeat && onComplete != null) onComplete();
		return !dead;
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case LeanTweenType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			default: return t;
		}
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Host.Ticked += Tick;
		Host.Resetting += tweens.Clear;
	}

	static void Tick()
	{
		foreach (LTDescr t in tweens.ToArray())
			if (!t.dead && !t.Step())
			{
				t.dead = true;
				tweens.Remove(t);
			}
	}

	static LTDescr Add(GameObject go, Vector4 to, float time, Func<Vector4> get, Action<Vector4> set)
	{
		var t = new LTDescr(go, to, time, get, set);
		tweens.Add(t);
		return t;
	}

	static LTDescr Vec(GameObject go, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
	{
		return Add(go, new Vector4(to.x, to.y, to.z, 0f), time, () => { Vector3 v = get(); return new Vector4(v.x, v.y, v.z, 0f); },
			v => set(new Vector3(v.x, v.y, v.z)));
	}

	static LTDescr Axis(GameObject go, float to, float time, Func<float> get, Action<float> set)
	{
		return Add(go, new Vector4(to, 0f, 0f, 0f), time, () => new Vector4(get(), 0f, 0f, 0f), v => set(v.x));
	}

	public static void cancel(GameObject go)
	{
		foreach (LTDescr t in tweens)
			if (t.go == go) t.dead = true;
		tweens.RemoveAll(t => t.dead);
	}

	public static LTDescr value(GameObject go, float from, float to, float time)
	{
		return Add(go, new Vector4(to, 0f, 0f, 0f), time, null, null).setFrom(from);
	}

	public static LTDescr value(GameObject go, Color from, Color to, float time)
	{
		return Add(go, to, time, null, null).setFromColor(from);
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Vec(go, to, time, () => t.position, v => t.position = v);
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Vec(go, to, time, () => t.localPosition, v => t.localPosition = v);
	}

	public static LTDescr moveX(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Axis(go, to, time, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z));
	}

	public static LTDescr moveY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Axis(go, to, time, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z));
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Axis(go, to, time, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z));
	}

	public static LTDescr moveLocalZ(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Axis(go, to, time, () => t.localPosition.z, z => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z));
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Vec(go, to, time, () => t.localScale, v => t.localScale = v);
	}

	public static LTDescr rotateZ(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Axis(go, to, time, () => t.eulerAngles.z, z => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, z));
	}

	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Vec(go, to, time, () => t.localEulerAngles, v => t.localEulerAngles = v);
	}

	// Tints what the object renders: a 2D toolkit sprite or text, else a sprite renderer, else the renderer's material.
	public static LTDescr color(GameObject go, Color to, float time)
	{
		// The 2D Toolkit branches belong to this stub only: the public LeanTween plug-in does not
		// depend on the 2D Toolkit plug-in, so its color tween has no case for tk2dSprite or
		// tk2dTextMesh.
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
		Renderer renderer = go.GetComponent<Renderer>();
		return Add(go, to, time,
			() => sprite != null ? sprite.color : text != null ? text.color : spriteRenderer != null ? spriteRenderer.color : renderer.material.color,
			v =>
			{
				if (sprite != null) sprite.color = v;
				else if (text != null) text.color = v;
				else if (spriteRenderer != null) spriteRenderer.color = v;
				else renderer.material.color = v;
			});
	}
}
