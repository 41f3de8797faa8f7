/*
 * Exercises the main menu, the hoop carousel, navigation, ads, the store and the UI easing keys
 * with the same Play commands. Each check reads fields of menu_Controller, Position, unityads,
 * UnityIAP and UIManager, along with the saved prefs and the printed log. Every test begins from
 * Play's reset: empty prefs, the Android platform, a reachable network and full volume. Some tests
 * switch the platform or the network part way through, and later steps see that change.
 */
using System.Linq;
using AppAdvisory.social;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuOpensWithSavedScoresSoundAndIntro()
    {
        // Restart saves these prefs and reboots, so the menu reads them when it opens; for
        // example, the hiscore 12.4 is shown as "12".
        Restart(("hiscore", 12.4f), ("totalGems", 30), ("sounds", "off"));
        var menu = Find<menu_Controller>();
        Assert.Equal(("12", "30"), (menu.hiscore.text, menu.gems.text));
        Assert.True(menu.soundOff.activeSelf && !menu.soundOn.activeSelf && menu.audio.mute);
        Assert.Equal(0, AudioListener.volume);
        // The title starts below -900 and the no-ads button starts almost at zero scale, and one
        // second of the intro brings them to 0 and 1.
        Assert.True(menu.title.transform.localPosition.y < -900 && menu.no_ads.transform.localScale.x < 0.1f);
        Run("wait 1");
        Assert.Equal((0f, 1f), (menu.title.transform.localPosition.y, menu.no_ads.transform.localScale.x));
    }

    [Fact]
    public void SoundSwitchesAreSavedAndHonouredByTheGame()
    {
        var menu = Find<menu_Controller>();
        // Clicking OnSoundOn saves "off" and mutes everything, so the click sound that follows
        // prints nothing.
        Run("click menu_Controller.OnSoundOn", "click Navigator.PlayBtnClickAudio");
        Assert.Equal(("off", 0f), (Pref("sounds"), AudioListener.volume));
        Assert.True(menu.soundOff.activeSelf && menu.audio.mute);
        Assert.DoesNotContain("Sound: click", Printed());
        Run("click menu_Controller.OnSoundOff", "click Navigator.PlayBtnClickAudio");
        Assert.Equal(("on", 1f), (Pref("sounds"), AudioListener.volume));
        Assert.Contains("Sound: click", Printed());
        Engine.prefs["sounds"] = "off";
        // A new game reads the saved "off" and sets the volume to 0 again.
        StartGame();
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        var exit = Find<menu_Controller>().ExitMenu;
        Run("press Escape");
        Assert.True(exit.activeSelf);
        Run("click menu_Controller.No");
        Assert.False(exit.activeSelf);
        Run("click menu_Controller.OnExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LeaderboardShowsTheBestScoreReportedAtAGameOver()
    {
        // A game over at score 3 reports that score, and the leaderboard button later prints it.
        StartGame("wait 3.4", "hit line", "click Navigator.OnMain", "click menu_Controller.ShowLeaderBoard");
        Assert.Equal(3, LeaderboardManager.bestScore);
        Assert.Contains("Leaderboard: best score 3", Printed());
    }

    [Fact]
    public void HoopMenuOpensAnimatesAndRefreshesScores()
    {
        var menu = Find<menu_Controller>();
        Run("click menu_Controller.Hoop_Selection");
        Assert.True(menu.Hoop_Menu.activeSelf && !menu.Main_Menu.activeSelf);
        Assert.True(menu.back.transform.localScale.x < 0.1f && menu.buy.transform.localPosition.y < -900);
        // The gem total is changed while the hoop menu animates, and the text is expected to show
        // the new 50, so it is read again rather than kept from opening.
        Engine.prefs["totalGems"] = 50;
        Run("wait 1");
        Assert.Equal((1f, 0f, "50"), (menu.back.transform.localScale.x, menu.buy.transform.localPosition.y, menu.gems.text));
    }

    [Theory]
    [InlineData(412, 0)]
    [InlineData(300, 1)]
    [InlineData(165, 2)]
    [InlineData(-100, 3)]
    public void CarouselPicksTheHoopByItsPosition(float x, int picked)
    {
        // The scroll position decides which hoop is picked: 412 picks index 0, 300 picks 1, 165
        // picks 2 and -100 picks 3; the picked hoop alone is scaled to 1.15.
        Run("click menu_Controller.Hoop_Selection", "scroll " + x);
        var carousel = Find<Position>();
        Assert.Equal(picked, Enumerable.Range(0, 4).Single(i => carousel.hoops[i].localScale.x == 1.15f));
        Assert.True(carousel.unlockBtn.activeSelf && !carousel.selectBtn.activeSelf);
        Engine.prefs[new[] { "tiger", "zebra", "snake", "giraffe" }[picked]] = "unlocked";
        // Once the hoop's pref is saved as "unlocked", one host step is enough for the buttons to
        // swap, so they follow the pref.
        Run("wait 0");
        Assert.True(carousel.selectBtn.activeSelf && !carousel.unlockBtn.activeSelf);
    }

    [Fact]
    public void UnlockSpendsGemsAndNeedsEnough()
    {
        Engine.prefs["totalGems"] = 150;
        // Scroll 200 picks the zebra, and unlocking it takes 100 of the 150 gems.
        Run("click menu_Controller.Hoop_Selection", "scroll 200", "click Position.UnlockCharacter");
        Assert.Equal(("unlocked", 50), (Pref("zebra"), Pref("totalGems")));
        // With only 50 gems left, the snake stays locked and the gems are not touched.
        Run("scroll 0", "click Position.UnlockCharacter");
        Assert.Equal((null, 50), (Pref("snake"), Pref("totalGems")));
        Run("scroll 500", "click Position.UnlockCharacter");
        // The tiger is unlocked with the gems still at 50, so it costs nothing.
        Assert.Equal(("unlocked", 50), (Pref("tiger"), Pref("totalGems")));
    }

    [Fact]
    public void SelectedHoopIsTheGamesSkin()
    {
        var hoop = StartGame().hoop.transform;
        // With nothing selected, Tiger is the only active skin under the hoop.
        Assert.Equal(new[] { "Tiger" }, hoop.Cast<Transform>().Where(s => s.gameObject.activeSelf).Select(s => s.name));
        Run("click Navigator.OnMain", "click menu_Controller.Hoop_Selection", "scroll -200", "click Position.SelectCharacter");
        Assert.Equal("Giraffe", Pref("selected"));
        hoop = StartGame().hoop.transform;
        Assert.Equal(new[] { "Giraffe" }, hoop.Cast<Transform>().Where(s => s.gameObject.activeSelf).Select(s => s.name));
    }

    [Fact]
    public void NavigatorPlaysRatesAndQuits()
    {
        Run("click Navigator.Rate");
        // On Android, rating plays the click and opens the store link; on iPhone it opens the App
        // Store link instead.
        Assert.Contains("Sound: click\nOpenURL market://details?id=APP_ID_PLACEHOLDER", Printed().Replace("\r", ""));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Run("click Navigator.Rate");
        Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/idAPP_ID_PLACEHOLDER", Printed());
        Run("click Navigator.OnPlay");
        // Playing on iPhone sets up ads with the iOS game id.
        Assert.Equal(("game", "IOS_GAME_ID_PLACEHOLDER"), (Scene, Advertisement.gameId));
        Assert.Contains("Sound: click", Printed());
        Run("click Navigator.OnMain");
        Assert.Equal("main", Scene);
        Run("click Navigator.OnQuit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RewardedVideoGivesGemsOrTellsItIsMissing()
    {
        var ana = Find<unityads>().Ana;
        Assert.False(ana.activeSelf);
        // At start, ads use the Android game id with test mode off, and the missing-video panel is
        // hidden.
        Assert.Equal(("ANDROID_GAME_ID_PLACEHOLDER", false), (Advertisement.gameId, Advertisement.testMode));
        Run("click unityads.RewardAd");
        Assert.Equal(20, Pref("totalGems"));
        // When offline, the rewarded ad grants nothing and shows the missing-video panel.
        Run("net off", "click unityads.RewardAd");
        Assert.Equal(20, Pref("totalGems"));
        Assert.True(ana.activeSelf);
        Run("net on", "click unityads.UnityAds");
        Assert.Contains("Video ad shown: video", Printed());
    }

    [Fact]
    public void StoreAnswersUnpaidUnlessTheTestApproves()
    {
        foreach (var buy in new[] { "BuyCoins100", "RemoevAds", "BuyConsumable", "BuyNonConsumable", "BuySubscription" })
            Run("click UnityIAP." + buy);
        // All five purchases fail without approval; splitting on the message gives one more piece
        // than the number of times it appears.
        Assert.Equal(5, Printed().Split("OnPurchaseFailed").Length - 1);
        Assert.Null(Pref("totalGems"));
        UnityPurchasing.ApproveNextPurchase();
        // One approval covers a single purchase, so two clicks add only 100 gems; restoring then
        // fails on Android.
        Run("click UnityIAP.BuyCoins100", "click UnityIAP.BuyCoins100", "click UnityIAP.RestorePurchases");
        Assert.Equal(100, Pref("totalGems"));
        Assert.Contains("RestorePurchases FAIL. Not supported", Printed());
    }

    [Fact]
    public void UIManagerKeysEaseInAndOut()
    {
        var ease = Find<UIManager>().easeUIComponent.transform;
        // Pressing W moves the component down to -1000.
        Run("press W", "wait 1");
        Assert.Equal(-1000, ease.localPosition.y);
        // Pressing Q, A and S in turn brings it back to 0 and rotates it 90 degrees around z, with
        // the quaternion's z compared to three places.
        Run("press Q", "wait 1", "press A", "wait 1", "press S", "wait 1");
        Assert.Equal(0, ease.localPosition.y);
        Assert.Equal(Quaternion.Euler(0, 0, 90).z, ease.rotation.z, 3);
        // Pressing X shrinks it to zero, and Z restores full scale.
        Run("press X", "wait 1");
        Assert.Equal(0, ease.localScale.x);
        Run("press Z", "wait 1");
        Assert.Equal(1, ease.localScale.x);
    }
}
