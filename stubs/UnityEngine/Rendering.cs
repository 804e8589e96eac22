// Stand-in for the Unity engine (UnityEngine): rendering data holders (textures, materials, meshes, renderers, lights, projectors, animator, lightmaps); nothing is drawn.
namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear = 1, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp = 1 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum LightRenderMode { Auto = 0, ForcePixel, ForceVertex }

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		// The renderer whose per-renderer copy this is (null for a shared material).
		internal Component owner;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Vector2 mainTextureOffset;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public sealed class Mesh : Object
	{
		internal Component owner;
		// Number of meshes merged into this one by CombineMeshes.
		public int combinedMeshCount;

		public Mesh()
		{
		}

		internal Mesh(Mesh source)
		{
			name = source.name;
			combinedMeshCount = source.combinedMeshCount;
		}

		public void CombineMeshes(CombineInstance[] combine)
		{
			combinedMeshCount = 0;
			foreach (CombineInstance c in combine)
			{
				if (c.mesh != null)
				{
					combinedMeshCount++;
				}
			}
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// Like Unity, reading mesh gives this filter its own copy of a shared mesh.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh != null && sharedMesh.owner != this)
				{
					sharedMesh = new Mesh(sharedMesh) { owner = this, name = sharedMesh.name + " Instance" };
				}
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				if (value != null)
				{
					value.owner = this;
				}
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		// Never changed in place (Instantiate may share the array): always replaced.
		public Material[] sharedMaterials = new Material[0];
		public int lightmapIndex = -1;
		public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set
			{
				Material[] m = sharedMaterials.Length > 0 ? (Material[])sharedMaterials.Clone() : new Material[1];
				m[0] = value;
				sharedMaterials = m;
			}
		}

		// Reading material / materials swaps shared materials for copies owned by this renderer.
		public Material material
		{
			get
			{
				Material m = Own(sharedMaterial);
				if (m != sharedMaterial)
				{
					sharedMaterial = m;
				}
				return m;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Material[] m = new Material[sharedMaterials.Length];
				for (int i = 0; i < m.Length; i++)
				{
					m[i] = Own(sharedMaterials[i]);
				}
				sharedMaterials = m;
				return (Material[])m.Clone();
			}
			set { sharedMaterials = (Material[])value.Clone(); }
		}

		Material Own(Material m)
		{
			if (m == null || m.owner == this)
			{
				return m;
			}
			return new Material(m) { owner = this, name = m.name + " (Instance)" };
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public float intensity = 1f;
		public LightShadows shadows = LightShadows.None;
		public float shadowStrength = 1f;
		public float shadowBias = 0.05f;
		public float range = 10f;
		public float spotAngle = 30f;
		public LightRenderMode renderMode = LightRenderMode.Auto;
	}

	public sealed class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f;
		public float farClipPlane = 100f;
		public float fieldOfView = 60f;
		public float aspectRatio = 1f;
		public int ignoreLayers;
	}

	// Holds parameters only; it plays no clips, so animation events are the host's to send.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		// Replaced on every change, never changed in place, so a copy made by Instantiate stays apart.
		System.Collections.Generic.Dictionary<string, bool> _Bools = new System.Collections.Generic.Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bool old;
			if (!_Bools.TryGetValue(name, out old) || old != value)
			{
				_Bools = new System.Collections.Generic.Dictionary<string, bool>(_Bools) { [name] = value };
			}
		}

		public bool GetBool(string name)
		{
			bool value;
			return _Bools.TryGetValue(name, out value) && value;
		}
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public sealed class LightmapSettings : Object
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
