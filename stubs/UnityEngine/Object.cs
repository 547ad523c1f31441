// Stand-in for the Unity engine: Object (identity, destroyed-as-null, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => id;

		// ---- Instantiate ----
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, true, position, rotation);

		static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var o = (Object)original.MemberwiseClone();
				o.id = ++nextId;
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var comps = new List<Component>();
			GameObject root = CopyTree(src, null, map, comps);
			foreach (var s in comps)
			{
				var d = (Component)map[s];
				CopyFields(s, d, map);
				d.Cloned();
			}
			root.name = src.name + "(Clone)";
			var rt = root.transform;
			rt.localPosition = place ? pos : src.transform.position;
			rt.localRotation = place ? rot : src.transform.rotation;
			Engine.Wake(new[] { root });
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> comps)
		{
			var g = new GameObject(s.name);
			g.tag = s.tag; g.layer = s.layer; g.activeSelfField = s.activeSelfField;
			map[s] = g;
			var t = g.transform;
			map[s.transform] = t;
			t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (var c in s.components)
			{
				if (c is Transform) continue;
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)d).en = b.en;
				g.Attach(d);
				map[c] = d;
				comps.Add(c);
			}
			foreach (var ch in s.transform.children.ToArray()) CopyTree(ch.gameObject, t, map, comps);
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// Unlike Unity, this stub copies every instance field, private unserialized ones
			// included. Unity's Instantiate copies only serialized fields and leaves the others at
			// their defaults.
			for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		// References into the original hierarchy point at the copies; arrays, lists and dictionaries are new.
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Array a && a.Rank == 1)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			var type = v.GetType();
			if (type.IsGenericType && v is IList l)
			{
				var n = (IList)Activator.CreateInstance(type);
				foreach (var x in l) n.Add(Remap(x, map));
				return n;
			}
			if (type.IsGenericType && v is IDictionary d)
			{
				var n = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in d) n[Remap(e.Key, map)] = Remap(e.Value, map);
				return n;
			}
			return v;
		}

		// ---- Destroy ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.AddDestroy(obj, t);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			// This stub keeps the root of any hierarchy it is given. Unity applies
			// DontDestroyOnLoad only to root objects and warns when given a child.
			if (g != null) g.transform.root.gameObject.keep = true;
		}
	}

}
