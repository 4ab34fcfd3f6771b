// Stand-in for the Vectrosity add-on: a line holds its points, colours, width and material on an
// object of its own, and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class RefInt
{
	public int i;
	public RefInt(int value) { i = value; }
}

public class VectorLine
{
	public Vector2[] points2;
	public Vector3[] points3;
	public Color[] colors;
	public float lineWidth;
	public Material material;
	public GameObject vectorObject;

	VectorLine(string name, Material material, float width, Color[] colors)
	{
		vectorObject = new GameObject(name);
		this.material = material;
		lineWidth = width;
		this.colors = colors;
	}

	protected VectorLine(bool usePoints, string name, Vector2[] points, Material material, float width) : this(name, material, width, null) { points2 = points; }
	protected VectorLine(bool usePoints, string name, Vector2[] points, Color[] colors, Material material, float width) : this(name, material, width, colors) { points2 = points; }
	protected VectorLine(bool usePoints, string name, Vector2[] points, Color color, Material material, float width) : this(name, material, width, new Color[] { color }) { points2 = points; }
	protected VectorLine(bool usePoints, string name, Vector3[] points, Material material, float width) : this(name, material, width, null) { points3 = points; }
	protected VectorLine(bool usePoints, string name, Vector3[] points, Color[] colors, Material material, float width) : this(name, material, width, colors) { points3 = points; }
	protected VectorLine(bool usePoints, string name, Vector3[] points, Color color, Material material, float width) : this(name, material, width, new Color[] { color }) { points3 = points; }

	public static VectorLine SetLine3D(Color color, params Vector3[] points)
	{
		return new VectorLine("Vector Line", null, 1, new Color[] { color }) { points3 = points };
	}

	public static void Destroy(ref VectorLine line)
	{
		if (line != null) Object.Destroy(line.vectorObject);
		line = null;
	}
}

public static class VectorManager
{
	static readonly List<VectorLine> lines = new List<VectorLine>();

	public static void VisibilitySetup(Transform thisTransform, VectorLine line, out RefInt objectNumber)
	{
		objectNumber = new RefInt(lines.Count);
		lines.Add(line);
	}

	/// <summary>
	/// The body is empty here, whereas Vectrosity's DrawArrayLine2 redraws the registered line.
	/// </summary>
	public static void DrawArrayLine2(int number) {}

	public static void VisibilityRemove(int number) { lines[number] = null; }
}
