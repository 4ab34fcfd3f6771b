/*
 * Pans on the world X–Z plane while the mouse is held over the galaxy map, with speed scaled by
 * camera zoom.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
	float dragSpeed;
	Vector3 dragOrigin;

	void Update()
	{
		//Dont do anything if not viewing galaxy map
		if (!GalaxyMap.Viewing || Input.touchCount > 1 || GameOverManager.Instance.GameOver)
			return;

		dragSpeed = 0.2f*Camera.main.orthographicSize;

		if (Input.GetMouseButtonDown(0))
		{
			dragOrigin = Input.mousePosition;
			return;
		}

		if (!Input.GetMouseButton(0)) return;

		// The offset is from the press point, so holding still keeps the pan moving each frame.
		Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
		Vector3 move = new Vector3(pos.x * dragSpeed, 0, pos.y * dragSpeed);

		transform.Translate(move, Space.World); 
	}
}
