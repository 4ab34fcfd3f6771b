/*
 * Draws a 3D guide line through given points using VectorLine, parented under this object and
 * using the material loaded in Awake. Each DrawLine call destroys the previous line first, so at
 * most one line exists at a time.
 */
using UnityEngine;

public class PlayerGuideLine : CachedMonoBehavior
{
    public Color color;
    public float timeStep = .02f;
    public int maxSegments = 200;
    public float redrawInverval = 1f;
    public int pointsPerInterval = 20;
    protected VectorLine line;
    protected VectorLine[] lines;
    protected GameObject[] lineObjects;
    protected Material lineMaterial;

    private void Awake()
    {
        lineMaterial = Resources.Load("Line Material") as Material;
    }

    public void SetLineSegment(int index, Vector3 pointA, Vector3 pointB)
    {
    }

    public void DrawLine(Vector3[] points)
    {
        if (line != null)
        {
            var l = line;
            line = null;
            VectorLine.Destroy(ref l);
        }

        // An array with one point or none only clears the previous line.
        if (points.Length > 1)
        {
            line = VectorLine.SetLine3D(color, points);
            line.lineWidth = 6;
            line.material = lineMaterial;
            line.vectorObject.transform.parent = transform;
        }
    }

    public void ClearLine()
    {
        VectorLine.Destroy(ref line);
    }
}
