/*
 * Drives the game scene with Play's text commands (clicks, key presses, waits, hits and network
 * switches) and checks what Game_Manager shows, the time scale, the saved prefs and the printed
 * log. Each test starts from the state that Play's constructor resets. Most tests enter play
 * through StartGame, which clicks play and presses Space before running their own commands.
 * Printed returns only the output since its last call, so each read sees just the steps that came
 * after the previous one.
 */
using System.Linq;
using AppAdvisory.social;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    /// <summary>
    /// True when at least one object with the tag still has an enabled MeshRenderer; it tells
    /// whether lines or diamonds are still visible after a game over or a revive.
    /// </summary>
    static bool Drawn(string tag) => GameObject.FindGameObjectsWithTag(tag).Any(g => g.GetComponent<MeshRenderer>().enabled);

    [Fact]
    public void GameWaitsFrozenForAKeyWithTheSavedLevel()
    {
        // With a saved threshold of 30, the test expects the level texts to read 3 and 4.
        Engine.prefs["threshold"] = 30;
        // There is no key press here, so the game must still show its start text with the time
        // scale at 0 after a second.
        Run("click Navigator.OnPlay", "wait 1");
        var game = Find<Game_Manager>();
        Assert.Equal(("Tap to Start", 0f, "0"), (game.Start_txt.text, Time.timeScale, game._scoreText.text));
        Assert.Equal(("3", "4"), (game.curLvl.text, game.nxtLvl.text));
        Run("press Space");
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.Start_txt.enabled);
    }

    [Fact]
    public void PlaySteersScoresStreamsLinesAndCountsGems()
    {
        var game = StartGame("press RightArrow 0.2");
        // After a 0.2 second hold, the hoop should be near x 1, with the last argument comparing
        // to one decimal place.
        Assert.Equal(1, game.hoop.transform.position.x, 1);
        Run("press LeftArrow 2");
        // A two second hold to the left is expected to leave the hoop exactly at -2, not at a
        // distance that grows with the hold.
        Assert.Equal(-2, game.hoop.transform.position.x);
        Run("hit diamond");
        Assert.Equal("1", game._gemsText.text);
        Run("wait 3");
        Assert.Equal("5", game._scoreText.text);
        // After three seconds, exactly one LineController is expected, already beyond z 30.
        Assert.True(Object.FindObjectsOfType<LineController>().Single().transform.position.z > 30);
    }

    [Fact]
    public void LevelUpOnlineShowsAnInterstitialAndOfflinePauses()
    {
        // Points start just under 10, so one second of play crosses into level 2 and raises the
        // threshold from 10 to 20.
        Engine.prefs["points"] = 9.5f;
        var game = StartGame("wait 1");
        Assert.Equal(("2", "3", 20, 2), (game.curLvl.text, game.nxtLvl.text, Pref("threshold"), Pref("cur_lvl")));
        Assert.Contains("Interstitial ad shown", Printed());
        Assert.Equal(1, Time.timeScale);
        Engine.prefs["points"] = 19.5f;
        // The second run starts at 19.5 points while offline, so the next level up shows the
        // level-complete panel and freezes time instead of showing an ad.
        game = StartGame("net off", "click Navigator.OnMain", "click Navigator.OnPlay", "press Space", "wait 1");
        Assert.Equal(("3", 30), (game.curLvl.text, Pref("threshold")));
        Assert.True(game.lvlComplete.activeSelf && game.resume_btn.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("Interstitial ad shown", Printed());
        Run("click Game_Manager.OnResume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.lvlComplete.activeSelf || game.resume_btn.activeSelf);
    }

    [Fact]
    public void NewHiScoreIsSavedWithItsSoundThenTheMusicAgain()
    {
        // A saved hiscore of 0.5 is beaten within the first second.
        Engine.prefs["hiscore"] = 0.5f;
        StartGame("wait 1");
        Assert.True((float)Pref("hiscore") > 0.5f);
        var printed = Printed();
        Assert.EndsWith("Sound: hiScoreAudio\nnew high score\n", printed.Replace("\r", ""));
        Run("wait 1");
        // The next second prints only the background music, which resumes after the high score
        // sound.
        Assert.Equal("Sound: bgMusic\n", Printed().Replace("\r", ""));
    }

    [Fact]
    public void GameOverWithAVideoOffersARevivalThenGoesBackToTheMenu()
    {
        // After 3.4 seconds the score is 3; one diamond and then a line hit end the game with 3
        // reported as the best score and one gem saved.
        var game = StartGame("wait 3.4", "hit diamond", "hit line");
        Assert.True(CannonMovment.gameOver);
        Assert.Contains("Sound: gameOverAudio", Printed());
        Assert.True(game.revivalAds.activeSelf && !game.hoop.activeSelf && !game.lineGen.activeSelf && !game.scoreText.activeSelf);
        Assert.False(Drawn("line") || Drawn("diamond"));
        Assert.All(Object.FindObjectsOfType<LineController>(), line => Assert.False(line.enabled));
        Assert.Equal((3, 1), (LeaderboardManager.bestScore, Pref("totalGems")));
        Run("wait 2");
        // After two more seconds the revival loader is expected to be about half full.
        Assert.Equal(0.5f, game.loader.fillAmount, 1);
        Run("wait 1");
        Assert.Equal(1, Pref("totalGems"));
        Run("wait 1.1");
        // About 4.1 seconds after the game over, the game returns to the menu with points reset to
        // 0.
        Assert.Equal(("main", 0f), (Scene, Pref("points")));
        Assert.Contains("Interstitial ad shown", Printed());
    }

    [Fact]
    public void GameOverOfflineShowsThePanel()
    {
        Run("net off");
        var game = StartGame("wait 1", "hit line", "wait 5");
        Assert.True(game.GameOver_Panel.activeSelf);
        Assert.False(game.revivalAds.activeSelf);
        Assert.Equal("game", Scene);
    }

    [Fact]
    public void ReviveRestoresEverythingAndWaitsForAKey()
    {
        // Clicking the rewarded ad after a game over is what revives the player.
        var game = StartGame("wait 1", "hit diamond", "hit line", "click unityads.RewardAd");
        Assert.False(CannonMovment.gameOver || game.revivalAds.activeSelf || game.GameOver_Panel.activeSelf);
        Assert.True(game.hoop.activeSelf && game.lineGen.activeSelf && game.scoreText.activeSelf && Drawn("line"));
        Assert.All(Object.FindObjectsOfType<LineController>(), line => Assert.True(line.enabled));
        Assert.Equal(("Tap to Continue", 0f), (game.Start_txt.text, Time.timeScale));
        Run("press Space");
        Assert.Equal(1, Time.timeScale);
        Run("wait 5", "hit diamond", "hit line", "wait 1");
        // The gem from the second run adds to the first, so the total is 2.
        Assert.Equal(2, Pref("totalGems"));
    }

    [Fact]
    public void ClosingThePopUps()
    {
        var game = StartGame("hit line");
        // The test shows the no-ads popup itself before checking its close button.
        game.Noads.SetActive(true);
        Run("click Game_Manager.Close_noadsPopup");
        Assert.False(game.Noads.activeSelf);
        Run("click Game_Manager.Close_Watchad");
        Assert.Equal(("main", 0f), (Scene, Pref("points")));
        Assert.Contains("Interstitial ad shown", Printed());
    }

    [Fact]
    public void RestartAfterAGameOverPlaysAgain()
    {
        StartGame("wait 1", "hit line", "click Navigator.OnRestart", "wait 0");
        Assert.Equal(("game", false), (Scene, CannonMovment.gameOver));
        Assert.Equal("Tap to Start", Find<Game_Manager>().Start_txt.text);
        Run("click Navigator.OnMain");
        Assert.Equal("main", Scene);
    }

    [Theory]
    [InlineData(5, "d di")]
    [InlineData(10, "a d di")]
    [InlineData(15, "a ai b bi d di")]
    [InlineData(20, "ai bi c ci e ei")]
    [InlineData(21, "a ai b bi c ci d di e ei")]
    public void LinesAreChosenByLevel(int level, string prefabs)
    {
        Engine.prefs["cur_lvl"] = level;
        StartGame();
        var before = Object.FindObjectsOfType<LineController>().Length;
        for (int i = 0; i < 300; i++) Find<LineGenerator>().Generate_Prefab();
        // Skip drops the lines that existed before the loop, and Unity adds "(Clone)" to
        // instantiated names, so this strips it to get the prefab names.
        var made = Object.FindObjectsOfType<LineController>().Skip(before).Select(l => l.name.Replace("(Clone)", ""));
        // The sorted distinct names from 300 spawns must match the level's set: for example, level
        // 5 yields only d and di, while level 21 yields all ten.
        Assert.Equal(prefabs, string.Join(" ", made.Distinct().OrderBy(n => n)));
    }
}
