using UnityEngine;

/// <summary>
/// This defines a specific point along a line.  It should only be used inside of PolyLine
/// </summary>
[System.Serializable]
public class LinePoint
{
	public Vector3 position;
	public Color   color;
	public float   size;

	/// <summary>
	/// Creates a LinePoint with the defined parameters.  All parameters are optional, and will be set with default values if not included.
	/// </summary>
	/// <returns>The created point.</returns>
	/// <param name="position">Position.</param>
	/// <param name="size">Thickness.</param>
	/// <param name="color">Color.</param>
	public static LinePoint Create(Vector3? position = null, float size = 1f, Color32? color = null)
	{
		// Defaults are the origin and opaque white when position or color is omitted.
		return new LinePoint() 
		{
			position = position.HasValue ? position.Value : Vector3.zero,
			color    = color.HasValue ? (Color)color.Value : Color.white,
			size     = size
		};
	}
}
