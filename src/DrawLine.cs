/// <summary>
/// Determines how the breaks between lines are handled.
/// </summary>
public enum Joins
{
	Fill,
	Weld,
	None
}

/// <summary>
/// Determines whether a set of vertices is drawn as one continuous line
/// or as discrete pairs of points.
/// </summary>
public enum LineType
{
	Continuous,
	/// <summary>
	/// Each pair of points forms its own segment, so an odd last point has no partner.
	/// </summary>
	Discrete
}

/// <summary>
/// Determines the brightness mode of the lines.
/// </summary>
public enum Brightness
{
	Fog,
	None
}

/// <summary>
/// Determines the visibility mode of the lines.
/// </summary>
public enum Visibility
{
	Dynamic,
	Static,
	Always,
	None
}
