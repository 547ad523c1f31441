// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started, onEnabled;
		public bool useGUILayout = true;

		/// <summary>
		/// Unlike Unity, this stub starts the routine even when the owner's object is inactive.
		/// Unity refuses to start it there and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		int frame;
		double until;
		Coroutine waitFor;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal bool Ready => Time.frameCount > frame && Time.t + 1e-6 >= until && (waitFor == null || waitFor.done);

		// Runs the routine (and any routine it yields) up to its next wait.
		internal void Advance()
		{
			while (!done)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				frame = Time.frameCount; until = 0; waitFor = null;
				if (y is IEnumerator inner) { stack.Push(inner); continue; }
				if (y is Coroutine c) { if (c.done) continue; waitFor = c; return; }
				if (y is WaitForSeconds w) until = Time.t + w.seconds;
				return;
			}
		}
	}
}
