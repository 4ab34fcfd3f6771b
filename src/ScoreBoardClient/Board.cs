/*
 * Plain data types for the score service: a Board holds a set of Score entries, each Score refers
 * to its board by BoardId, and CheckSumScore builds a string from a user name and a point total.
 */
using System.Collections.Generic;

namespace ScoreBoardClient
{
    public class CheckSumScore
    {
        public static string CheckSum(string UserName, int points)
        {
            return UserName + points;
        }
    }
    public class Board
    {
        public Board()
        {
            Scores = new HashSet<Score>();
        }

        public int Id { get; set; }
        public string GameName { get; set; }

        public virtual ICollection<Score> Scores { get; set; }
    }

    public class Score
    {
        public int Id { get; set; }
        public int BoardId { get; set; }
        public string PlayerName { get; set; }
        public int Points { get; set; }
    }
}
