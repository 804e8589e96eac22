// Stand-in for the Unity engine (UnityEngine): Resources.Load over the Resources/ folder beside the program, and the prefab description parser.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		// <path>.txt gives a TextAsset, <path>.prefab a prefab template (the same object until Engine.Reset).
		public static Object Load(string path)
		{
			if (s_Cache.TryGetValue(path, out Object o) && o)
				return o;
			// Only a .txt or a .prefab file in a Resources folder beside the program is found,
			// with the .txt tried first, and anything else gives null; Unity loads every kind of
			// asset placed in its Resources folders, such as textures and materials.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
				o = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
			else if (File.Exists(file + ".prefab"))
				o = Prefab.Parse(File.ReadAllLines(file + ".prefab"), path);
			else
				return null;
			s_Cache[path] = o;
			return o;
		}

		public static T Load<T>(string path) where T : Object
		{
			Object o = Load(path);
			if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
				return go.GetComponent<T>();
			// When T is a component type, the root's component is returned; otherwise the loaded
			// object is cast. So if a .txt and a .prefab share a path, Load<GameObject> gives null
			// here, whereas Unity's typed load looks for an asset of type T at that path.
			return o as T;
		}
	}

	// Reads a prefab description (see DESIGN.md "Prefab descriptions") into a template tree.
	internal static class Prefab
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static readonly HashSet<string> s_Indexed = new HashSet<string>();

		internal static GameObject Parse(string[] lines, string path)
		{
			List<GameObject> nodes = new List<GameObject>();
			List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
			List<string[]> sets = new List<string[]>();
			List<GameObject> setNodes = new List<GameObject>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				List<string> tokens = Tokenize(raw, out int indent);
				if (tokens.Count == 0)
					continue;
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent)
					stack.RemoveAt(stack.Count - 1);
				string name = tokens[0].TrimEnd(':');
				GameObject go = new GameObject(name, true);
				if (stack.Count > 0)
					go.transform.Link(stack[stack.Count - 1].Value.transform);
				else if (root == null)
					root = go;
				else
					throw new FormatException("Prefab " + path + ": a second root object: " + name);
				stack.Add(new KeyValuePair<int, GameObject>(indent, go));
				nodes.Add(go);
				for (int i = 1; i < tokens.Count; i++)
				{
					int eq = tokens[i].IndexOf('=');
					if (eq < 0)
					{
						Type t = FindType(tokens[i], path);
						if (t != typeof(Transform))
							Engine.Attach(go, t);
						continue;
					}
					string left = tokens[i].Substring(0, eq);
					int dot = left.LastIndexOf('.');
					sets.Add(new[] { left.Substring(0, dot), left.Substring(dot + 1), tokens[i].Substring(eq + 1) });
					setNodes.Add(go);
				}
			}
			for (int i = 0; i < sets.Count; i++)
			{
				GameObject go = setNodes[i];
				string type = sets[i][0], member = sets[i][1], value = sets[i][2];
				if (type == "GameObject" && member == "active")
				{
					go.m_ActiveSelf = bool.Parse(value);
					continue;
				}
				object target = go;
				if (type != "GameObject")
				{
					Type t = FindType(type, path);
					target = go.GetComponent(t) ?? Engine.Attach(go, t);
				}
				SetMember(target, member, value, go, nodes, path);
			}
			foreach (GameObject go in nodes)
				foreach (Component c in go.m_Components)
					Bind(c, nodes, 0);
			return root;
		}

		// Splits on blanks outside double quotes (which are dropped); '#' outside quotes starts a comment.
		static List<string> Tokenize(string line, out int indent)
		{
			indent = 0;
			while (indent < line.Length && line[indent] == ' ')
				indent++;
			List<string> tokens = new List<string>();
			StringBuilder sb = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char ch in line.Substring(indent))
			{
				if (ch == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (!quoted && ch == '#')
					break;
				else if (!quoted && char.IsWhiteSpace(ch))
				{
					if (any || sb.Length > 0)
						tokens.Add(sb.ToString());
					sb.Clear();
					any = false;
				}
				else
					sb.Append(ch);
			}
			if (any || sb.Length > 0)
				tokens.Add(sb.ToString());
			return tokens;
		}

		static void SetMember(object target, string member, string value, GameObject self, List<GameObject> nodes, string path)
		{
			for (Type k = target.GetType(); k != null; k = k.BaseType)
			{
				FieldInfo f = k.GetField(member, Fields);
				if (f != null)
				{
					f.SetValue(target, Convert(value, f.FieldType, self, nodes, path));
					return;
				}
				PropertyInfo p = k.GetProperty(member, Fields);
				if (p != null && p.CanWrite)
				{
					p.SetValue(target, Convert(value, p.PropertyType, self, nodes, path));
					return;
				}
			}
			throw new FormatException("Prefab " + path + ": no member " + member + " on " + target.GetType().Name);
		}

		static object Convert(string s, Type t, GameObject self, List<GameObject> nodes, string path)
		{
			if (t == typeof(string))
				return s;
			if (t == typeof(bool))
				return bool.Parse(s);
			if (t.IsEnum)
				return Enum.Parse(t, s, true);
			if (t.IsPrimitive)
				return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color))
			{
				float[] f = new float[4];
				string[] parts = s.Split(',');
				for (int i = 0; i < parts.Length && i < 4; i++)
					f[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
				if (t == typeof(Vector2))
					return new Vector2(f[0], f[1]);
				if (t == typeof(Vector3))
					return new Vector3(f[0], f[1], f[2]);
				if (t == typeof(Vector4))
					return new Vector4(f[0], f[1], f[2], f[3]);
				return new Color(f[0], f[1], f[2], parts.Length > 3 ? f[3] : 1f);
			}
			Type element = ElementType(t);
			if (element != null)
			{
				string[] parts = s.Length == 0 ? new string[0] : s.Split(',');
				IList list = t.IsArray ? Array.CreateInstance(element, parts.Length) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < parts.Length; i++)
				{
					object v = Convert(parts[i].Trim(), element, self, nodes, path);
					if (t.IsArray)
						list[i] = v;
					else
						list.Add(v);
				}
				return list;
			}
			if (t == typeof(GameObject))
				return nodes.Find(n => n.m_Name == s) ?? new GameObject(s, true);
			if (typeof(Object).IsAssignableFrom(t))
			{
				// A component found in the prefab, else a blank placeholder of that name outside the scene.
				GameObject go = typeof(Component).IsAssignableFrom(t) ? nodes.Find(n => n.m_Name == s) : null;
				Object o = go != null ? go.GetComponent(t) : null;
				if (o == null)
				{
					o = (Object)Activator.CreateInstance(t, true);
					o.name = s;
				}
				return o;
			}
			// NGUI's EventDelegate: "Type.Method", the target being the nearest object up the tree with that component.
			ConstructorInfo ctor = t.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) });
			if (ctor != null)
			{
				int dot = s.LastIndexOf('.');
				Type type = FindType(s.Substring(0, dot), path);
				for (Transform x = self.transform; x != null; x = x.m_Parent)
				{
					Component c = x.m_GameObject.GetComponent(type);
					if (c != null)
						return ctor.Invoke(new object[] { c, s.Substring(dot + 1) });
				}
				throw new FormatException("Prefab " + path + ": no " + type.Name + " above " + self.m_Name);
			}
			throw new FormatException("Prefab " + path + ": cannot read a " + t.Name + " from " + s);
		}

		internal static Type ElementType(Type t)
		{
			if (t.IsArray)
				return t.GetElementType();
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static bool IsSceneRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

		// Every null (or empty list/array) scene-reference field takes the first prefab object of the field's name.
		static void Bind(object target, List<GameObject> nodes, int depth)
		{
			for (Type k = target.GetType(); !Engine.IsEngineBase(k); k = k.BaseType)
			{
				foreach (FieldInfo f in k.GetFields(Fields))
				{
					if (!Engine.IsSerialized(f, false))
						continue;
					Type t = f.FieldType, element = ElementType(t);
					object v = f.GetValue(target);
					if (IsSceneRef(t) || (element != null && IsSceneRef(element)))
					{
						if ((v == null || (v is IList l && l.Count == 0)) && nodes.Find(n => n.m_Name == f.Name) is GameObject go)
						{
							object b = BindValue(go, t, element);
							if (b != null)
								f.SetValue(target, b);
						}
					}
					else if (depth < 4 && element == null && Engine.IsSerializableClass(t))
					{
						if (v == null && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
						{
							v = Activator.CreateInstance(t, true);
							f.SetValue(target, v);
						}
						if (v != null)
							Bind(v, nodes, depth + 1);
					}
				}
			}
		}

		static object BindValue(GameObject go, Type t, Type element)
		{
			if (element == null)
				return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
			List<object> items = new List<object>();
			foreach (Transform child in go.transform.m_Children)
			{
				object item = element == typeof(GameObject) ? child.m_GameObject : (object)child.m_GameObject.GetComponent(element);
				if (item != null)
					items.Add(item);
			}
			IList list = t.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < items.Count; i++)
			{
				if (t.IsArray)
					list[i] = items[i];
				else
					list.Add(items[i]);
			}
			return list;
		}

		// Component types by simple (or full) name, across loaded assemblies and, transitively, the ones they reference.
		internal static Type FindType(string name, string path)
		{
			if (s_Types.TryGetValue(name, out Type t))
				return t;
			List<Assembly> pending = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			HashSet<string> seen = new HashSet<string>();
			for (int i = 0; i < pending.Count; i++)
			{
				Assembly asm = pending[i];
				if (asm.IsDynamic || IsSystem(asm.GetName().Name) || !seen.Add(asm.FullName))
					continue;
				if (s_Indexed.Add(asm.FullName))
					Index(asm);
				if (s_Types.ContainsKey(name))
					break;
				foreach (AssemblyName an in asm.GetReferencedAssemblies())
				{
					if (IsSystem(an.Name))
						continue;
					try
					{
						pending.Add(Assembly.Load(an));
					}
					catch (Exception)
					{
					}
				}
			}
			if (s_Types.TryGetValue(name, out t))
				return t;
			throw new FormatException("Prefab " + path + ": unknown component type " + name);
		}

		static void Index(Assembly asm)
		{
			Type[] types;
			try
			{
				types = asm.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			foreach (Type x in types)
			{
				if (x != null && typeof(Component).IsAssignableFrom(x))
				{
					s_Types.TryAdd(x.Name, x);
					s_Types.TryAdd(x.FullName, x);
				}
			}
		}

		static bool IsSystem(string n) => n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit") || n == "mscorlib" || n == "netstandard";
	}
}
