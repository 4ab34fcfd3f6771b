/*
 * Fakes depth behind a moving object: the far star layer scrolls its texture and the medium layer
 * is shifted back, each by a fraction of the object's X–Z movement.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {
	
	GameObject backgroundStarsMed;
	GameObject backgroundStarsFar;
	Material backgroundStarsFarMat;
	
	Vector3 lastPosition;
	Vector3 startingScale;
	
	
	void Awake(){
		backgroundStarsFar = transform.parent.transform.Find("ParallaxStarsFar").gameObject;
		backgroundStarsFarMat= backgroundStarsFar.GetComponent<MeshRenderer>().materials[0];
		
		lastPosition = transform.position;
		startingScale = new Vector3(backgroundStarsFar.transform.localScale.x, backgroundStarsFar.transform.localScale.y, backgroundStarsFar.transform.localScale.z);
		backgroundStarsMed = GameObject.Find("/CameraDolly/ParallaxStarsMed");
	}
	
	void Update(){
		if (lastPosition != transform.position){
			float dx = transform.position.x - lastPosition.x;
			// World Z maps to the texture's vertical offset and the medium layer's Z.
			float dy = transform.position.z - lastPosition.z;
			Vector2 offSet = backgroundStarsFarMat.GetTextureOffset("_MainTex");
			
			Vector2 dxy = new Vector2(dx,dy);
			
			// Moving 10 units along X shifts the far texture by -0.001 and the medium layer back 3
			// units.
			Vector2 newOffSet = offSet + ((-.0001f) * dxy);
			backgroundStarsFarMat.SetTextureOffset("_MainTex", newOffSet);
			
			float modFactor = .3f;
			backgroundStarsMed.transform.position -= new Vector3(modFactor*dx,0,0);
			backgroundStarsMed.transform.position -= new Vector3(0,0,modFactor*dy);
			
			lastPosition = transform.position;
		}
	}
}
