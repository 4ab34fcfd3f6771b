using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This component will generate a flat line (geometry) that can be textured and expanded.
/// It is typically better than LineRenderer, and usually faster.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class PolyLine : CachedMonoBehavior
{
	/// <summary>
	/// This is the starting U coordinate for the line.  If you setup a material with transparent stripes, you will want this to be zero.
	/// </summary>
	public float uvStart = 0f;

	/// <summary>
	/// This is the ending U coordinate for the line.  If you setup a material with 5 transparent stripes, you would want this set to 5.
	/// </summary>
	public float uvEnd = 1f;
	
	/// <summary>
	/// This is the lower V coordinate.
	/// </summary>
	public float uvLeft = 0f;
	
	/// <summary>
	/// This is the high V coordinate.
	/// </summary>
	public float uvRight = 1f;
	
	protected bool isValid;
	protected Mesh mesh;
	protected Vector3[] meshVertices;
	protected int[]   meshTriangles;
	protected Vector2[] meshUVs;
	protected Color[] meshColors;
	protected float lineLength;
	protected Vector3 lineDelta;
	protected Vector3 lineNormal;
	protected Vector3 lineOrtho;
	public bool updatePending;

	/// <summary>
	/// The set of points to make lines out of.
	/// </summary>
	public LinePoint[] points = new LinePoint[0];
	
	//Kicks off whether or not we need to update various aspects of the line.  We could just regenerate the whole line each
	//frame under the assumption that lines are usually moving, but this is wasteful.  Instead, when specific values are
	//changed, we will switch out these flags accordingly.
	protected bool updateColors = true;
	protected bool updatePositions = true;
	protected bool updateUVs = true;
	
	/// <summary>
	/// This is used to force update the mesh, and will auto-determine which values need to be
	/// updated in the 3D mesh.  You will likely want to use the various defined methods and properties
	/// in instead, such as indexers and things like SetSize and SetColor.
	/// </summary>
	public void UpdateMesh()
	{
		// Skips work while an end-of-frame rebuild is queued; that rebuild runs this method again.
		if (updatePending) return;
		int pointCount = points.Length;
		// An empty line builds no mesh.
		if (pointCount <= 0) return;
		//Note: we could split these out into three separate functions to mask the pause behind an animation.
		//  It is unlikely that would ever truly become an issue however, so keeping it single for simplicity.
		if(!isValid)
		{
			// Buffers are sized two vertices per point and two triangles per segment; ten points
			// give 20 vertices and 54 indices.
			mesh.Clear();
			int meshCount = pointCount * 2;
			meshVertices = new Vector3[meshCount];
			meshUVs = new Vector2[meshCount];
			meshColors = new Color[meshCount];
			meshTriangles = new int[(pointCount - 1)*6];
			updatePositions = updateColors = updateUVs = true;
		}
		
		// Lines with exactly two points use the straight-line path; three or more use the loop.
		if(pointCount == 2) //Straight lines can be done more cheaply.
		{
			UpdateStraightLineMesh();
			return;
		}
		
		int nextPoint = 1;
		int vertex = 2;
		int triangle = 0;
		int v1,v2;
		LinePoint currP = points[0];
		LinePoint prevP = points[1];
		LinePoint nextP = points[2];
		
		// Each point is widened sideways on the XZ plane by its size, so lines are flat in Y.
		lineNormal = (currP.position - prevP.position).normalized;
		lineOrtho.x = -lineNormal.z;
		lineOrtho.z = lineNormal.x;
		meshVertices[0] = currP.position + lineOrtho*(currP.size);
		meshVertices[1] = currP.position - lineOrtho*(currP.size);
		meshColors[0] = currP.color;
		meshColors[1] = currP.color;
		meshUVs[0] = new Vector2(uvStart,uvLeft);
		meshUVs[1] = new Vector2(uvStart,uvRight);
		
		for(;nextPoint < (pointCount - 1);nextPoint++)
		{
			v1 = vertex++;
			v2 = vertex++;
			nextP = points[nextPoint + 1];
			lineNormal = (prevP.position - nextP.position).normalized;
			lineOrtho.x = -lineNormal.z;
			lineOrtho.z = lineNormal.x;
			
			meshVertices[v1] = prevP.position + lineOrtho*(prevP.size);
			meshVertices[v2] = prevP.position - lineOrtho*(prevP.size);
			meshColors[v1] = prevP.color;
			meshColors[v2] = prevP.color;
			// U rises toward uvEnd as the index grows; with 5 points and uvEnd 1, point 1 gets 1/4
			// and point 3 gets 1/2.
			meshUVs[v1] = new Vector2((uvEnd/(pointCount - nextPoint)),uvLeft);
			meshUVs[v2] = new Vector2((uvEnd/(pointCount - nextPoint)),uvRight);
			
			// Each segment joins the previous vertex pair and the new pair into two triangles.
			meshTriangles[triangle++] = v1 - 2;
			meshTriangles[triangle++] = v1 - 1;
			meshTriangles[triangle++] = v1;
			
			meshTriangles[triangle++] = v1;
			meshTriangles[triangle++] = v1 - 1;
			meshTriangles[triangle++] = v2;
			
			
			currP = prevP;
			prevP = nextP;
		}
		
		v1 = vertex++;
		v2 = vertex++;
		lineNormal = (currP.position - nextP.position).normalized;
		lineOrtho.x = -lineNormal.z;
		lineOrtho.z = lineNormal.x;
		// The last pair uses prevP.size, not nextP.size, for its width.
		meshVertices[v1] = nextP.position + lineOrtho*(prevP.size);
		meshVertices[v2] = nextP.position - lineOrtho*(prevP.size);
		meshColors[v1] = nextP.color;
		meshColors[v2] = nextP.color;
		meshUVs[v1] = new Vector2(uvEnd,uvLeft);
		meshUVs[v2] = new Vector2(uvEnd,uvRight);
		
		meshTriangles[triangle++] = v1 - 2;
		meshTriangles[triangle++] = v1 - 1;
		meshTriangles[triangle++] = v1;
		
		meshTriangles[triangle++] = v1;
		meshTriangles[triangle++] = v1 - 1;
		meshTriangles[triangle++] = v2;
		
		mesh.vertices = meshVertices;
		mesh.colors = meshColors;
		mesh.uv = meshUVs;
		mesh.triangles = meshTriangles;
		updatePositions = updateColors = updateUVs = false;
		isValid = true;
	}
	
	//This is for lines that just have 2 points.  Vastly faster than making it generic.
	//We also want to store various values as intermediaries in case the mesh
	//needed to be changed.
	private void UpdateStraightLineMesh()
	{
		LinePoint p0 = points[0];
		LinePoint p1 = points[1];
		
		lineDelta = p0.position - p1.position;
		lineLength = lineDelta.magnitude;
		// Clamping avoids division by zero when both points coincide.
		if(lineLength < float.Epsilon) lineLength = float.Epsilon;
		lineNormal = lineDelta / lineLength;
		lineOrtho.x = -lineNormal.z;
		lineOrtho.z = lineNormal.x;
		
		meshVertices[0] = p0.position + lineOrtho*(p0.size);
		meshVertices[1] = p0.position - lineOrtho*(p0.size);
		meshVertices[2] = p1.position + lineOrtho*(p1.size);
		meshVertices[3] = p1.position - lineOrtho*(p1.size);
		meshColors[0] = p0.color;
		meshColors[1] = p0.color;
		meshColors[2] = p1.color;
		meshColors[3] = p1.color;
		meshUVs[0] = new Vector2(uvStart,uvLeft);
		meshUVs[1] = new Vector2(uvStart,uvRight);
		// U scales with line length, so a striped texture repeats along longer lines instead of
		// stretching.
		meshUVs[2] = new Vector2((uvEnd * lineLength),uvLeft);
		meshUVs[3] = new Vector2((uvEnd * lineLength),uvRight);
		meshTriangles[0] = 0;
		meshTriangles[1] = 1;
		meshTriangles[2] = 2;
		
		meshTriangles[3] = 2;
		meshTriangles[4] = 1;
		meshTriangles[5] = 3;
		
		mesh.vertices = meshVertices;
		mesh.colors = meshColors;
		mesh.uv = meshUVs;
		mesh.triangles = meshTriangles;
		mesh.RecalculateBounds();
		updatePositions = updateColors = updateUVs = false;
		isValid = true;
	}
	
	/// <summary>
	/// This provides  indexer on the array of points for this particular poly-line.  It is pretty much the primary interface
	/// to creating a 3D line.
	/// </summary>
	public Vector3 this[int index] {
		get {
			return points[index].position;
		}
		set {
			points[index].position = value;
			// Changing a point queues one rebuild at frame end, so many edits in a frame cost one
			// rebuild.
			UpdateMeshAtEndOfFrame();
		}
	}
	
	/// <summary>
	/// This method sets the size (generally a horizontal thickness) of the line.
	/// </summary>
	/// <param name="size">Size.</param>
	public void SetSize(float size)
	{
		for(int i = 0; i < points.Length; i++)
		{
			points[i].size = size;
		}
		
		UpdateMeshAtEndOfFrame();
	}
	
	/// <summary>
	/// This method sets the color of the line.
	/// </summary>
	/// <param name="color">Color.</param>
	public void SetColor(Color color)
	{
		for(int i = 0; i < points.Length; i++)
		{
			points[i].color = color;
		}
		
		UpdateMeshAtEndOfFrame();
	}
	
	private void Awake()
	{
		// The mesh is fetched before the first build, which UpdateMesh needs.
		mesh = GetComponent<MeshFilter>().mesh;
		UpdateMesh();
	}
	
	private void LateUpdate()
	{

	}
	

	/// <summary>
	/// Only one coroutine is queued at a time, guarded by updatePending.
	/// </summary>
	private void UpdateMeshAtEndOfFrame() { if(!updatePending) StartCoroutine(UpdateMeshCoroutine()); }
	private IEnumerator UpdateMeshCoroutine()
	{
		updatePending = true;
		yield return new WaitForEndOfFrame();
		// The flag is cleared before UpdateMesh, which would return early while it is set.
		updatePending = false;
		UpdateMesh();
	}

	public void MakeCircle(float radius, float thickness = 2f, int segments = 32, Color? color = null) {
		var linesPoints = new List<LinePoint>();
		if(color == null)
			color = Color.white;
		// Each step rotates the previous point by 2π/segments around the origin; 64 segments step
		// about 5.6 degrees.
		float theta = 2.0f*Mathf.PI/segments;
		
		// The first point on the circle is at (radius, 0, 0), and the circle is centred on the
		// local origin.
		Vector3 firstPoint = Vector3.right*radius;
		float c = Mathf.Cos(theta);
		float s = Mathf.Sin(theta);
		Vector3 buffer= Vector3.zero;
		Vector3 posA = firstPoint;
		
		linesPoints.Add(LinePoint.Create(posA,thickness,color)); //First point
		
		//Calculate all intermediary points
		
		for(int i = 1;i < segments;i++)
		{
			buffer.x = posA.x * c - posA.z * s;
			buffer.z = posA.x * s + posA.z * c;
			posA = buffer;
			linesPoints.Add(LinePoint.Create(posA,thickness,color));
		}
		
		// Repeating the first point closes the ring, giving segments + 1 points.
		linesPoints.Add(LinePoint.Create(Vector3.right*radius,thickness,color)); //Last point
		
		points = linesPoints.ToArray();	
		
		
		updatePositions = updateColors = updateUVs = true;
		// Clearing isValid makes the next rebuild resize the buffers for the new point count.
		isValid = false;
		UpdateMeshAtEndOfFrame();
	}
}
