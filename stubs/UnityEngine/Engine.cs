// Stand-in for the Unity engine: the frame loop, scene loading, object lifecycle and messages (host-facing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static string pendingLoad;
		static readonly HashSet<long> touching = new HashSet<long>();

		public static bool Building { get; private set; }
		public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed && !g.IsPrefab).ToList();

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (var g in all.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.keep && !g.prefabFlag) Kill(g);
			Application.loadedLevelName = name;
			Building = true;
			try { build(); }
			finally { Building = false; }
			Wake(all.Where(g => g.transform.parentT == null).ToList());
		}

		public static GameObject Prefab(GameObject go)
		{
			var before = LiveSubtree(go);
			go.prefabFlag = true;
			Refresh(go, before);
			return go;
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / 0.02f);
			for (int i = 0; i < n; i++) Step(0.02f);
		}

		public static void Step(float dt = 0.02f)
		{
			Time.Advance(dt);
			GUI.BeginFrame();
			// Unlike Unity, a step sends no FixedUpdate or LateUpdate. It sends only Start, Update
			// and OnGUI, with coroutines and triggers run between Update and OnGUI.
			foreach (var mb in Behaviours())
				if (Runs(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
			var list = Behaviours();
			foreach (var mb in list) if (Runs(mb) && mb.started) Send(mb, "Update");
			TickCoroutines();
			CheckTriggers();
			foreach (var mb in Behaviours())
				if (Runs(mb)) { GUI.BeforeOnGUI(); Send(mb, "OnGUI"); }
			GUI.EndFrame();
			DestroyDue();
			if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; LoadScene(n); }
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (var g in all)
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			all.Clear(); coroutines.Clear(); pendingDestroy.Clear(); touching.Clear();
			pendingLoad = null; Building = false;
			Time.Reset(); Input.Reset(); GUI.Reset(); Debug.Lines.Clear();
			Application.quit = false; Application.loadedLevelName = ""; Screen.showCursor = true;
		}

		// ---- lifecycle ----
		static List<MonoBehaviour> Behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (var g in all.ToArray())
				if (g.Live) foreach (var c in g.components) if (c is MonoBehaviour mb) l.Add(mb);
			return l;
		}
		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.Live;

		internal static List<GameObject> Subtree(GameObject g)
		{
			var l = new List<GameObject>();
			void Walk(GameObject x) { l.Add(x); foreach (var c in x.transform.children.ToArray()) Walk(c.gameObject); }
			Walk(g);
			return l;
		}
		internal static List<GameObject> LiveSubtree(GameObject g) => Subtree(g).Where(x => x.Live).ToList();

		// Wakes every live object under the roots: Awake for all, then OnEnable for all.
		internal static void Wake(IEnumerable<GameObject> roots)
		{
			if (Building) return;
			var gos = roots.SelectMany(Subtree).ToList();
			foreach (var g in gos)
				foreach (var c in g.components.ToArray())
					if (!c.awoken && !c.destroyed && g.Live)
					{
						c.awoken = true;
						if (c is MonoBehaviour) FillSerialized(c, 0);
						c.Live();
						Send(c, "Awake");
					}
			foreach (var g in gos)
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.onEnabled && !mb.destroyed && g.Live)
					{
						mb.onEnabled = true;
						Send(mb, "OnEnable");
					}
		}

		// As the engine's serializer does: serialized fields are never null (empty arrays and lists, "", new [Serializable] objects).
		static void FillSerialized(object o, int depth)
		{
			for (var t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(o) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (depth < 5 && ft.IsClass && ft.Assembly != typeof(object).Assembly && !ft.IsAbstract && !ft.IsGenericType && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						var v = Activator.CreateInstance(ft);
						FillSerialized(v, depth + 1);
						f.SetValue(o, v);
					}
				}
		}

		internal static void Sleep(IEnumerable<GameObject> gos)
		{
			var set = new HashSet<GameObject>(gos, ReferenceEqualityComparer.Instance);
			foreach (var g in set)
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
			foreach (var co in coroutines) if (set.Contains(co.owner.gameObject)) co.done = true;
		}

		internal static void Refresh(GameObject g, List<GameObject> before)
		{
			Sleep(before.Where(x => !x.Live));
			Wake(new[] { g });
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.gameObject.Live) return;
			if (mb.enabled && !mb.onEnabled) { mb.onEnabled = true; Send(mb, "OnEnable"); }
			else if (!mb.enabled && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
		}

		internal static void AddDestroy(Object o, float t) => pendingDestroy.Add(new KeyValuePair<Object, double>(o, Time.t + t));

		static void DestroyDue()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var due = pendingDestroy.Where(p => Time.t + 1e-6 >= p.Value).ToList();
				if (due.Count == 0) return;
				pendingDestroy.RemoveAll(p => Time.t + 1e-6 >= p.Value);
				foreach (var p in due) Kill(p.Key);
			}
		}

		internal static void Kill(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is Transform t) o = t.gameObject;
			if (o is GameObject go)
			{
				var list = Subtree(go);
				Sleep(list);
				foreach (var g in list)
					foreach (var c in g.components.ToArray())
						if (c.awoken) Send(c, "OnDestroy");
				foreach (var g in list)
				{
					g.destroyed = true;
					foreach (var c in g.components) c.destroyed = true;
				}
				var p = go.transform.parentT;
				if (p != null) p.children.RemoveAll(x => ReferenceEquals(x, go.transform));
				all.RemoveAll(g => g.destroyed);
			}
			else if (o is Component comp)
			{
				if (comp is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
				if (comp.awoken) Send(comp, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.RemoveAll(x => ReferenceEquals(x, comp));
			}
			else o.destroyed = true;
		}

		// ---- coroutines and invokes ----
		static void TickCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (!co.done && (co.owner.destroyed || !co.owner.gameObject.Live)) co.done = true;
				if (!co.done && co.Ready) co.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- triggers ----
		static void CheckTriggers()
		{
			var cols = new List<Collider>();
			foreach (var g in all.ToArray())
				if (g.Live) foreach (var c in g.components) if (c is Collider col && col.enabled) cols.Add(col);
			var now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!(a.isTrigger || b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject)) continue;
					if (!a.bounds.Intersects(b.bounds)) continue;
					long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if (touching.Contains(key)) continue;
					// Only OnTriggerEnter is sent, once when a pair first overlaps. Unlike Unity,
					// there is no OnTriggerStay or OnTriggerExit, and neither side needs a
					// Rigidbody.
					SendAll(a.gameObject, "OnTriggerEnter", b);
					SendAll(b.gameObject, "OnTriggerEnter", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void SendAll(GameObject g, string name, object arg)
		{
			if (!g.Live) return;
			foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, name, arg, true);
		}

		// ---- messages by reflection ----
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			MethodInfo[] ms;
			if (cache.TryGetValue((t, name), out ms)) return ms;
			var l = new List<MethodInfo>();
			for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (var m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
			return cache[(t, name)] = l.ToArray();
		}

		// Calls the named method on a script (any access level, 0 or 1 parameter); false when it has none.
		internal static bool Send(Component c, string name, object arg = null, bool withArg = false)
		{
			if (!(c is MonoBehaviour mb)) return false;
			var ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo pick = null;
			foreach (var m in ms)
			{
				var ps = m.GetParameters();
				if (withArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
				if (!withArg && ps.Length == 0) { pick = m; break; }
			}
			if (pick == null) pick = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms[0];
			var pars = pick.GetParameters();
			var pt = pars.Length == 1 ? pars[0].ParameterType : null;
			if (withArg && arg is string str && pt != typeof(string) && (pt.IsPrimitive || pt.IsEnum))
				try { arg = pt.IsEnum ? Enum.Parse(pt, str, true) : Convert.ChangeType(str, pt, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
			object[] args = pars.Length == 0 ? null : new[] { withArg ? arg : (pars[0].HasDefaultValue ? pars[0].DefaultValue : null) };
			try
			{
				var r = pick.Invoke(c, args);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}
	}
}
