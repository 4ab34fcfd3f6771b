/*
 * Lets the player pick a planet on the galaxy map and steers a particle indicator from this object
 * toward it. Start loads the indicator with emission off. While the map is viewed, each ended
 * touch is projected to a world point, and a nearby collider's parent becomes the target, which
 * toggles the map and starts emission. While a target is set, the indicator moves to this object
 * and faces the target, and it stops emitting once within 20 units.
 */
using UnityEngine;

public class PlanetIndicator : MonoBehaviour
{
    private const float _MIN_DISTANCE = 20f;

    private Transform _targetPlanet;

    private ParticleSystem _indicator;

    private Planet[] planets;

    private void Start()
    {
        planets = FindObjectsOfType(typeof(Planet)) as Planet[];
        CreateIndicator();
    }

    private void Update()
    {
        HandleTouches();
        if (_targetPlanet)
        {
            Indicate();
        }
    }

    private void Indicate()
    {
        FollowPosition();
        LookAtTarget();
        // Uses full 3D distance, and the target stays set after arrival, so the indicator keeps
        // following and facing it with emission off.
        if (Vector3.Distance(transform.position, _targetPlanet.position) < _MIN_DISTANCE)
        {
            ReachedPlanet();
        }
    }

    private void ReachedPlanet()
    {
        _indicator.enableEmission = false;
    }

    private void TargetPlanet(Transform planet)
    {
        _targetPlanet = planet;
        GalaxyMap.ToggleGalaxyMap();
        _indicator.enableEmission = true;
    }

    private void CreateIndicator()
    {
        var prefab = Instantiate(Resources.Load("Indicator")) as GameObject;
        _indicator = prefab.GetComponent<ParticleSystem>();
        _indicator.enableEmission = false;
    }

    private void FollowPosition()
    {
        _indicator.transform.position = transform.position;
    }

    private void LookAtTarget()
    {
        _indicator.transform.LookAt(_targetPlanet.position);
    }

    private void HandleInput()
    {
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            if (GalaxyMap.Viewing)
            {
                LookForPlanet(Input.mousePosition);
            }
        }
    }

    private void HandleTouches()
    {
        if (GalaxyMap.Viewing)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Ended)
                {
                    LookForPlanet(new Vector3(t.position.x, t.position.y, 0));
                }
            }
        }
    }

    private void LookForPlanet(Vector3 inputPos)
    {
        // Lookup point from input position
        var ray = Camera.main.ScreenPointToRay(inputPos);
        // Walks along the ray a distance equal to the camera's height: for a camera looking
        // straight down from y = 50, this lands on the y = 0 plane.
        var hitPos = ray.GetPoint(ray.origin.y);

        // Look for colliders
        var hits = Physics.OverlapSphere(hitPos, 100f);
        foreach (var hit in hits)
        {
            CheckHit(hit, hitPos);
        }
    }

    private void CheckHit(Collider collider, Vector3 hitPos)
    {
        var planet = collider.transform.parent;
        var planetRadius = 15f;
        if (planet)
        {
            Vector2 pPos = new Vector2(planet.position.x, planet.position.z);
            Vector2 cPos = new Vector2(hitPos.x, hitPos.z);

            // Compares on X and Z only: a planet at (0, 5, 0) and a hit at (10, 0, 10) are about
            // 14.1 apart, within 15, so the planet is targeted.
            if (Vector2.Distance(pPos, cPos) > planetRadius)
            {
                return;
            }

            TargetPlanet(planet);
        }
    }
}
