// One short test for each job of the game, driven the way the start drives it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class JobTests
{
    [Fact]
    public void Intro_shows_the_credits_takes_the_name_and_fades_into_START()
    {
        using (var w = new World())
        {
            // One frame is enough for the version line, the credit line and the logo to be drawn,
            // before any key is pressed.
            w.Run("frames 1");
            Assert.True(w.Shows("Version 1.2") && w.Shows("Alex Morgan ( )") && w.Shows("logo"));
            // The typed name, confirmed with Return, lands in PlayerName.Name; 30 frames later the
            // grey "grau" overlay is past half opacity but the level is still Intro, and 30 more
            // frames reach START.
            w.Run("type Alice", "down Return", "frames 30");
            Assert.Equal("Alice", PlayerName.Name);
            Assert.True(w.Drawn("grau").color.a > 0.5f);
            Assert.Equal("Intro", Application.loadedLevelName);
            w.Run("frames 30");
            Assert.Equal("START", Application.loadedLevelName);
        }
        // A second, fresh World checks the other way out: Escape on the intro sets Engine.quit
        // after one frame, with no name typed.
        using (var w = new World())
        {
            w.Run("down Escape", "frames 1");
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void START_counts_the_players_of_US_then_EU_then_JP()
    {
        using var w = new World();
        // Each region's server gets a different count (2, 5, 7), so a swapped region would fail
        // the assert.
        PhotonServer.At("app-us.exitgamescloud.com").playersOutsideRooms = 2;
        PhotonServer.At("app-eu.exitgamescloud.com").playersOutsideRooms = 5;
        PhotonServer.At("app-asia.exitgamescloud.com").playersOutsideRooms = 7;
        w.Named();
        Assert.Equal(new[] { 2, 5, 7 }, new[] { MainSettings.PlayerCountUS, MainSettings.PlayerCountEU, MainSettings.PlayerCountJP });
        // The third word of each connect line is the host, and the part before its first dot names
        // the region, so the order checked is US, then EU, then the asia host that backs the JP
        // count.
        var connects = w.Output.Split('\n').Where(l => l.StartsWith("photon: connect")).ToArray();
        Assert.Equal(new[] { "app-us", "app-eu", "app-asia" }, connects.Select(l => l.Split(' ')[2].Split('.')[0]));
        Assert.True(w.Shows("US (2)") && w.Shows("EU (5)") && w.Shows("JP (7)"));
    }

    [Fact]
    public void Settings_start_with_the_defaults_are_saved_and_come_back_on_the_next_start()
    {
        // A GUID in the file name keeps runs apart, and the finally block deletes the file even
        // when an assert fails.
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
        Color colour;
        try
        {
            using (var w = new World(prefs))
            {
                w.Named();
                Assert.Equal(new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Space, KeyCode.Tab, KeyCode.F, KeyCode.T },
                    new[] { MainSettings.InputForward, MainSettings.InputBackward, MainSettings.InputLeft, MainSettings.InputRight,
                            MainSettings.InputJump, MainSettings.InputIngameMenu, MainSettings.InputFullscreen, MainSettings.InputChat });
                // Mouse speed 1.5, volume 1 and FOV 11 are what a first start with a new prefs
                // file gives.
                Assert.Equal((1.5f, 1f, 11), (MainSettings.InputMousespeed, MainSettings.InputAudioVolume, MainSettings.FOV));
                // The colour picked on this first start is kept so that it can be compared with
                // the colour loaded by the second World.
                colour = MainMatchmaker.MyColor;
                // Within 20 frames the prefs are on disk, each key stored as its name, a tab and
                // its KeyCode number.
                w.Run("frames 20");
                Assert.Contains("InputForward\t119", File.ReadAllText(prefs));
                // These two clicks enter a match, as in the fullscreen test.
                w.Run("click 640 315", "frames 1", "click 550 425", "frames 5");
                // The key is set straight in MainSettings, then Tab and the Disconnect click at
                // 400 370 (as in the menu test) leave the match, which must write the changed key
                // to the file as 106.
                MainSettings.InputJump = KeyCode.J;
                w.Run("down Tab", "frames 2", "click 400 370", "frames 3");
                Assert.Contains("InputJump\t106", File.ReadAllText(prefs));
                // Back in START, Escape quits just as it does on the intro.
                w.Run("down Escape", "frames 1");
                Assert.True(Engine.quit);
            }
            using (var w = new World(prefs))
            {
                // The second World reads the same file, so the colour and the J jump key come
                // back.
                w.Named();
                Assert.Equal(colour, MainMatchmaker.MyColor);
                Assert.Equal(KeyCode.J, MainSettings.InputJump);
            }
        }
        finally
        {
            File.Delete(prefs);
        }
    }

    [Fact]
    public void The_fullscreen_key_switches_to_the_chosen_resolution_and_back_in_START_and_in_a_match()
    {
        using var w = new World();
        w.Named();
        // The same toggle is checked first in START and then inside a match.
        foreach (var inMatch in new[] { false, true })
        {
            if (inMatch) w.Run("click 640 315", "frames 1", "click 550 425", "frames 5");
            // Each press is a down and an up one frame apart; the first switches to fullscreen at
            // width 1920, the second back to windowed 1280 by 720.
            w.Run("down F", "frames 1", "up F", "frames 1");
            Assert.True(Screen.fullScreen);
            Assert.Equal(1920, Screen.width);
            w.Run("down F", "frames 1", "up F", "frames 1");
            Assert.False(Screen.fullScreen);
            Assert.Equal((1280, 720), (Screen.width, Screen.height));
        }
    }

    [Fact]
    public void A_private_game_makes_a_hidden_room_on_a_random_map_with_the_players_body()
    {
        using var w = new World();
        // Play with a name makes a private room, expected to carry that name, to be hidden and to
        // hold six players.
        w.Play("fun").Run("frames 1");
        Assert.Equal(("fun", false, 6), (PhotonNetwork.room.name, PhotonNetwork.room.visible, PhotonNetwork.room.maxPlayers));
        // The map is random, so its name is read from the room properties and then used to pick
        // the expected tint.
        string map = (string)PhotonNetwork.room.customProperties["levelName"];
        Assert.Equal(map, Application.loadedLevelName);
        var tints = new Dictionary<string, Color>
        {
            ["DM-RoomV4"] = new Color(0.3f, 0.2f, 0.2f), ["DM-UbahnV1"] = new Color(0.1f, 0.2f, 0.3f), ["DM-CryoV1"] = new Color(0f, 0.2f, 0f)
        };
        // The reflect tint of polySurface16 must be the one listed for the loaded map.
        Assert.Equal(tints[map], GameObject.Find("polySurface16").renderer.material.GetColor("_ReflectColor"));
        Assert.NotNull(World.Find("Player1"));
        Assert.NotNull(World.Find("1Model/SpawnProtect"));
        // The player name is the id 1, three numbers and the name, separated by commas; the third
        // number is the one the stats test compares with a score row's blue.
        Assert.Matches(@"^1,[\d.E-]+,[\d.E-]+,[\d.E-]+,Alice$", PhotonNetwork.playerName);
        Assert.True(w.Shows("Private Game! - Gamename: fun"));
    }

    [Fact]
    public void WASD_walk_and_strafe_along_the_view_and_space_jumps_and_lands()
    {
        using var w = new World();
        w.Play().Run("frames 5");
        var body = World.Find("Player1");
        // Holding W for 20 frames moves the body along +z while x stays under 0.01, and the object
        // "1" follows it exactly.
        w.Run("down W", "frames 20", "up W", "frames 5");
        Assert.True(body.position.z > 1 && System.Math.Abs(body.position.x) < 0.01f);
        Assert.Equal(body.position, World.Find("1").position);
        // D strafes the body toward +x.
        w.Run("down D", "frames 20", "up D", "frames 5");
        Assert.True(body.position.x > 1);
        // At the 20-to-30 rate seen in the mouse test, look 60 turns the body by 90 degrees, so W
        // now walks along +x and x grows past 3.
        w.Run("look 60 0", "frames 1", "down W", "frames 20", "up W", "frames 5");
        Assert.True(body.position.x > 3);
        // One frame of Space lifts the body above 1 within 8 frames and plays the jump sound once;
        // 60 more frames bring it back to 0.45, checked to three decimals.
        w.Run("down Space", "frames 1", "up Space", "frames 8");
        Assert.True(body.position.y > 1);
        Assert.Equal(1, w.Count("sound: jump"));
        w.Run("frames 60");
        Assert.Equal(0.45f, body.position.y, 3);
    }

    [Fact]
    public void The_mouse_turns_the_body_and_pitches_the_camera_within_89_degrees()
    {
        using var w = new World();
        // The expected 30 degrees equals the 20 of look times the default InputMousespeed of 1.5,
        // and both the body and the camera turn by it.
        w.Play().Run("frames 5", "look 20 0", "frames 1");
        Assert.Equal(30, World.Find("Player1").eulerAngles.y, 2);
        Assert.Equal(30, World.Find("Main Camera").eulerAngles.y, 2);
        // Pitch is clamped to 89 degrees either way: -100 ends at 89 and 200 ends at -89, which
        // eulerAngles reads as 271 (360 - 89).
        w.Run("look 0 -100", "frames 1");
        Assert.Equal(89, World.Find("Main Camera").eulerAngles.x, 2);
        w.Run("look 0 200", "frames 1");
        Assert.Equal(271, World.Find("Main Camera").eulerAngles.x, 2);
        // While walking, the camera stays 0.45 above the body and the weapon dummy's local z drops
        // below -0.05.
        w.Run("down W", "frames 30");
        var body = World.Find("Player1");
        var camera = World.Find("Main Camera");
        Assert.Equal(body.position.y + 0.45f, camera.position.y, 2);
        Assert.True(World.Find("WaffeInstaDummy").localPosition.z < -0.05f);
        // After the body stops, the turned walk has moved it along both x and z, and the camera is
        // above it to two decimals.
        w.Run("up W", "frames 30");
        Assert.True(body.position.x > 1 && body.position.z > 2);
        Assert.Equal(body.position.x, camera.position.x, 2);
        Assert.Equal(body.position.z, camera.position.z, 2);
    }

    [Fact]
    public void Firing_plays_the_sound_kicks_the_weapon_and_leaves_one_hole_where_it_hit()
    {
        using var w = new World();
        // One click gives one fire sound and a muzzle flash whose alpha is over 0.8.
        w.Play().Run("frames 5", "down Mouse0", "frames 1", "up Mouse0");
        Assert.Equal(1, w.Count("sound: fire"));
        Assert.True(GameObject.Find("WAFFE_InstaModelMuzzle1").renderer.material.GetColor("_TintColor").a > 0.8f);
        var weapon = World.Find("WAFFEInsta1");
        float nearest = 1, largest = 0;
        // Over 40 frames, the lowest local z of the weapon and the largest y scale of duese1 are
        // recorded.
        for (int i = 0; i < 40; i++)
        {
            w.Run("frames 1");
            nearest = System.Math.Min(nearest, weapon.localPosition.z);
            largest = System.Math.Max(largest, World.Find("duese1").localScale.y);
        }
        // These are exact float compares: the weapon dips to 0.199 and the scale peaks at 1.33,
        // then both are back at 0.576 and 1 and the flash alpha is below zero.
        Assert.Equal(0.199f, nearest);
        Assert.Equal(1.33f, largest);
        Assert.Equal(0.576f, weapon.localPosition.z);
        Assert.Equal(1, World.Find("duese1").localScale.y);
        Assert.True(GameObject.Find("WAFFE_InstaModelMuzzle1").renderer.material.GetColor("_TintColor").a < 0);
        // Exactly one hole line is printed, and it holds 19.46, while the projectile clone ends at
        // z 19.5 to two decimals.
        Assert.Equal(1, w.Count("hole at"));
        Assert.Contains("19.46", w.Output.Split('\n').Single(l => l.StartsWith("hole at")));
        Assert.Equal(19.5f, World.Find("RailgunProj(Clone)").position.z, 2);

        // An impact within 1.3 of the feet throws the player away from it.
        w.Run("look 0 -30", "frames 1", "down Mouse0", "frames 1", "up Mouse0", "frames 20");
        Assert.True(World.Find("Player1").position.z < -0.5f);
    }

    [Fact]
    public void Hitting_another_player_kills_him_and_counts_after_the_warmup()
    {
        using var w = new World();
        // With player 2 not alive, the hit only plays the hit sound and shows no kill message.
        w.Duel(bobAlive: false).Run("down Mouse0", "frames 2", "up Mouse0", "frames 2");
        Assert.Equal(1, w.Count("sound: hit"));
        Assert.False(w.Shows("- You killed Bob -"));
        // SendLife puts player 2 back at 0, 1, 12; after 40 frames a hit kills him, sets his
        // IsDeath and adds one kill to the board.
        w.Run("send MainMatchmaker SendLife 2 0 1 12", "frames 40", "down Mouse0", "frames 2", "up Mouse0", "frames 2");
        Assert.True(w.Shows("- You killed Bob -"));
        Assert.Equal(1, World.Script<MoveCube>("2").IsDeath);
        Assert.Equal(1, World.Board.Player1Kills);
    }

    [Fact]
    public void Killed_the_player_stops_and_watches_the_killer_until_firing_respawns_him()
    {
        using var w = new World();
        // The hole count is taken after looking down 10 degrees, so the shot fired as the kill
        // arrives can be shown to add exactly one hole.
        int holes = w.Duel().Run("look 0 -10", "frames 1").Count("hole at");
        // Mouse0 goes down in the same step that player 2's SendKill arrives.
        w.Run("down Mouse0", "send MainMatchmaker SendKill 2 1", "frames 3");
        Assert.True(w.Shows("- Bob killed you -"));
        Assert.Equal(holes + 1, w.Count("hole at"));
        // After the release, Cam.IsDeath is 1 and the death camera dummy stands at 0, 1, 12, the
        // point SendLife gives player 2 in the kill test.
        w.Run("up Mouse0", "frames 1");
        Assert.Equal(1, Cam.IsDeath);
        Assert.Equal(new Vector3(0, 1, 12), World.Find("DeathCameraDummy(Clone)").position);
        // The prompt's red is sampled now and must differ 10 frames later, while the dead body
        // does not move for W.
        var prompt = GameObject.Find("PressFire").renderer.material;
        float grey = prompt.color.r;
        var body = World.Find("Player1");
        Vector3 before = body.position;
        w.Run("down W", "frames 10", "up W", "frames 1");
        Assert.Equal(before, body.position);
        Assert.NotEqual(grey, prompt.color.r);
        // A new click respawns the player: the death camera clone is gone, IsDeath is 0 again and
        // "1" is back on the body.
        w.Run("down Mouse0", "frames 1", "up Mouse0", "frames 2");
        Assert.Equal(0, Cam.IsDeath);
        Assert.Null(World.Find("DeathCameraDummy(Clone)"));
        Assert.Equal(0, World.Script<MoveCube>("1").IsDeath);
        Assert.Equal(World.Find("Player1").position, World.Find("1").position);
    }

    [Fact]
    public void The_warmup_waits_for_six_players_then_kills_everybody_once_and_hides_the_ranked_room()
    {
        using var w = new World();
        // Alone in the room, the player is told that five more are needed, six in all.
        w.Play().Run("frames 2");
        Assert.True(w.Shows("- Warmup -") && w.Shows("Waiting for 5 more player to join."));
        // Four joins make five players, so after 60 frames the warmup still runs and the room
        // stays visible; the fifth join ends the warmup within 2 frames.
        foreach (var name in new[] { "B", "C", "D", "E" }) w.Run("join " + name + " 5 1 5");
        w.Run("frames 60");
        Assert.Equal(1, MainMatchmaker.Warmup);
        Assert.True(PhotonNetwork.room.visible);
        w.Run("join F 5 1 5", "frames 2");
        Assert.Equal(0, MainMatchmaker.Warmup);
        Assert.Equal(1, Cam.IsDeath);
        // The end of the warmup kills every player once, ids 1 to 6, and hides the room.
        Assert.All(new[] { "1", "2", "3", "4", "5", "6" }, id => Assert.Equal(1, World.Script<MoveCube>(id).IsDeath));
        Assert.True(w.Shows("- The match has started! -"));
        Assert.False(PhotonNetwork.room.visible);
    }

    [Fact]
    public void The_master_fills_the_slots_announces_a_newcomer_and_sends_the_stats_each_second()
    {
        using var w = new World();
        // The join comes after 100 frames; the second slot's name string then ends with the joined
        // name.
        w.Play("fun").Run("frames 100", "join Bob 0 1 12", "frames 10");
        Assert.EndsWith(",Bob", World.Board.Player2Name);
        Assert.True(w.Shows("- Bob joined the game -"));
        // 150 frames at the 50 fps the HUD shows are three seconds, so exactly three more stats
        // lines go out.
        int sent = w.Count("UpdateStatsOnAllOtherPlayers");
        w.Run("frames 150");
        Assert.Equal(sent + 3, w.Count("UpdateStatsOnAllOtherPlayers"));
        // The fourth comma field of the slot name must match the blue of the last score row drawn,
        // to three decimals.
        var name = World.Board.Player2Name.Split(',');
        var row = Engine.Drawn.Last(i => i.text == "ScoreBG");
        Assert.Equal(float.Parse(name[3], System.Globalization.CultureInfo.InvariantCulture), row.color.b, 3);
        Assert.True(w.Shows("1. Alice") && w.Shows("1. Bob"));
    }

    [Fact]
    public void Thirty_kills_finish_the_match_show_the_winner_and_submit_the_local_kills()
    {
        using var w = new World();
        // The portal API is loaded first so that the final score can be submitted when the match
        // ends.
        w.Duel().Run("send KongAPI OnKongregateAPILoaded x");
        // Thirty kills end the match; 260 frames later the winner panel is there and the winner
        // equals this player's full name string.
        for (int i = 0; i < 30; i++) w.KillBob();
        Assert.Equal(1, MainMatchmaker.MatchFinish);
        Assert.True(w.Shows("- Finish! -"));
        w.Run("frames 260");
        Assert.NotNull(World.Find("WinnerGuiW(Clone)"));
        Assert.Equal(PhotonNetwork.playerName, MainMatchmaker.MatchWinner);
        Assert.NotNull(World.Find("DeathCameraDummy"));
        Assert.True(w.Shows("has won the match!") && w.Shows("1. Alice") && w.Shows("K: 30"));
        // The submit carries the local kill count, 30, and happens exactly once.
        Assert.Equal(1, w.Count("page call: kongregate.stats.submit(Score, 30)"));
        Assert.True(w.Shows("Submitted"));
    }

    [Fact]
    public void The_map_vote_counts_one_vote_each_and_loads_the_winner_with_a_fresh_match()
    {
        using var w = new World();
        // WarmupToZeroAndTheWinner with "none" brings the match to its end, and 260 frames reach
        // the vote.
        w.Play().Run("send MainMatchmaker WarmupToZeroAndTheWinner none", "frames 260");
        // Two clicks on vote options still leave a single vote, so the counts drawn at x 1220 read
        // 0, 0, 1.
        w.Run("click 1100 300", "frames 2", "click 1100 500", "frames 2");
        Assert.Equal(new[] { "0", "0", "1" }, Engine.Drawn.Where(i => i.rect.x == 1220).Select(i => i.text));
        // 1300 frames, 26 seconds at 50 fps, end the vote; CryoV1 is loaded, and the new match is
        // back in warmup with the vote counter at 25.
        w.Run("frames 1300");
        Assert.Equal("DM-CryoV1", PhotonNetwork.room.customProperties["levelName"]);
        Assert.Equal("DM-CryoV1", Application.loadedLevelName);
        Assert.Equal((0, 1, 25), (MainMatchmaker.MatchFinish, MainMatchmaker.Warmup, MainMatchmaker.MapVoteCounter));
        Assert.NotNull(World.Find("Player1"));
    }

    [Fact]
    public void Chat_sends_the_typed_line_with_the_name_and_Escape_cancels()
    {
        using var w = new World();
        // Return pressed while W is held does not open the chat; once both are up, Return does
        // open it after 12 frames.
        w.Play().Run("frames 5", "down W", "frames 1", "down Return", "frames 12");
        Assert.False(w.Shows("Say:"));
        w.Run("up Return", "up W", "frames 5", "down Return", "frames 12");
        Assert.True(w.Shows("Say:"));
        // The typed line goes out when Return is released, prefixed with the player's name.
        w.Run("type hello", "frames 1", "up Return", "frames 2");
        Assert.True(w.Shows("Alice: hello"));
        // T also opens the chat, and a second T press sends the typed line, as Return does.
        w.Run("down T", "frames 12", "up T", "type hi", "frames 1", "down T", "frames 2", "up T", "frames 2");
        Assert.True(w.Shows("Say:"));
        w.Run("down Return", "frames 2", "up Return", "frames 2");
        Assert.True(w.Shows("Alice: hi"));
        // Escape drops the open line, so neither the prompt nor its text appears.
        w.Run("down T", "frames 12", "up T", "type secret", "frames 1", "down Escape", "up Escape", "frames 3");
        Assert.False(w.Shows("Say:") || w.Shows("Alice: secret"));
        // Six incoming lines push the earliest own line off the screen while all six stay shown.
        for (int i = 1; i <= 6; i++) w.Run("send MainMatchmaker SendChat line" + i);
        w.Run("frames 1");
        Assert.True(w.Shows("line6") && w.Shows("line1") && !w.Shows("Alice: hello"));
    }

    [Fact]
    public void Tab_opens_the_menu_with_the_warning_and_Disconnect_returns_to_START()
    {
        using (var duel = new World())
        {
            // In a two-player duel the menu shows Disconnect without the warning.
            duel.Duel().Run("down Tab", "frames 1", "up Tab", "frames 1");
            Assert.True(duel.Shows("- Disconnect -") && !duel.Shows("Match in progress!"));
        }
        using var w = new World();
        w.Play();
        // Five joins make six players, which brings the warning; Disconnect then returns to START,
        // writes the chat key to the prefs, shows the region counts again and leaves the room.
        foreach (var name in new[] { "B", "C", "D", "E", "F" }) w.Run("join " + name + " 5 1 5");
        w.Run("frames 5", "down Tab", "frames 1", "up Tab", "frames 1");
        Assert.True(w.Shows("- Disconnect -") && w.Shows("Match in progress!"));
        w.Run("click 400 370", "frames 3");
        Assert.Equal("START", Application.loadedLevelName);
        Assert.Contains("InputChat\t116", File.ReadAllText(w.Prefs));
        Assert.True(w.Shows("EU (0)"));
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void The_HUD_shows_ping_fps_menu_hint_and_speed_with_the_weapon_in_the_players_colour()
    {
        using var w = new World();
        w.Play().Run("frames 30");
        // After 30 frames the HUD reads ping 0 and 50 fps and shows the two-line menu hint.
        Assert.True(w.Shows("Ping:0 | Fps:50") && w.Shows("Press [Tab] to open") && w.Shows("the ingame menu."));
        // Ten frames of W make the Speed text a positive number.
        w.Run("down W", "frames 10");
        Assert.True(float.Parse(World.Script<GUIText>("Speed").text, System.Globalization.CultureInfo.InvariantCulture) > 0);
        // The weapon's specular colour is the player's colour, and its texture mip bias is -0.5.
        var weapon = GameObject.Find("WAFFEInsta1").renderer.material;
        Assert.Equal(MainMatchmaker.MyColor, weapon.GetColor("_SpecColor"));
        Assert.Equal(-0.5f, weapon.mainTexture.mipMapBias);
    }

    [Fact]
    public void Another_players_shot_leaves_a_hole_and_this_players_shots_go_out()
    {
        using var w = new World();
        // Player 2's reported shot at 0,3,20 adds one decal line marked as from others, and this
        // player's own shot goes out as one Shot call to the others.
        w.Play().Run("join Bob 5 1 12", "frames 5", "send 2 Shot 0,3,20", "frames 3");
        Assert.Equal(1, w.Count("(Bullet Decals Other)"));
        w.Run("down Mouse0", "frames 2", "up Mouse0", "frames 2");
        Assert.Equal(1, w.Count("photon: Others <- Shot("));
    }

    [Fact]
    public void The_portal_is_asked_at_start_and_pending_stats_go_out_once_it_answers()
    {
        using var w = new World();
        // No frame has run yet, so the page eval must already be issued while World is built.
        Assert.Contains("page eval: if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongAPI', 'OnKongregateAPILoaded');};", w.Output);
        // A pending score of 7 and the finish flag are set before the portal answers; 5 frames
        // send nothing, and the answer then sends the submit exactly once.
        KongAPI.KongDK_score = 7;
        KongAPI.KongDK_finish = 1;
        w.Run("frames 5");
        Assert.DoesNotContain("page call", w.Output);
        w.Run("send KongAPI OnKongregateAPILoaded x", "frames 2");
        Assert.Equal(1, w.Count("page call: kongregate.stats.submit(Score, 7)"));
        Assert.True(w.Shows("Submitted"));
    }

    [Fact]
    public void Level_geometry_under_RenameToMesh_is_named_mesh()
    {
        using var w = new World();
        w.Play();
        // No object named Floor remains, and every direct child of Level is named mesh; Cast works
        // because Transform enumerates its children.
        Assert.Null(World.Find("Floor"));
        Assert.All(World.Find("Level").Cast<Transform>(), t => Assert.Equal("mesh", t.name));
    }
}
