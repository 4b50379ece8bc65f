/*
 * Keeps high-score and player-score display state in static fields, so every instance shares one
 * copy that persists across scene loads. Start resets all of it, taking the player name from
 * PlayerName.Name. Update and OnGUI are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class HighScoresJava : MonoBehaviour
{
    [NonSerialized]
    public static int STATE;

    [NonSerialized]
    public static string HIGHSCORES = string.Empty;

    [NonSerialized]
    public static string HIGHSCORES2 = string.Empty;

    [NonSerialized]
    public static string HIGHSCORES3 = string.Empty;

    [NonSerialized]
    public static int UPDATESCORES;

    [NonSerialized]
    public static string PLAYERNAME = "none";

    [NonSerialized]
    public static string PLAYERSCORE_RANK = string.Empty;

    [NonSerialized]
    public static string PLAYERSCORE_SCORE = string.Empty;

    [NonSerialized]
    public static string PLAYERSCORE_WINS = string.Empty;

    [NonSerialized]
    public static string PLAYERSCORE_GAMESPLAYED = string.Empty;

    [NonSerialized]
    public static int STARTGAME;

    [NonSerialized]
    public static string PLAYERTOUPDATE = string.Empty;

    [NonSerialized]
    public static int PLAYERPLACE;

    public virtual void Start()
    {
        // This runs on each Start, so values left over from an earlier scene are overwritten with
        // these defaults.
        HighScoresJava.PLAYERNAME = PlayerName.Name;
        HighScoresJava.HIGHSCORES = string.Empty;
        HighScoresJava.HIGHSCORES2 = string.Empty;
        HighScoresJava.HIGHSCORES3 = string.Empty;
        // Rank, score and wins show "Wait.." and games played shows "Loading" until other values
        // are written here.
        HighScoresJava.PLAYERSCORE_RANK = "Wait..";
        HighScoresJava.PLAYERSCORE_SCORE = "Wait..";
        HighScoresJava.PLAYERSCORE_WINS = "Wait..";
        HighScoresJava.PLAYERSCORE_GAMESPLAYED = "Loading";
        HighScoresJava.STARTGAME = 0;
        HighScoresJava.UPDATESCORES = 0;
        HighScoresJava.PLAYERTOUPDATE = string.Empty;
        HighScoresJava.PLAYERPLACE = 0;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
    }
}
