/*
 * Shows a floating NGUI trade marker. A purchase shows the amount in green with a plus sign, a
 * sale in red with a minus sign. The marker slides sideways while its icon fades, then destroys
 * itself after LIFE_LENGTH seconds. spriteName, amount and buying must be set before Start runs.
 */
using UnityEngine;

public class TransactionMarker : MonoBehaviour 
{
	const float LIFE_LENGTH = 2f;
	const float TRAVEL_DISTANCE = 30f;
	const float TRAVEL_HEIGHT = 30f;

	public string spriteName;
	public int amount;
	public bool buying;

	private float lifeTimer;
	private Vector3 movementVector;

	private UISprite iconSprite;
	private UILabel amountLabel;

	void Start()
	{
		// Get references
		iconSprite = transform.GetComponentInChildren<UISprite>();
		iconSprite.mSpriteName = spriteName; // Set the sprite (NGUI needs to be told to re-read the sprite name)
		iconSprite.mSpriteSet = false;
		amountLabel = transform.GetComponentInChildren<UILabel>();
		
		string newLabel = string.Empty;
		if(buying)
		{
			newLabel += "+";
			amountLabel.color = Color.green;
		}
		else
		{
			newLabel += "-";
			amountLabel.color = Color.red;
		}
		newLabel += amount;
		amountLabel.text = newLabel;

		// Move it to its starting position
		if(buying)
		{
			transform.localPosition = new Vector3 (TRAVEL_DISTANCE, -TRAVEL_HEIGHT, 0f);
			movementVector = Vector3.left;
		}
		else
		{
			// A sale starts at (-90, 30) and moves right about 160 units in two seconds, ending
			// near x = 70. A purchase goes from (30, -30) to about -130.
			transform.localPosition = new Vector3 (-TRAVEL_DISTANCE*3, TRAVEL_HEIGHT, 0f);
			movementVector = Vector3.right;
		}
	}

	void Update()
	{
		// Fade out the icon
		float percent = (LIFE_LENGTH - lifeTimer) / LIFE_LENGTH;
		iconSprite.color = new Color(iconSprite.color.r, iconSprite.color.g, iconSprite.color.b, percent);
		
		// The marker moves 80 units per second regardless of direction.
		transform.localPosition += (movementVector * (Time.deltaTime*80f));

		lifeTimer += Time.deltaTime;
		
		if(lifeTimer >= LIFE_LENGTH)
		{
			Destroy(gameObject);
		}
	}
}
