/*
 * Runs one planet. Awake caches the object and puts it on layer 10. Init, which needs parentSun
 * set and a parent pivot, sets the starting orbit angle and adds a disabled solid collider. It
 * also adds a trigger gravity well on layer 9 and a circular orbit ring around the sun. Each frame
 * the pivot and the planet spin. On quit, the planet's rotation and its trader's inventory are
 * written back into the saved state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class Planet : CachedMonoBehavior {

	public string planetName;
	public string planetType;
	public int planetIndex;
	public int solarIndex;
	public GameObject parentSun;
	public float rotationSpeed;
	public float distanceFromSun;
	public GameObject parentSolarSystem;
	/// <summary>
	/// Shared by every Planet; planets only add to it, so SetOrbitLineVisibility can reach every
	/// ring.
	/// </summary>
	public static List<GameObject> orbitRings = new List<GameObject>();

	private GameObject planet;
	
	// Gravity stuff//
	protected VectorLine gravLine;
	protected GameObject gravLineObject;
	protected GameObject gravityWell;
	public SphereCollider rigidCollider;
	protected SphereCollider gravCollider;
	public GameObject orbitRing;
	public PolyLine orbitLine;
	public Trader trader;
	public GravityInfo gravityInfo = new GravityInfo ();

	public void Init (float planetRotation)
	{
		//=============ROTATE============
		if (!Tweak.lineUpPlanets) {
			// Turning the parent pivot sets where on its orbit the planet starts.
			this.transform.parent.transform.eulerAngles = new Vector3 (0, planetRotation, 0);
		}
		//=============COLLIDER===========
		rigidCollider = planet.AddComponent<SphereCollider> ();
		rigidCollider.center = Vector3.zero;
		rigidCollider.radius = 1.4f;
		// Stays off until DoEnableCollider turns a collider on.
		rigidCollider.enabled = false;
		//=============GRAVITY=============
		gravityWell = new GameObject ("Gravity Well");
		gravityWell.transform.parent = planet.transform;
		gravityWell.transform.localPosition = Vector3.zero;
		gravityWell.layer = 9; //Gravity layer is 9
		gravityWell.tag = "GravityWell";
		gravityInfo.transform = planet.transform;
		// Computed once here, so it must be recomputed if gravityRadius changes.
		gravityInfo.gravityRadiusSqr = gravityInfo.gravityRadius * gravityInfo.gravityRadius;
		
		gravCollider = gravityWell.AddComponent<SphereCollider> ();
		gravCollider.radius = gravityInfo.gravityRadius;
		gravCollider.isTrigger = true;
		
		orbitRing = new GameObject ();
		orbitRing.name = "OrbitRing";
		
		orbitRing.transform.position = parentSun.transform.position;
		orbitLine = orbitRing.AddComponent<PolyLine> ();
		
		// The radius equals the planet's current distance from the sun, so the ring traces its
		// orbit in 64 segments.
		orbitLine.MakeCircle (Vector3.Distance (transform.position, parentSun.transform.position), 0.1f, 64, new Color (0.2f, 0.4f, 1f, 0.5f));
		
		orbitLine.renderer.material = Resources.Load ("Line Material", typeof(Material)) as Material; 
		// Parenting to the sun after the ring is built makes the ring follow the sun.
		orbitLine.transform.parent = parentSun.transform;
		orbitRings.Add (orbitRing);

	}
	public static void SetOrbitLineVisibility(bool visibility)
	{
		foreach (GameObject currOrbitRing in orbitRings) {
			currOrbitRing.SetActiveRecursively(visibility);		
		}
	}

	void Awake ()
	{
		planet = this.gameObject;
		planet.layer = 10;
	
		
	}
	
	void OnDrawGizmos ()
	{
		if (planet != null && parentSolarSystem != null) {
			Gizmos.DrawLine (planet.transform.position, this.transform.parent.position);
		}
	}
	
	// Used for the Mothership to land on the surface of the planets it collides with
	public Vector3 PointOnSurface (Vector3 direction)
	{
		// For a unit direction, radius 1.4 and x scale 2, the point is 2.8 units from the centre,
		// which assumes uniform scale.
		return transform.position + direction * sphereCollider.radius * transform.localScale.x;
	}
	
	public void OnApplicationQuit ()
	{
		//Log this planets rotation and save it back to our state
		StateManager.state.galaxy.solarSystems [solarIndex].planets [planetIndex].rotation = this.transform.parent.rotation.eulerAngles.y;
		// solarIndex and planetIndex must match existing saved entries, and trader must be
		// assigned.
		StateManager.state.galaxy.solarSystems [solarIndex].planets [planetIndex].inventory = trader.Inventory;
	}

	void Update ()
	{
		// Orbit and spin share one rate of 0.2 × rotationSpeed degrees per second; at a speed of
		// 10 that is 2 degrees, or 180 seconds per orbit.
		this.transform.parent.transform.Rotate (Vector3.up * ((0.2f * rotationSpeed) * Time.deltaTime));
		transform.Rotate(Vector3.up * ((0.2f * rotationSpeed) * Time.deltaTime));
	}
	
	/// <summary>
	/// Callers must run this through StartCoroutine for the delay to take effect.
	/// </summary>
	public IEnumerator DoEnableCollider ()
	{
		yield return new WaitForSeconds (0.2f);
		sphereCollider.enabled = true;
	}

}
