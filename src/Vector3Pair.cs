/*
 * Plain value pair of two points, copied whole on assignment.
 */
using UnityEngine;

public struct Vector3Pair
{
    public Vector3 p1;
    public Vector3 p2;

    public Vector3Pair(Vector3 point1, Vector3 point2)
    {
        p1 = point1;
        p2 = point2;
    }
}
