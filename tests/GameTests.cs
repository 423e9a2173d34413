/*
 * Tests the game end to end. Most tests start the built player as a child process, type commands
 * into its standard input and check the screens it prints; one calls Player.Main in this process
 * to read the static PlayerPrefs directly. Play splits the output at each "== " that opens a
 * screen, so screens[0] is the screen shown at start and screens[k] is the one printed after the
 * k-th command. Every index in the tests below counts that way.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Runs the game as a user would, typing the commands; returns the screens printed and the log.
    static (string[] screens, string log) Play(string commands, string account = "")
    {
        var start = new ProcessStartInfo("dotnet", typeof(Player).Assembly.Location)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        // The default empty account makes the Play Games stub's sign-in fail; any non-empty name
        // signs in.
        start.Environment["PLAY_GAMES_ACCOUNT"] = account;
        using var game = Process.Start(start);
        // Standard error is drained in the background while standard output is read, so neither
        // pipe can fill up and stall the child.
        var log = game.StandardError.ReadToEndAsync();
        game.StandardInput.Write(commands);
        // Closing input makes Console.ReadLine return null, which ends the player's loop.
        game.StandardInput.Close();
        var screens = game.StandardOutput.ReadToEnd().Split("== ", StringSplitOptions.RemoveEmptyEntries);
        game.WaitForExit();
        return (screens, log.Result);
    }

    static string Times(int count, string command) => string.Concat(Enumerable.Repeat(command + "\n", count));

    // Catches that many coins in a round: coins are on screen a few seconds after each burst.
    static string Catch(int count) => "wait 3\n" + Times(count / 3, "tap coin") + "wait 5\n" + Times(count / 3, "tap coin") + "wait 5\n" + Times(count - count / 3 * 2, "tap coin");

    // A Bullseye round with one hit of each ring, 5 + 10 + 20 + 40 = 75, played to its end.
    const string OneOfEachRing = "tap bullseye\nwait 2.5\ntap black\ntap blue\nwait 2\ntap red\ntap yellow\nwait 30\n";

    [Fact]
    public void TheGameStartsAtTheMenuAndATapOnCoinStartsARound()
    {
        var (screens, _) = Play("tap coin\nwait 3\n");
        Assert.StartsWith("MainMenu ==", screens[0]);
        Assert.StartsWith("GrabEm ==", screens[2]);
        Assert.Contains("timeText: Time: 28", screens[2]);
        Assert.DoesNotContain("coins: 0", screens[2]);
    }

    [Fact]
    public void TheFirstRunSetsEveryStatOnceAndALaterMenuLoadKeepsTheTotals()
    {
        // With empty input, Main prints its first screen and returns, after only the MainMenu load
        // and one frame.
        Console.SetIn(new StringReader(""));
        Console.SetOut(TextWriter.Null);
        Player.Main();
        foreach (var stat in new[] { "TapChallengeTC", "TapChallengeHS", "TapChallengeGP", "GrabEmCC", "GrabEmHS", "GrabEmGP", "BullseyeTC", "BullseyeHS",
            "BullseyeGP", "BullseyeBlacks", "BullseyeBlues", "BullseyeReds", "BullseyeYellows", "WordTC", "WordHS", "WordGP" })
            Assert.True(PlayerPrefs.HasKey(stat) && PlayerPrefs.GetInt(stat) == 0, stat);

        // PlayerPrefs lives in static memory, so this second Main starts from the values the first
        // run stored.
        Console.SetIn(new StringReader("tap coin\nwait 3\ntap coin\nback\n"));
        Player.Main();
        Assert.Equal(1, PlayerPrefs.GetInt("GrabEmCC"));
    }

    [Fact]
    public void SignInFailureShowsTheNoticeForThreeSecondsAndKeepsPlayGamesShut()
    {
        // [1] comes 1 s in and [2] 4 s in; [3] and [4] follow the two Play Games taps, which print
        // nothing while signed out.
        var (screens, _) = Play("wait 1\nwait 3\ntap achievements\ntap leaderboards\n");
        Assert.Contains("googleAuthText:", screens[0]);
        Assert.Contains("googleAuthText:", screens[1]);
        Assert.DoesNotContain("googleAuthText:", screens[2]);
        Assert.DoesNotContain("Achievements:", screens[3]);
        Assert.DoesNotContain("Leaderboards:", screens[4]);

        (screens, _) = Play("tap achievements\ntap leaderboards\n", "ann");
        Assert.DoesNotContain("googleAuthText:", screens[0]);
        Assert.Contains("Achievements: MAIN_MENU_ACHIEVEMENT_ID", screens[1]);
        Assert.Contains("Leaderboards: no scores yet", screens[2]);
    }

    [Fact]
    public void HoldingAButtonOpensItsStatsAndAQuickTapOpensItsGame()
    {
        // press sends only the pointer-down, so the word button stays held: [2] is still the menu
        // after 1 s, and [3] is Stats after 2 s.
        var (screens, _) = Play("press word\nwait 1\nwait 1\nback\ntap bullseye\nwait 2\n");
        Assert.StartsWith("MainMenu ==", screens[2]);
        Assert.StartsWith("Stats ==", screens[3]);
        Assert.Contains("title: Word Challenge Stats", screens[3]);
        Assert.StartsWith("MainMenu ==", screens[4]);
        Assert.StartsWith("BullseyeChallenge ==", screens[6]);
    }

    [Fact]
    public void TheStatsScreenShowsTheChosenGamesTotalsAndBackReturnsToTheMenu()
    {
        var (screens, _) = Play("tap stats\ntap back\n");
        Assert.Contains("title: Stats\nstatsText: Hold a challenge button", screens[1]);
        Assert.StartsWith("MainMenu ==", screens[2]);

        (screens, _) = Play(OneOfEachRing + "back\npress bullseye\nwait 2\nback\n");
        // [11] follows the round's 8 commands, then back, press and wait 2. The "/  /" is an empty
        // line that Print joined.
        Assert.Contains("Bullseyes Hit: 4 / High Score: 75 / Games Played: 1 /  / Blacks Hit: 1 / Blues Hit: 1 / Reds Hit: 1 / Bullseyes: 1", screens[11]);
        Assert.StartsWith("MainMenu ==", screens[12]);
    }

    [Fact]
    public void AGrabEmRoundScoresCatchesLessBackgroundTapsAndStoresTheTotals()
    {
        var (screens, log) = Play("tap coin\n" + Catch(5) + "tap background\nwait 30\ntap again\nback\ntap leaderboards\npress coin\nwait 2\n", "ann");
        // Counted from the end: ^6 follows wait 30, ^5 tap again, ^3 tap leaderboards, and ^1 the
        // stats after holding coin. The score of 4 is 5 catches less 1 background tap.
        var over = screens[^6];
        Assert.Contains("AGText: You Collected 5 Coins! / You hit the background 1 times", over);
        Assert.Contains("AGScore: Score: 4\nbuttons: home again\ncoins: 0", over);
        Assert.Equal(5, log.Split("Handheld.Vibrate").Length - 1);
        Assert.Contains("timeText: Time: 30\nScoreText: Score: 0", screens[^5]);
        Assert.Contains("Leaderboards: COIN_LEADERBOARD_ID 4", screens[^3]);
        Assert.Contains("Coins Collected: 5 / High Score: 4 / Games Played: 1", screens[^1]);
    }

    [Fact]
    public void GrabEmStoresAndSendsOnlyANewBestAndAwardsAboveStrictThresholds()
    {
        // Three rounds: one background tap alone (score -1), 51 catches with one background tap
        // (50), and 51 catches alone (51). Catch(51) taps 17 coins in each burst.
        var (screens, _) = Play("tap coin\ntap background\nwait 31\ntap home\ntap leaderboards\npress coin\nwait 2\nback\n"
            + "tap coin\n" + Catch(51) + "tap background\nwait 31\ntap home\ntap achievements\n"
            + "tap coin\n" + Catch(51) + "wait 31\ntap home\ntap achievements\n", "ann");
        Assert.Contains("AGScore: Score: -1", screens[3]);
        Assert.Contains("Leaderboards: no scores yet", screens[5]);
        Assert.Contains("High Score: 0 / Games Played: 1", screens[7]);
        var achievements = screens.Where(s => s.Contains("Achievements:")).ToArray();
        Assert.Contains("You Collected 51 Coins! / You hit the background 1 times", screens.First(s => s.Contains("AGScore: Score: 50")));
        Assert.DoesNotContain("COIN_HIGHER_AND_HIGHER", achievements[0]);
        Assert.Contains("You Collected 51 Coins! / You hit the background 0 times", screens.First(s => s.Contains("AGScore: Score: 51")));
        // The award appears at 51 and not at 50, so the score must exceed 50.
        Assert.Contains("COIN_HIGHER_AND_HIGHER", achievements[1]);
        Assert.DoesNotContain("COIN_EVEN_HIGHER", achievements[1]);
    }

    [Fact]
    public void ABullseyeRoundScoresEachRingAndTheNextStartsAtZero()
    {
        var (screens, log) = Play(OneOfEachRing + "tap again\nwait 31\ntap home\ntap leaderboards\n", "ann");
        Assert.Contains("scoreText: Score: 75\nAGText: Black hits: 1 / Blue hits: 1 / Red hits: 1 / Bullseyes: 1\nbuttons: again home\ntargets: 0", screens[8]);
        Assert.Equal(4, log.Split("Handheld.Vibrate").Length - 1);
        Assert.Contains("scoreText: Score: 0\nAGText: Black hits: 0 / Blue hits: 0 / Red hits: 0 / Bullseyes: 0", screens[10]);
        Assert.Contains("Leaderboards: BULLSEYE_LEADERBOARD_ID 75", screens[12]);
    }

    [Fact]
    public void BullseyeWavesGrowAndVanishAndAwardsAboveStrictThresholds()
    {
        // 12 yellows at 40 plus one red at 20 make 500; the second round's extra black adds 5, for
        // 505.
        var round = "tap bullseye\nwait 2.5\nwait 5\nwait 17\n" + Times(10, "tap yellow") + "wait 3\n" + Times(2, "tap yellow") + "tap red\n";
        var (screens, _) = Play(round + "wait 30\ntap home\ntap achievements\n" + round + "tap black\nwait 30\ntap home\ntap achievements\n", "ann");
        // 2.5 s, 7.5 s and 24.5 s after the tap, the round shows 2, 4 and 10 targets; [15], 3 s
        // after ten yellow hits, shows 12.
        Assert.Contains("targets: 2", screens[2]);
        Assert.Contains("targets: 4", screens[3]);
        Assert.Contains("targets: 10", screens[4]);
        Assert.Contains("targets: 12", screens[15]);
        Assert.Contains("scoreText: Score: 500", screens[19]);
        Assert.DoesNotContain("BULLSEYE_GETTING_WARMED_UP", screens[21]);
        Assert.Contains("scoreText: Score: 505", screens[41]);
        Assert.Contains("BULLSEYE_GETTING_WARMED_UP", screens[43]);
    }
}
