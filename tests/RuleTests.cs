/*
 * Checks the game's scoring, selection, power-up, vault, daily-play and ad rules by driving it
 * through the shared test harness. Each test starts at the menu, some with seeded preferences,
 * runs scripted clicks, swipes and waits, then asserts on shown text, the scene name or fields of
 * app. Expected totals are built from the tests' own selection lengths, not fixed scores.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on
public class RuleTests : GameTest
{
    [Fact]
    public void RightSum_ScoresByTheSelectionsLength()
    {
        StartAtMenu();
        PlayTimed();
        var shortest = PathToTarget();
        Run(Swipe(shortest), "wait 1");
        var longest = PathToTarget(longest: true);
        Run(Swipe(longest), "wait 1");
        // Requiring different scores for the two lengths makes the sum check below prove length is
        // counted.
        Assert.NotEqual(ScoreFor(shortest.Count), ScoreFor(longest.Count));
        Assert.Equal(ScoreFor(shortest.Count) + ScoreFor(longest.Count), Number("Score"));
    }

    [Fact]
    public void Selecting_PassesOverTilesNotNextToTheLast_AndGoingBackDropsTheLast()
    {
        StartAtMenu();
        PlayTimed();
        var path = PathToTarget(longest: true);
        var second = path[1];
        // This is the Manhattan distance from the second tile, so a value of 1 means an orthogonal
        // neighbour.
        Func<(int x, int y), int> distance = c => Math.Abs(c.x - second.x) + Math.Abs(c.y - second.y);
        var far = Digits().Keys.First(c => !path.Contains(c) && distance(c) > 1);
        var aside = Digits().Keys.First(c => !path.Contains(c) && distance(c) == 1);
        // The swipe visits a far tile, then a neighbour, then returns to second. The score must
        // equal that of the plain path, so neither detour tile may count.
        Run(Swipe(new[] { path[0], second, far, aside, second }.Concat(path.Skip(2))), "wait 1");
        Assert.Equal(ScoreFor(path.Count), Number("Score"));
    }

    [Fact]
    public void PowerUps_PlusTenAtMostThreeTimesAGame_ShuffleOnceOutsideEndless()
    {
        StartAtMenu(("FirstTime", 1), ("TimePU", 5), ("ShufflePU", 5));
        PlayTimed();
        // Four uses are attempted. Stock falls from 5 to 2, so only three are taken.
        Run("click Board.TimePowerUp", "wait 1", "click Board.TimePowerUp", "wait 1", "click Board.TimePowerUp", "wait 1", "click Board.TimePowerUp");
        Assert.Equal(("Can only be used 3 times", 2), (Text("PowerLabel1"), app.timePU));
        // One shuffle drops stock from 5 to 4. The second click gives the once-only message.
        Run("wait 3", "click Board.ShufflePowerUp", "swipe 0,0", "wait 1", "click Board.ShufflePowerUp");
        Assert.Equal(("Can only be used once.", 4), (Text("PowerLabel1"), app.shufflePU));
    }

    [Fact]
    public void Vault_GetsTheDigitsTimesFiveInTheDailyChallenge_WhereAWrongSumEndsIt_AndTwiceWithTheDoubler()
    {
        StartAtMenu();
        Run("click ButtonScripts.DailyChallengeClicked", "wait 1", "click DailyChallengeScript.LoadDailyChallenge");
        var daily = PathToTarget();
        Run(Swipe(daily), "wait 1", Swipe(new[] { WrongCell() }));
        // For example, a 4-digit daily path puts 20 into the vault.
        Assert.Equal(("GameOverScene", "Daily Challenge Score", 5 * daily.Count), (Engine.sceneName, Text("ScoreLabel"), app.digitVault));

        Run("click GameOverScript.LoadMenu");
        PlayTimed();
        Run("click Board.DoubleDigitPowerup");
        var timed = PathToTarget();
        // The doubler is clicked before swiping, so a 3-digit path here adds 6.
        Run(Swipe(timed), "wait 55");
        Assert.Equal(5 * daily.Count + 2 * timed.Count, app.digitVault);
    }

    [Fact]
    public void NewDay_AddsTwoPlays_UnlessTwoAreLeft()
    {
        // One play left on an old date becomes 1 + 2 = 3.
        StartAtMenu(("FirstTime", 1), ("LastDate", 1), ("DCPlays", 1));
        Assert.Equal(3, app.dCPlaysLeft);
        Restart();
        Assert.Equal(3, app.dCPlaysLeft);
        // With two plays left on an old date, a restart keeps 2 rather than adding.
        PlayerPrefs.SetInt("LastDate", 1);
        PlayerPrefs.SetInt("DCPlays", 2);
        Restart();
        Assert.Equal(2, app.dCPlaysLeft);
    }

    [Fact]
    public void Ads_NeverTwiceInARow_RequestedAgainAfterOneShows_OnlyOnADrawUpTo63()
    {
        StartAtMenu();
        // Each pair says whether an ad shows on going home and the running total expected. The
        // totals 0, 1, 1, 2 mean the round after a shown ad adds none.
        foreach (var (adShows, shown) in new[] { (false, 0), (true, 1), (true, 1), (true, 2) })
        {
            PlayTimed();
            Run("wait 47");
            GoHome(adShows);
            Assert.Equal(shown, AdsShown());
        }
    }
}
