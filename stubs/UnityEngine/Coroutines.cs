// Stand-in for Unity's coroutine types: Coroutine, the yield instructions and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal object waiting;
		internal bool done;
		int yieldFrame;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Contains(IEnumerator routine) { return stack.Contains(routine); }

		internal void Wait(object instruction)
		{
			waiting = instruction;
			yieldFrame = Time.frameCount;
			if (instruction is WaitForSeconds w) resumeAt = Time.time + w.seconds;
		}

		internal bool Ready()
		{
			switch (waiting)
			{
				case WaitForEndOfFrame _: return true;
				case WaitForSeconds _: return Time.time >= resumeAt - 1e-5f;
				case Coroutine c: return c.done;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction custom: return !custom.keepWaiting;
				default: return yieldFrame < Time.frameCount;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until - 1e-5f; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool doneField;
		public bool allowSceneActivation = true;
		public int priority;
		public float progress { get; internal set; }
		public bool isDone { get { return doneField; } }
		/// <summary>
		/// A handler added after Finish is never called, whereas Unity calls a handler registered
		/// on a finished operation at once.
		/// </summary>
		public event Action<AsyncOperation> completed;

		internal void Finish()
		{
			progress = 1f;
			doneField = true;
			completed?.Invoke(this);
		}
	}
}
