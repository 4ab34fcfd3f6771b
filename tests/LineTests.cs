/*
 * Builds small line, marker and mesh components in a loaded game and checks what they produce
 * after the frames run. Most changes only show up after Play.Frames or Play.Seconds has advanced
 * the game. Some tests read private fields through Play.Field. Some check that destroyed objects
 * compare false once a frame has passed.
 */
using UnityEngine;
using Xunit;

public class LineTests
{
	/// <summary>
	/// The Icon sprite and Amount label are children because the test reads them back with
	/// GetComponentInChildren on the marker.
	/// </summary>
	static TransactionMarker Marker(bool buying)
	{
		GameObject marker = new GameObject("Marker");
		new GameObject("Icon").AddComponent<UISprite>().transform.parent = marker.transform;
		new GameObject("Amount").AddComponent<UILabel>().transform.parent = marker.transform;
		TransactionMarker script = marker.AddComponent<TransactionMarker>();
		script.spriteName = "Kitten";
		script.amount = 5;
		script.buying = buying;
		return script;
	}

	[Fact]
	public void TransactionMarkerShowsTheAmountFadesMovesAndGoes()
	{
		Play.Game();
		TransactionMarker buying = Marker(true), selling = Marker(false);
		// One frame lets the markers set up, so the label text and colours are filled in before
		// they are checked.
		Play.Frames(1);
		UISprite icon = buying.GetComponentInChildren<UISprite>();
		Assert.Equal("+5", buying.GetComponentInChildren<UILabel>().text);
		Assert.Equal(Color.green, buying.GetComponentInChildren<UILabel>().color);
		Assert.Equal("-5", selling.GetComponentInChildren<UILabel>().text);
		Assert.Equal(Color.red, selling.GetComponentInChildren<UILabel>().color);
		Assert.Equal("Kitten", icon.mSpriteName);
		Assert.False(icon.mSpriteSet);
		Play.Seconds(1);
		// After one more second the icon is expected to be about half faded.
		Assert.InRange(icon.color.a, 0.45f, 0.55f);
		// The expected positions count 31 frames of motion at 80 units per second, from a start of
		// 30 for buying and -90 for selling, in opposite directions.
		Assert.Equal(30 - 80 * 31 * Scenes.FrameTime, buying.transform.localPosition.x, 2);
		Assert.Equal(-90 + 80 * 31 * Scenes.FrameTime, selling.transform.localPosition.x, 2);
		Play.Seconds(1);
		// A destroyed Unity object compares as false, so this checks that the marker is gone after
		// a second more.
		Assert.False(buying);
	}

