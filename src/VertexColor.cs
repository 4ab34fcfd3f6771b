/*
 * Gives a mesh one uniform vertex color by copying origionalMesh with every vertex set to
 * vertexColor and assigning the copy to the MeshFilter. Start runs UpdateMesh once, and
 * currentColor records the last color applied so a copy is built only when the color differs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VertexColor : MonoBehaviour
{			

	
	public Color32 vertexColor;		
	private Color32 currentColor;
	public Mesh origionalMesh;
	private Mesh coloredMesh;		
	private MeshFilter meshFilter;
		
	void Start ()
	{
		

		meshFilter = gameObject.GetComponent<MeshFilter>();
					
		// Without a MeshFilter the component disables itself, so UpdateMesh never runs.
		if(meshFilter == null)
		{
			enabled = false;
			Debug.Log("Disabled VertexColor component on " + name + " because it does not have a valid mesh filter");
		}
		
		if(enabled)		
			UpdateMesh();
	}
	
	void UpdateMesh()
	{				
		// currentColor starts with all channels zero, so a vertexColor of all zeros builds no
		// copy.
		if (!currentColor.Equals(vertexColor))
		{		
				// The earlier copy is destroyed before a new one replaces it.
				if(coloredMesh != null)
					DestroyImmediate(coloredMesh);
						
				coloredMesh = new Mesh();
				
				Color[] newVertexColors = new Color[origionalMesh.vertexCount];
				
				for(int i = 0; i < newVertexColors.Length; i++)					
					newVertexColors[i] = vertexColor;
				
				coloredMesh.name = origionalMesh.name + " VColor RGBA(" + vertexColor.r + "," + vertexColor.g + "," + vertexColor.b + "," + vertexColor.a + ")";
				
				coloredMesh.vertices = origionalMesh.vertices;
				coloredMesh.uv = origionalMesh.uv;
				coloredMesh.uv1 = origionalMesh.uv1;
				coloredMesh.uv2 = origionalMesh.uv2;
				coloredMesh.colors = newVertexColors;			
				coloredMesh.normals = origionalMesh.normals;
				coloredMesh.tangents = origionalMesh.tangents;									
				coloredMesh.triangles = origionalMesh.triangles;
				coloredMesh.bounds = origionalMesh.bounds;
				
				meshFilter.mesh = coloredMesh;

				currentColor = vertexColor;
		}
		
	}

	void OnDestroy ()
	{
		// Frees the generated copy, which is not freed with the game object.
		if(coloredMesh != null)
			DestroyImmediate(coloredMesh);
	}
}
