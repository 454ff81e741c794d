// Stand-in for Unity's cameras, renderers and meshes: the engine can't be had here, and nothing is
// drawn; they keep the values the scripts set and read.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		public Material() { }

		public Material(Material source) { color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		Material shared = new Material();
		bool own;

		// The first read after a set gives this renderer its own copy, so the set material stays
		// untouched.
		public Material material
		{
			get
			{
				if (!own && !(shared is null))
				{
					shared = new Material(shared);
					own = true;
				}
				return shared;
			}
			set { shared = value; own = false; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public Vector3[] normals;

		// One normal per vertex: the sum of its triangles' normals, normalized.
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i + 1]] - vertices[triangles[i]];
				Vector3 b = vertices[triangles[i + 2]] - vertices[triangles[i]];
				Vector3 n = new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
				for (int k = i; k < i + 3; k++) normals[triangles[k]] += n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// The camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		// Orthographic: the screen spans orthographicSize above and below the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float height = orthographicSize, width = height * pixelWidth / pixelHeight;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / pixelWidth * 2f - 1f) * width, c.y + (position.y / pixelHeight * 2f - 1f) * height, c.z + position.z);
		}
	}
}
