/*
 * Trails the player ship outside the galaxy map: this object follows the ship's position, the main
 * camera's height grows with ship speed and power, and its yaw turns toward the ship's gravity
 * direction.
 */
using UnityEngine;

public class PlayerCamera : CachedMonoBehavior {

	public PlayerShip playerShip;

	Camera cam;
	public float speed = Tweak.cameraMoveSpeed;
	public float zoomSpeed = Tweak.cameraZoomSpeed;
	public float rotationSpeed = Tweak.cameraRotationSpeed;
	
	AnimationCurve zoomCurve = AnimationCurve.Linear(0, 20, 50, 50);
	AnimationCurve powerZoomCurve = AnimationCurve.EaseInOut(0, 10, 45, 100);

	Vector3 velocity = Vector3.zero;
	
	float rotationVelocity = 0;
	public static Quaternion camRotation;

	void Start () {
		cam = Camera.mainCamera;
		playerShip = PlayerShip.Instance;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Dont do updates when in galaxy mode
		if (GalaxyMap.Viewing)
			return;

		float deltaTime = Time.deltaTime;		
		
		Vector3 tpos = Vector3.SmoothDamp(transform.position, playerShip.transform.position, ref velocity, speed);
		transform.position = tpos;
		
		// At speed 25 and power 0 this gives 35 + 10 = 45 before the landed and distance
		// multipliers.
		float dist = zoomCurve.Evaluate(playerShip.rigidbody.velocity.magnitude) + powerZoomCurve.Evaluate(playerShip.power);
		if (TradeMenuManager.Instance.Showing){
			dist *= Tweak.landedCameraDistance;
		}
		Vector3 pos = cam.transform.localPosition ;
		// SmoothStep moves from the current height toward dist scaled by cameraDistance.
		pos.y = Mathf.SmoothStep(pos.y, dist * Tweak.cameraDistance, zoomSpeed * deltaTime);
		cam.transform.localPosition = pos;
		Camera.main.fieldOfView = 35;

		// Only the yaw of this look rotation is used; pitch and roll keep the camera's current
		// values.
		Vector3 targetEuler = Quaternion.LookRotation(Vector3.up, playerShip.gravity).eulerAngles;

		Vector3 euler = cam.transform.rotation.eulerAngles;
		euler.y = Mathf.SmoothDampAngle(euler.y, targetEuler.y, ref rotationVelocity, Time.deltaTime * rotationSpeed);
		// Stored statically so other code can read the camera's current rotation.
		camRotation = Quaternion.Euler(euler);
		cam.transform.rotation = camRotation;
	}
}
