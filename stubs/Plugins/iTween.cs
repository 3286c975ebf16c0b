// Stand-in for the iTween plug-in: a rotation shake that fades out over its time, then puts the rotation back.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Keys used: "x", "y", "z" (degrees), "time" (seconds).
	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 start = t.localEulerAngles;
		float x = Get(args, "x"), y = Get(args, "y"), z = Get(args, "z");
		LeanTween.value(target, 1f, 0f, Get(args, "time")).setOnUpdate((float f) =>
			t.localEulerAngles = start + new Vector3(x * Shake(), y * Shake(), z * Shake()) * f);
	}

	static float Shake()
	{
		return UnityEngine.Random.Range(-1f, 1f);
	}

	static float Get(Hashtable args, string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f;
	}
}
