using UnityEngine;

public class GalaxyMapControl : MonoBehaviour
{
	void HandlePinchToZoom()
	{
		// Pinching needs exactly two touches, and CameraDrag ignores frames with more than one
		// touch.
		if( Input.touchCount == 2 )
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch( 0 );
			Touch touchOne = Input.GetTouch( 1 );
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = ( touchZeroPrevPos - touchOnePrevPos ).magnitude;
			float touchDeltaMag = ( touchZero.position - touchOne.position ).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

			// Spreading the fingers lowers the level. Moving from 150 to 200 pixels apart takes
			// the level from 100 to 50.
			GalaxyMap.ZoomLevel -= deltaMagnitudeDiff;
		}
	}

	void LateUpdate()
	{
		//Don't do anything if not viewing galaxy map
		if (!GalaxyMap.Viewing)
			return;

		HandlePinchToZoom();

		// ZoomLevel is the camera height, and the field of view widens with it. At the maximum the
		// view is 35 + 0.02 * 800 = 51.
		transform.position = new Vector3(transform.position.x, GalaxyMap.ZoomLevel, transform.position.z);
		Camera.main.fieldOfView = 35 + (.02f * GalaxyMap.ZoomLevel);
	}
}
