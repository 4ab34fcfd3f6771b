/*
 * Fills one scoreboard row's three labels from a rank and a server score, with the points shown
 * after a dollar sign.
 */
using UnityEngine;

public class ScoreItemController : MonoBehaviour {

	[SerializeField]
	private UILabel _rankLabel;
	[SerializeField]
	private UILabel _nameLabel;
	[SerializeField]
	private UILabel _pointsLabel;

	public void SetUp(int rank, ScoreBoardClient.Score score)
	{
		_rankLabel.text = rank.ToString();
		_nameLabel.text = score.PlayerName;
		_pointsLabel.text = "$" + score.Points;
	}
}
