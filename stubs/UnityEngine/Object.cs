// Stand-in for the Unity engine (UnityEngine): Object, Component, Behaviour, MonoBehaviour, ScriptableObject, attributes and coroutine types.
using System;
using System.Collections;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() => m_Name;

		internal virtual void SetName(string value)
		{
			m_Name = value;
		}

		public static Object Instantiate(Object original) => Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		/// <summary>
		/// The body is empty here. In Unity this keeps the target's root GameObject from being
		/// destroyed when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

		// Like Unity: a destroyed object compares equal to null and is false.
		public static implicit operator bool(Object exists) => !IsNull(exists);

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		// Life cycle state: Awake called, Start called, OnEnable called (and no OnDisable since).
		internal bool m_Awoken, m_Started, m_Running;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetName() => m_GameObject != null ? m_GameObject.name : m_Name;

		internal override void SetName(string value)
		{
			if (m_GameObject != null)
				m_GameObject.name = value;
			else
				m_Name = value;
		}

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public void SendMessage(string methodName, object value = null)
		{
			m_GameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_GameObject != null)
					Engine.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this)
				Engine.StopCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.s_Coroutines.ToArray())
				if (c.owner == this && c.routine == routine)
					Engine.StopCoroutine(c);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.s_Invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.s_Time + time });
		}

		public void CancelInvoke()
		{
			Engine.s_Invokes.RemoveAll(i => i.target == this);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T so = (T)Activator.CreateInstance(typeof(T), true);
			Engine.Call(so, "Awake");
			Engine.Call(so, "OnEnable");
			return so;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done, eof;
		internal int resumeFrame, eofFrame, lastFrame = -1;
		internal double until;
		// waitCo: the coroutine this one waits for; child: the same when it was started from a yielded IEnumerator.
		internal Coroutine waitCo, child;
		internal AsyncOperation waitOp;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int doneFrame;

		public bool allowSceneActivation { get; set; } = true;
		public bool isDone => Time.frameCount >= doneFrame && allowSceneActivation;
		public float progress => isDone ? 1f : Time.frameCount >= doneFrame ? 0.9f : 0f;
	}
}
