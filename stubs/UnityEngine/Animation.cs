// Stand-in for the Unity engine: legacy Animation (clips, states, play time) and the Animator state machine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal Animation owner;
		internal double startedAt;
		public AnimationClip clip;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length => clip != null ? clip.length : 1f;
		internal WrapMode Wrap => wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default;
		internal AnimationState Copy(Animation o) { var s = (AnimationState)MemberwiseClone(); s.owner = o; return s; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip defaultClip;
		string current;
		bool playing;
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		public AnimationClip clip { get => defaultClip ?? (defaultClip = new AnimationClip()); set => defaultClip = value; }

		// A state the animation lacks is made on the spot, with a one-second clip of that name.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name gets a new state here, so this never gives null, unlike Unity,
				// which gives null for a name it lacks.
				if (!states.TryGetValue(name, out s))
				{
					var c = defaultClip != null && defaultClip.name == name ? defaultClip : new AnimationClip { name = name };
					states[name] = s = new AnimationState { owner = this, clip = c };
				}
				return s;
			}
		}
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();

		public bool Play() => Play(defaultClip != null ? defaultClip.name : current ?? "");
		public bool Play(string name)
		{
			var s = this[name];
			current = name; playing = true;
			s.startedAt = Time.t;
			// Always true in this stub. Unity's Play gives false when the clip cannot be played.
			return true;
		}
		public void Stop() => playing = false;

		// Playing until a non-looping clip has run its length at its speed.
		public bool isPlaying
		{
			get
			{
				if (!playing || current == null) return false;
				var s = this[current];
				var w = s.Wrap;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || s.speed == 0) return true;
				return (Time.t - s.startedAt) * System.Math.Abs(s.speed) < s.length;
			}
		}
		public bool IsPlaying(string name) => name == current && isPlaying;

		internal override void Live() { if (playAutomatically && defaultClip != null && enabled) Play(); }
		internal override void Cloned()
		{
			states = states.ToDictionary(p => p.Key, p => p.Value.Copy(this));
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		Dictionary<int, object> parameters = new Dictionary<int, object>();
		string state = "";
		public float speed = 1f;

		// Deterministic 32-bit FNV-1a hash of the name.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name) { h ^= c; h *= 16777619; }
				return (int)h;
			}
		}

		public void HostSetState(string stateName) => state = stateName;
		/// <summary>
		/// layerIndex is ignored; the state is whatever HostSetState last set, unlike Unity, which
		/// reports each layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = StringToHash(state) };

		T Get<T>(int id) => parameters.TryGetValue(id, out var v) && v is T t ? t : default(T);
		public void SetBool(string name, bool v) => parameters[StringToHash(name)] = v;
		public void SetBool(int id, bool v) => parameters[id] = v;
		public bool GetBool(string name) => Get<bool>(StringToHash(name));
	}
}
