// Stand-in for the Unity engine (UnityEngine): the host's handle (StandIn.Engine) and the machinery that runs scripts as Unity does (life cycle, frames, coroutines, Instantiate, Destroy, triggers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Engine
	{
		public static readonly List<string> Logs = new List<string>();
		public static bool QuitRequested;
		public static List<string> LoadedScenes = new List<string>();

		static string s_PersistentDataPath;

		public static string PersistentDataPath
		{
			get { return s_PersistentDataPath ?? (s_PersistentDataPath = NewTempFolder()); }
			set { s_PersistentDataPath = value; }
		}

		internal const int FixedSeed = 12345;
		/// <summary>
		/// Every Step frame lasts exactly 1/60 s of unscaled time, scaled by timeScale for game
		/// time, whereas Unity measures real elapsed time per frame. For example, 60 frames at
		/// timeScale 0.5 advance Time.time by 0.5 s.
		/// </summary>
		const double FrameTime = 1.0 / 60.0, Eps = 1e-6;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<GameObject> s_Templates = new List<GameObject>();
		// Components of scene objects (Transforms aside), in the order they were added.
		internal static readonly List<Component> s_Components = new List<Component>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysPressed = new HashSet<KeyCode>();
		static HashSet<string> s_ActionsDown = new HashSet<string>(), s_ActionsPressed = new HashSet<string>();
		static Dictionary<Collider, List<Collider>> s_Touching = new Dictionary<Collider, List<Collider>>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static bool s_EndOfFrame;

		internal sealed class Invocation
		{
			internal MonoBehaviour target;
			internal string method;
			internal double time;
		}

		// ---- host hooks ----

		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
				MarkDestroyed(go);
			foreach (GameObject go in s_Templates)
				MarkDestroyed(go);
			foreach (Coroutine c in s_Coroutines)
				c.done = true;
			s_Objects.Clear();
			s_Templates.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Touching.Clear();
			s_KeysDown.Clear();
			s_KeysPressed.Clear();
			s_ActionsDown.Clear();
			s_ActionsPressed.Clear();
			Time.s_Time = Time.s_UnscaledTime = 0;
			Time.frameCount = 0;
			Time.deltaTime = Time.unscaledDeltaTime = (float)FrameTime;
			Time.timeScale = 1f;
			// Unlike Unity, which seeds Random differently on each run, Reset fixes the seed so
			// random sequences repeat from one run to the next.
			UnityEngine.Random.seed = FixedSeed;
			Logs.Clear();
			Resources.s_Cache.Clear();
			LoadedScenes.Clear();
			QuitRequested = false;
			// Each Reset points PersistentDataPath at a new empty temp folder, so saved files do
			// not carry over, whereas Unity's persistent data path stays the same across runs.
			s_PersistentDataPath = NewTempFolder();
		}

		static string NewTempFolder()
		{
			string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void PressKey(KeyCode key)
		{
			s_KeysPressed.Add(key);
		}

		public static void PressAction(string action)
		{
			s_ActionsPressed.Add(action);
		}

		internal static bool IsActionDown(string action) => s_ActionsDown.Contains(action);

		public static void Focus(bool focus)
		{
			SendToAll("OnApplicationFocus", focus);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (Component c in s_Components.ToArray())
				if (c.m_Running)
					Call(c, message, arg);
		}

		// ---- the frame ----

		static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = (float)FrameTime;
			Time.deltaTime = (float)(FrameTime * Time.timeScale);
			Time.s_Time += FrameTime * Time.timeScale;
			Time.s_UnscaledTime += FrameTime;
			s_KeysDown = s_KeysPressed;
			s_KeysPressed = new HashSet<KeyCode>();
			s_ActionsDown = s_ActionsPressed;
			s_ActionsPressed = new HashSet<string>();

			// Unlike Unity, no FixedUpdate or physics step runs here. The only physics is this
			// overlap test, made once per frame before Start and Update.
			Triggers();
			Component[] comps = s_Components.ToArray();
			foreach (Component c in comps)
			{
				if (c.m_Running && !c.m_Started)
				{
					c.m_Started = true;
					Call(c, "Start");
				}
			}
			foreach (Component c in comps)
				if (c.m_Running && c.m_Started)
					Call(c, "Update");

			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (Time.s_Time + Eps < inv.time || !s_Invokes.Remove(inv) || !inv.target)
					continue;
				if (!Call(inv.target, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
			}

			s_Coroutines.RemoveAll(c => c.done);
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.done || co.eof || co.lastFrame == Time.frameCount)
					continue;
				if (co.waitCo != null ? co.waitCo.done : co.waitOp != null ? co.waitOp.isDone : Time.frameCount >= co.resumeFrame && Time.s_Time + Eps >= co.until)
					Resume(co);
			}

			foreach (Component c in comps)
				if (c.m_Running && c.m_Started)
					Call(c, "LateUpdate");

			s_EndOfFrame = true;
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (!co.done && co.eof && co.eofFrame <= Time.frameCount)
					Resume(co);
			s_EndOfFrame = false;

			// Due destroys run after end-of-frame coroutines here, whereas Unity destroys before
			// rendering, so those coroutines still see objects destroyed earlier in the frame.
			// Destroys queued during destruction run in further passes, at most 8 per frame.
			for (int guard = 0; guard < 8; guard++)
			{
				List<KeyValuePair<Object, double>> due = s_Destroys.FindAll(d => Time.s_Time + Eps >= d.Value);
				if (due.Count == 0)
					break;
				s_Destroys.RemoveAll(d => Time.s_Time + Eps >= d.Value);
				foreach (KeyValuePair<Object, double> d in due)
					DestroyNow(d.Key);
			}
			s_Components.RemoveAll(c => c.m_Destroyed);
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_KeysDown = new HashSet<KeyCode>();
			s_ActionsDown = new HashSet<string>();
		}

		// Overlaps of each active trigger (world AABB of the oriented boxes) with the other active colliders.
		static void Triggers()
		{
			List<Collider> live = new List<Collider>();
			List<Vector3> mins = new List<Vector3>(), maxs = new List<Vector3>();
			foreach (Component c in s_Components)
			{
				if (c is Collider col && col.Live && col.WorldBounds(out Vector3 min, out Vector3 max))
				{
					live.Add(col);
					mins.Add(min);
					maxs.Add(max);
				}
			}
			Dictionary<Collider, List<Collider>> now = new Dictionary<Collider, List<Collider>>(ReferenceEqualityComparer.Instance);
			for (int i = 0; i < live.Count; i++)
			{
				if (!live[i].isTrigger)
					continue;
				List<Collider> inside = new List<Collider>();
				for (int j = 0; j < live.Count; j++)
				{
					Vector3 a = mins[i], b = maxs[i], c = mins[j], d = maxs[j];
					// Overlap of world-space boxes, ignoring collider shape and needing no
					// Rigidbody. Unity instead tests real shapes and needs a Rigidbody on one side
					// of the pair.
					if (live[j].m_GameObject != live[i].m_GameObject && a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z)
						inside.Add(live[j]);
				}
				now[live[i]] = inside;
			}
			Dictionary<Collider, List<Collider>> before = s_Touching;
			s_Touching = now;
			// Messages go only to the trigger's own object, and no OnTriggerStay is sent. Unity
			// sends Enter and Exit to both objects, and Stay on each physics step.
			foreach (KeyValuePair<Collider, List<Collider>> pair in now)
			{
				List<Collider> old = before.TryGetValue(pair.Key, out List<Collider> o) ? o : new List<Collider>();
				foreach (Collider other in old)
					if (!pair.Value.Exists(x => ReferenceEquals(x, other)) && pair.Key.Live)
						SendToObject(pair.Key.m_GameObject, "OnTriggerExit", other);
				foreach (Collider other in pair.Value)
					if (!old.Exists(x => ReferenceEquals(x, other)) && pair.Key.Live)
						SendToObject(pair.Key.m_GameObject, "OnTriggerEnter", other);
			}
		}

		static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (!c.m_Destroyed)
					Call(c, message, arg);
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Members))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						found = found ?? m;
			s_Methods[(type, name)] = found;
			return found;
		}

		// Calls a message method (private ones too) if the target has it; an exception is logged, as Unity does.
		internal static bool Call(object target, string method, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
				if (result is IEnumerator routine && target is MonoBehaviour mb)
					StartCoroutine(mb, routine);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			return true;
		}

		// ---- life cycle ----

		internal static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (!go.m_Template)
				s_Components.Add(c);
			return c;
		}

		// Brings a component's state in line with its object: Awake once when active, then OnEnable / OnDisable.
		internal static void Refresh(Component c)
		{
			GameObject go = c.m_GameObject;
			if (c.m_Destroyed || go.m_Template || c is Transform)
				return;
			bool active = go.activeInHierarchy;
			if (active && !c.m_Awoken)
			{
				c.m_Awoken = true;
				Call(c, "Awake");
				if (c.m_Destroyed)
					return;
				active = go.activeInHierarchy;
			}
			bool run = active && (!(c is Behaviour b) || b.m_Enabled);
			if (run && !c.m_Running)
			{
				c.m_Running = true;
				Call(c, "OnEnable");
			}
			else if (!run && c.m_Running)
			{
				c.m_Running = false;
				Call(c, "OnDisable");
			}
			if (!active && c is MonoBehaviour mb)
				StopCoroutines(mb);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				Refresh(c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				RefreshTree(child.m_GameObject);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (owner.m_Destroyed || owner.m_GameObject.m_Template || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			s_Coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			co.waitCo = co.child = null;
			co.waitOp = null;
			co.eof = false;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (co.done)
				return;
			if (!more)
			{
				co.done = true;
				// Whoever waits on it goes on at once, unless it already ran this frame.
				foreach (Coroutine w in s_Coroutines.ToArray())
					if (!w.done && w.waitCo == co && w.lastFrame != Time.frameCount)
						Resume(w);
				return;
			}
			co.resumeFrame = Time.frameCount + 1;
			co.until = 0;
			switch (co.routine.Current)
			{
				case WaitForSeconds w:
					co.until = Time.s_Time + w.seconds;
					break;
				case WaitForEndOfFrame _:
					co.eof = true;
					co.eofFrame = s_EndOfFrame ? Time.frameCount + 1 : Time.frameCount;
					break;
				case Coroutine c:
					co.waitCo = c.done ? null : c;
					break;
				case IEnumerator e:
					Coroutine child = StartCoroutine(co.owner, e);
					if (child != null && !child.done)
						co.waitCo = co.child = child;
					break;
				case AsyncOperation op:
					co.waitOp = op;
					break;
			}
		}

		internal static void StopCoroutine(Coroutine co)
		{
			co.done = true;
			if (co.child != null)
				StopCoroutine(co.child);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines)
				if (ReferenceEquals(c.owner, owner))
					c.done = true;
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			if ((object)obj != null)
				s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
		}

		// Unity's order: OnDisable on the whole hierarchy, then OnDestroy (for what was awoken).
		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed)
				return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			List<Component> comps = new List<Component>();
			GameObject go = obj as GameObject;
			if (go != null)
				Gather(go, comps);
			else if (obj is Component one)
				comps.Add(one);
			foreach (Component c in comps)
			{
				if (c.m_Running)
				{
					c.m_Running = false;
					Call(c, "OnDisable");
				}
				if (c is MonoBehaviour mb)
					StopCoroutines(mb);
			}
			foreach (Component c in comps)
				if (c.m_Awoken && !c.m_Destroyed)
					Call(c, "OnDestroy");
			if (go != null)
			{
				go.transform.Link(null);
				MarkDestroyed(go);
			}
			else if (obj is Component comp)
			{
				comp.m_Destroyed = true;
				comp.m_GameObject?.m_Components.Remove(comp);
			}
			else
				obj.m_Destroyed = true;
		}

		static void Gather(GameObject go, List<Component> comps)
		{
			comps.AddRange(go.m_Components);
			foreach (Transform child in go.transform.m_Children)
				Gather(child.m_GameObject, comps);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				c.m_Running = false;
			}
			foreach (Transform child in go.transform.m_Children)
				MarkDestroyed(child.m_GameObject);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (source == null)
			{
				Object copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.m_Destroyed = false;
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CopyTree(source, map);
			root.m_Name = source.m_Name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component c && !(c is Transform))
				{
					CopyFields(c, pair.Value, map, 0);
					if (c is Behaviour b)
						((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
				}
			}
			if (parent != null)
				root.transform.Link(parent);
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.m_Name) { tag = source.tag, layer = source.layer };
			go.m_ActiveSelf = source.m_ActiveSelf;
			Transform st = source.transform, t = go.transform;
			t.m_Position = st.m_Position;
			t.m_Rotation = st.m_Rotation;
			t.m_Scale = st.m_Scale;
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.m_Components)
				if (!(c is Transform) && !c.m_Destroyed)
					map[c] = Attach(go, c.GetType());
			foreach (Transform child in st.m_Children)
				CopyTree(child.m_GameObject, map).transform.Link(t);
			return go;
		}

		internal static bool IsEngineBase(Type t) => t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component)
			|| t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(GameObject) || t == typeof(Transform);

		static bool IsStub(Type t) => t.Assembly == typeof(Engine).Assembly;

		// What Instantiate copies: for stand-in types every field; for game types what Unity serializes.
		internal static bool IsSerialized(FieldInfo f, bool stub)
		{
			if (f.IsStatic || typeof(Delegate).IsAssignableFrom(f.FieldType))
				return false;
			return stub || (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)));
		}

		internal static bool IsSerializableClass(Type t) => t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
			&& t.IsDefined(typeof(SerializableAttribute), false);

		static void CopyFields(object source, object copy, Dictionary<object, object> map, int depth)
		{
			for (Type k = source.GetType(); !IsEngineBase(k); k = k.BaseType)
			{
				bool stub = IsStub(k);
				foreach (FieldInfo f in k.GetFields(Members))
					if (IsSerialized(f, stub) && CopyValue(f.GetValue(source), map, stub, depth, out object v))
						f.SetValue(copy, v);
			}
		}

		// Objects inside the copied hierarchy are remapped; serializable classes and lists are copied; other values kept.
		static bool CopyValue(object value, Dictionary<object, object> map, bool stub, int depth, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsValueType)
				return true;
			if (value is Object o)
			{
				if (map.TryGetValue(o, out object mapped))
					copy = mapped;
				return true;
			}
			Type t = value.GetType();
			Type element = Prefab.ElementType(t);
			if (element != null)
			{
				IList source = (IList)value;
				IList list = t.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < source.Count; i++)
				{
					CopyValue(source[i], map, stub, depth, out object item);
					if (t.IsArray)
						list[i] = item;
					else
						list.Add(item);
				}
				copy = list;
				return true;
			}
			// Nested serializable classes are copied to 16 levels here, whereas Unity's serializer
			// stops at 10.
			if (depth < 16 && IsSerializableClass(t))
			{
				copy = New(t);
				CopyFields(value, copy, map, depth + 1);
				return true;
			}
			return stub;
		}

		static object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
