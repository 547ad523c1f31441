// Stand-in for the Unity engine: GameObject (components, activity, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, prefabFlag, keep;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.all.Add(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy => activeSelfField && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		internal bool IsPrefab => prefabFlag || (transform.parentT != null && transform.parentT.gameObject.IsPrefab);
		internal bool Live => !destroyed && activeInHierarchy && !IsPrefab;

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			var before = Engine.LiveSubtree(this);
			activeSelfField = value;
			Engine.Refresh(this, before);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && !r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (Live) Engine.Wake(new[] { this });
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T x && !c.destroyed) return x;
			return default(T);
		}
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		IEnumerable<GameObject> Below(bool includeInactive)
		{
			yield return this;
			foreach (var ch in transform.children.ToArray())
				if (includeInactive || ch.gameObject.activeSelf)
					foreach (var g in ch.gameObject.Below(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		/// <summary>
		/// The object itself is always searched, even when it is inactive, whereas Unity with
		/// includeInactive false finds nothing under an inactive root.
		/// </summary>
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (var g in Below(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

		// ---- shortcuts ----
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		// ---- messages ----
		public void SendMessage(string methodName) => Message(methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Message(methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Message(methodName, null, false, options);

		void Message(string name, object value, bool withArg, SendMessageOptions options)
		{
			if (!Deliver(name, value, withArg) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		bool Deliver(string name, object value, bool withArg)
		{
			bool any = false;
			if (!activeInHierarchy || destroyed) return false;
			foreach (var c in components.ToArray()) if (!c.destroyed) any |= Engine.Send(c, name, value, withArg);
			return any;
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (var g in Engine.all.ToArray())
					if (g.Live && g.transform.parentT == null && g.name == parts[0])
					{
						var t = g.transform.Find(parts[1]);
						if (t != null && t.gameObject.Live) return t.gameObject;
					}
				return null;
			}
			return Engine.all.ToArray().FirstOrDefault(g => g.Live && g.name == name);
		}
		/// <summary>
		/// An undefined tag simply finds nothing here, whereas Unity throws for a tag that is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.all.ToArray().FirstOrDefault(g => g.Live && g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.all.ToArray().Where(g => g.Live && g.tag == tag).ToArray();
	}
}
