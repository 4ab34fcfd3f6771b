/*
 * Thin subclass of VectorLine whose six constructors forward the name, 2D or 3D points, optional
 * single or per-point colors, material and width to the base, each with a leading true argument.
 */
using UnityEngine;

public class VectorPoints : VectorLine {
	public VectorPoints (string name, Vector2[] points, Material material, float width) : base (true, name, points, material, width) {}
	/// <summary>
	/// The colors array goes to the base as given; its length is not checked here.
	/// </summary>
	public VectorPoints (string name, Vector2[] points, Color[] colors, Material material, float width) : base (true, name, points, colors, material, width) {}
	public VectorPoints (string name, Vector2[] points, Color color, Material material, float width) : base (true, name, points, color, material, width) {}
	public VectorPoints (string name, Vector3[] points, Material material, float width) : base (true, name, points, material, width) {}
	public VectorPoints (string name, Vector3[] points, Color[] colors, Material material, float width) : base (true, name, points, colors, material, width) {}
	public VectorPoints (string name, Vector3[] points, Color color, Material material, float width) : base (true, name, points, color, material, width) {}
}
