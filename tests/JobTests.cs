/*
 * Each test drives the game only through Player's text commands, from a blank device with no saved
 * data and no one signed in, then checks scene names, on-screen texts, board digits, saved prefs
 * and console output. Time moves only with commands: "wait n" runs round(n×60) frames, a click
 * taps off the board for a frame before calling the method, and a swipe holds each tile for one
 * frame before lifting. Dispose also fails any test in which a script threw or logged an error.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// One test for each job the game offers (README)
public class JobTests : GameTest
{
    [Fact]
    public void Start_FirstRunGivesPowerUpsAndPlaysAndOpensTheTutorial_LaterRunsLoadSavedDataAtTheMenu()
    {
        // The constructor cleared every pref, so this is a first run.
        Player.Start();
        Assert.Equal("TutorialScene", Engine.sceneName);
        Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { app.timePU, app.shufflePU, app.doubleDigitPU, app.dCPlaysLeft });

        // These prefs are written before Restart, which keeps saved data and resets everything
        // else, so the menu must read them back in.
        PlayerPrefs.SetInt("TMComplted", 32);
        PlayerPrefs.SetInt("THS", 120);
        PlayerPrefs.SetInt("TimePU", 4);
        Restart();
        Assert.Equal(("MenuScene", 120, 4, 2), (Engine.sceneName, app.timedHighScore, app.timePU, app.dCPlaysLeft));
    }

    [Fact]
    public void Tutorial_DigitsMakingTenFadeTheBoard_ThenGoToMenuMarksItDone()
    {
        Player.Start();
        var fade = board.tutorialFadeOutAnimation;
        // Four tiles down column 0, one frame each, then 180 frames for the board's fade to run
        // and the next tutorial scene to load.
        Run("swipe 0,0 0,1 0,2 0,3", "wait 3");
        Assert.Equal(("TutorialFadeOut", "TutorialScene2"), (fade.lastPlayed, Engine.sceneName));
        Run("click TutorialScript.GoToMenu");
        Assert.Equal(("MenuScene", 32), (Engine.sceneName, PlayerPrefs.GetInt("TMComplted")));
    }

    [Fact]
    public void Menu_ModeAfterTheFade_TitleMovesIn_AudioToggles_LeaderboardAfterSignIn_RateOpensTheStore()
    {
        StartAtMenu();
        var title = Object.FindObjectOfType<MenuTitleSript>().transform;
        var sound = Object.FindObjectOfType<Image>();
        // 60 frames are given first, so the title's resting height of 4.1 can be checked.
        Run("wait 1", "click ButtonScripts.TurnAudioOff");
        Assert.Equal((4.1f, true, "AudioOff"), (title.position.y, App.audioOff, sound.sprite.name));
        Run("click ButtonScripts.TurnAudioOff", "click ButtonScripts.ShowLeaderBoard");
        // Before this, the first leaderboard click prints the not-signed-in line; after it, the
        // second prints the shown line, in that order in the output.
        Engine.SignIn();
        Run("click ButtonScripts.ShowLeaderBoard", "click ButtonScripts.RateApp");
        Assert.Equal("AudioOn", sound.sprite.name);
        // The expected output joins lines with bare "\n", so it only matches if console lines are
        // written with that ending.
        Assert.Contains("Sound: Tap\nLeaderboards: not signed in\nLeaderboards shown\nOpening https://play.google.com/store/apps/details?id=com.example.digitdrop", output.ToString());
        Run("click ButtonScripts.ShopClicked");
        Assert.Equal("MenuScene", Engine.sceneName);
        // The shop click alone leaves the menu loaded; the scene change is expected only after 30
        // more frames.
        Run("wait 0.5");
        Assert.Equal("ShopScene", Engine.sceneName);
    }

    [Fact]
    public void TimedGame_RightSumScoresDropsDigitsAndAddsTime_WrongSumClears_ClockEndsIt()
    {
        Engine.SignIn();
        StartAtMenu();
        // The seed is set after the click but before the 60-frame wait, so the board that wait
        // produces comes from seed 1.
        PlayTimed();
        Assert.Equal(("DigitsScene", 45), (Engine.sceneName, Number("Time")));
        var before = Digits();
        var path = PathToTarget();
        Run(Swipe(path), "wait 1");
        int score = Number("Score");
        // Score follows ScoreFor: for example, a 4-digit path scores 5 × (1 + 1) = 10, and a
        // 6-digit path 15.
        Assert.Equal(ScoreFor(path.Count), score);
        // Time starts at 45, and the wait adds 60 frames, so the expected range allows for the
        // bonus and the second that passes.
        Assert.InRange(Number("Time"), 48, 50);
        var after = Digits();
        Assert.Equal(16, after.Count);
        for (int x = 0; x < 4; x++)
        {
            // Per column, the digits not on the path are expected to fall, in order, to the bottom
            // rows: if column 1 lost rows 0 and 2, old rows 1 and 3 become rows 0 and 1.
            var kept = Enumerable.Range(0, 4).Where(y => !path.Contains((x, y))).Select(y => before[(x, y)]).ToList();
            Assert.Equal(kept, Enumerable.Range(0, kept.Count).Select(y => after[(x, y)]));
        }

        // A lone wrong digit has a sum different from the target, so the score must stay and the
        // selection must empty.
        Run(Swipe(new[] { WrongCell() }));
        Assert.Equal((score, 0), (Number("Score"), board.selectedNumList.Count));

        // 3300 frames outlast the remaining clock, including the last-five-seconds sound.
        Run("wait 55");
        Assert.Contains("Sound: FiveSeconds", output.ToString());
        Assert.Equal(("GameOverScene", score, path.Count), (Engine.sceneName, PlayerPrefs.GetInt("THS"), PlayerPrefs.GetInt("DV")));
        // Only one score report is expected, because the test signed in before starting.
        Assert.Equal(new[] { "YOUR_TIMED_LEADERBOARD_ID: " + score }, Engine.reportedScores);
    }

    [Fact]
    public void PowerUps_AddTime_ShuffleOnATap_DoubleDigits_AndSayWhenNoneAreLeft()
    {
        StartAtMenu();
        PlayTimed();
        int time = Number("Time");
        Run("click Board.TimePowerUp");
        Assert.Equal("+10 Seconds.", Text("PowerLabel1"));
        // The range gives one second of slack for the frames that pass during the click.
        Assert.InRange(Number("Time"), time + 10, time + 11);
        Run("wait 1", "click Board.TimePowerUp");
        Assert.Equal(("You have 0", "+10 sec Power Ups"), (Text("PowerLabel1"), Text("PowerLabel2")));

        Run("wait 3", "click Board.ShufflePowerUp");
        Assert.Equal("Tap the Board to Shuffle.", Text("PowerLabel1"));
        var before = Digits();
        // The one-tile swipe is the tap that triggers the pending shuffle.
        Run("swipe 1,1", "wait 1", "click Board.DoubleDigitPowerup");
        Assert.NotEqual(before, Digits());
        Assert.Equal((40, "Digit Doubler Activated."), (Number("Score"), Text("PowerLabel1")));
        Assert.Equal(new[] { "0", "0", "0" }, new[] { Text("TimePowerUps"), Text("ShufflePowerUps"), Text("DoubleDigitPowerUps") });
        Assert.Equal(new[] { 0, 0, 0 }, new[] { PlayerPrefs.GetInt("TimePU"), PlayerPrefs.GetInt("ShufflePU"), PlayerPrefs.GetInt("DoubleDigitPU") });
    }

    [Fact]
    public void Pause_StopsTheClockAndInput_ThenResumeRestartAndHome()
    {
        StartAtMenu();
        PlayTimed();
        Run("click PauseMenu.PauseGame");
        int time = Number("Time");
        Run(Swipe(PathToTarget()), "wait 2");
        Assert.Equal((time, 0), (Number("Time"), Number("Score")));
        Run("click PauseMenu.UnPauseGame", "wait 2");
        // Two seconds of unpaused play are expected to take two or three seconds off the clock.
        Assert.InRange(Number("Time"), time - 3, time - 2);
        var first = Digits();
        Run("click PauseMenu.RestartGame");
        Assert.Equal("DigitsScene", Engine.sceneName);
        // The restart uses a fresh board, so its digits should differ from the seeded one.
        Assert.NotEqual(first, Digits());
        Run("click PauseMenu.GoHome");
        Assert.Equal("MenuScene", Engine.sceneName);
    }

    [Fact]
    public void DailyChallenge_PlayUsesAPlayOnTheDaysBoard_NoPlaysOpensTheBuyPanel_PlaysBoughtWithDigits()
    {
        Engine.SignIn();
        StartAtMenu(("DV", 300), ("DCHS", 1));
        Run("click ButtonScripts.DailyChallengeClicked", "wait 1");
        Assert.Equal(("2", "1", "300"), (Text("PlaysLeft"), Text("HighScore"), Text("DigitVault")));
        Run("click DailyChallengeScript.LoadDailyChallenge");
        var today = Digits();
        Assert.Equal((1, 30, null), (app.dCPlaysLeft, Number("Time"), Text("TimePowerUps")));
        // A wrong sum ends a daily challenge at once, so this uses up the second play.
        Run(Swipe(new[] { WrongCell() }), "click GameOverScript.LoadMenu", "click ButtonScripts.DailyChallengeClicked", "wait 1", "click DailyChallengeScript.LoadDailyChallenge");
        Assert.Equal(today, Digits());
        Run(Swipe(new[] { WrongCell() }), "click GameOverScript.LoadMenu", "click ButtonScripts.DailyChallengeClicked", "wait 1", "click DailyChallengeScript.LoadDailyChallenge");
        Assert.Equal("DailyChallengeScene", Engine.sceneName);
        // With both plays spent, loading the challenge stays on this scene and opens the buy
        // panel.
        Assert.True(Object.FindObjectOfType<IAPScreen>().panel.enabled);
        // The vault of 300 is expected to buy exactly the plays back, leaving 0.
        Run("click DailyChallengeScript.buyPlays");
        Assert.Equal(("2", "0"), (Text("PlaysLeft"), Text("DigitVault")));
        // The shop's way back leads to the scene that opened it, not to the menu.
        Run("click DailyChallengeScript.GoToShop", "click ShopSceneScript.LoadMenu");
        Assert.Equal("DailyChallengeScene", Engine.sceneName);
        Run("click DailyChallengeScript.LoadDailyChallenge");
        Run(Swipe(PathToTarget()), "wait 1");
        Run(Swipe(new[] { WrongCell() }));
        Assert.Equal(new[] { "YOUR_DAILY_CHALLENGE_LEADERBOARD_ID: " + Number("Score") }, Engine.reportedScores);
    }

    [Fact]
    public void Endless_UnpaidBuyIsDeclined_OnceBoughtPlayStartsAGameWithNoClockAndFreeShuffles()
    {
        StartAtMenu();
        // Engine.Reset left the store unpaid, so both the buy and the restore are declined.
        Run("click ButtonScripts.EndlessClicked", "wait 1", "click EndlessModeScript.EndlessModeButton", "click EndlessModeScript.RestorePurchase");
        Assert.Equal(("EndlessScene", "Buy", 0), (Engine.sceneName, Text("PlayButton"), app.endlessMode));
        Engine.storePays = true;
        Run("click EndlessModeScript.EndlessModeButton");
        Assert.Equal(("Play", 31), (Text("PlayButton"), PlayerPrefs.GetInt("endlessMode")));
        Assert.False(Object.FindObjectOfType<EndlessModeScript>().restorePurchaseButton.activeSelf);

        // 3600 frames: a timed game would have ended by now, so the game scene must still be
        // loaded.
        Run("click EndlessModeScript.EndlessModeButton", "wait 60");
        Assert.Equal(("DigitsScene", "Endless", ""), (Engine.sceneName, Text("TimeLabel"), Text("Time")));
        Run("click Board.ShufflePowerUp", "swipe 0,0", "wait 1");
        var shuffled = Digits();
        // A second shuffle is expected to leave app.shufflePU at 1, so shuffles here use no stock.
        Run("click Board.ShufflePowerUp", "swipe 0,0", "wait 1");
        Assert.NotEqual(shuffled, Digits());
        Assert.Equal((0, 1), (Number("Score"), app.shufflePU));
        Run("click Board.endGame");
        Assert.Equal(("GameOverScene", "Endless Mode Score"), (Engine.sceneName, Text("ScoreLabel")));
    }

    [Fact]
    public void GameOver_ShowsTheResult_ShopOnlyAfterATouchOnThisScreen_AndBack()
    {
        StartAtMenu(("THS", 50), ("DV", 7));
        PlayTimed();
        Run("wait 47");
        Assert.Equal(("Timed Mode Score", "0", "50", "7", "1"), (Text("ScoreLabel"), Text("Score"), Text("HighScore"), Text("DigitVault"), Text("TimePowerUps")));
        // Called directly, without Click's tap, so no touch happened on this screen and the shop
        // must not open.
        Object.FindObjectOfType<GameOverScript>().goToShopScene();
        Run("wait 0.1");
        Assert.Equal("GameOverScene", Engine.sceneName);
        // Through Click the method follows a one-frame tap, so now the shop opens.
        Run("click GameOverScript.goToShopScene");
        Assert.Equal("ShopScene", Engine.sceneName);
        Run("click ShopSceneScript.LoadMenu");
        Assert.Equal("GameOverScene", Engine.sceneName);
        Run("click GameOverScript.goHome");
        Assert.Equal("MenuScene", Engine.sceneName);
    }

    [Fact]
    public void Shop_PowerUpsCostTheirPriceElseTheIAPPanel_DigitPacksThroughPurchase_BackToTheMenu()
    {
        StartAtMenu(("DV", 4249));
        // The vault goes from 4249 to 249, and the panel opens for a buy the vault can't cover.
        Run("click ButtonScripts.ShopClicked", "wait 1", "click ShopSceneScript.ShufflePUButton", "click ShopSceneScript.DoubleDigitPUButton", "click ShopSceneScript.TimePUButton");
        var panel = Object.FindObjectOfType<IAPScreen>().panel;
        Assert.Equal((249, 6, 6, 1, true), (app.digitVault, app.shufflePU, app.doubleDigitPU, app.timePU, panel.enabled));
        // The argument 1 is passed as an int to changeDigitVault; after it the vault shows 0, so
        // the time power-up buy fails silently.
        Run("click IAPScreen.goBack", "click ShopSceneScript.changeDigitVault 1", "click ShopSceneScript.TimePUButton");
        Assert.Equal(("0", "6", false), (Text("DigitVault"), Text("TimePowerUps"), panel.enabled));

        // The store still answers unpaid, so the pack adds nothing.
        Run("click ShopSceneScript.Level1Button");
        Assert.Equal(0, app.digitVault);
        Engine.storePays = true;
        Run("click ShopSceneScript.Level1Button", "click ShopSceneScript.LoadMenu");
        Assert.Equal(("MenuScene", 6000), (Engine.sceneName, PlayerPrefs.GetInt("DV")));
    }

    [Fact]
    public void Ads_ShownOnGoingHome_NoneOnceEndlessModeIsBought()
    {
        StartAtMenu();
        PlayTimed();
        Run("wait 47");
        // The seed is chosen so the draw is 63 or below, which would show an ad.
        GoHome(adShows: true);
        Assert.Contains("Ad shown", output.ToString());
        Engine.storePays = true;
        Run("click ButtonScripts.EndlessClicked", "wait 1", "click EndlessModeScript.EndlessModeButton", "click EndlessModeScript.EndlessModeButton");
        // Both passes force a draw that would show an ad, so any extra ad here comes from endless
        // mode.
        for (int i = 0; i < 2; i++)
        {
            Run("click Board.endGame");
            GoHome(adShows: true);
            Run("click ButtonScripts.EndlessClicked", "wait 1");
        }
        // Only the ad from before the purchase is counted.
        Assert.Equal(1, AdsShown());
    }

    [Fact]
    public void KeyC_ClearsTheSavedData()
    {
        StartAtMenu(("THS", 90), ("DV", 500));
        // The key is pressed for one frame only; the engine clears pressed keys each step.
        Run("key C");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("THS"), PlayerPrefs.GetInt("DV")));
        Restart();
        // The tutorial opening on restart shows that the clear also removed TMComplted.
        Assert.Equal(("TutorialScene", 0), (Engine.sceneName, app.digitVault));
    }
}
