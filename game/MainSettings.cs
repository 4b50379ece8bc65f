using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings and menu choices shared between the start screen and the match. MainMatchmaker sets
/// the defaults on the first start and saves and restores them through PlayerPrefs.
/// </summary>
public static class MainSettings {

    static public KeyCode InputForward;
    static public KeyCode InputBackward;
    static public KeyCode InputLeft;
    static public KeyCode InputRight;
    static public KeyCode InputJump;
    static public KeyCode InputIngameMenu;
    static public KeyCode InputFullscreen;
    static public KeyCode InputChat;

    static public float InputMousespeed;
    static public float InputAudioVolume;
    static public int FOV;

    /// <summary>
    /// Index into Myresolutions for the fullscreen key.
    /// </summary>
    static public int CurrentRes;

    /// <summary>
    /// The resolutions the fullscreen key picks from, as "width,height".
    /// </summary>
    static public List<string> Myresolutions = new List<string> { "1920,1080", "1280,720", "1024,768" };

    static public float PlayTimer;

    /// <summary>
    /// 0 while the region player counts are still being gathered, 1 once done.
    /// </summary>
    static public int GoPlayerCounts;

    static public int PlayerCountUS;
    static public int PlayerCountEU;
    static public int PlayerCountJP;

    /// <summary>
    /// 0 = no game chosen, 1 = connect to the chosen game, 2 = connecting or playing.
    /// </summary>
    static public int PLAY;

    /// <summary>
    /// "US", "EU" or "JP".
    /// </summary>
    static public string ServerToConnect = string.Empty;

    /// <summary>
    /// "ranked" or "private".
    /// </summary>
    static public string GameType = string.Empty;

    static public string Gamename = string.Empty;
}
