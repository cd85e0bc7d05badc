// A stand-in for the Unity engine: EngineHost is the host's side (not Unity API); World is the engine's object
// list, message dispatch, Instantiate/Destroy and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_prefsPath;
		static readonly List<Exception> s_exceptions = new List<Exception>();

		public static void Reset() { World.Reset(); }

		public static void RegisterScene(string name, Action build) { World.scenes[name] = build; }
		public static void LoadScene(string name) { World.LoadScene(name); }
		public static string CurrentScene { get { return World.currentScene; } }
		public static void BuildScene(Action build) { World.RunLoadMode(build); }

		public static void Step(float dt = 1f / 30f) { World.Step(dt); }
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			double end = World.time + seconds;
			while (World.time < end - 1e-6 && !QuitRequested) World.Step(dt);
		}

		public static bool QuitRequested { get; internal set; }
		public static Dictionary<string, float> ClipLengths { get; } = new Dictionary<string, float>();

		public static GameObject MakeAsset(string path, Action<GameObject> build)
		{
			GameObject root;
			World.assetDepth++;
			try
			{
				int i = path.LastIndexOf('/');
				root = new GameObject(i < 0 ? path : path.Substring(i + 1));
				build(root);
			}
			finally { World.assetDepth--; }
			Resources.registered[path] = root;
			return root;
		}

		public static void RegisterAsset(string path, Object asset) { Resources.registered[path] = asset; }

		public static Vector3 MousePosition { get; set; }
		public static void MouseDown() { Input.mouseHeld = true; Input.mouseDown = true; }
		public static void MouseUp() { Input.mouseHeld = false; Input.mouseUp = true; }
		public static void KeyDown(KeyCode k) { Input.keysHeld.Add(k); Input.keysDown.Add(k); }
		public static void KeyUp(KeyCode k) { Input.keysHeld.Remove(k); Input.keysUp.Add(k); }

		public static void Click(Vector2 screenPoint)
		{
			MousePosition = screenPoint;
			MouseDown();
			Step();
			MouseUp();
			Step();
		}

		public static void TapKey(KeyCode k)
		{
			KeyDown(k);
			Step();
			KeyUp(k);
			Step();
		}

		public static List<Touch> Touches { get; } = new List<Touch>();
		public static Vector3 Acceleration { get; set; }

		public static Vector2 ScreenCenter(GameObject button)
		{
			Rect r = button.guiTexture.GetScreenRect();
			return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		}

		/// <summary>
		/// Only target gets the message; in Unity both colliding objects receive one, so each side
		/// takes its own call here.
		/// </summary>
		public static void CollisionEnter(GameObject target, GameObject other, Vector3 point) { World.Deliver(target, "OnCollisionEnter", MakeCollision(other, point)); }
		public static void CollisionStay(GameObject target, GameObject other, Vector3 point) { World.Deliver(target, "OnCollisionStay", MakeCollision(other, point)); }
		public static void CollisionExit(GameObject target, GameObject other, Vector3 point) { World.Deliver(target, "OnCollisionExit", MakeCollision(other, point)); }
		public static void BecameVisible(GameObject go) { World.Deliver(go, "OnBecameVisible", null); }
		public static void BecameInvisible(GameObject go) { World.Deliver(go, "OnBecameInvisible", null); }

		static Collision MakeCollision(GameObject other, Vector3 point)
		{
			return new Collision { m_other = other, m_contacts = new ContactPoint[] { new ContactPoint { m_point = point } } };
		}

		public static List<Exception> Exceptions { get { return s_exceptions; } }
		public static void ClearExceptions() { s_exceptions.Clear(); }
		public static List<string> Log { get; } = new List<string>();

		public static string PlayerPrefsPath
		{
			get { return s_prefsPath; }
			set
			{
				s_prefsPath = value;
				if (!string.IsNullOrEmpty(value) && File.Exists(value)) PlayerPrefs.LoadFile(value);
			}
		}

		internal static void ResetHostState()
		{
			s_prefsPath = null;
			s_exceptions.Clear();
			Log.Clear();
			QuitRequested = false;
			ClipLengths.Clear();
			MousePosition = Vector3.zero;
			Touches.Clear();
			Acceleration = Vector3.zero;
		}
	}

	internal static class World
	{
		class InvokeEntry
		{
			public MonoBehaviour target;
			public MethodInfo method;
			public double due;
			public float rate;
			public bool repeat;
			public long seq;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Component> Components = new List<Component>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();
		static long order;
		internal static int assetDepth, loadDepth;
		internal static string pendingLoad, currentScene;
		internal static double time;
		internal static float deltaTime;
		internal static int frame;

		internal static bool BuildingAsset { get { return assetDepth > 0; } }

		internal static void AddObject(GameObject go) { Objects.Add(go); }

		internal static void AttachComponent(GameObject go, Component c)
		{
			c.m_go = go;
			c.m_order = ++order;
			go.m_components.Add(c);
			Components.Add(c);
		}

		static bool Live(Component c) { return !c.m_destroyed && !c.m_go.m_asset; }

		static bool Updating(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			return mb != null && mb.m_started && mb.m_enabled && Live(mb) && mb.m_go.activeInHierarchy;
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, Type argType)
		{
			var key = (type, name, argType);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
					if (ps.Length == 0 && found == null) found = m;
				}
			}
			methodCache[key] = found;
			return found;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine(e);
			EngineHost.Exceptions.Add(e);
		}

		static void Call(Component c, MethodInfo m, object arg)
		{
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
			catch (Exception e) { Report(e); }
		}

		internal static void Send(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMethod(c.GetType(), name, arg == null ? null : arg.GetType());
			if (m != null) Call(c, m, arg);
		}

		internal static void Deliver(GameObject target, string name, object arg)
		{
			if (!target || target.m_asset || !target.activeInHierarchy) return;
			foreach (Component c in target.m_components.ToArray())
				if (!c.m_destroyed) Send(c, name, arg);
		}

		// ---- Awake ----

		static void Awake(Component c)
		{
			if (c.m_awoken) return;
			c.m_awoken = true;
			// Only Awake is sent; Unity also sends OnEnable to an enabled behaviour right after
			// Awake, which this stub never does.
			Send(c, "Awake");
		}

		internal static void WakeAdded(Component c)
		{
			if (loadDepth == 0 && Live(c) && c.m_go.activeInHierarchy) Awake(c);
		}

		internal static void WakeSubtree(GameObject go)
		{
			if (loadDepth > 0 || go.m_asset || !go.activeInHierarchy) return;
			List<Component> list = new List<Component>();
			CollectUnawoken(go.transform, list);
			list.Sort((a, b) => a.m_order.CompareTo(b.m_order));
			foreach (Component c in list)
				if (Live(c) && c.m_go.activeInHierarchy) Awake(c);
		}

		static void CollectUnawoken(Transform t, List<Component> list)
		{
			if (!t.m_go.m_activeSelf) return;
			foreach (Component c in t.m_go.m_components)
				if (!c.m_awoken) list.Add(c);
			foreach (Transform child in t.m_children) CollectUnawoken(child, list);
		}

		internal static void RunLoadMode(Action build)
		{
			loadDepth++;
			try { build(); }
			finally { loadDepth--; }
			if (loadDepth > 0) return;
			// as Unity wakes a deserialised scene: every component not yet awake on an active object, in creation order
			for (int i = 0; i < Components.Count; i++)
			{
				Component c = Components[i];
				if (!c.m_awoken && Live(c) && c.m_go.activeInHierarchy) Awake(c);
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string name, float delay, float rate)
		{
			if (target.m_go == null || target.m_go.m_asset || target.m_destroyed) return;
			MethodInfo m = FindMethod(target.GetType(), name, null);
			if (m == null)
			{
				Report(new MissingMethodException("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called."));
				return;
			}
			invokes.Add(new InvokeEntry { target = target, method = m, due = time + delay, rate = rate, repeat = rate > 0, seq = ++order });
		}

		internal static void CancelInvoke(MonoBehaviour target, string name)
		{
			invokes.RemoveAll(e => e.target == target && e.method.Name == name);
		}

		static void RunInvokes()
		{
			while (true)
			{
				InvokeEntry next = null;
				foreach (InvokeEntry e in invokes)
					if (e.due <= time + 1e-6 && (next == null || e.due < next.due || (e.due == next.due && e.seq < next.seq))) next = e;
				if (next == null) return;
				if (next.target.m_destroyed) { invokes.Remove(next); continue; }
				if (next.repeat) next.due += next.rate;
				else invokes.Remove(next);
				Call(next.target, next.method, null);
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object shallow = original.ShallowCopy();
				shallow.m_name = original.m_name + "(Clone)";
				return shallow;
			}
			GameObject src = go != null ? go : comp.m_go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyHierarchy(src, null, map);
			copy.m_name = src.m_name + "(Clone)";
			copy.transform.m_localPosition = src.transform.position;
			copy.transform.m_localRotation = src.transform.rotation;
			foreach (KeyValuePair<object, object> kv in map)
			{
				Component oc = kv.Key as Component;
				if (oc == null || oc is Transform) continue;
				CopyFields(oc, (Component)kv.Value, map);
			}
			WakeSubtree(copy);
			return go != null ? copy : (Object)map[comp];
		}

		static GameObject CopyHierarchy(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.m_name);
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.m_activeSelf = src.m_activeSelf;
			Transform t = go.transform, st = src.transform;
			t.m_localPosition = st.m_localPosition;
			t.m_localRotation = st.m_localRotation;
			t.m_localScale = st.m_localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				AttachComponent(go, cc);
				map[c] = cc;
			}
			foreach (Transform child in st.m_children) CopyHierarchy(child.m_go, t, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Every instance field, private ones included, is copied here, and plain class objects
			// other than arrays and lists stay shared with the original; Unity clones through
			// serialization, so fields it does not serialize start at their defaults there.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, MapValue(f.GetValue(from), map));
			Behaviour b = from as Behaviour;
			if (b != null) ((Behaviour)to).m_enabled = b.m_enabled;
			to.OnCloned();
		}

		// references into the copied hierarchy point at the copies; arrays and lists are copied
		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
				{
					int[] idx = new int[a.Rank];
					for (int n = 0; n < a.Length; n++)
					{
						int rest = n;
						for (int d = a.Rank - 1; d >= 0; d--) { int len = a.GetLength(d); idx[d] = rest % len + a.GetLowerBound(d); rest /= len; }
						copy.SetValue(MapValue(a.GetValue(idx), map), idx);
					}
				}
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)v) list.Add(MapValue(o, map));
				return list;
			}
			return v;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void DestroyNow(Object obj, bool messages)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				CollectObjects(go.transform, all);
				// Only OnDestroy is sent; Unity sends OnDisable first to enabled behaviours on
				// active objects.
				if (messages)
					foreach (GameObject g in all)
						foreach (Component c in g.m_components.ToArray())
							if (c.m_awoken && Live(c)) Send(c, "OnDestroy");
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components) c.m_destroyed = true;
				}
			}
			else if (comp != null)
			{
				// Destroying a Transform does nothing here; Unity refuses it too, but logs an
				// error.
				if (comp is Transform) return;
				if (messages && comp.m_awoken && Live(comp)) Send(comp, "OnDestroy");
				comp.m_destroyed = true;
				comp.m_go.m_components.Remove(comp);
			}
			else obj.m_destroyed = true;
		}

		static void CollectObjects(Transform t, List<GameObject> all)
		{
			all.Add(t.m_go);
			foreach (Transform c in t.m_children) CollectObjects(c, all);
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o, true);
			}
			Purge();
		}

		static void Purge()
		{
			Objects.RemoveAll(g => g.m_destroyed);
			Components.RemoveAll(c => c.m_destroyed);
			invokes.RemoveAll(e => e.target.m_destroyed);
		}

		// ---- scenes and frames ----

		internal static void LoadScene(string name)
		{
			Action build;
			// An unregistered name throws here, and Step reports the exception for a LoadLevel;
			// Unity logs an error that the level could not be loaded.
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Level '" + name + "' is not registered with EngineHost.RegisterScene");
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_asset && go.transform.m_parent == null) DestroyNow(go, true);
			pendingDestroy.RemoveAll(o => !o);
			Purge();
			currentScene = name;
			RunLoadMode(build);
		}

		internal static void Step(float dt)
		{
			// Only Start and Update are sent; Unity also calls FixedUpdate and LateUpdate each
			// frame and runs physics, whose collision messages here come only from the EngineHost
			// collision calls.
			frame++;
			time += dt;
			deltaTime = dt;

			// Start once, before the first Update, for enabled scripts on active objects
			for (int i = 0; i < Components.Count; i++)
			{
				MonoBehaviour mb = Components[i] as MonoBehaviour;
				if (mb == null || mb.m_started || !mb.m_awoken || !mb.m_enabled || !Live(mb) || !mb.m_go.activeInHierarchy) continue;
				mb.m_started = true;
				Send(mb, "Start");
			}

			// components added, enabled or activated during the Updates wait for the next frame (as Unity's late additions)
			int count = Components.Count;
			bool[] updating = new bool[count];
			for (int i = 0; i < count; i++) updating[i] = Updating(Components[i]);
			for (int i = 0; i < count; i++)
				if (updating[i] && Updating(Components[i])) Send((MonoBehaviour)Components[i], "Update");

			RunInvokes();

			count = Components.Count;
			for (int i = 0; i < count; i++)
			{
				Animation a = Components[i] as Animation;
				if (a != null && a.m_enabled && Live(a) && a.m_go.activeInHierarchy) a.Advance(dt);
			}

			ProcessDestroys();

			if (pendingLoad != null)
			{
				string level = pendingLoad;
				pendingLoad = null;
				try { LoadScene(level); }
				catch (Exception e) { Report(e); }
			}
			Input.ClearEdges();
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			Objects.Clear();
			Components.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			pendingLoad = null;
			currentScene = null;
			time = 0;
			deltaTime = 0;
			frame = 0;
			loadDepth = 0;
			assetDepth = 0;
			Input.Clear();
			PlayerPrefs.values.Clear();
			Resources.Clear();
			Screen.width = 800;
			Screen.height = 480;
			EngineHost.ResetHostState();
		}
	}
}
