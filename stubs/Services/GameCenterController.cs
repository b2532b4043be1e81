// Stand-in for the Game Center leaderboard: ReportScore logs the score it would send.
using UnityEngine;

public class GameCenterController : MonoBehaviour
{
    public void ReportScore(long score, string leaderboardId)
    {
        StandInLog.Write("GameCenter ReportScore(" + score + ", " + leaderboardId + ")");
    }
}
