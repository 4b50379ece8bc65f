// The rules the jobs rest on: ranking, the kill check, streaks, the map vote, the match's end,
// places and scores, jumping and the fire recharge.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// Drives a scripted World through text commands (join, leave, frames, send, key presses), then
/// checks the kill board, the drawn GUI items, the logged output and the objects that stay in the
/// scene. Each test builds its own World inside a using block and sends commands only to that
/// world. The assertions also read static state (World.Board, Engine.Drawn, MainMatchmaker fields,
/// PhotonNetwork.playerName, Application.loadedLevelName) that the world's commands have changed.
/// </summary>
public class RuleTests
{
    [Fact]
    public void The_scoreboard_ranks_by_kills_equal_kills_share_a_place_and_empty_slots_come_last()
    {
        using var w = new World();
        // B leaves after the joins and 60 frames, so slot 2 is empty before the board values below
        // are overwritten.
        w.Play().Run("join B 5 1 5", "join C 5 1 5", "join D 5 1 5", "frames 60", "leave B");
        var board = World.Board;
        board.Player1Kills = 5;
        // The name "none" marks a slot as empty, so no row for it may be drawn.
        board.Player2Name = "none";
        board.Player3Kills = 5;
        board.Player4Kills = 0;
        w.Run("frames 1");
        // Alice (slot 1) and C both have 5 kills and share place 1, and their order is not fixed,
        // so the two row heights are sorted before they are compared with rows 15 and 45.
        Assert.Equal(new[] { 15f, 45f }, new[] { w.Drawn("1. Alice").rect.y, w.Drawn("1. C").rect.y }.OrderBy(y => y));
        // D has 0 kills and takes place 2, not 3, because of the shared first place; rows are 30
        // apart, so place 2 sits at 75.
        Assert.Equal(75, w.Drawn("2. D").rect.y);
        Assert.DoesNotContain(Engine.Drawn, i => i.text.EndsWith(". B") || i.text.Contains("none"));
    }

    [Fact]
    public void The_master_counts_no_kill_in_the_warmup_of_a_dead_player_or_by_a_dead_one()
    {
        using var w = new World();
        // During the warmup the kill still marks player 2 as dead (IsDeath 1), but no kill is
        // counted.
        w.Play().Run("join Bob 5 1 5", "frames 60", "send MainMatchmaker SendKill 1 2", "frames 1");
        var board = World.Board;
        Assert.Equal(1, World.Script<MoveCube>("2").IsDeath);
        Assert.Equal(0, board.Player1Kills);

        // With the warmup ended, a second kill on player 2, who is already dead, counts nothing.
        w.Run("send MainMatchmaker WarmupToZeroAndTheWinner none", "send MainMatchmaker SendKill 1 2", "frames 1");
        Assert.Equal(0, board.Player1Kills);

        w.Run("send MainMatchmaker SendLife 2 5 1 5", "frames 1", "send MainMatchmaker SendKill 2 1", "frames 1");
        // Player 1 was just killed by player 2, so his kill neither counts nor kills player 2, who
        // stays alive (IsDeath 0).
        w.Run("send MainMatchmaker SendKill 1 2", "frames 1");
        Assert.Equal((0, 1, 0), (board.Player1Kills, board.Player2Kills, World.Script<MoveCube>("2").IsDeath));

        // SendLife brings player 1 back, and only then does his kill on player 2 count.
        w.Run("send MainMatchmaker SendLife 1 0 0.9 0", "frames 1", "send MainMatchmaker SendKill 1 2", "frames 1");
        Assert.Equal(1, board.Player1Kills);
    }

    [Fact]
    public void Kills_within_3_seconds_announce_the_streak_and_after_the_warmup_submit_its_stat()
    {
        // Both arrays are indexed by the kill count minus 2, and the count is capped at 7, so kill
        // 8 repeats Holyshit.
        var images = new[] { "Doublekill", "Tripplekill", "Megakill", "Ultrakill", "Monsterkill", "Holyshit" };
        var stats = new[] { "Doublekills", "Triplekills", "Megakills", "Ultrakills", "Monsterkills", "Holyshits" };
        using (var w = new World())
        {
            w.Duel().Run("send KongAPI OnKongregateAPILoaded x").KillBob();
            for (int k = 2; k <= 8; k++)
            {
                w.KillBob().Run("frames 1");
                Assert.Contains(Engine.Drawn, i => i.kind == "texture" && i.text == images[System.Math.Min(k, 7) - 2]);
                // At k = 8 the Holyshits stat has been submitted twice, once for kill 7 and once
                // for kill 8.
                Assert.Equal(k == 8 ? 2 : 1, w.Count("page call: kongregate.stats.submit(" + stats[System.Math.Min(k, 7) - 2] + ", 1)"));
            }
            // After 160 frames the next kill no longer joins the streak, so Doublekills stays at
            // one submit.
            w.Run("frames 160").KillBob().Run("frames 1");
            Assert.Equal(1, w.Count("submit(Doublekills"));
        }
        using (var w = new World())
        {
            // The warmup is still running here, so the streak image shows but no stat is sent to
            // the page.
            w.Play().Run("join Bob 5 1 5", "frames 60", "send KongAPI OnKongregateAPILoaded x").KillBob().KillBob().Run("frames 1");
            Assert.Contains(Engine.Drawn, i => i.text == "Doublekill");
            Assert.DoesNotContain("page call", w.Output);
        }
    }

