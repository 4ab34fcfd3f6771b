using UnityEngine;

/// <summary>
/// Renders a "2D" sprite as a single quad mesh.  Pivot is set to the quad's center.
///	</summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SpriteObject : MonoBehaviour {
	
	protected Transform tform;					// our transform
	protected Mesh mesh;					// our mesh object
	protected Texture tex;					// main texture on our mesh
	
	/// <summary>Color of the quad.</summary>
	public Color color = Color.white;
	
	/// <summary>Size (in world units) the quad will occupy.</summary>
	public Vector2 size = Vector2.one;
	
	/// <summary>
	/// Which part of the texture to use.
	/// </summary>
	public Vector2 uvOffset = Vector2.zero;
	public Vector2 uvSize   = Vector2.one;
	
	// Cached data.
	protected Vector3[]		meshVertices = new Vector3[4];
	protected int[] 		meshTriangles = new int[6];
	protected Vector2[]		meshUVs = new Vector2[4];
	protected Color[]		meshColors = new Color[4];	
	
	void Awake()
	{
		tform = transform;
		
		// .mesh gives this object its own copy, so clearing it leaves the shared mesh asset
		// untouched.
		mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		
		tex = GetComponent<Renderer>().sharedMaterial.mainTexture;
		
		// UpdateMesh is private and only called here, so later changes to size, uv or color do not
		// rebuild the quad.
		UpdateMesh();
	}
	
	/// <summary>
	/// Updates the mesh on our MeshFilter to reflect quad's current size and UV mapping.
	/// </summary>
	void UpdateMesh()
	{
		// quad size
		Vector2 h = size * 0.5f;
		// Corners run bottom-left, top-left, top-right, bottom-right; size (2, 1) gives x of ±1
		// and y of ±0.5.
		meshVertices[0] = new Vector3(-h.x, -h.y);
		meshVertices[1] = new Vector3(-h.x,  h.y);
		meshVertices[2] = new Vector3( h.x,  h.y);
		meshVertices[3] = new Vector3( h.x, -h.y);
		
		// UV mapping
		float uvMinX = uvOffset.x;
		float uvMaxX = uvMinX + uvSize.x;		
		float uvMinY = uvOffset.y;
		float uvMaxY = uvMinY + uvSize.y;		
		
		// Bottom corners take uvMaxY and top corners uvMinY, so V runs opposite to the quad's Y.
		meshUVs[0] = new Vector2(uvMinX, uvMaxY);
		meshUVs[1] = new Vector2(uvMinX, uvMinY);
		meshUVs[2] = new Vector2(uvMaxX, uvMinY);		
		meshUVs[3] = new Vector2(uvMaxX, uvMaxY);	
		
		// vertex colors (same across entire quad)
		meshColors[0] = color;
		meshColors[1] = color;
		meshColors[2] = color;
		meshColors[3] = color;
		
		// quad triangles
		meshTriangles[0] = 0;
		meshTriangles[1] = 2;
		meshTriangles[2] = 1;
		meshTriangles[3] = 0;
		meshTriangles[4] = 3;
		meshTriangles[5] = 2;		
		
		// build new mesh
		mesh.vertices  = meshVertices;
		mesh.uv        = meshUVs;
		mesh.colors    = meshColors;
		mesh.triangles = meshTriangles;		
	}
}