	[Fact]
	public void PolyLineBuildsItsFlatMeshAtTheEndOfTheFrame()
	{
		Play.Game();
		PolyLine line = new GameObject("Line").AddComponent<PolyLine>();
		line.points = new[] { LinePoint.Create(Vector3.zero), LinePoint.Create(new Vector3(10, 0, 0)), LinePoint.Create() };
		Mesh mesh = line.GetComponent<MeshFilter>().mesh;
		// The third point, created with defaults at the origin, is moved to (10, 0, 10) so the
		// line turns a corner.
		line[2] = new Vector3(10, 0, 10);
		line.SetSize(2);
		// The mesh is still empty here, so the setters only mark the line as pending and the build
		// waits for the frame.
		Assert.True(line.updatePending);
		Assert.Empty(mesh.vertices);
		Play.Frames(1);
		Assert.False(line.updatePending);
		Assert.Equal(6, mesh.vertices.Length);
		// Three points give six vertices, two per point, and each segment is a quad of two
		// triangles over its two vertex pairs.
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3, 2, 3, 4, 4, 3, 5 }, mesh.triangles);
		Assert.Equal(new Vector3(0, 0, -2), mesh.vertices[0]);
		Assert.Equal(new Vector3(0, 0, 2), mesh.vertices[1]);

		PolyLine straight = new GameObject("Straight").AddComponent<PolyLine>();
		straight.points = new[] { LinePoint.Create(Vector3.zero), LinePoint.Create(new Vector3(0, 0, 5)) };
		straight.SetColor(Color.red);
		Play.Frames(1);
		Mesh straightMesh = straight.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, straightMesh.triangles);
		// With the default size 1, the first vertex of a line along z sits at (1, 0, 0). For the
		// x-direction line above, the half-width is 2 after SetSize. Both match an offset of size
		// times up × direction.
		Assert.Equal(new Vector3(1, 0, 0), straightMesh.vertices[0]);
		// U grows with the distance along the line, so the second point's vertex, 5 units on, gets
		// u = 5.
		Assert.Equal(5, straightMesh.uv[2].x, 4);
		Assert.All(straightMesh.colors, c => Assert.Equal(Color.red, c));
	}

	[Fact]
	public void GuideLineDrawsPointsAndReplacesOrClearsTheOldLine()
	{
		Play.Game();
		PlayerGuideLine guide = new GameObject("Guide").AddComponent<PlayerGuideLine>();
		Vector3[] points = { Vector3.zero, Vector3.one, Vector3.right };
		guide.DrawLine(points);
		// The line is held in a private field, which Play.Field reaches by reflection.
		VectorLine line = Play.Field<VectorLine>(guide, "line");
		Assert.Same(points, line.points3);
		Assert.Equal(6, line.lineWidth);
		Assert.Same(Resources.Load("Line Material"), line.material);
		Assert.Same(guide.transform, line.vectorObject.transform.parent);

		// A single point is not enough for a line, so the old line is dropped and the field
		// becomes null.
		guide.DrawLine(new[] { Vector3.zero });
		Assert.Null(Play.Field<VectorLine>(guide, "line"));
		guide.DrawLine(points);
		GameObject second = Play.Field<VectorLine>(guide, "line").vectorObject;
		guide.ClearLine();
		Assert.Null(Play.Field<VectorLine>(guide, "line"));
		// Destroy takes effect at the end of the frame, so both vector objects only compare false
		// after a frame has run.
		Play.Frames(1);
		Assert.False(line.vectorObject);
		Assert.False(second);
	}

	[Fact]
	public void VectorPointsMakePointLinesAndVisibilityControlTearsThemDown()
	{
		Play.Game();
		Material material = new Material();
		Vector3[] points = { Vector3.zero, Vector3.up };
		VectorPoints dots = new VectorPoints("Dots", points, Color.red, material, 3);
		Assert.Equal("Dots", dots.vectorObject.name);
		Assert.Same(points, dots.points3);
		Assert.Equal(3, dots.lineWidth);
		Assert.Same(material, dots.material);
		Assert.Equal(Color.red, dots.colors[0]);
		VectorPoints flat = new VectorPoints("Flat", new[] { Vector2.one }, new[] { Color.green }, material, 2);
		Assert.Equal(Vector2.one, flat.points2[0]);

		VisibilityControlAlways control = new GameObject("Dots Holder").AddComponent<VisibilityControlAlways>();
		VisibilityControlAlways other = new GameObject("Flat Holder").AddComponent<VisibilityControlAlways>();
		control.Setup(dots);
		other.Setup(flat);
		// Each holder takes the next object number, so the second is one above the first.
		Assert.Equal(control.objectNumber.i + 1, other.objectNumber.i);
		// Destroying one holder must tear down its own points and leave the other holder's object
		// alive.
		Object.Destroy(control.gameObject);
		Play.Frames(1);
		Assert.False(dots.vectorObject);
		Assert.True(flat.vectorObject);
	}

	[Fact]
	public void SpriteQuadAndVertexColouredMeshCopy()
	{
		Play.Game();
		GameObject quad = new GameObject("Sprite");
		// The object stays inactive while the fields are set, so the mesh is built from them once
		// it is activated.
		quad.SetActive(false);
		quad.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		SpriteObject sprite = quad.AddComponent<SpriteObject>();
		sprite.size = new Vector2(2, 1);
		sprite.uvOffset = new Vector2(0.5f, 0);
		sprite.uvSize = new Vector2(0.5f, 1);
		sprite.color = Color.red;
		quad.SetActive(true);
		Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { new Vector3(-1, -0.5f), new Vector3(-1, 0.5f), new Vector3(1, 0.5f), new Vector3(1, -0.5f) }, mesh.vertices);
		// The uvOffset of 0.5 and uvSize of 0.5 give u from 0.5 to 1. The v values run from 1 down
		// to 0 across the vertex order shown.
		Assert.Equal(new[] { new Vector2(0.5f, 1), new Vector2(0.5f, 0), new Vector2(1, 0), new Vector2(1, 1) }, mesh.uv);
		Assert.Equal(new[] { 0, 2, 1, 0, 3, 2 }, mesh.triangles);
		Assert.All(mesh.colors, c => Assert.Equal(Color.red, c));

		Mesh original = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
		GameObject coloured = new GameObject("Coloured");
		coloured.AddComponent<MeshFilter>().sharedMesh = original;
		VertexColor vertexColor = coloured.AddComponent<VertexColor>();
		// The colour is written into a copy of the mesh, which is why the original keeps no
		// colours. The object without a mesh is expected to switch itself off.
		vertexColor.origionalMesh = original;
		vertexColor.vertexColor = new Color32(255, 0, 0, 255);
		VertexColor bare = new GameObject("Bare").AddComponent<VertexColor>();
		Play.Frames(1);
		Mesh copy = coloured.GetComponent<MeshFilter>().sharedMesh;
		Assert.NotSame(original, copy);
		Assert.Equal(original.vertices, copy.vertices);
		Assert.Equal(new[] { Color.red, Color.red, Color.red }, copy.colors);
		Assert.Empty(original.colors);
		Assert.False(bare.enabled);
	}

	[Fact]
	public void LinePointDefaultsMenuStateAndChecksum()
	{
		LinePoint point = LinePoint.Create();
		Assert.Equal(Vector3.zero, point.position);
		Assert.Equal(Color.white, point.color);
		Assert.Equal(1, point.size);
		Assert.Equal(Color.red, LinePoint.Create(Vector3.one, 3, new Color32(255, 0, 0, 255)).color);
		// inGame and inMenu are expected to be opposites, so setting one flips the other.
		StateManager.inGame = false;
		Assert.True(StateManager.inMenu);
		StateManager.inMenu = false;
		Assert.True(StateManager.inGame);
		Assert.False(StateManager.inMenu);
		// This expects the checksum to be the player name followed by the points.
		Assert.Equal("Ann12", ScoreBoardClient.CheckSumScore.CheckSum("Ann", 12));
	}
}
