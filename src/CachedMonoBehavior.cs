using UnityEngine;

/// <summary>
/// A MonoBehaviour that looks its components up once and keeps them.
/// </summary>
public class CachedMonoBehavior : MonoBehaviour {

	private SphereCollider _sphereCollider;

	public SphereCollider sphereCollider {
		get {
			if (_sphereCollider == null)
				_sphereCollider = GetComponent<SphereCollider> ();
			return _sphereCollider;
		}
	}
}
