// Stand-in for Unity's coroutines and yield instructions (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame { }
	public sealed class WaitForFixedUpdate { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		float resumeAt;
		int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			root = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool Ready()
		{
			if (!(waitingFor is WaitForEndOfFrame) && Time.frameCount == frame) return false;
			switch (waitingFor)
			{
				case WaitForSeconds w: return Time.time >= resumeAt - 1e-5f;
				case Coroutine c: return c.done;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				case WWW www: return www.isDone;
				default: return true;
			}
		}

		internal void Advance()
		{
			frame = Time.frameCount;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
				waitingFor = y;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}
}
