// Stand-in for the engine's built-in components and assets. What only draws holds what is set on
// it and draws nothing; the camera's rays and the sphere overlap test are worked out for real.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;

		// The camera of an active object tagged MainCamera.
		public static Camera main { get { return Host.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		// A perspective ray from the camera through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 direction = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			// The ray starts at the camera's position, whereas Unity starts it on the near
			// clipping plane.
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		/// <summary>
		/// Reading material here returns the shared material itself, whereas Unity gives the
		/// renderer its own copy on first read; materials likewise holds only that one.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return new Material[] { sharedMaterial }; } }
	}

	public class MeshRenderer : Renderer {}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool ownMesh;

		// The first read gives this filter its own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (!ownMesh) sharedMesh = sharedMesh == null ? new Mesh() : (Mesh)sharedMesh.Clone();
				ownMesh = true;
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0], uv1 = new Vector2[0], uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = normals = new Vector3[0];
			tangents = new Vector4[0];
			uv = uv1 = uv2 = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
				max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) / 2, max - min);
		}
	}

	public class Texture : Object {}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 GetTextureOffset(string propertyName) { Vector2 o; offsets.TryGetValue(propertyName, out o); return o; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;
		public bool enableEmission = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// No physics is simulated, so the push is not applied.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Colliders other than spheres count here as a point at their object's position, whereas
		/// Unity tests their real shape.
		/// </summary>
		internal virtual bool Touches(Vector3 point, float radius) { return Vector3.Distance(transform.position, point) <= radius; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Touches(Vector3 point, float range)
		{
			Vector3 s = transform.lossyScale;
			float scale = System.Math.Max(Mathf.Abs(s.x), System.Math.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return Vector3.Distance(transform.TransformPoint(center), point) <= range + radius * scale;
		}
	}

	public static class Physics
	{
		// The enabled colliders of active objects that the sphere touches, triggers included.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Host.LiveComponents().OfType<Collider>().Where(c => c.enabled && c.Touches(position, radius)).ToArray();
		}
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) {}
	}
}
