/*
 * Runs the whole online flow of the game on one persistent object. At the start menu it connects
 * to the US, EU and JP regions in turn to read their player counts, lets the player pick a region
 * and a ranked or private game, then joins or creates a Photon room of up to six and loads its
 * map. Inside a match the master client holds the real state: it fills six Scoreboard slots,
 * judges kill requests, ends warmup, finds a winner at MaxScore kills, ranks the slots and runs a
 * 25-second map vote, sending each result through RPCs on this object's PhotonView. Every client
 * mirrors that state, draws the HUD, chat, announcer and end screens in OnGUI, and reloads the map
 * named by the room's levelName property through LOADLEVEL. Players are matched everywhere by the
 * photon name "ID,r,g,b,name" set in OnJoinedRoom.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Awake marks this object DontDestroyOnLoad, so its instance fields survive the switch from START
/// into a match and from one map to the next. The public statics hold match flags that any script
/// can reach, and they keep their values even after an instance is destroyed.
/// </summary>
[Serializable]
public class MainMatchmaker : MonoBehaviour
{
  /// <summary>
  /// Fonts put on GUI.skin in OnGUI: font for most text, fontsmall for hints and warnings, fontBig
  /// for headings and vote tallies, fontVeryBig for the finish banner and fontAnnouncer just before
  /// the announcer image.
  /// </summary>
  public Font font;
  public Font fontsmall;
  public Font fontBig;
  public Font fontVeryBig;
  public Font fontAnnouncer;

  /// <summary>
  /// The local player's networked cube, created by PhotonNetwork.Instantiate in OnJoinedRoom and
  /// created again in LOADLEVEL after each map change.
  /// </summary>
  private GameObject MoveCube;
  /// <summary>
  /// Found by name once per match scene in Update. FixedUpdate reads HitEnemy from the camera
  /// script, and the camera's position becomes the respawn point sent with SendLife.
  /// </summary>
  private Transform MainCam;
  private Cam MainCameraScript;
  /// <summary>
  /// Scratch reference reused by several RPCs and by the end screen. It holds whichever cube was
  /// looked up last, so no method may rely on an earlier value still being in it.
  /// </summary>
  private MoveCube MoveCubeScript;
  /// <summary>
  /// The cube of the enemy last hit or killed, always looked up by its player ID.
  /// </summary>
  private MoveCube HitMoveCubeScript;
  
  /// <summary>
  /// colorB draws every label's shadow, offset two or three pixels down and right, and colorW then
  /// draws the text itself on top.
  /// </summary>
  public Color colorB;
  public Color colorW;

  /// <summary>
  /// Styles of the three map-vote buttons shown beside the final scores.
  /// </summary>
  public GUIStyle Room1Button;
  public GUIStyle UbahnButton;
  public GUIStyle CyroButton;

  public GUIStyle DisconnectButton;
  
  /// <summary>
  /// Lowered by 0.01 per FixedUpdate step. SendDeath sets it to 1.5, so a kill message stays at
  /// full strength for about 50 steps and is gone after 150.
  /// </summary>
  private float KillTextAlpha = 1;
  private string KillText = string.Empty;
  /// <summary>
  /// Counts down in seconds once warmup ends and serves as the alpha of the match-started banner.
  /// Starting at 4, the banner holds for about three seconds and fades during the fourth.
  /// </summary>
  private float MatchHasBegunAlpha = 4;
  
  /// <summary>
  /// Counts FixedUpdate steps after a level load. While it is 90 or below, join messages are
  /// blanked, which hides the burst of messages caused by slotting the players who were already in
  /// the room.
  /// </summary>
  [NonSerialized]
  public static int JoinStart = 0;
  
  /// <summary>
  /// Fetched in OnGUI when the player presses Ranked or Private, just before connecting. Every RPC
  /// this class sends goes through it.
  /// </summary>
  private PhotonView photonView;

  private int PlayerJoined = 0;
  private string PlayerJoinedID = "none";
    
  private Scoreboard Scoreboard;

  /// <summary>
  /// Local display name taken from PlayerName.Name. It is the fifth comma-separated field of the
  /// photon name and the prefix of every chat line this client sends.
  /// </summary>
  private string Pname = "anon";
  private string Pchat = "none";
  /// <summary>
  /// 1 when the chat field was closed with Escape, which skips sending the typed text.
  /// </summary>
  private int PchatDontsend;
  /// <summary>
  /// True while the chat field is open. It blocks the fullscreen key and keeps keyboard focus on
  /// the field.
  /// </summary>
  private bool PchatStart;
  /// <summary>
  /// Chat history, newest line in PchatM1, which is drawn lowest on screen. SendChat shifts every
  /// line up one slot and drops PchatM6.
  /// </summary>
  private string PchatM1 = string.Empty;
  private string PchatM2 = string.Empty;
  private string PchatM3 = string.Empty;
  private string PchatM4 = string.Empty;
  private string PchatM5 = string.Empty;
  private string PchatM6 = string.Empty;
  /// <summary>
  /// Counts OnGUI passes after chat opens. Pchat is wiped until the count reaches 10, so the key
  /// that opened chat does not appear in the field.
  /// </summary>
  private int PchatDeleteFirstChar;

  private int numb;
  private int alreadyInList;

  /// <summary>
  /// Master-only broadcast timer. FixedUpdate adds time and wraps it to 0 at one second, and a
  /// value of exactly 0 sends the scoreboard to the others. Setting it to 1 forces a send on the
  /// next fixed step.
  /// </summary>
  private float ScoreboardUpdateRate = 0;
  
  /// <summary>
  /// Local cube color, random on the first run and saved to PlayerPrefs by Update while in START.
  /// It is also written into the photon name, and through that into the winner screen's name.
  /// </summary>
  [NonSerialized]
  public static Color MyColor;
  
  [NonSerialized]
  public static Color EnemyModelColor;
  
  /// <summary>
  /// Alpha of the join message. It is set to 1 when a player is slotted, which also forces a
  /// scoreboard send, and then lowered by 0.01 per FixedUpdate step.
  /// </summary>
  [NonSerialized]
  public static float JoinTextAlpha = 1;

  [NonSerialized]
  public static string JoinText = string.Empty;

  /// <summary>
  /// 1 during warmup and 0 once the match counts. Kills score only at 0, and a ranked room is
  /// hidden from random joins once it is 0.
  /// </summary>
  [NonSerialized]
  public static int Warmup = 1;

  /// <summary>
  /// Kills this client made in the current match, counted in SendDeath and handed to KongAPI as the
  /// score when the end screen opens.
  /// </summary>
  private int LocalKills;

  private bool IsFullScreen;
  
  [NonSerialized]    
  public static int MatchFinish ;

  /// <summary>
  /// -1 while this client runs Update during an unfinished match, 0 after a level load, and 1 once
  /// WarmupToZeroAndTheWinner has jumped straight to the end screen. A value of 1 also hides the
  /// Finish banner.
  /// </summary>
  private int LateJoined ;

  /// <summary>
  /// Seconds of the Finish banner before the end screen opens. It is also the banner's alpha, so
  /// the banner fades during its last second.
  /// </summary>
  private float MatchFinishShowTimer=5;

  
  /// <summary>
  /// Set once the finish countdown ends or a late joiner receives the winner. Update then builds
  /// the end screen a single time and sets ShowFinalScores.
  /// </summary>
  [NonSerialized]
  public static int MatchFinishShow ;
    
  /// <summary>
  /// 1 while the end screen and map vote are shown. It keeps the cursor unlocked and starts the
  /// vote clock on the master.
  /// </summary>
  private int ShowFinalScores ;

  [NonSerialized]
  public static string MatchWinner = "none";

  /// <summary>
  /// Players needed before the master ends warmup. OnJoinedLobby sets 6 for ranked games and 2 for
  /// private ones.
  /// </summary>
  private int MinimumPlayersToStart = 6;
  private int MaxScore = 30;

  /// <summary>
  /// Objects made for the end screen. The death camera dummy is created only on the winner's own
  /// client, where it follows the winner screen.
  /// </summary>
  private GameObject WinnerScreen;
  private GameObject MyDeathCam;
  private __DeathCamera ScriptMyDeathCam;


  /// <summary>
  /// Seconds left in the map vote. The master lowers it once per second and sends it to the others,
  /// and a value of 0 makes every client call LOADLEVEL.
  /// </summary>
  [NonSerialized]
  public static int MapVoteCounter = 25;
  
  /// <summary>
  /// Collects frame time on the master until a full second has passed.
  /// </summary>
  private float MapVoteCounterHelper;

  /// <summary>
  /// The map this client voted for: 0 none, 1 Room1, 2 Ubahn, 3 Cyro.
  /// </summary>
  private int TempVoteFor;
  
  /// <summary>
  /// Vote tallies. The master changes them in MyMapVote, and the other clients copy them from
  /// MapVoteCounterFunc.
  /// </summary>
  private int VoteRoom1;
  private int VoteUbahn;
  private int VoteCyro;
  /// <summary>
  /// The previous vote, sent along with a new one so the master can withdraw it. It is empty on the
  /// first vote, which withdraws nothing.
  /// </summary>
  private string TempVoteBack = string.Empty;

  private Hashtable customRoomProperties;
  /// <summary>
  /// Scene the master loads when it creates a room. Start picks it at random, and the vote result
  /// replaces it.
  /// </summary>
  private string WhatMapToStart = "DM-RoomV4";

  /// <summary>
  /// 1 once LOADLEVEL has started a load, which stops Update from starting it again every frame.
  /// </summary>
  [NonSerialized]
  public static int LevelLoading;

  /// <summary>
  /// Map name picked by the vote before it is written to the room property.
  /// </summary>
  private string TempSortingVar = string.Empty;
  private int TempSortingNumb;

  /// <summary>
  /// Seconds since settings were last written. Writes only happen while in START.
  /// </summary>
  private float SaveSettings;

  /// <summary>
  /// 0 = Not Private (Rank)
  /// 1 = Private (no Points)
  /// </summary>
  private int IsPrivateGame;

  /// <summary>
  /// Room name shown at the top of the screen in private games.
  /// </summary>
  private string IsPrivateGameName = string.Empty;

  /// <summary>
  /// Variable to use for the calculation of the widts of stuff in GUI.Label
  /// </summary>
  private int NameWidth;

  /// <summary>
  /// 0.5 -> 1, 1 -> 0.5
  /// </summary>
  private float DisconnectWarningColor = 0.5F;

  /// <summary>
  /// 1 = plus, 0 = minus
  /// </summary>
  private int DisconnectWarningA = 1;

  #region Announcer Stuff
  
  private GameObject AnnouncerObject;
  /// <summary>
  /// Seconds left in the current kill streak. SendDeath resets it to 3 on each local kill, and when
  /// it reaches 0 the streak ends.
  /// </summary>
  private float AnnouncerCounter;
  /// <summary>
  /// Kills in the current streak. Values 2 through 6, and 7 or more, pick the announcer text and
  /// image.
  /// </summary>
  private int KillCount;
  /// <summary>
  /// Announcer alpha. It is set to 2 and lowered by one per second.
  /// </summary>
  private float AnnouncerTextAlpha;
  private string AnnouncerText = string.Empty;

  /// <summary>
  /// Announcer image scale. The image is drawn at 512 by 128 times this value.
  /// </summary>
  private float AnnouncerScale;

  /// <summary>
  /// 0 = no action
  /// 1 = scale up
  /// 2 = scale down
  /// </summary>
  private int AnnouncerScaleGo;

  /* Sounds */
  public AudioClip Sound_Doublekill;
  public AudioClip Sound_Tripplekill;
  public AudioClip Sound_Megakill;
  public AudioClip Sound_Ultrakill;
  public AudioClip Sound_Monsterkill;
  public AudioClip Sound_Holyshit;

  /* Textures */
  public Texture kill_img;
  /// <summary>
  /// Streak images that the announcer copies into kill_img, which OnGUI then draws.
  /// </summary>
  public Texture Doublekill_img;
  public Texture Tripplekill_img;
  public Texture Megakill_img;
  public Texture Ultrakill_img;
  public Texture Monsterkill_img;
  public Texture Holyshit_img;
  #endregion
  
  /// <summary>
  /// Set to 1 when Update switches to fullscreen, and cleared by any click on the full-screen
  /// button at the end of OnGUI. While it is 1 the cursor stays unlocked.
  /// </summary>
  [NonSerialized]
  public static int KlickAfterFullscreen;

  /// <summary>
  /// Region being counted in START: 1 US, 2 EU, 3 JP, 4 done. OnDisconnectedFromPhoton steps it
  /// after each lobby visit.
  /// </summary>
  private int PreConnectC = 1;

  /// <summary>
  /// Time spent waiting for the region counts. After 6 seconds Update stops counting and shows the
  /// region buttons with whatever counts arrived.
  /// </summary>
  private float GoPlayerCounts_counter;
  /// <summary>
  /// Turns 0 when OnGUI connects for a game and back to 1 once the PlayTimer rule has disconnected.
  /// It starts at 1, so the rule stays off during the region count.
  /// </summary>
  private int Disc = 1;

  /// <summary>
  /// Keeps the object across scene loads and resets the public statics to a fresh warmup. The
  /// statics keep their values between instances, so without this reset a new instance would start
  /// in the last match's state.
  /// </summary>
  public void Awake()
  {
    DontDestroyOnLoad(transform.gameObject);
    
    // The Scoreboard component on the same object holds the six player slots that this class reads
    // and writes.
    Scoreboard = (Scoreboard)GetComponent("Scoreboard");
    Warmup = 1;
    MatchFinish = 0;
    MatchFinishShow = 0;
    JoinTextAlpha = 1;
    JoinText = string.Empty;
    JoinStart = 0;
    MatchWinner = "none";

    LevelLoading = 0;
    
    Screen.showCursor = false;
    
    Screen.lockCursor = false;
  }
  
	// Use this for initialization
  public void Start()
  {
    // Starts the region count with US. OnJoinedLobby stores that region's count and disconnects,
    // and OnDisconnectedFromPhoton then moves on to EU and JP.
    this.PreConnect("US");
    // Initially, a map is randomly selected
    float mapRandom = UnityEngine.Random.value;
    // Random.value covers 0 to 1 inclusive and is split into thirds. For example 0.2 picks RoomV4,
    // 0.5 UbahnV1 and 0.9 CryoV1; exactly 1/3 goes to RoomV4 and exactly 2/3 to CryoV1.
    if (mapRandom <= 1f / 3) WhatMapToStart = "DM-RoomV4";
    if (mapRandom > 1f / 3 && mapRandom < 2f / 3) WhatMapToStart = "DM-UbahnV1";
    if (mapRandom >= 2f / 3) WhatMapToStart = "DM-CryoV1";
    print(WhatMapToStart);
    print(mapRandom);

    this.Pname = PlayerName.Name;
    this.Pchat = string.Empty;

    // NEWSettings is 1 once defaults have been written. On the first run the defaults are set
    // here, and Update saves them to PlayerPrefs every half second while in START.
    if (PlayerPrefs.GetInt("NEWSettings") != 1)
    {
      EnemyModelColor = new Color(0.6F, 1F, 0.2F);

      //Random color for my model
      MyColor.r = UnityEngine.Random.value;
      MyColor.g = UnityEngine.Random.value;
      MyColor.b = UnityEngine.Random.value;

      MainSettings.InputForward = KeyCode.W;
      MainSettings.InputBackward = KeyCode.S;
      MainSettings.InputLeft = KeyCode.A;
      MainSettings.InputRight = KeyCode.D;
      MainSettings.InputJump = KeyCode.Space;
      MainSettings.InputMousespeed = 1.5F;
      MainSettings.InputIngameMenu = KeyCode.Tab;
      MainSettings.InputFullscreen = KeyCode.F;
      MainSettings.InputAudioVolume =1F;
      MainSettings.InputChat = KeyCode.T;
      MainSettings.FOV = 11;

      PlayerPrefs.SetInt("NEWSettings", 1);
    }
    else
    {
      MyColor.r = PlayerPrefs.GetFloat("MyColorR");
      MyColor.g = PlayerPrefs.GetFloat("MyColorG");
      MyColor.b = PlayerPrefs.GetFloat("MyColorB");
      EnemyModelColor.r = PlayerPrefs.GetFloat("EnemyModelColorR");
      EnemyModelColor.g = PlayerPrefs.GetFloat("EnemyModelColorG");
      EnemyModelColor.b = PlayerPrefs.GetFloat("EnemyModelColorB");
      // A missing key falls back to UpArrow. Float and int settings without a key read as 0.
      MainSettings.InputForward = (KeyCode)PlayerPrefs.GetInt("InputForward", (int)KeyCode.UpArrow);
      MainSettings.InputBackward = (KeyCode)PlayerPrefs.GetInt("InputBackward", (int)KeyCode.UpArrow);
      MainSettings.InputLeft = (KeyCode)PlayerPrefs.GetInt("InputLeft", (int)KeyCode.UpArrow);
      MainSettings.InputRight = (KeyCode)PlayerPrefs.GetInt("InputRight", (int)KeyCode.UpArrow);
      MainSettings.InputJump = (KeyCode)PlayerPrefs.GetInt("InputJump", (int)KeyCode.UpArrow);
      MainSettings.InputMousespeed = PlayerPrefs.GetFloat("InputMousespeed");
      MainSettings.InputIngameMenu = (KeyCode)PlayerPrefs.GetInt("InputIngameMenu", (int)KeyCode.UpArrow);
      MainSettings.InputFullscreen = (KeyCode)PlayerPrefs.GetInt("InputFullscreen", (int)KeyCode.UpArrow);
      MainSettings.InputChat = (KeyCode)PlayerPrefs.GetInt("InputChat", (int)KeyCode.UpArrow);
      MainSettings.CurrentRes = PlayerPrefs.GetInt("CurrentRes");
      MainSettings.InputAudioVolume = PlayerPrefs.GetFloat("InputAudioVolume");
      MainSettings.FOV = PlayerPrefs.GetInt("FOV");
    }

    // The start menu needs a free cursor for its buttons. Update locks it again inside a match.
    Screen.showCursor = true;
    
    Screen.lockCursor = false;
  }
  
  public void Update()
  {
    #region Disconnect Rule
    // Disc turns 0 when OnGUI connects for a game. Once MainSettings.PlayTimer passes 14 this
    // disconnects a single time, and setting the flag back to 1 stops it from repeating.
    if (MainSettings.PlayTimer > 14 && Disc == 0)
    {
        Disc = 1;
        PhotonNetwork.Disconnect();
     }
     #endregion

      // Timeout for the region count. If the three lobby visits have not finished within 6 seconds
      // of accumulated time, the count is marked done and the menu shows whatever numbers arrived.
      if (MainSettings.GoPlayerCounts == 0)
      {
          GoPlayerCounts_counter += Time.deltaTime;
          if (GoPlayerCounts_counter >= 6)
          {
              MainSettings.GoPlayerCounts = 1;
              PhotonNetwork.Disconnect();
          }
      }

      #region AnnouncerAlgorythm

    // The announcer object is looked up by name in match scenes, and again whenever a load has
    // destroyed it.
    if (AnnouncerObject == null)
    {
      if (Application.loadedLevelName != "START")
      {
        AnnouncerObject = GameObject.Find("announcer");
      }
    }
    
    // SendDeath sets the counter to exactly 3 on a local kill, and this method lowers it every
    // frame, so this block runs only on the first Update after a kill. Example: kills at 0 s, 1 s
    // and 2.5 s give KillCount 1, 2 and 3; the first shows nothing, then Doublekill and Triplekill
    // follow.
    if (AnnouncerCounter == 3)
    {
      if (KillCount == 2)
      {
        AnnouncerTextAlpha = 2F;
        AnnouncerText = "- Doublekill! -";
        kill_img = Doublekill_img;
        AnnouncerScale = 0.9F;
        AnnouncerScaleGo = 1;
        // Outside warmup the streak length is handed to KongAPI with its KongDK_do flag raised.
        if (Warmup == 0)
        {
            #region Kongregate
            KongAPI.KongDK = KillCount;
            KongAPI.KongDK_do = 1;
            #endregion
        }
      }

      if (KillCount == 3)
      {
        AnnouncerTextAlpha = 2F;
        AnnouncerText = "- Triplekill! -";
        kill_img = Tripplekill_img;
        AnnouncerScale = 0.9F;
        AnnouncerScaleGo = 1;
        if (Warmup == 0)
        {
            #region Kongregate
            KongAPI.KongDK = KillCount;
            KongAPI.KongDK_do = 1;
            #endregion
        }
      }

      if (KillCount == 4)
      {
        AnnouncerTextAlpha = 2F;
        AnnouncerText = "- Megakill! -";
        kill_img = Megakill_img;
        AnnouncerScale = 0.9F;
        AnnouncerScaleGo = 1;
        if (Warmup == 0)
        {
            #region Kongregate
            KongAPI.KongDK = KillCount;
            KongAPI.KongDK_do = 1;
            #endregion
        }
      }

      if (KillCount == 5)
      {
        AnnouncerTextAlpha = 2F;
        AnnouncerText = "- Ultrakill! -";
        kill_img = Ultrakill_img;
        AnnouncerScale = 0.9F;
        AnnouncerScaleGo = 1;
        if (Warmup == 0)
        {
            #region Kongregate
            KongAPI.KongDK = KillCount;
            KongAPI.KongDK_do = 1;
            #endregion
        }
      }

      if (KillCount == 6)
      {
        AnnouncerTextAlpha = 2F;
        AnnouncerText = "- Monsterkill! -";
        kill_img = Monsterkill_img;
        AnnouncerScale = 0.9F;
        AnnouncerScaleGo = 1;
        if (Warmup == 0)
        {
            #region Kongregate
            KongAPI.KongDK = KillCount;
            KongAPI.KongDK_do = 1;
            #endregion
        }
      }

      // Seven and more kills all share the last level.
      if (KillCount >= 7)
      {
        AnnouncerTextAlpha = 2F;
        AnnouncerText = "- Holyshit! -";
        kill_img = Holyshit_img;
        AnnouncerScale = 0.9F;
        AnnouncerScaleGo = 1;
        if (Warmup == 0)
        {
            #region Kongregate
            KongAPI.KongDK = KillCount;
            KongAPI.KongDK_do = 1;
            #endregion
        }
      }
    }

    // Pop animation: from 0.9 the scale grows at 3.1 per second to 1.5, about 0.19 s, then shrinks
    // to 1, about 0.16 s, and stops there.
    if (AnnouncerScaleGo == 1)
    {
      AnnouncerScale += Time.deltaTime * 3.1F;
      if (AnnouncerScale >= 1.5F) AnnouncerScaleGo = 2;
    }

    if (AnnouncerScaleGo == 2)
    {
      AnnouncerScale -= Time.deltaTime * 3.1F;
      if (AnnouncerScale <= 1F)
      {
        AnnouncerScale = 1F;
        AnnouncerScaleGo = 0;
      }
    }

    // The announcer fades out over two seconds. When the streak window closes, the count starts
    // over from 0.
    AnnouncerTextAlpha -= Time.deltaTime;
    if (AnnouncerTextAlpha <= 0) AnnouncerTextAlpha = 0;
    AnnouncerCounter -= Time.deltaTime;
    if (AnnouncerCounter <= 0)
    {
      AnnouncerCounter = 0;
      KillCount = 0;
    }
    
    #endregion
    
    #region SettingsSAVE

    // The timer runs in every scene but only START writes. When the player returns to START, the
    // first write therefore happens at once.
    SaveSettings += Time.deltaTime;
    if (Application.loadedLevelName == "START")
    {
      if (SaveSettings >= 0.5F)
      {
        SaveSettings = 0;

        PlayerPrefs.SetFloat("MyColorR", MyColor.r);
        PlayerPrefs.SetFloat("MyColorG", MyColor.g);
        PlayerPrefs.SetFloat("MyColorB", MyColor.b);
        PlayerPrefs.SetFloat("EnemyModelColorR", EnemyModelColor.r);
        PlayerPrefs.SetFloat("EnemyModelColorG", EnemyModelColor.g);
        PlayerPrefs.SetFloat("EnemyModelColorB", EnemyModelColor.b);
        PlayerPrefs.SetInt("InputForward", (int)MainSettings.InputForward);
        PlayerPrefs.SetInt("InputBackward", (int)MainSettings.InputBackward);
        PlayerPrefs.SetInt("InputLeft", (int)MainSettings.InputLeft);
        PlayerPrefs.SetInt("InputRight", (int)MainSettings.InputRight);
        PlayerPrefs.SetInt("InputJump", (int)MainSettings.InputJump);
        PlayerPrefs.SetFloat("InputMousespeed", MainSettings.InputMousespeed);
        PlayerPrefs.SetInt("InputIngameMenu", (int)MainSettings.InputIngameMenu);
        PlayerPrefs.SetInt("InputFullscreen", (int)MainSettings.InputFullscreen);
        PlayerPrefs.SetInt("InputChat", (int)MainSettings.InputChat);
        PlayerPrefs.SetInt("CurrentRes", MainSettings.CurrentRes);
        PlayerPrefs.SetFloat("InputAudioVolume", MainSettings.InputAudioVolume);
        PlayerPrefs.SetInt("FOV", MainSettings.FOV);
      }
    }
    
    #endregion
    
    // The cursor is locked in a match unless the end screen, the options menu or the state after a
    // fullscreen switch needs it free.
    if (Application.loadedLevelName != "START" && ShowFinalScores == 0 && IngameMenu.OptionsOpen==0 && KlickAfterFullscreen == 0)
      Screen.lockCursor = true;
    else
    {
      Screen.lockCursor = false;
      Screen.showCursor = true;
    }
    
    // Escape quits only from START.
    if (Input.GetKey("escape") && Application.loadedLevelName == "START")
    {
      Application.Quit();
    
      JoinText = string.Empty;
    
      JoinStart = 0;
    }
    
    //Fullscreen Settings
    IsFullScreen = Screen.fullScreen;

    // The fullscreen key toggles between the chosen resolution in fullscreen and a 1280 by 720
    // window. It is ignored while the chat field is open, so typing that letter does not switch
    // modes.
    if (Input.GetKeyUp(MainSettings.InputFullscreen) && !PchatStart)
    {
      if (!Screen.fullScreen)
      {
        // Keeps the cursor unlocked until the player clicks; see the last button in OnGUI.
        KlickAfterFullscreen = 1;


        // CurrentRes equal to Myresolutions.Count + 1 means the desktop's current resolution.
        // Otherwise the entry is a "width,height" string, so "1920,1080" gives 1920 by 1080.
        if (MainSettings.CurrentRes == MainSettings.Myresolutions.Count + 1)
          Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        else
          Screen.SetResolution(
          int.Parse(MainSettings.Myresolutions[MainSettings.CurrentRes].Split(","[0])[0]),
          int.Parse(MainSettings.Myresolutions[MainSettings.CurrentRes].Split(","[0])[1]), true);

        #region Kongregate
        // KongAPI receives the new mode with its KongFS_do flag raised.
        KongAPI.KongFS = 1;
        KongAPI.KongFS_do = 1;
        #endregion
      }
      else
      {
        Screen.SetResolution(1280, 720, false);
        #region Kongregate
        KongAPI.KongFS = 0;
        KongAPI.Kongescape = 1;
        KongAPI.KongFS_do = 1;
        KongAPI.Kongescape_do = 1;
        #endregion
      }
    }

    // Return or the chat key opens chat only in a match, with the menu closed and no movement or
    // jump key held. The outer guard means the toggle below always opens the field.
    if (!PchatStart && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(MainSettings.InputChat)))
    {
      if (IngameMenu.OptionsOpen == 0 && Application.loadedLevelName != "START"
        && !Player.Mforward && !Player.Mback && !Player.Mleft && !Player.Mright && !Player.BUTTON_JUMP_DOWN)
      {
        PchatStart = !PchatStart;
        if (PchatStart)
        {
          // OnGUI wipes the field for its next nine passes, so the key that opened chat is not
          // typed into it.
          PchatDeleteFirstChar = 1;
          Pchat = string.Empty;
        }
      }
    }

    // The camera belongs to the match scene, so it is found once per level. After a load, the old
    // reference compares equal to null and the camera is found again.
    if (Application.loadedLevelName != "START" && MainCameraScript == null)
    {
      MainCameraScript = (Cam)GameObject.Find("Main Camera").GetComponent("Cam");
      MainCam = GameObject.Find("Main Camera").transform;
    }

    // When the camera script sets IsDeath to 3, the local player is ready to respawn. The master
    // learns the position through SendLife, and the flag goes back to 0 so the request is sent
    // only once.
    if (Cam.IsDeath == 3)
    {
      photonView.RPC("SendLife",
        PhotonTargets.MasterClient,
        PhotonNetwork.player.ID.ToString(),
        MainCam.transform.position.x,
        MainCam.transform.position.y,
        MainCam.transform.position.z);
      Cam.IsDeath = 0;
    }

    // Winner check: any slot at MaxScore ends the match. If two slots reach it in the same frame,
    // the later slot's name wins because the checks run in order.
    if (MatchFinish == 0)
    {
      if (Scoreboard.Player1Kills >= MaxScore)
      {
        MatchFinish = 1;
        MatchWinner = Scoreboard.Player1Name;
      }
      if (Scoreboard.Player2Kills >= MaxScore)
      {
        MatchFinish = 1;
        MatchWinner = Scoreboard.Player2Name;
      }
      if (Scoreboard.Player3Kills >= MaxScore)
      {
        MatchFinish = 1;
        MatchWinner = Scoreboard.Player3Name;
      }
      if (Scoreboard.Player4Kills >= MaxScore)
      {
        MatchFinish = 1;
        MatchWinner = Scoreboard.Player4Name;
      }
      if (Scoreboard.Player5Kills >= MaxScore)
      {
        MatchFinish = 1;
        MatchWinner = Scoreboard.Player5Name;
      }
      if (Scoreboard.Player6Kills >= MaxScore)
      {
        MatchFinish = 1;
        MatchWinner = Scoreboard.Player6Name;
      }

      // Held at -1 while the match is running here. WarmupToZeroAndTheWinner then lets this client
      // see the Finish banner and countdown instead of skipping to the end screen.
      LateJoined = -1;
      
      // Only the master announces the winner and ranks the players. AllBuffered keeps the RPC for
      // clients that join later, so they also learn that the match is over.
      if (MatchFinish == 1 && PhotonNetwork.isMasterClient)
      {
        photonView.RPC("WarmupToZeroAndTheWinner", PhotonTargets.AllBuffered, MatchWinner);
        var p0 = 0;
        int p1 = 0, p2 = 0, p3 = 0, p4 = 0, p5 = 0, p6 = 0;
        var bestName = string.Empty;
        int P_kills;
        int place = 0;
        int previousKills = 0, P1_order = 0, P2_order = 0, P3_order = 0, P4_order = 0, P5_order = 0, P6_order = 0;
        int P_d;

        // Selection sort over the six slots, one pick per pass. The untaken slot with the most
        // kills wins; on a tie the earlier slot wins because the test is strict. P_kills starts at
        // -2, so a slot with 0 kills can still be picked. Places are dense: kills 30, 12, 12, 5
        // give places 1, 2, 2, 3.
        while (p0 < 6)
        {
          p0 += 1;
          
          bestName = "none";
          P_kills = -2;
          P_d = -2;
          
          if (p1 == 0)
          {
            if (P_kills < Scoreboard.Player1Kills)
            {
              bestName = Scoreboard.Player1Name;
              P_kills = Scoreboard.Player1Kills;
              P_d = Scoreboard.Player1Deaths;
            }
          }
          if (p2 == 0)
          {
            if (P_kills < Scoreboard.Player2Kills)
            {
              bestName = Scoreboard.Player2Name;
              P_kills = Scoreboard.Player2Kills;
              P_d = Scoreboard.Player2Deaths;
            }
          }
          if (p3 == 0)
          {
            if (P_kills < Scoreboard.Player3Kills)
            {
              bestName = Scoreboard.Player3Name;
              P_kills = Scoreboard.Player3Kills;
              P_d = Scoreboard.Player3Deaths;
            }
          }
          if (p4 == 0)
          {
            if (P_kills < Scoreboard.Player4Kills)
            {
              bestName = Scoreboard.Player4Name;
              P_kills = Scoreboard.Player4Kills;
              P_d = Scoreboard.Player4Deaths;
            }
          }
          if (p5 == 0)
          {
            if (P_kills < Scoreboard.Player5Kills)
            {
              bestName = Scoreboard.Player5Name;
              P_kills = Scoreboard.Player5Kills;
              P_d = Scoreboard.Player5Deaths;
            }
          }
          if (p6 == 0)
          {
            if (P_kills < Scoreboard.Player6Kills)
            {
              bestName = Scoreboard.Player6Name;
              P_kills = Scoreboard.Player6Kills;
              P_d = Scoreboard.Player6Deaths;
            } 
          }

          // Slots are marked taken by name, so all empty slots, each named none, are taken
          // together and share a place. In later passes nothing is left, bestName stays none with
          // -2 kills, and the empty slots are given the next place again.
          if (bestName == Scoreboard.Player1Name) p1 = 1;
          if (bestName == Scoreboard.Player2Name) p2 = 1;
          if (bestName == Scoreboard.Player3Name) p3 = 1;
          if (bestName == Scoreboard.Player4Name) p4 = 1;
          if (bestName == Scoreboard.Player5Name) p5 = 1;
          if (bestName == Scoreboard.Player6Name) p6 = 1;
          

          // Equal kills keep the previous place, which gives tied players the same rank.
          if (previousKills == P_kills)
          {

          }
          else
          {
            place++;
          }
          previousKills = P_kills;

          if (bestName == Scoreboard.Player1Name) P1_order = place;
          if (bestName == Scoreboard.Player2Name) P2_order = place;
          if (bestName == Scoreboard.Player3Name) P3_order = place;
          if (bestName == Scoreboard.Player4Name) P4_order = place;
          if (bestName == Scoreboard.Player5Name) P5_order = place;
          if (bestName == Scoreboard.Player6Name) P6_order = place;
        }

        // Places go to the other clients, where Points turns the local player's place into a score
        // change. Setting ScoreboardUpdateRate to 1 forces a stats send on the next fixed step.
        photonView.RPC("Points", PhotonTargets.Others, Scoreboard.Player1Name, P1_order, Scoreboard.Player2Name, P2_order, Scoreboard.Player3Name, P3_order, Scoreboard.Player4Name, P4_order, Scoreboard.Player5Name, P5_order, Scoreboard.Player6Name, P6_order);
        
        ScoreboardUpdateRate = 1;
      }
    }

    // SendKill adds kills only when Warmup is 0, so any kill in the received stats means warmup
    // has ended. This ends it locally as well.
    if (Warmup != 0)
    {
      if (Scoreboard.Player1Kills > 0) Warmup = 0;
      if (Scoreboard.Player2Kills > 0) Warmup = 0;
      if (Scoreboard.Player3Kills > 0) Warmup = 0;
      if (Scoreboard.Player4Kills > 0) Warmup = 0;
      if (Scoreboard.Player5Kills > 0) Warmup = 0;
      if (Scoreboard.Player6Kills > 0) Warmup = 0;
    }

    // The first kill of a ranked match flags HighScoresJava to start a game for this player. This
    // happens only once, since STARTGAME then stays 1 here.
    if (Scoreboard.Player1Kills > 0 || Scoreboard.Player2Kills>0 || Scoreboard.Player3Kills>0 || Scoreboard.Player4Kills>0 || Scoreboard.Player5Kills>0 || Scoreboard.Player6Kills>0)
    {
      if (HighScoresJava.STARTGAME == 0 && IsPrivateGame == 0)
      {
        #region Kongregate
        print("NJNJHHHH");
        HighScoresJava.PLAYERTOUPDATE = Pname;
        HighScoresJava.STARTGAME = 1;
        #endregion
      }
    }

    // After a finish the timer runs down for five seconds. Once it is below 0 and a winner is
    // known, the end screen is requested. A finish by the last-player rule uses this player's own
    // name as winner, so it passes this test too.
    if (MatchFinish == 1 && MatchFinishShow == 0)
    {
      if (MatchFinishShowTimer >= 0)
        MatchFinishShowTimer -= Time.deltaTime;
      else if (MatchWinner != "none")
        MatchFinishShow = 1;
    }
    
    // Builds the end screen once. ShowFinalScores turns 1 in the same pass, which also starts the
    // vote clock on the master.
    if (MatchFinishShow == 1 && ShowFinalScores == 0)
    {
      Instantiate(Resources.Load("WinnerGuiW"),
        new Vector3(0.5F, 1F, 0),
        Quaternion.Euler(0, 0, 0));
      ShowFinalScores = 1;

      #region Kongregate
      // The local kills go to the portal as this match's Score.
      KongAPI.KongDK_score = LocalKills;
      KongAPI.KongDK_finish = 1;
      #endregion

      // Each client compares the winner's ID field with its own. Every client creates the winner
      // screen, named with the winner's color fields: a winner "7,0.2,0.5,0.9,anon" gives
      // "WinningScreen,0.2,0.5,0.9".
      if (MatchWinner.Split(","[0])[0] != PhotonNetwork.player.ID.ToString())
      {
        WinnerScreen = (GameObject)Instantiate(Resources.Load("WinningScreen,100.0,100.0,100.0"),
          new Vector3(0, 0, 0),
          Quaternion.Euler(0, 0, 0));
        WinnerScreen.name = "WinningScreen," + MatchWinner.Split(","[0])[1] + "," + MatchWinner.Split(","[0])[2] +
                            "," + MatchWinner.Split(","[0])[3];

        // A loser's own cube keeps its rigidbody and is marked dead, unless it is already dead.
        MoveCubeScript = (MoveCube)GameObject.Find(PhotonNetwork.player.ID.ToString()).GetComponent("MoveCube");
        MoveCubeScript.DontDestroyRigidbody = 1;
        if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
      }

      if (MatchWinner.Split(","[0])[0] == PhotonNetwork.player.ID.ToString())
      {
        WinnerScreen = (GameObject)Instantiate(Resources.Load("WinningScreen,100.0,100.0,100.0"),
          new Vector3(0, 0, 0),
          Quaternion.Euler(0, 0, 0));
        WinnerScreen.name = "WinningScreen," + MatchWinner.Split(","[0])[1] + "," + MatchWinner.Split(","[0])[2] +
                            "," + MatchWinner.Split(","[0])[3];

        // Only the winner gets a death camera dummy. It follows the winner screen by name, without
        // collision, and the DeathCamera is pulled back to z -21.
        MyDeathCam = (GameObject)Instantiate(Resources.Load("DeathCameraDummy"),
          transform.position,
          Quaternion.Euler(0,0,0) );
        MyDeathCam.name = "DeathCameraDummy";
        
        MyDeathCam.transform.position = WinnerScreen.transform.position;
        
        ScriptMyDeathCam = (__DeathCamera)MyDeathCam.transform.GetComponent("__DeathCamera");
        ScriptMyDeathCam.ok = 0;
        ScriptMyDeathCam.WhoToFollow = WinnerScreen.name;
        ScriptMyDeathCam.DontCollide = 1;

        Vector3 deathCameraPosition = GameObject.Find("DeathCamera").transform.localPosition;
        deathCameraPosition.z = -21;
        GameObject.Find("DeathCamera").transform.localPosition = deathCameraPosition;
      }
    }

    // Map vote clock. Once per second the master counts down and sends the time and tallies. At 0
    // the highest tally wins, with ties going to Room1, then Ubahn, then Cryo: votes 2, 2, 2 pick
    // Room, 0, 3, 3 pick Ubahn, and 1, 0, 2 pick Cryo.
    if (ShowFinalScores == 1 && PhotonNetwork.isMasterClient)
    {
      MapVoteCounterHelper += Time.deltaTime;
      if (MapVoteCounterHelper >= 1)
      {
        MapVoteCounterHelper = 0;
        MapVoteCounter -= 1;
        photonView.RPC("MapVoteCounterFunc", PhotonTargets.Others, MapVoteCounter, VoteRoom1, VoteUbahn, VoteCyro);

        if (MapVoteCounter <= 0)
        {
          // Start a map
          if (VoteRoom1 >= VoteUbahn)
          {
            if (VoteRoom1 >= VoteCyro) TempSortingVar = "DM-RoomV4";
            else TempSortingVar = "DM-CryoV1";
          }
          else
          {
            if (VoteUbahn >= VoteCyro) TempSortingVar = "DM-UbahnV1";
            else TempSortingVar = "DM-CryoV1";
          }
          // The result goes into the levelName room property before the load check below runs in
          // the same frame, because LOADLEVEL reads the map name from that property.
          this.customRoomProperties = new Hashtable();
          this.customRoomProperties.Add("levelName", TempSortingVar);

          PhotonNetwork.room.SetCustomProperties(customRoomProperties);
          WhatMapToStart = TempSortingVar;
        }
      }
    }
    
    // Every client loads when the countdown hits 0: the master by its own count, the others by the
    // value from MapVoteCounterFunc. LevelLoading stops a second call.
    if (Application.loadedLevelName != "START" && MapVoteCounter == 0 && LevelLoading == 0 )
    {
      LOADLEVEL();
    }

    // Also loads whenever the current scene differs from the room's levelName. This moves any
    // client whose scene does not match the room's map.
    if (Application.loadedLevelName != "START"
      && Application.loadedLevelName != PhotonNetwork.room.customProperties["levelName"].ToString() && LevelLoading == 0)
    {
      LOADLEVEL();
    }

    #region Room hide/show Rules

    //CLOSED because of warmup or end time != 0
    if (PhotonNetwork.isMasterClient && PhotonNetwork.room.visible && Warmup == 0 && MatchFinish == 0 && IsPrivateGame == 0)
      {
        // A ranked room is hidden from random joins while a match runs and shown again after it
        // ends, so newcomers arrive during warmup or the end screen. Private rooms are created
        // hidden and are not touched here.
        PhotonNetwork.room.visible = false;
        print("turnon");
      }
      //OPEN because time
      if (PhotonNetwork.isMasterClient && PhotonNetwork.room.visible == false && MatchFinish == 1 && IsPrivateGame == 0)
      {
        PhotonNetwork.room.visible = true;
        print("turnoff");
      }

    #endregion
    
    // While the options menu is open, the warning gray swings between 0.5 and 1 at one unit per
    // second, so a full pulse takes about a second.
    if (IngameMenu.OptionsOpen == 1)
    {
      if (DisconnectWarningA == 1)
      {
        DisconnectWarningColor += Time.deltaTime;
        if (DisconnectWarningColor >= 1.0F)
          DisconnectWarningA = 0;
      }
      if (DisconnectWarningA == 0)
      {
        DisconnectWarningColor -= Time.deltaTime;
        if (DisconnectWarningColor <= 0.5F)
          DisconnectWarningA = 1;
      }
    }

    // If everyone else leaves after warmup, the match ends with this player as winner. playerName
    // has the same ID,r,g,b,name form, so the end screen can split it.
    if (Application.loadedLevelName != "START" && PhotonNetwork.room.playerCount == 1 && Warmup == 0)
    {
      MatchFinish = 1;
      MatchWinner = PhotonNetwork.playerName;
    }
  }
  
  public void FixedUpdate()
  {
    
    // Only the master advances the timer. On other clients the send below never happens, so the
    // else branch runs on every step for them.
    if (PhotonNetwork.isMasterClient) ScoreboardUpdateRate += Time.deltaTime;
    if (ScoreboardUpdateRate >= 1) ScoreboardUpdateRate = 0;

    if (Application.loadedLevelName != "START")
    {
      // A hit reported by the camera script becomes a kill request to the master.
      // PulsateBeforeDeath is set on the victim's cube at once on this client, and clearing
      // HitEnemy keeps the request from repeating.
      if (MainCameraScript.HitEnemy != "none")
      {
        HitMoveCubeScript = (MoveCube)GameObject.Find(MainCameraScript.HitEnemy).GetComponent("MoveCube");

        HitMoveCubeScript.PulsateBeforeDeath = 1;

        photonView.RPC("SendKill", PhotonTargets.MasterClient, PhotonNetwork.player.ID.ToString(),
          MainCameraScript.HitEnemy);

        MainCameraScript.HitEnemy = "none";
      }

      // Each player of the room who stands in no slot takes the first empty one, with no kills, and is
      // announced, before the warmup's end is checked.
      if (PhotonNetwork.isMasterClient)
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
          alreadyInList = 0;
          if (player.name == Scoreboard.Player1Name || player.name == Scoreboard.Player2Name || player.name == Scoreboard.Player3Name
            || player.name == Scoreboard.Player4Name || player.name == Scoreboard.Player5Name || player.name == Scoreboard.Player6Name)
            alreadyInList = 1;
          if (alreadyInList == 0)
          {
            if (Scoreboard.Player1Name == "none") { Scoreboard.Player1Name = player.name; Scoreboard.Player1Kills = 0; }
            else if (Scoreboard.Player2Name == "none") { Scoreboard.Player2Name = player.name; Scoreboard.Player2Kills = 0; }
            else if (Scoreboard.Player3Name == "none") { Scoreboard.Player3Name = player.name; Scoreboard.Player3Kills = 0; }
            else if (Scoreboard.Player4Name == "none") { Scoreboard.Player4Name = player.name; Scoreboard.Player4Kills = 0; }
            else if (Scoreboard.Player5Name == "none") { Scoreboard.Player5Name = player.name; Scoreboard.Player5Kills = 0; }
            else if (Scoreboard.Player6Name == "none") { Scoreboard.Player6Name = player.name; Scoreboard.Player6Kills = 0; }
            // The join text uses the fifth field of the photon name. With all six slots full a
            // newcomer gets no slot but is still announced.
            JoinText = "- " + player.name.Split(","[0])[4] + " joined the game -";
            JoinTextAlpha = 1;
          }
        }
      // The master sends the whole scoreboard about once a second, or right after a forced send.
      // Clients replace their slots with it in UpdateStatsOnAllOtherPlayers.
      if (PhotonNetwork.isMasterClient && ScoreboardUpdateRate == 0)
      {
        //Send stats to everyone
        numb = 1;
        photonView.RPC("UpdateStatsOnAllOtherPlayers", PhotonTargets.Others,
          Scoreboard.Player1Name, Scoreboard.Player1Kills, Scoreboard.Player1Deaths,
          Scoreboard.Player2Name, Scoreboard.Player2Kills, Scoreboard.Player2Deaths,
          Scoreboard.Player3Name, Scoreboard.Player3Kills, Scoreboard.Player3Deaths,
          Scoreboard.Player4Name, Scoreboard.Player4Kills, Scoreboard.Player4Deaths,
          Scoreboard.Player5Name, Scoreboard.Player5Kills, Scoreboard.Player5Deaths,
          Scoreboard.Player6Name, Scoreboard.Player6Kills, Scoreboard.Player6Deaths);
      }
      else if (Scoreboard != null)
      {
        // Runs on clients every step, and on the master only on steps without a send.
        Scoreboard.PlayerCount=PhotonNetwork.room.playerCount;

        // The master ends warmup when enough players are in: 6 for ranked, 2 for private.
        if (PhotonNetwork.room.playerCount >= MinimumPlayersToStart && PhotonNetwork.isMasterClient && Warmup == 1)
        {
          Warmup = 0;
          
          if (HighScoresJava.STARTGAME == 0 && IsPrivateGame == 0)
          {
            #region Kongregate
            print("NJNJHHHH");
            HighScoresJava.PLAYERTOUPDATE = Pname;
            HighScoresJava.STARTGAME = 1;
            #endregion
          }

          string player1;
          string player2;
          string player3;
          string player4;
          string player5;
          string player6;

          // WarmupDeath finds cubes by player ID, so only the first field of each slot name is
          // sent. Empty slots pass none and are skipped.
          if (Scoreboard.Player1Name != "none") player1 = Scoreboard.Player1Name.Split(',')[0];
          else player1 = "none";
          if (Scoreboard.Player2Name!= "none") player2 = Scoreboard.Player2Name.Split(',')[0];
          else player2 = "none";
          if (Scoreboard.Player3Name != "none") player3 = Scoreboard.Player3Name.Split(',')[0];
          else player3 = "none";
          if (Scoreboard.Player4Name != "none") player4 = Scoreboard.Player4Name.Split(',')[0];
          else player4 = "none";
          if (Scoreboard.Player5Name != "none") player5 = Scoreboard.Player5Name.Split(',')[0];
          else player5 = "none";
          if (Scoreboard.Player6Name != "none") player6 = Scoreboard.Player6Name.Split(',')[0];
          else player6 = "none";
          
          // Sent to All, master included, so every client kills every listed cube and the match
          // starts from fresh spawns.
          photonView.RPC("WarmupDeath", PhotonTargets.All, player1, player2, player3, player4, player5, player6);
        }
        
        // Per-step fades: from 1.5 the kill text is gone after 150 steps, and from 1 the join text
        // after 100.
        KillTextAlpha -= 0.01F;
        if (KillTextAlpha <= 0) KillTextAlpha = 0;

        // A join message just set to full alpha forces the next scoreboard send, so the new slot
        // reaches the others quickly.
        if (JoinTextAlpha == 1)
          ScoreboardUpdateRate = 1;
        JoinTextAlpha -= 0.01F;
        if (JoinTextAlpha <= 0) JoinTextAlpha = 0;
        // JoinStart counts up to 91 steps after a load and blanks the join text on each of them.
        if (JoinStart <= 90)
        {
          JoinStart += 1;
          JoinText = string.Empty;
        }
      }
    }
    
    // The match-started banner runs from 4 down to 0 over four seconds after warmup ends.
    if (Warmup == 0)
    {
      if (MatchHasBegunAlpha > 0)
      MatchHasBegunAlpha -= Time.deltaTime;
    }
  }

  /// <summary>
  /// In a match, a disconnect saves the input settings, sets PLAY back to 0, destroys this
  /// persistent object and loads START. In START it drives the region count: each disconnect steps
  /// PreConnectC and connects to the next region, and after JP the count is marked done.
  /// </summary>
  public void OnDisconnectedFromPhoton()
  {
    if (Application.loadedLevelName != "START")
    {
      #region Kongregate
      HighScoresJava.PLAYERTOUPDATE = Pname;
      #endregion

      PlayerPrefs.SetInt("InputForward", (int) MainSettings.InputForward);
      PlayerPrefs.SetInt("InputBackward", (int) MainSettings.InputBackward);
      PlayerPrefs.SetInt("InputLeft", (int) MainSettings.InputLeft);
      PlayerPrefs.SetInt("InputRight", (int) MainSettings.InputRight);
      PlayerPrefs.SetInt("InputJump", (int) MainSettings.InputJump);
      PlayerPrefs.SetFloat("InputMousespeed", MainSettings.InputMousespeed);
      PlayerPrefs.SetInt("InputIngameMenu", (int) MainSettings.InputIngameMenu);
      PlayerPrefs.SetInt("InputFullscreen", (int) MainSettings.InputFullscreen);
      PlayerPrefs.SetInt("InputChat", (int) MainSettings.InputChat);
      PlayerPrefs.SetInt("CurrentRes", MainSettings.CurrentRes);
      PlayerPrefs.SetFloat("InputAudioVolume", MainSettings.InputAudioVolume);

      // Back in START the player chooses a game again.
      MainSettings.PLAY = 0;
      // Without this, the object would survive the load, since Awake marked it DontDestroyOnLoad.
      Destroy(gameObject);
      Application.LoadLevel("START");
    }
    else
    {
      if (MainSettings.GoPlayerCounts == 0)
      {
        // Example: US is counted with PreConnectC 1. Its disconnect makes it 2 and connects EU,
        // then 3 connects JP, and 4 ends the count and shows the region buttons.
        PreConnectC += 1;
        if (PreConnectC == 2) this.PreConnect("EU");
        if (PreConnectC == 3) this.PreConnect("JP");
        if (PreConnectC == 4)
        {
          PreConnectC = 0;
          MainSettings.GoPlayerCounts = 1;
          PhotonNetwork.Disconnect();
        }
      }
    }
  }

  /// <summary>
  /// When someone joins after warmup, the master resends the warmup state and winner and forces a
  /// stats send. The newcomer leaves warmup and, if a winner exists, goes straight to the end
  /// screen.
  /// </summary>
  public void OnPhotonPlayerConnected()
  {
    if (PhotonNetwork.isMasterClient && Warmup == 0)
    {
      photonView.RPC("WarmupToZeroAndTheWinner", PhotonTargets.Others, MatchWinner);

      ScoreboardUpdateRate = 1;
    }
  }
  
  /// <summary>
  /// With a game chosen (PLAY 2) this joins a room. During the region count (PLAY 0) it stores that
  /// region's count, less one, and disconnects to move on.
  /// </summary>
  public void OnJoinedLobby()
  {
    if (MainSettings.ServerToConnect != string.Empty && MainSettings.PLAY == 2)
    {
      if (MainSettings.GameType == "ranked")
      {
        // A random join that finds no room ends in OnPhotonRandomJoinFailed, which creates one.
        PhotonNetwork.JoinRandomRoom();
        IsPrivateGame = 0;
        MinimumPlayersToStart = 6;
      }
      if (MainSettings.GameType == "private")
      {
        PhotonNetwork.JoinRoom(MainSettings.Gamename);
        IsPrivateGame = 1;
        IsPrivateGameName = MainSettings.Gamename;
        MinimumPlayersToStart = 2;
      }
    }
    
    if (MainSettings.PLAY == 0)
    {
      if (PreConnectC == 1) MainSettings.PlayerCountUS = PhotonNetwork.countOfPlayers-1;
      if (PreConnectC == 2) MainSettings.PlayerCountEU = PhotonNetwork.countOfPlayers-1;
      if (PreConnectC == 3) MainSettings.PlayerCountJP = PhotonNetwork.countOfPlayers-1;

      print(PhotonNetwork.countOfPlayers.ToString());
      
      PhotonNetwork.Disconnect();
    }
  }

  public void OnPhotonJoinRoomFailed()
  {
    // A private room that does not exist yet is created under the typed name, hidden from the
    // lobby, open, with six places; the creator becomes the master client.
    PhotonNetwork.CreateRoom(MainSettings.Gamename, false, true, 6);
  }

  public void OnPhotonRandomJoinFailed()
  {
    // A null name lets Photon name the room. The room is visible so that random joins can find it.
    PhotonNetwork.CreateRoom(null, true, true, 6);
  }

  /// <summary>
  /// The master writes WhatMapToStart into the room's levelName and loads that map; every other
  /// client loads whatever the property names. Both then add the PlayerPrefab scene and spawn their
  /// own cube below the map at y -100.
  /// </summary>
  public void OnJoinedRoom()
  {
    if (PhotonNetwork.isMasterClient)
    {
      this.customRoomProperties = new Hashtable();
      this.customRoomProperties.Add("levelName", WhatMapToStart);
      PhotonNetwork.room.SetCustomProperties(customRoomProperties);

      Application.LoadLevel(WhatMapToStart);
    }
    else
      Application.LoadLevel(PhotonNetwork.room.customProperties["levelName"].ToString());

    Application.LoadLevelAdditive("PlayerPrefab");

    this.MoveCube = PhotonNetwork.Instantiate("MoveCube",
      new Vector3(0, -100, 0), Quaternion.identity, 0);

    this.MoveCube.gameObject.renderer.material.color = MyColor;
    
    // Every player is identified by this name, for example "3,0.5,0.1,0.9,anon": field 0 finds
    // cubes and slots, fields 1 to 3 name the winner screen, and field 4 is shown in messages.
    PhotonNetwork.playerName = PhotonNetwork.player.ID.ToString() + "," + MyColor.r + "," + MyColor.g + "," + MyColor.b + "," + Pname;

  }
  
  #region Serverbrowser
  /// <summary>
  /// Draws all menus and HUD on each GUI pass and also acts on clicks: region and game choice,
  /// connecting, map votes, chat and the disconnect button. Each text is drawn twice, shadow first
  /// and then face, and is centred by measuring its width.
  /// </summary>
  public void OnGUI()
  {
    #region Fullscreen on Startmenu
    Event e = Event.current;
    if (Application.loadedLevelName == "START")
    {
      if (e.isKey)
      {
        print(e);

        // The same fullscreen toggle as in Update, driven here by GUI key events on the start
        // menu.
        if (e.keyCode == MainSettings.InputFullscreen && !PchatStart)
        {
          if (!Screen.fullScreen)
          {
            if (MainSettings.CurrentRes == MainSettings.Myresolutions.Count + 1)
              Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            else
              Screen.SetResolution(
              int.Parse(MainSettings.Myresolutions[MainSettings.CurrentRes].Split(","[0])[0]),
              int.Parse(MainSettings.Myresolutions[MainSettings.CurrentRes].Split(","[0])[1]), true);
          }
          else
            Screen.SetResolution(1280, 720, false);
        }

        if (e.keyCode == KeyCode.Escape && Application.loadedLevelName == "START")
        {
          Application.Quit();

          JoinText = string.Empty;

          JoinStart = 0;
        }
      }
    }
    #endregion

    #region IN-GAME

    #region disconnect window warning
    if (Application.loadedLevelName != "START")
    {
        if (IngameMenu.OptionsOpen == 1)
        {
            GUI.skin.font = fontBig;
            // NameWidth holds the measured text width used for centring; a 200 pixel label starts
            // 100 pixels left of its anchor.
            NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("- Disconnect -")).x;
            GUI.color = colorW;
            if (GUI.Button(new Rect(Screen.width / 2 - 260 - NameWidth / 2, Screen.height / 2 - 10, 250, 50), string.Empty, DisconnectButton))
              PhotonNetwork.Disconnect();
            GUI.color = colorB;
            GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2 - 1 + 2, Screen.height / 2 - 10 + 3 + 2, 500, 100), "- Disconnect -");
            GUI.color = colorW;
            GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2 - 1, Screen.height / 2 - 10 + 3, 500, 100), "- Disconnect -");

            // The warning appears only in a running ranked match.
            if (IsPrivateGame == 0 && Warmup == 0 && MatchFinish == 0)
            {
                #region Warn, no point given
                GUI.skin.font = fontsmall;
                NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Match in progress!")).x;
                GUI.color = colorB;
                GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2 + 2, Screen.height / 2 + 60 - 15 + 2, 500, 100), "Match in progress!");
                GUI.color = new Color(DisconnectWarningColor, DisconnectWarningColor, DisconnectWarningColor, 1);
                GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2, Screen.height / 2 + 60 - 15, 500, 100), "Match in progress!");

                NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Your score will be reduced")).x;
                GUI.color = colorB;
                GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2 + 2, Screen.height / 2 + 70 + 2, 500, 100), "Your score will be reduced");
                GUI.color = new Color(DisconnectWarningColor, DisconnectWarningColor, DisconnectWarningColor, 1);
                GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2, Screen.height / 2 + 70, 500, 100), "Your score will be reduced");

                NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("if you leave a running match!")).x;
                GUI.color = colorB;
                GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2 + 2, Screen.height / 2 + 85 + 2, 500, 100), "if you leave a running match!");
                GUI.color = new Color(DisconnectWarningColor, DisconnectWarningColor, DisconnectWarningColor, 1);
                GUI.Label(new Rect(Screen.width / 2 - 260 - NameWidth / 2, Screen.height / 2 + 85, 500, 100), "if you leave a running match!");
                #endregion
            }
        }
    }
    #endregion

    if (IsPrivateGame == 1 && Application.loadedLevelName != "START")
    {
      #region Text
      GUI.skin.font = fontsmall;
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Private Game! - Gamename: " + IsPrivateGameName)).x;
      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2, 12, 500, 100), "Private Game! - Gamename: " + IsPrivateGameName);
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2, 10, 500, 100), "Private Game! - Gamename: " + IsPrivateGameName);
      #endregion
    }

    if (ShowFinalScores == 1)
    {
      #region MapVote
      GUI.skin.font = font;
      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 203 + 2, Screen.height * 0.5F - 83 - 210 + 2 + 30, 500, 100), "- Map Voting -");
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 203, Screen.height * 0.5F - 83 - 210 + 30, 500, 100), "- Map Voting -");

      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 208 + 2, Screen.height * 0.5F - 83 + 350 + 2 - 30, 500, 100), "Match starts in");
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 208, Screen.height * 0.5F - 83 + 350 - 30, 500, 100), "Match starts in");

      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 180 + 2, Screen.height * 0.5F - 83 + 375 + 2 - 30, 500, 100), MapVoteCounter + " seconds");
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 180, Screen.height * 0.5F - 83 + 375 - 30, 500, 100), MapVoteCounter + " seconds");

      GUI.color = colorW;
      GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, 1);
      // Clicking a map other than the current vote sends it to the master together with the old
      // vote to withdraw. Example: after voting Room1, clicking Cyro sends Cyro and Room1, so
      // Room1 loses one and Cyro gains one.
      if (GUI.Button(new Rect(Screen.width - 250, Screen.height * 0.5F - 83 - 154, 243, 172), string.Empty, Room1Button))
      {
        if (TempVoteFor != 1)
        {
          if (TempVoteFor == 1) TempVoteBack = "Room1";
          if (TempVoteFor == 2) TempVoteBack = "Ubahn";
          if (TempVoteFor == 3) TempVoteBack = "Cyro";
          TempVoteFor = 1;
          photonView.RPC("MyMapVote", PhotonTargets.MasterClient, "Room1", TempVoteBack);
        }
      }

      if (GUI.Button(new Rect(Screen.width - 250, Screen.height * 0.5F - 83 - 0, 243, 172), string.Empty, UbahnButton))
      {
        if (TempVoteFor != 2)
        {
          if (TempVoteFor == 1) TempVoteBack = "Room1";
          if (TempVoteFor == 2) TempVoteBack = "Ubahn";
          if (TempVoteFor == 3) TempVoteBack = "Cyro";
          TempVoteFor = 2;
          photonView.RPC("MyMapVote", PhotonTargets.MasterClient, "Ubahn", TempVoteBack);
        }
      }
      if (GUI.Button(new Rect(Screen.width - 250, Screen.height * 0.5F - 83 + 154, 243, 172), string.Empty, CyroButton))
      {
        if (TempVoteFor != 3)
        {
          if (TempVoteFor == 1) TempVoteBack = "Room1";
          if (TempVoteFor == 2) TempVoteBack = "Ubahn";
          if (TempVoteFor == 3) TempVoteBack = "Cyro";
          TempVoteFor = 3;
          photonView.RPC("MyMapVote", PhotonTargets.MasterClient, "Cyro", TempVoteBack);
        }
      }


      GUI.skin.font = fontBig;
      GUI.color = colorB;
      // The tallies shown are this client's copy, refreshed once per second from the master.
      GUI.Label(new Rect(Screen.width - 250 + 190 + 3, Screen.height * 0.5F - 83 - 154 + 10 + 3, 500, 100), VoteRoom1.ToString());
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 250 + 190, Screen.height * 0.5F - 83 - 154 + 10, 500, 100), VoteRoom1.ToString());

      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 250 + 190 + 3, Screen.height * 0.5F - 83 + 0 + 10 + 3, 500, 100), VoteUbahn.ToString());
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 250 + 190, Screen.height * 0.5F - 83 + 0 + 10, 500, 100), VoteUbahn.ToString());

      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 250 + 190 + 3, Screen.height * 0.5F - 83 + 154 + 10 + 3, 500, 100), VoteCyro.ToString());
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 250 + 190, Screen.height * 0.5F - 83 + 154 + 10, 500, 100), VoteCyro.ToString());
      #endregion
    }

    if (ShowFinalScores == 1)
    {
        GUI.skin.font = fontBig;
      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width / 2 - 175 + 3, Screen.height / 7 + 85 + 3, 500, 100), "has won the match!");
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 7 + 85, 500, 100), "has won the match!");

      string ScoreOut = "0";
      Color ScoreColor = new Color(0, 0, 0, 1);
      // PLAYERPLACE, set by Points, maps to a score change: 1 gives +30, 2 gives +20, 3 gives +10,
      // 4 gives -10, 5 gives -20 and 6 gives -30, shading from green to red. A place of 0 hides
      // it.
      if (HighScoresJava.PLAYERPLACE == 1)
      {
        ScoreOut = "+30";
        ScoreColor = new Color(0, 1, 0, 1);
      }
      if (HighScoresJava.PLAYERPLACE == 2)
      {
        ScoreOut = "+20";
        ScoreColor = new Color(0.3F, 1, 0, 1);
      }
      if (HighScoresJava.PLAYERPLACE == 3)
      {
        ScoreOut = "+10";
        ScoreColor = new Color(0.6F, 1, 0, 1);
      }
      if (HighScoresJava.PLAYERPLACE == 4)
      {
        ScoreOut = "-10";
        ScoreColor = new Color(1, 0.6F, 0, 1);
      }
      if (HighScoresJava.PLAYERPLACE == 5)
      {
        ScoreOut = "-20";
        ScoreColor = new Color(1, 0.3F, 0, 1);
      }
      if (HighScoresJava.PLAYERPLACE == 6)
      {
        ScoreOut = "-30";
        ScoreColor = new Color(1, 0, 0, 1);
      }

      if (HighScoresJava.PLAYERPLACE != 0)
      {
        #region ScoreIndicator

        GUI.color = colorB;
        NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Score: " + ScoreOut)).x;
        GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 3, Screen.height * 0.4F + 220 + 3, 500, 100), "Score: " + ScoreOut);
        GUI.color = ScoreColor;
        NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Score: " + ScoreOut)).x;
        GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2, Screen.height * 0.4F + 220, 500, 100), "Score: " + ScoreOut);

        #endregion
      }
    }

    if (Warmup == 0 && MatchHasBegunAlpha > 0 && MatchFinish == 0)
    {
      GUI.skin.font = fontBig;
      GUI.color = colorB;
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, MatchHasBegunAlpha);
      GUI.Label(new Rect(Screen.width / 2 - 251 + 3, Screen.height / 11 + 3, 500, 100),
        "- The match has started! -");
      GUI.color = colorW;
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, MatchHasBegunAlpha);
      GUI.Label(new Rect(Screen.width / 2 - 251, Screen.height / 11, 500, 100),
        "- The match has started! -");
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
    }

    // Hidden for a client that skipped straight to the end screen as a late joiner.
    if (MatchFinish == 1 && LateJoined != 1)
    {
      GUI.skin.font = fontVeryBig;
      GUI.color = colorB;
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, MatchFinishShowTimer);
      GUI.Label(new Rect(Screen.width / 2 - 205 + 3, Screen.height / 8 + 3, 500, 100), "- Finish! -");
      GUI.color = colorW;
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, MatchFinishShowTimer);
      GUI.Label(new Rect(Screen.width / 2 - 205, Screen.height / 8, 500, 100), "- Finish! -");
      GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
    }

    GUI.skin.font = font;
    GUI.color = colorW;
    GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, 1);
    

    // Shows how many more players warmup needs; with 4 of 6 present it reads "Waiting for 2 more
    // player to join."
    if (Application.loadedLevelName != "START" && PhotonNetwork.room.playerCount < MinimumPlayersToStart && Warmup != 0)
    {
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("- Warmup -")).x;
      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2, Screen.height / 11 + 2, 500, 40), "- Warmup -");
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Waiting for " + (MinimumPlayersToStart - PhotonNetwork.room.playerCount).ToString() + " more player to join.")).x;
      GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2, Screen.height / 11 + 20 + 2, 500, 40), "Waiting for " + (MinimumPlayersToStart - PhotonNetwork.room.playerCount).ToString() + " more player to join.");

      GUI.color = colorW;
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("- Warmup -")).x;
      GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2, Screen.height / 11, 500, 40), "- Warmup -");
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Waiting for " + (MinimumPlayersToStart - PhotonNetwork.room.playerCount).ToString() + " more player to join.")).x;
      GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2, Screen.height / 11 + 20, 500, 40), "Waiting for " + (MinimumPlayersToStart - PhotonNetwork.room.playerCount).ToString() + " more player to join.");
    }

    NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent(KillText)).x;
    GUI.color = colorB;
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, KillTextAlpha);
    GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2, Screen.height / 4 + 2, 500, 40), KillText);
    GUI.color = colorW;
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, KillTextAlpha);
    GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2, Screen.height / 4, 500, 40), KillText);
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);

    // Blank during the first 91 fixed steps after a load.
    if (JoinStart <= 90)
      JoinText = string.Empty;
    NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent(JoinText)).x;
    GUI.color = colorB;
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, JoinTextAlpha);
    GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2, Screen.height / 4.5F + 2, 500, 40), JoinText);
    GUI.color = colorW;
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, JoinTextAlpha);
    GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2, Screen.height / 4.5F, 500, 40), JoinText);
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
    
    GUI.skin.font = fontAnnouncer;
    NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent(AnnouncerText)).x;
    GUI.color = colorB;
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, AnnouncerTextAlpha);

    // The announcer image is tinted red at the announcer alpha and centred, sized by
    // AnnouncerScale around a 512 by 128 base.
    GUI.color = new Color(1, 0, 0, 1);
    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, AnnouncerTextAlpha);
    GUI.DrawTexture(new Rect(Screen.width / 2 - 512 * AnnouncerScale / 2, Screen.height / 3.4F + 20 - 128 * AnnouncerScale / 2, 512 * AnnouncerScale, 128 * AnnouncerScale), kill_img);

    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);

    GUI.skin.font = font;
    
    if (Application.loadedLevelName != "START")
    {
      #region pingfps
      GUI.color = colorB;
      GUI.Label(
        new Rect(Screen.width - 160 + 2, 12, 500, 40),
        "Ping:" + PhotonNetwork.GetPing() + " | " + "Fps:" + FPS1.Fps);
      GUI.color = colorW;
      GUI.Label(
        new Rect(Screen.width - 160, 10, 500, 40),
        "Ping:" + PhotonNetwork.GetPing() + " | " + "Fps:" + FPS1.Fps);
      #endregion

      #region OptionsButtonInformation
      GUI.skin.font = fontsmall;
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Press [" + MainSettings.InputIngameMenu + "] to open")).x;
      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 90 - NameWidth / 2 + 2, 37, 500, 40), "Press [" + MainSettings.InputIngameMenu + "] to open");
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("the ingame menu.")).x;
      GUI.color = colorB;
      GUI.Label(new Rect(Screen.width - 90 - NameWidth / 2 + 2, 52, 500, 40), "the ingame menu.");
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Press [" + MainSettings.InputIngameMenu + "] to open")).x;
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 90 - NameWidth / 2, 35, 500, 40), "Press [" + MainSettings.InputIngameMenu + "] to open");
      NameWidth = (int)GUI.skin.GetStyle("Label").CalcSize(new GUIContent("the ingame menu.")).x;
      GUI.color = colorW;
      GUI.Label(new Rect(Screen.width - 90 - NameWidth / 2, 50, 500, 40), "the ingame menu.");
      #endregion
    }
    #endregion

    #region Game choice
    // Once the region counts are in, the player picks a region, then a ranked game or a private
    // one under the typed game name.
    if (Application.loadedLevelName == "START" && MainSettings.PLAY == 0 && MainSettings.GoPlayerCounts == 1)
    {
      GUI.skin.font = font;
      GUI.color = colorW;
      if (GUI.Button(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 60, 100, 30), "US (" + MainSettings.PlayerCountUS + ")"))
        MainSettings.ServerToConnect = "US";
      if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 60, 100, 30), "EU (" + MainSettings.PlayerCountEU + ")"))
        MainSettings.ServerToConnect = "EU";
      if (GUI.Button(new Rect(Screen.width / 2 + 60, Screen.height / 2 - 60, 100, 30), "JP (" + MainSettings.PlayerCountJP + ")"))
        MainSettings.ServerToConnect = "JP";
      if (MainSettings.ServerToConnect != string.Empty)
      {
        GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 20, 500, 30), "Server: " + MainSettings.ServerToConnect + " - Gamename:");
        MainSettings.Gamename = GUI.TextField(new Rect(Screen.width / 2 - 160, Screen.height / 2 + 10, 320, 30), MainSettings.Gamename);
        if (GUI.Button(new Rect(Screen.width / 2 - 160, Screen.height / 2 + 50, 155, 30), "Ranked"))
        {
          MainSettings.GameType = "ranked";
          MainSettings.PLAY = 1;
        }
        if (GUI.Button(new Rect(Screen.width / 2 + 5, Screen.height / 2 + 50, 155, 30), "Private"))
        {
          MainSettings.GameType = "private";
          MainSettings.PLAY = 1;
        }
      }
    }
    #endregion

    #region Connect

    // Pressing Ranked or Private sets PLAY to 1. The next GUI pass moves it to 2 at once, so the
    // connect runs only one time; it also arms the PlayTimer rule and fetches the PhotonView
    // before any RPC is sent.
    if (Application.loadedLevelName == "START" && MainSettings.PLAY == 1)
    {
      MainSettings.PLAY = 2;
      Disc = 0;
      photonView = (PhotonView)GetComponent("PhotonView");
      // OnJoinedLobby then joins the room for the chosen game type.
      if (MainSettings.ServerToConnect == "US") PhotonNetwork.Connect("app-us.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID", "1.2");
      if (MainSettings.ServerToConnect == "EU") PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID", "1.2");
      if (MainSettings.ServerToConnect == "JP") PhotonNetwork.Connect("app-asia.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID", "1.2");
    }
    #endregion

    #region Chat
    if (Application.loadedLevelName != "START")
    {
      //Send a Chat message
      if (PchatStart == true)
      {
        GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, 0);

        // Releasing Return or pressing any mouse button closes the field and sends; releasing
        // Escape closes it without sending. PchatDontsend is rewritten on every pass, so it only
        // matters on the pass that closes the field.
        if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Return) PchatStart = false;
        if (Event.current.type == EventType.MouseDown && Event.current.button >= 0) PchatStart = false;

        if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Escape)
        {
          PchatDontsend = 1;
          PchatStart = false;
        }
        else PchatDontsend = 0;

        if (PchatStart == true) GUI.SetNextControlName("MyTextField");
        GUI.color = colorB;
        GUI.Label(new Rect(12, Screen.height - 67, Screen.width - 30, 30), "__________");
        GUI.Label(new Rect(12, Screen.height - 40, Screen.width - 30, 30), "Say:");
        GUI.Label(new Rect(12 + 50, Screen.height - 40, Screen.width - 30, 30), Pchat);

        GUI.color = colorW;
        GUI.Label(new Rect(10, Screen.height - 69, Screen.width - 30, 30), "__________");
        GUI.Label(new Rect(10, Screen.height - 42, Screen.width - 30, 30), "Say:");
        Pchat = GUI.TextField(new Rect(10 + 40, Screen.height - 42, Screen.width - 30, 30), Pchat);

        if (PchatDeleteFirstChar < 10)
        {
          Pchat = string.Empty;
          PchatDeleteFirstChar += 1;
        }

        if (PchatStart == true) GUI.FocusControl("MyTextField");
        // Closing and sending happen on the same pass, and the outer check prevents a second send
        // afterward. The line goes to All, this client included, as "Pname: text".
        if (PchatStart == false)
        {
          GUI.UnfocusWindow();

          if (PchatDontsend == 0)
            photonView.RPC("SendChat", PhotonTargets.All, Pname + ": " + Pchat);
        }
      }
      GUI.color = colorB;
      // History lines stack upward 20 pixels apart from just above the input, with the newest
      // lowest.
      GUI.Label(new Rect(12, Screen.height - 80, Screen.width - 30, 30), PchatM1);
      GUI.Label(new Rect(12, Screen.height - 80 - 20, Screen.width - 30, 30), PchatM2);
      GUI.Label(new Rect(12, Screen.height - 80 - 40, Screen.width - 30, 30), PchatM3);
      GUI.Label(new Rect(12, Screen.height - 80 - 60, Screen.width - 30, 30), PchatM4);
      GUI.Label(new Rect(12, Screen.height - 80 - 80, Screen.width - 30, 30), PchatM5);
      GUI.Label(new Rect(12, Screen.height - 80 - 100, Screen.width - 30, 30), PchatM6);

      GUI.color = colorW;
      GUI.Label(new Rect(10, Screen.height - 82, Screen.width - 30, 30), PchatM1);
      GUI.Label(new Rect(10, Screen.height - 82 - 20, Screen.width - 30, 30), PchatM2);
      GUI.Label(new Rect(10, Screen.height - 82 - 40, Screen.width - 30, 30), PchatM3);
      GUI.Label(new Rect(10, Screen.height - 82 - 60, Screen.width - 30, 30), PchatM4);
      GUI.Label(new Rect(10, Screen.height - 82 - 80, Screen.width - 30, 30), PchatM5);
      GUI.Label(new Rect(10, Screen.height - 82 - 100, Screen.width - 30, 30), PchatM6);
    }
    #endregion

    // An invisible button over the whole screen catches any click to clear KlickAfterFullscreen,
    // which lets Update lock the cursor again.
    GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, 0);
    if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
    {
      Debug.Log("Clicked");
      KlickAfterFullscreen = 0;
    }
  }
  
  #endregion
  
  #region PUN

  /// <summary>
  /// Runs on clients with the master's scoreboard and replaces all six slots, names, kills and
  /// deaths alike.
  /// </summary>
  [RPC]
  public void UpdateStatsOnAllOtherPlayers(string P1name, int P1Kills, int P1Deaths, string P2name, int P2Kills, int P2Deaths, string P3name,
    int P3Kills,
    int P3Deaths,
    string P4name,
    int P4Kills,
    int P4Deaths,
    string P5name,
    int P5Kills,
    int P5Deaths,
    string P6name,
    int P6Kills,
    int P6Deaths)
  {
    this.Scoreboard.Player1Name = P1name;
    this.Scoreboard.Player1Kills = P1Kills;
    this.Scoreboard.Player1Deaths = P1Deaths;
    this.Scoreboard.Player2Name = P2name;
    this.Scoreboard.Player2Kills = P2Kills;
    this.Scoreboard.Player2Deaths = P2Deaths;
    this.Scoreboard.Player3Name = P3name;
    this.Scoreboard.Player3Kills = P3Kills;
    this.Scoreboard.Player3Deaths = P3Deaths;
    this.Scoreboard.Player4Name = P4name;
    this.Scoreboard.Player4Kills = P4Kills;
    this.Scoreboard.Player4Deaths = P4Deaths;
    this.Scoreboard.Player5Name = P5name;
    this.Scoreboard.Player5Kills = P5Kills;
    this.Scoreboard.Player5Deaths = P5Deaths;
    this.Scoreboard.Player6Name = P6name;
    this.Scoreboard.Player6Kills = P6Kills;
    this.Scoreboard.Player6Deaths = P6Deaths;
  }
  
  #region Chat

  /// <summary>
  /// SEND
  /// </summary>
  [RPC]
  public void SendChat(string Ptext)
  {
    // Shifts the history up one line and drops the oldest, so six lines are kept.
    PchatM6 = PchatM5;
    PchatM5 = PchatM4;
    PchatM4 = PchatM3;
    PchatM3 = PchatM2;
    PchatM2 = PchatM1;
    PchatM1 = Ptext;
  }

  #endregion

  #region RPC-Functions
  
  /// <summary>
  /// kill!
  /// </summary>
  [RPC]
  public void SendKill(string PlayerNumber, string HitNumber)
  {
    // Only the master judges kills. A kill counts only when both the killer's and the victim's
    // cubes are alive, and then SendDeath goes to everyone.
    if (PhotonNetwork.isMasterClient)
    {
      //prevent 2 kills in 1 frame
      MoveCubeScript = (MoveCube)GameObject.Find(PlayerNumber).GetComponent("MoveCube");
      if (MoveCubeScript.IsDeath == 0)
      {
        HitMoveCubeScript = (MoveCube)GameObject.Find(HitNumber).GetComponent("MoveCube");

        if (HitMoveCubeScript.IsDeath == 0)
        {
          photonView.RPC("SendDeath", PhotonTargets.All, HitNumber, PlayerNumber);
          // Kills score only after warmup and before the finish. Slots are matched by the ID field
          // of their name.
          if (Warmup == 0 && MatchFinish == 0)
          {
            if (PlayerNumber == this.Scoreboard.Player1Name.Split(","[0])[0]) this.Scoreboard.Player1Kills += 1;
            if (PlayerNumber == this.Scoreboard.Player2Name.Split(","[0])[0]) this.Scoreboard.Player2Kills += 1;
            if (PlayerNumber == this.Scoreboard.Player3Name.Split(","[0])[0]) this.Scoreboard.Player3Kills += 1;
            if (PlayerNumber == this.Scoreboard.Player4Name.Split(","[0])[0]) this.Scoreboard.Player4Kills += 1;
            if (PlayerNumber == this.Scoreboard.Player5Name.Split(","[0])[0]) this.Scoreboard.Player5Kills += 1;
            if (PlayerNumber == this.Scoreboard.Player6Name.Split(","[0])[0]) this.Scoreboard.Player6Kills += 1;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// set 1 = defeath
  /// </summary>
  [RPC]
  public void SendDeath(string PlayerNumber, string KilledBy)
  {
    // Runs on every client: the victim's cube is marked dead together with its killer's ID.
    MoveCubeScript = (MoveCube)GameObject.Find(PlayerNumber).GetComponent("MoveCube");
    MoveCubeScript.KilledBy = KilledBy;
    MoveCubeScript.IsDeath = 1;

    // For the killer this means a kill message, one more local kill and a streak step.
    // AnnouncerCounter at exactly 3 triggers the announcer in the next Update.
    if (PhotonNetwork.player.ID.ToString() == KilledBy)
    {
      KillText = "- You killed " + MoveCubeScript.owner.Split(","[0])[4] + " -";
      KillTextAlpha = 1.5F;
      LocalKills += 1; 
      KillCount += 1;
      AnnouncerCounter = 3F;
    }

    // For the victim this means a message naming the killer, read from the fifth field of the
    // killer cube's owner.
    if (PhotonNetwork.player.ID.ToString() == PlayerNumber)
    {
      MoveCubeScript = (MoveCube)GameObject.Find(KilledBy).GetComponent("MoveCube");
      KillText = "- " + MoveCubeScript.owner.Split(","[0])[4] + " killed you -";
      KillTextAlpha = 1.5F;
    }
  }

  /// <summary>
  /// set 3 = life
  /// </summary>
  [RPC]
  public void SendLife(string PlayerNumber, float PosX, float PosY, float PosZ)
  {
    // Received only by the master, as Update sends it there. It stores the respawn point on the
    // player's cube and sets IsDeath to 3.
    MoveCubeScript = (MoveCube)GameObject.Find(PlayerNumber).GetComponent("MoveCube");
    MoveCubeScript.EnewPosX = PosX;
    MoveCubeScript.EnewPosY = PosY;
    MoveCubeScript.EnewPosZ = PosZ;
    MoveCubeScript.IsDeath = 3;
  }

  /// <summary>
  /// Send Kills to Scoreobarod
  /// </summary>
  [RPC]
  public void SendLocalKills(string PlayerName, int Kills)
  {
    // Sets a slot's kills from a full photon name. A name found in no slot changes nothing.
    if (PlayerName == this.Scoreboard.Player1Name) this.Scoreboard.Player1Kills = Kills;
    if (PlayerName == this.Scoreboard.Player2Name) this.Scoreboard.Player2Kills = Kills;
    if (PlayerName == this.Scoreboard.Player3Name) this.Scoreboard.Player3Kills = Kills;
    if (PlayerName == this.Scoreboard.Player4Name) this.Scoreboard.Player4Kills = Kills;
    if (PlayerName == this.Scoreboard.Player5Name) this.Scoreboard.Player5Kills = Kills;
    if (PlayerName == this.Scoreboard.Player6Name) this.Scoreboard.Player6Kills = Kills;
  }

  /// <summary>
  /// End warmup and kill all listed players
  /// </summary>
  [RPC]
  public void WarmupDeath(string P1, string P2, string P3, string P4, string P5, string P6)
  {
    // Ends warmup and kills each listed cube, found by player ID, with KilledBy set to noner.
    // Cubes that are already dead keep their state.
    Warmup = 0;
    if (P1 != "none") 
    {
      MoveCubeScript = (MoveCube)GameObject.Find(P1).GetComponent("MoveCube");
      MoveCubeScript.KilledBy = "noner";
      if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
    }
    if (P2 != "none") 
    {
      MoveCubeScript = (MoveCube)GameObject.Find(P2).GetComponent("MoveCube");
      MoveCubeScript.KilledBy = "noner";
      if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
    }
    if (P3 != "none") 
    {
      MoveCubeScript = (MoveCube)GameObject.Find(P3).GetComponent("MoveCube");
      MoveCubeScript.KilledBy = "noner";
      if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
    }
    if (P4 != "none") 
    {
      MoveCubeScript = (MoveCube)GameObject.Find(P4).GetComponent("MoveCube");
      MoveCubeScript.KilledBy = "noner";
      if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
    }
    if (P5 != "none") 
    {
      MoveCubeScript = (MoveCube)GameObject.Find(P5).GetComponent("MoveCube");
      MoveCubeScript.KilledBy = "noner";
      if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
    }
    if (P6 != "none") 
    {
      MoveCubeScript = (MoveCube)GameObject.Find(P6).GetComponent("MoveCube");
      MoveCubeScript.KilledBy = "noner";
      if (MoveCubeScript.IsDeath == 0) MoveCubeScript.IsDeath = 1;
    }
  }

  /// <summary>
  /// End warmup and set the winner for late joined players
  /// </summary>
  [RPC]
  public void WarmupToZeroAndTheWinner(string winner)
  {
    // Ends warmup and takes the winner. A client whose LateJoined is still 0, meaning it has not
    // run Update in a running match, skips the Finish countdown and shows the end screen. A
    // running client holds -1 and waits out the five seconds.
    MatchWinner = winner;
    if (MatchWinner != "none")
    {
      MatchFinish = 1;
      if (LateJoined == 0)
      {
        MatchFinishShow = 1;
        LateJoined = 1;
      }
    }
    Warmup = 0;
  }

  /// <summary>
  /// Vote!
  /// </summary>
  [RPC]
  public void MapVoteCounterFunc(int time, int VoteRoom1F, int VoteUbahnF, int VoteCyroF)
  {
    // Clients mirror the master's countdown and tallies. The time reaching 0 triggers LOADLEVEL in
    // their Update.
    MapVoteCounter = time;
    VoteRoom1 = VoteRoom1F;
    VoteUbahn = VoteUbahnF;
    VoteCyro = VoteCyroF;
  }

  /// <summary>
  /// Map Vote.
  /// </summary>
  [RPC]
  public void MyMapVote(string vote, string voteBack)
  {
    // Runs on the master only: it adds one to the new vote and takes one from the withdrawn one.
    // An empty voteBack withdraws nothing.
    print(voteBack);
    if (vote == "Room1") VoteRoom1 += 1;
    if (vote == "Ubahn") VoteUbahn += 1;
    if (vote == "Cyro") VoteCyro += 1;
    if (voteBack == "Room1") VoteRoom1 -= 1;
    if (voteBack == "Ubahn") VoteUbahn -= 1;
    if (voteBack == "Cyro") VoteCyro -= 1;
  }
  #endregion

  #region no-rpc

  [RPC]
  public void Points(string P1name, int P1Pos,
                              string P2name, int P2Pos,
                              string P3name, int P3Pos,
                              string P4name, int P4Pos,
                              string P5name, int P5Pos,
                              string P6name, int P6Pos)
  {

    print(P1name + "   " + P1Pos);
    print(P2name + "   " + P2Pos);
    print(P3name + "   " + P3Pos);
    print(P4name + "   " + P4Pos);
    print(P5name + "   " + P5Pos);
    print(P6name + "   " + P6Pos);

    // Ranked games only: finds the slot whose ID field equals this client's ID and passes its
    // place and name to HighScoresJava with UPDATESCORES raised. Empty slots named none fail the
    // ID test, so their missing fifth field is never read. If no slot matches, the name sent is
    // empty and the place stays as it was.
    if (IsPrivateGame == 0)
    {
      string getName = string.Empty;
      if (PhotonNetwork.player.ID.ToString() == P1name.Split(","[0])[0]) { getName = P1name.Split(","[0])[4]; HighScoresJava.PLAYERPLACE = P1Pos; }
      if (PhotonNetwork.player.ID.ToString() == P2name.Split(","[0])[0]) { getName = P2name.Split(","[0])[4]; HighScoresJava.PLAYERPLACE = P2Pos; }
      if (PhotonNetwork.player.ID.ToString() == P3name.Split(","[0])[0]) { getName = P3name.Split(","[0])[4]; HighScoresJava.PLAYERPLACE = P3Pos; }
      if (PhotonNetwork.player.ID.ToString() == P4name.Split(","[0])[0]) { getName = P4name.Split(","[0])[4]; HighScoresJava.PLAYERPLACE = P4Pos; }
      if (PhotonNetwork.player.ID.ToString() == P5name.Split(","[0])[0]) { getName = P5name.Split(","[0])[4]; HighScoresJava.PLAYERPLACE = P5Pos; }
      if (PhotonNetwork.player.ID.ToString() == P6name.Split(","[0])[0]) { getName = P6name.Split(","[0])[4]; HighScoresJava.PLAYERPLACE = P6Pos; }

      HighScoresJava.PLAYERTOUPDATE = getName;
      HighScoresJava.UPDATESCORES = 1;
    }
  }

  /// <summary>
  /// Connects to one region for the count. Any other code connects nowhere.
  /// </summary>
  public void PreConnect(string serv)
  {
    if (serv == "US") PhotonNetwork.Connect("app-us.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID", "1.2");
    if (serv == "EU") PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID", "1.2");
    if (serv == "JP") PhotonNetwork.Connect("app-asia.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID", "1.2");
  }

  /// <summary>
  /// Loads the map named by the room property and resets all per-match state, so the next map
  /// starts in warmup with a fresh vote and no winner.
  /// </summary>
  public void LOADLEVEL()
  {
    // Set first, so Update does not call this again while the load is pending.
    LevelLoading = 1;
    print("AAA");

    Application.LoadLevel(PhotonNetwork.room.customProperties["levelName"].ToString());
    KillTextAlpha = 1;
    KillText = string.Empty;
    MatchHasBegunAlpha = 4;
    JoinTextAlpha = 1;
    JoinText = string.Empty;
    JoinStart = 0;
    PlayerJoined = 0;
    ScoreboardUpdateRate = 0;
    LocalKills = 0;
    Warmup = 1;
    MatchFinish = 0;
    MatchWinner = "none";
    LateJoined = 0;
    MatchFinishShowTimer = 5;
    MatchFinishShow = 0;
    ShowFinalScores = 0;
    MapVoteCounter = 25;
    MapVoteCounterHelper = 0;
    TempVoteFor = 0;
    VoteRoom1 = 0;
    VoteUbahn = 0;
    VoteCyro = 0;
    TempVoteBack = string.Empty;

    // Empty names let the master's FixedUpdate slot every player again, which resets their kills
    // to 0.
    this.Scoreboard.Player1Name = "none";
    this.Scoreboard.Player2Name = "none";
    this.Scoreboard.Player3Name = "none";
    this.Scoreboard.Player4Name = "none";
    this.Scoreboard.Player5Name = "none";
    this.Scoreboard.Player6Name = "none";

    //Load PlayerPrefab
    Application.LoadLevelAdditive("PlayerPrefab");

    // A new cube is spawned for the new map, below it at y -100, and tinted with the local color.
    this.MoveCube = PhotonNetwork.Instantiate("MoveCube",
      new Vector3(0, -100, 0), Quaternion.identity, 0);
    this.MoveCube.gameObject.renderer.material.color = MyColor;

  }
  #endregion

  #endregion
}
