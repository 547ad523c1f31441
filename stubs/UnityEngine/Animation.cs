// Stand-in for the Unity engine: legacy Animation (clips, states, play time) and the Animator state machine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f, frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class AnimationState
	{
		internal Animation owner;
		internal double startedAt;
		public string name;
		public AnimationClip clip;
		public float speed = 1f, weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length => clip != null ? clip.length : 1f;
		public float time
		{
			get => owner.IsPlaying(name) ? (float)(Time.t - startedAt) * speed : 0f;
			set => startedAt = Time.t - (speed != 0 ? value / speed : 0);
		}
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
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
		public bool playAutomatically = true, animatePhysics;

		public AnimationClip clip { get => defaultClip ?? (defaultClip = new AnimationClip()); set => defaultClip = value; }

		// A state the animation lacks is made on the spot, with a one-second clip of that name.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					var c = defaultClip != null && defaultClip.name == name ? defaultClip : new AnimationClip { name = name };
					states[name] = s = new AnimationState { owner = this, name = name, clip = c };
				}
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) => states[newName] = new AnimationState { owner = this, name = newName, clip = c };
		public void RemoveClip(string name) => states.Remove(name);
		public AnimationClip GetClip(string name) => states.TryGetValue(name, out var s) ? s.clip : null;
		public int GetClipCount() => states.Count;
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();

		public bool Play() => Play(defaultClip != null ? defaultClip.name : current ?? "");
		public bool Play(PlayMode mode) => Play();
		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			var s = this[name];
			current = name; playing = true;
			s.enabled = true; s.startedAt = Time.t;
			return true;
		}
		public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(name);
		public void Blend(string name, float targetWeight = 1f, float fadeLength = 0.3f) => Play(name);
		public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
		public void Stop() { playing = false; foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string name) { if (name == current) Stop(); }
		public void Rewind() { if (current != null) this[current].startedAt = Time.t; }
		public void Sample() { }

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
		internal string state;
		public int nameHash, fullPathHash, shortNameHash, tagHash;
		public float normalizedTime, length;
		public bool loop;
		public bool IsName(string name) => name == state || state.EndsWith("." + name) || name.EndsWith("." + state);
		public bool IsTag(string tag) => false;
	}

	public class Animator : Behaviour
	{
		Dictionary<int, object> parameters = new Dictionary<int, object>();
		string state = "";
		double stateAt;
		public float speed = 1f;
		public bool applyRootMotion;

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

		public void HostSetState(string stateName) { state = stateName; stateAt = Time.t; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => HostSetState(stateName);
		public void CrossFade(string stateName, float transitionDuration, int layer = -1) => HostSetState(stateName);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			int h = StringToHash(state);
			return new AnimatorStateInfo { state = state, nameHash = h, fullPathHash = h, shortNameHash = h, length = 1f, normalizedTime = (float)(Time.t - stateAt) * speed };
		}
		public bool IsInTransition(int layerIndex) => false;

		T Get<T>(int id) => parameters.TryGetValue(id, out var v) && v is T t ? t : default(T);
		public void SetBool(string name, bool v) => parameters[StringToHash(name)] = v;
		public void SetBool(int id, bool v) => parameters[id] = v;
		public bool GetBool(string name) => Get<bool>(StringToHash(name));
		public bool GetBool(int id) => Get<bool>(id);
		public void SetFloat(string name, float v) => parameters[StringToHash(name)] = v;
		public void SetFloat(int id, float v) => parameters[id] = v;
		public void SetFloat(string name, float v, float dampTime, float deltaTime) => SetFloat(name, v);
		public float GetFloat(string name) => Get<float>(StringToHash(name));
		public float GetFloat(int id) => Get<float>(id);
		public void SetInteger(string name, int v) => parameters[StringToHash(name)] = v;
		public void SetInteger(int id, int v) => parameters[id] = v;
		public int GetInteger(string name) => Get<int>(StringToHash(name));
		public int GetInteger(int id) => Get<int>(id);
		public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
		public void SetTrigger(int id) => parameters[id] = true;
		public void ResetTrigger(string name) => parameters[StringToHash(name)] = false;
		public void ResetTrigger(int id) => parameters[id] = false;

	}
}
