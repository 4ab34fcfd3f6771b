/*
 * Scroll-wheel zoom: scrolling up shrinks the orthographic size.
 */
using UnityEngine;

public class CameraScrollZoom : MonoBehaviour
{
	const float ZOOM_SENSITIVITY = -1000;
	Camera _mainCam;

	void Start()
	{
		_mainCam = Camera.main;
	}

	void Update()
	{
		float scroll = ZOOM_SENSITIVITY * Input.GetAxis("Mouse ScrollWheel");
		// Steps that would reach zero or below are skipped entirely.
		_mainCam.orthographicSize += (_mainCam.orthographicSize + scroll > 0) ? scroll : 0;
	}
}
