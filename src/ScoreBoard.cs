/*
 * Submits the player's score to a remote score service and then shows the returned high-score
 * list. SubmitScore sets the label, builds a client and starts the submit coroutine. On success, a
 * second coroutine fetches the scores, which are sorted, placed as grid rows and revealed by
 * activating this object's children. On failure, the children are deactivated instead. Awake sets
 * Instance for global access.
 */
using UnityEngine;
using System.Linq;

public class ScoreBoard : MonoBehaviour
{
    public static ScoreBoard Instance;
    [SerializeField] private GameObject _scoreItem;
    [SerializeField] private UIGrid _grid;
    [SerializeField] private UILabel _scoreLabel;
    private ScoreBoardClient.ScoreBoardClient client;
    private string _gameName = "OrbitalExchange";
    [SerializeField] private string _address = "http://scores.example/ScoreBoard/api/";

    private void Awake()
    {
        Instance = this;
    }

    public void SubmitScore(int score)
    {
        _scoreLabel.text = "You earned $" + score;
        client = new ScoreBoardClient.ScoreBoardClient(_address, _gameName);
        var user = PlayerPrefs.GetString("PlayerName");
        StartCoroutine(client.SubmitGameScore(user, score, OnScoreSubmitted));
    }

    private void OnScoreSubmitted(bool success)
    {
        // load now highscores
        if (success)
        {
            StartCoroutine(client.GetGameScores(
                response => LoadScoreboard(response)
                ));
        }
            
        // for now, skip showing high scores
        else
        {
            SkipScoreboard();
        }
    }

    private void LoadScoreboard(ScoreBoardClient.Score[] scores)
    {
        // order by score
        scores = scores.OrderByDescending(s => s.Points).ToArray();

        int i = 0;
        foreach (var score in scores)
        {
            var go = Instantiate(_scoreItem) as GameObject;
            go.transform.parent = _grid.transform;
            // Rows are placed by rank index: with a cellHeight of 40, the third entry (i = 2) sits
            // at local y 80.
            go.transform.localPosition = new Vector3(0f, _grid.cellHeight * i, 0f);
            go.transform.localScale = Vector3.one;
            var script = go.GetComponent<ScoreItemController>();
            // Passes a 1-based rank, then advances i for the next row's position.
            script.SetUp(i++ + 1, score);
        }

        ShowScoreboard(true);
    }

    private void ShowScoreboard(bool show)
    {
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(show);
        }
    }

    private void SkipScoreboard()
    {
        ShowScoreboard(false);
    }
}
