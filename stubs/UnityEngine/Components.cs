// Stand-in for the Unity engine: screen elements, renderers, materials, particles and audio.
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
	}

	public class GUITexture : GUIElement
	{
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
		public int fontSize;
		public Vector2 pixelOffset;
		public override Rect GetScreenRect(Camera camera = null)
		{
			var p = transform.position;
			float size = fontSize > 0 ? fontSize : 16;
			// The width is guessed as half the font size per character, unlike Unity, which
			// measures the font's glyphs.
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - size, (text ?? "").Length * size * 0.5f, size);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { name = "Default-Material"; }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; props = new Dictionary<string, object>(source.props); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;
		// Like the engine: .material gives this renderer its own copy, .sharedMaterial the shared one.
		public Material material
		{
			get { if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; } return shared; }
			set { shared = value; own = true; }
		}
		public Material sharedMaterial => shared;
		internal override void Cloned() => own = false;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startLifetime = 1f, duration = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		double playedAt, aliveUntil = -1;

		internal override void Live() { if (playOnAwake) Play(false); }
		public void Play(bool withChildren = true)
		{
			playing = true; playedAt = Time.t;
			aliveUntil = loop ? double.PositiveInfinity : Time.t + Math.Max(duration, startLifetime);
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
		}
		/// <summary>
		/// withChildren is ignored and life is judged by time alone, unlike Unity, which checks for
		/// live particles, including the children's when asked.
		/// </summary>
		public bool IsAlive(bool withChildren = true) => Time.t < aliveUntil;
		public bool isPlaying => playing && (loop || Time.t < playedAt + duration);
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		bool playing;
		double playedAt;

		internal override void Live() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play() { playing = true; playedAt = Time.t; }
		public bool isPlaying => playing && (loop || Time.t < playedAt + (clip != null ? clip.length : 0f));
	}
}