    [Fact]
    public void The_map_vote_takes_the_most_votes_and_a_tie_goes_to_the_earlier_map()
    {
        // In each case the tied votes pick the map listed earlier: Room before Ubahn and Cyro,
        // Ubahn before Cyro.
        foreach (var (votes, map) in new[] { ("Room1 Ubahn", "DM-RoomV4"), ("Room1 Cyro", "DM-RoomV4"), ("Cyro Ubahn", "DM-UbahnV1") })
            using (var w = new World())
            {
                w.Play().Run("send MainMatchmaker WarmupToZeroAndTheWinner none", "frames 260");
                foreach (var vote in votes.Split(' ')) w.Run("send MainMatchmaker MyMapVote " + vote + " x");
                w.Run("frames 1300");
                Assert.Equal(map, Application.loadedLevelName);
            }
    }

    [Fact]
    public void A_player_alone_in_the_room_wins_once_the_warmup_is_over()
    {
        using var w = new World();
        // Alone and still in the warmup, the player has not won after 100 frames.
        w.Play("duel").Run("frames 100");
        Assert.Equal(0, MainMatchmaker.MatchFinish);
        w.Run("join Bob 0 1 12", "frames 60");
        Assert.Equal((0, 0), (MainMatchmaker.Warmup, MainMatchmaker.MatchFinish));
        // Bob leaving after the warmup leaves Alice alone, which ends the match with her as the
        // winner.
        w.Run("leave Bob", "frames 1");
        Assert.Null(World.Find("2"));
        Assert.Equal(1, MainMatchmaker.MatchFinish);
        Assert.Equal(PhotonNetwork.playerName, MainMatchmaker.MatchWinner);
        Assert.True(w.Shows("- Finish! -"));
        w.Run("frames 260");
        Assert.NotNull(World.Find("WinnerGuiW(Clone)"));
    }

    [Fact]
    public void The_master_sends_the_places_and_a_ranked_game_shows_the_players_place_as_its_score()
    {
        using (var w = new World())
        {
            w.Duel();
            // Each round revives Alice and lets Bob kill her, so Bob leads and the Points line
            // ranks Alice 2 and Bob 1.
            for (int i = 0; i < 30; i++)
                w.Run("send MainMatchmaker SendLife 1 0 0.9 0", "frames 1", "send MainMatchmaker SendKill 2 1", "frames 1");
            string points = w.Output.Split('\n').Single(l => l.Contains("<- Points("));
            Assert.Contains(",Alice, 2, ", points);
            Assert.Contains(",Bob, 1, ", points);
        }
        foreach (var gamename in new[] { null, "fun" })
            using (var w = new World())
            {
                w.Play(gamename).Run("send MainMatchmaker WarmupToZeroAndTheWinner none", "frames 260");
                // Gives the local player place 2, with the other five slots empty.
                w.Run("send MainMatchmaker Points " + PhotonNetwork.playerName + " 2 none 0 none 0 none 0 none 0 none 0", "frames 1");
                // Only a ranked game (no game name) shows the place-based score, drawn in green.
                Assert.Equal(gamename == null, w.Shows("Score: +20"));
                if (gamename == null) Assert.Equal(new Color(0.3f, 1, 0, 1), w.Drawn("Score: +20").color);
            }
    }

    [Fact]
    public void A_jump_is_kept_about_a_third_of_a_second_and_allowed_as_long_after_leaving_an_edge()
    {
        using var w = new World();
        w.Play().Run("frames 5");
        var body = World.Find("Player1");

        // Pressed while falling, shortly before landing, the jump comes on landing.
        w.Run("down Space", "frames 1", "up Space", "frames 20", "down Space", "frames 1", "up Space");
        var heights = new List<float>();
        for (int i = 0; i < 30; i++) heights.Add(w.Run("frames 1") == w ? body.position.y : 0);
        int low = heights.IndexOf(heights.Min());
        // The lowest height is at floor level (0.45 or below), and the body rises above 0.9 after
        // it, so the buffered jump fired on landing.
        Assert.True(heights[low] <= 0.45f && heights.Skip(low).Max() > 0.9f);

        // Walked off the floor's edge, a jump is still allowed at first, then no more.
        body.position = new Vector3(0, 0.45f, 31);
        w.Run("frames 10", "down Space", "frames 1", "up Space");
        float y = body.position.y;
        w.Run("frames 3");
        Assert.True(body.position.y > y);
        w.Run("frames 60");
        y = body.position.y;
        w.Run("down Space", "frames 1", "up Space");
        // Long after leaving the edge, Space has no effect: after one frame the body has only
        // fallen 0.3, compared to three decimals.
        Assert.Equal(y - 0.3f, body.position.y, 3);
    }

    [Fact]
    public void A_held_fire_button_fires_again_only_once_recharged()
    {
        using var w = new World();
        // Holding the button for 30 frames fires once; 10 more frames recharge it, and the held
        // button fires again.
        w.Play().Run("frames 5", "down Mouse0", "frames 30");
        Assert.Equal(1, w.Count("sound: fire"));
        w.Run("frames 10");
        Assert.Equal(2, w.Count("sound: fire"));
    }
}
