// Stand-in for the Unity engine: screen elements, renderers, materials, particles, audio and lights.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		// Screen rectangle: the transform's x and y in viewport units, plus the pixel inset or offset (localScale is ignored).
		public virtual Rect GetScreenRect(Camera camera = null)
		{
			var p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}
		public bool HitTest(Vector3 screenPosition, Camera camera = null) => enabled && gameObject.activeInHierarchy && GetScreenRect(camera).Contains(screenPosition);
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override Rect GetScreenRect(Camera camera = null)
		{
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Material material = new Material();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1f, tabSize = 4f;
		public bool richText = true;
		public override Rect GetScreenRect(Camera camera = null)
		{
			var p = transform.position;
			float size = fontSize > 0 ? fontSize : 16;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - size, (text ?? "").Length * size * 0.5f, size);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f, lineSpacing = 1f, offsetZ;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
		public bool richText = true;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { name = "Default-Material"; }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; props = new Dictionary<string, object>(source.props); }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; else props[prop] = c; }
		public Color GetColor(string prop) => prop == "_Color" ? color : props.TryGetValue(prop, out var v) ? (Color)v : Color.clear;
		public void SetFloat(string prop, float f) => props[prop] = f;
		public float GetFloat(string prop) => props.TryGetValue(prop, out var v) ? (float)v : 0f;
		public bool HasProperty(string prop) => prop == "_Color" || props.ContainsKey(prop);
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows = true, receiveShadows = true;
		public int sortingOrder;
		Material shared;
		bool own;
		// Like the engine: .material gives this renderer its own copy, .sharedMaterial the shared one.
		public Material material
		{
			get { if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; } return shared; }
			set { shared = value; own = true; }
		}
		public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => new[] { shared }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
		internal override void Cloned() => own = false;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startLifetime = 1f, duration = 1f, startSize = 1f, startSpeed = 5f, startDelay, emissionRate = 10f, playbackSpeed = 1f, gravityModifier;
		public bool loop, playOnAwake = true, enableEmission = true;
		public int maxParticles = 1000;
		bool playing;
		double playedAt, aliveUntil = -1;

		internal override void Live() { if (playOnAwake) Play(false); }
		public void Play(bool withChildren = true)
		{
			playing = true; playedAt = Time.t;
			aliveUntil = loop ? double.PositiveInfinity : Time.t + Math.Max(duration, startLifetime);
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
		}
		public void Stop(bool withChildren = true)
		{
			playing = false;
			aliveUntil = Math.Min(aliveUntil, Time.t + startLifetime);
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false);
		}
		public void Pause(bool withChildren = true) => playing = false;
		public void Clear(bool withChildren = true) => aliveUntil = Math.Min(aliveUntil, Time.t);
		public void Emit(int count) { aliveUntil = Math.Max(aliveUntil, Time.t + startLifetime); }
		public bool IsAlive(bool withChildren = true) => Time.t < aliveUntil;
		public bool isPlaying => playing && (loop || Time.t < playedAt + duration);
		public bool isStopped => !isPlaying && !IsAlive();
		public float time => playing ? (float)(Time.t - playedAt) : 0f;
		public int particleCount => IsAlive() ? 1 : 0;
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public int frequency = 44100, channels = 1;
		public int samples => (int)(length * frequency);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool mute, loop, playOnAwake = true;
		public AudioClip lastOneShot;
		bool playing;
		double playedAt;

		internal override void Live() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play() { playing = true; playedAt = Time.t; }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) => lastOneShot = c;
		public bool isPlaying => playing && (loop || Time.t < playedAt + (clip != null ? clip.length : 0f));
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { }
	}

	public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
	}
}
