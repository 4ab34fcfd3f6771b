/*
 * Two coroutines that the caller must run, each ending in a callback. SubmitGameScore posts the
 * game name, player, points and CheckSumScore's checksum of player and points as a form, and
 * reports whether the request had no error. GetGameScores asks for the board of the URL-escaped
 * game name and passes on the parsed Score array; on an error it never calls back.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace ScoreBoardClient
{
    /// <summary>
    /// Talks to the scoreboard server at address: posts a game's scores and reads them back.
    /// </summary>
    public class ScoreBoardClient
    {
        private string _address;
        private string _gameName;

        public ScoreBoardClient(string address, string gameName)
        {
            _address = address;
            _gameName = gameName;
        }

        public IEnumerator SubmitGameScore(string user, int points, Action<bool> callback)
        {
            var form = new WWWForm();
            form.AddField("gameName", _gameName);
            form.AddField("playerName", user);
            form.AddField("points", points);
            form.AddField("checkSum", CheckSumScore.CheckSum(user, points));
            // "scores" is appended to the address directly, so the address must end with a slash.
            var request = new WWW(_address + "scores", form);
            yield return request;
            callback(string.IsNullOrEmpty(request.error));
        }

        public IEnumerator GetGameScores(Action<Score[]> callback)
        {
            var request = new WWW(_address + "scores?gameName=" + Uri.EscapeDataString(_gameName));
            yield return request;
            if (string.IsNullOrEmpty(request.error))
                callback(JsonConvert.DeserializeObject<Score[]>(request.text));
        }
    }
}
