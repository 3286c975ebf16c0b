// Stand-in for the engine's MonoBehaviour: coroutines and Invoke on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal readonly IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		/// <summary>Runs to the next yield, when what it waits for is over.</summary>
		internal void Step(bool endOfFrame)
		{
			if (done || !Ready(endOfFrame)) return;
			waitingFor = null;
			while (stack.Count > 0)
			{
				bool moved;
				try
				{
					moved = stack.Peek().MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!moved) { stack.Pop(); continue; }
				var current = stack.Peek().Current;
				if (current is IEnumerator) { stack.Push((IEnumerator)current); continue; }
				waitingFor = current;
				yieldFrame = Host.frameCount;
				if (current is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
			done = true;
		}

		private bool Ready(bool endOfFrame)
		{
			if (waitingFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
			if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
			return Host.frameCount > yieldFrame;
		}

		private int yieldFrame = -1;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal readonly List<(string name, float at, float repeat)> invokes = new List<(string, float, float)>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Messages.Find(GetType(), methodName);
			if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Begin((IEnumerator)Messages.Invoke(this, method, value), methodName);
		}

		private Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine, methodName);
			coroutines.Add(coroutine);
			coroutine.Step(false);
			if (coroutine.done) coroutines.Remove(coroutine);
			return coroutine;
		}

		public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
		public void StopAllCoroutines() { Stop(c => true); }

		private void Stop(Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(which).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal void StepCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList())
			{
				if (!coroutines.Contains(c) || destroyed || !gameObject.activeInHierarchy) continue;
				c.Step(endOfFrame);
				if (c.done) coroutines.Remove(c);
			}
		}

		public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, -1)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.name == methodName); }

		internal void RunInvokes()
		{
			foreach (var due in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			{
				if (destroyed || !invokes.Remove(due)) continue;
				if (due.repeat > 0) invokes.Add((due.name, due.at + due.repeat, due.repeat));
				var method = Messages.Find(GetType(), due.name);
				if (method == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + due.name + " couldn't be called.");
				else Messages.Invoke(this, method, null);
			}
		}
	}
}
