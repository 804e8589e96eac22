// Stand-in for the Unity engine (UnityEngine): GameObject and Transform (hierarchy, activation, components, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		// A prefab template (from Resources.Load): outside the scene, no life cycle.
		internal readonly bool m_Template;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object", false)
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool template)
		{
			m_Name = name;
			m_Template = template;
			m_Transform = new Transform { m_GameObject = this };
			m_Components.Add(m_Transform);
			(template ? Engine.s_Templates : Engine.s_Objects).Add(this);
		}

		/// <summary>
		/// Any string is accepted here, while Unity throws a UnityException when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here, while Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			Component c = Engine.Attach(this, componentType);
			Engine.Refresh(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			Collect(this, list, true, false);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		// Like Unity, inactive objects (and their children) are skipped unless includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy)
				Collect(this, list, includeInactive, true);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive, bool children)
		{
			foreach (Component c in go.m_Components)
				if (c is T t && !c.m_Destroyed)
					list.Add(t);
			if (children)
				foreach (Transform child in go.m_Transform.m_Children)
					if (includeInactive || child.m_GameObject.m_ActiveSelf)
						Collect(child.m_GameObject, list, includeInactive, true);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy)
					continue;
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		// Sent to every component of this object that has the method (private ones too).
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in m_Components.ToArray())
				found |= Engine.Call(c, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Sent to this object and all its children, active ones only.
		public void BroadcastMessage(string methodName, object value = null)
		{
			if (!Broadcast(this, methodName, value) && activeInHierarchy)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy)
				return false;
			bool found = false;
			foreach (Component c in go.m_Components.ToArray())
				found |= Engine.Call(c, methodName, value);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				found |= Broadcast(child.m_GameObject, methodName, value);
			return found;
		}

		// Active scene objects only (not prefab templates).
		public static GameObject Find(string name)
		{
			// The name is matched as a whole string, so a name with '/' is never walked as a path,
			// as Unity's GameObject.Find does; it can only match an object whose own name contains
			// '/'.
			foreach (GameObject go in Engine.s_Objects)
				if (!go.m_Destroyed && go.m_Name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_Position;
		internal Quaternion m_Rotation = Quaternion.identity;
		internal Vector3 m_Scale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if ((object)parent == m_Parent)
				return;
			for (Transform t = parent; t != null; t = t.m_Parent)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make " + name + " a child of itself or of its children.");
					return;
				}
			}
			bool wasActive = m_GameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Link(parent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				m_Scale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != m_GameObject.activeInHierarchy)
				Engine.RefreshTree(m_GameObject);
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		// Changes the hierarchy only (no position keeping, no life cycle).
		internal void Link(Transform parent)
		{
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent != null)
				parent.m_Children.Add(this);
		}

		public Vector3 localPosition
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		public Quaternion localRotation
		{
			get { return m_Rotation; }
			set { m_Rotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_Scale; }
			set { m_Scale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_Rotation.eulerAngles; }
			set { m_Rotation = Quaternion.Euler(value); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_Position, m_Rotation, m_Scale);
				return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 position
		{
			get { return m_Parent == null ? m_Position : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_Position); }
			set { m_Position = m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_Rotation : m_Parent.rotation * m_Rotation; }
			set { m_Rotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale => m_Parent == null ? m_Scale : Vector3.Scale(m_Parent.lossyScale, m_Scale);

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		// Local space, as Unity's default Space.Self.
		public void Rotate(Vector3 axis, float angle)
		{
			m_Rotation = m_Rotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Rotate(Vector3 eulers)
		{
			m_Rotation = m_Rotation * Quaternion.Euler(eulers);
		}

		public int childCount => m_Children.Count;
		/// <summary>
		/// An index outside the children gives the List indexer's ArgumentOutOfRangeException,
		/// while Unity throws a UnityException saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) => m_Children[index];

		public void SetAsLastSibling()
		{
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
				m_Parent.m_Children.Add(this);
			}
		}

		// Direct children by name; '/' separates the steps of a path.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}
}
