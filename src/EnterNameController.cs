/*
 * Stores the label's text as the player name, then loads the Game scene.
 */
using UnityEngine;

public class EnterNameController : MonoBehaviour {
	[SerializeField]
	private UILabel NameUILabel;

	public void SaveName(){
		PlayerPrefs.SetString("PlayerName", NameUILabel.text);
		Application.LoadLevel("Game");
	}
}
