/*
 * Each fact boots a fresh game through Driver and drives it with host command strings such as
 * "tap", "wait 0.5", "click Restart" and "type Level 3". It then checks the screen text, UI
 * objects found by path, the JSON save and static lists kept by the SDK classes, such as
 * MobileAds.Shown, FB.Calls and AndroidJavaObject.Calls. Cases are set up through Driver's
 * beforeBoot hook, a seeded save file, or the debug panel's SetCount and SetLevel. WinToTheRating
 * is the shared path to a won level 1.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job a player reaches, driven through the host's own calls.
public class JobTests
{
    [Fact]
    public void StartOpensTheMainScreenOnADefaultSave()
    {
        Driver game = new Driver();
        string screen = game.Screen;
        Assert.Contains("-- Game --", screen);
        Assert.Contains("Tap to start", screen);
        Assert.Contains("[BallSkin]", screen);
        Assert.Contains("Progress: 0/6", screen);
        Player save = game.Save();
        Assert.Equal(1, save.Level);
        Assert.Equal(1, save.CurrentUseBall);
        Assert.True(save.IsVibration);
        // The save should hold skins 1 to 7; sorting the keys keeps the check free of dictionary
        // order, and the two lookups below expect skin 1 unlocked and skin 2 locked.
        Assert.Equal(Enumerable.Range(1, 7), save.BallSkin.Keys.OrderBy(k => k));
        Assert.Equal("True", save.BallSkin[1]["whetherUnlock"]);
        Assert.Equal("False", save.BallSkin[2]["whetherUnlock"]);
    }

    [Fact]
    public void ATapShootsAndABrokenBlockScores()
    {
        Driver game = new Driver();
        game.ShootAt("Obstacle");
        string screen = game.Screen;
        // The screen shows each text as a name, a colon and the text, so the first Score is the
        // label and the second is part of its text; one block broken out of level 1's six gives
        // 1/6.
        Assert.Contains("Score: Score:1", screen);
        Assert.Contains("Progress: 1/6", screen);
        Assert.Contains("[Pause]", screen);
        Assert.DoesNotContain("Tap to start", screen);
        // Skin 2 unlocks after 10 broken blocks (see the skin shop fact), so one break is saved as
        // progress 1.
        Assert.Equal("1", game.Save().BallSkin[2]["UnlockProgress"]);
        game.ShootAt("Obstacle");
        Assert.Contains("Score: Score:2", game.Screen);
    }

    [Fact]
    public void LosingOfflineSettlesAndOnlineOffersAContinueFor5Seconds()
    {
        Driver game = new Driver();
        // The single block broken inside Lose is the whole score, so the settlement shows 1 as
        // both the current and the highest score.
        game.LoseToSettlement();
        string screen = game.Screen;
        Assert.Contains("CurrentScore: 1", screen);
        Assert.Contains("HighestScore: Highest Score:1", screen);
        Assert.Contains("[Restart]", screen);
        Assert.False(Driver.Shown("GameOver"));

        // This Driver is not switched offline, so its loss offers a continue instead of settling.
        game = new Driver();
        game.Lose();
        game.Do("wait 0.6");
        Assert.Contains("[CuntiuneBtn]", game.Screen);
        Assert.Equal(0, Time.timeScale);
        game.Do("wait 2.5");
        // Roughly half of the offer's 5 seconds have passed, so the countdown fill should be near
        // half; the 0.4 to 0.6 range leaves room for frame steps.
        Assert.InRange(Driver.Ui("GameOver/Continue/Time").GetComponent<Image>().fillAmount, 0.4f, 0.6f);
        Assert.False(Driver.Shown("Settlement"));
        // With 2.5 plus 2.6 seconds the 5-second limit is passed, so the offer must have closed by
        // itself and handed over to the settlement screen.
        game.Do("wait 2.6");
        Assert.False(Driver.Shown("GameOver"));
        Assert.True(Driver.Shown("Settlement"));
    }

    [Fact]
    public void TheVideosRewardContinuesWithInvincibilityAndOneMoreShot()
    {
        Driver game = new Driver();
        game.Lose();
        // Clicking continue plays a rewarded video; the short wait lets the reward take effect.
        game.Do("wait 0.6", "click CuntiuneBtn", "wait 0.05");
        Assert.Contains("video", MobileAds.Shown);
        Assert.False(Driver.Shown("GameOver"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameManager.instance.IsInvincible);
        Assert.Contains("[Pause]", game.Screen);
        // Earning this reward also leaves skin 5 unlocked in the save.
        Assert.Equal("True", game.Save().BallSkin[5]["whetherUnlock"]);
        // A shot right after continuing must not end the game again while invincibility lasts, and
        // half a second later it has worn off.
        game.Do("tap", "wait 0.2");
        Assert.False(Driver.Shown("GameOver"));
        Assert.True(GameManager.instance.IsBallShoot);
        game.Do("wait 0.5");
        Assert.False(GameManager.instance.IsInvincible);
    }

    [Fact]
    public void RestartBeginsAFreshLevelAndHomeShowsTheMainScreen()
    {
        Driver game = new Driver();
        game.LoseToSettlement();
        game.Do("click Restart", "wait 0.1");
        string screen = game.Screen;
        Assert.Contains("Score: Score:0", screen);
        Assert.Contains("Progress: 0/6", screen);
        Assert.Contains("[Pause]", screen);
        Assert.False(Driver.Shown("Settlement"));
        Assert.Equal(1, Time.timeScale);

        game.LoseToSettlement();
        game.Do("click HomePage", "wait 0.1");
        screen = game.Screen;
        Assert.Contains("Tap to start", screen);
        Assert.Contains("[BallSkin]", screen);
        Assert.Contains("Score: Score:0", screen);
    }

    [Fact]
    public void WinningOpensTheVictoryScreenAndNextLevelStartsLevel2()
    {
        Driver game = WinToTheRating();
        Assert.True(Driver.Shown("GameVictoryPanel"));
        Assert.Contains("[Star]", game.Screen);
        game.Do("click NotNow");
        // Just after the rating is dismissed, NextLevel refuses clicks. Run returns that refusal
        // as text, which Do would reject, so the reply is compared directly; after 0.4 seconds the
        // click goes through.
        Assert.Equal("NextLevel is not interactable", HostGame.Run("click NextLevel"));
        game.Do("wait 0.4", "click NextLevel", "wait 0.1");
        string screen = game.Screen;
        Assert.Contains("LevelNumber: 2", screen);
        Assert.Contains("Progress: 0/8", screen);
        Assert.Equal(2, game.Save().Level);
        // Level 2 places a Pillar instead of a Tower and has 8 blocks to break.
        Assert.True(GameObject.Find("Pillar(Clone)").activeSelf);
        Assert.Null(GameObject.Find("Tower(Clone)"));
    }

    /// <summary>
    /// Setting the count to 5 of level 1's 6 leaves one block, so a single break wins and opens the
    /// victory panel with the rating.
    /// </summary>
    static Driver WinToTheRating()
    {
        Driver game = new Driver();
        game.Do("type DestroyObstaclesNumber 5", "click SetCount");
        game.ShootAt("Obstacle");
        return game;
    }

    [Fact]
    public void RatingSendsMailUpToFourStarsAndOpensTheStoreForFive()
    {
        Driver game = WinToTheRating();
        game.Do("click Star 3");
        Transform stars = Driver.Ui("Evaluate/StarArray");
        // Three stars fill children 0 to 2 with the Star2 sprite and leave child 3 as Star1.
        Assert.Equal("Star2", stars.GetChild(2).GetComponent<Image>().sprite.name);
        Assert.Equal("Star1", stars.GetChild(3).GetComponent<Image>().sprite.name);
        // Fewer than five stars send the rating by mail, seen as a mailto call, and the save
        // records that a rating was given.
        game.Do("click Submit");
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("mailto:"));
        Assert.True(game.Save().IsEvaluate);
        Assert.False(Driver.Shown("Evaluate"));

        game = WinToTheRating();
        // The five-star case runs on Android and must open the store page and send no mail; the
        // mail check expects the new boot to have cleared the calls made in the first half.
        Application.platform = RuntimePlatform.Android;
        game.Do("click Star 5", "click Submit");
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("market://details?id="));
        Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("mailto:"));
        Assert.True(game.Save().IsEvaluate);
    }

    [Fact]
    public void DoubleScoreDoublesTheSettledScoreThroughAVideo()
    {
        Driver game = new Driver();
        game.LoseToSettlement();
        // The settled score of 1 doubles to 2 through a video, the high score follows, and the
        // button hides so it cannot double a second time.
        game.Do("click DoubleScore");
        Assert.Contains("video", MobileAds.Shown);
        Assert.Contains("CurrentScore: 2", game.Screen);
        Assert.Equal(2, game.Save().HighScore);
        Assert.False(Driver.Shown("Settlement/DoubleScore"));
    }

    [Fact]
    public void PauseStopsTheGameAndPausesLeadToInterstitialsFromTheStartLevel()
    {
        Driver game = new Driver();
        game.ShootAt("Obstacle");
        game.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[Play]", game.Screen);
        game.Do("click Play");
        Assert.Equal(1, Time.timeScale);
        // Five pause cycles on level 1 show no interstitial, while the same five cycles on level 3
        // show exactly one.
        for (int i = 0; i < 5; i++)
        {
            game.Do("click Pause", "click Play", "wait 0.1");
        }
        Assert.DoesNotContain("interstitial", MobileAds.Shown);

        game.Do("type Level 3", "click SetLevel");
        for (int i = 0; i < 5; i++)
        {
            game.Do("click Pause", "click Play", "wait 0.1");
        }
        // Single with a value counts only the interstitial entries, so other ads in the list do
        // not fail it.
        Assert.Single(MobileAds.Shown, "interstitial");
        Assert.Contains("LogAppEvent new_interstitial 0 {network: True}", FB.Calls);

        game.LoseToSettlement();
        // The offline loss that follows brings the interstitial count to 2.
        Assert.Equal(2, MobileAds.Shown.Count(s => s == "interstitial"));

        // Once removed ads are marked directly on the live save, five more rounds of pauses and
        // losses must add no interstitial.
        SaveData._instance.player.IsBuyRemoveAds = true;
        for (int i = 0; i < 5; i++)
        {
            game.Do("online", "click Restart", "click Pause", "click Play", "wait 0.1");
            game.LoseToSettlement();
        }
        Assert.Equal(2, MobileAds.Shown.Count(s => s == "interstitial"));
    }

    [Fact]
    public void SettingsSaveSoundAndVibrationWhichPlayOnlyWhenOn()
    {
        Driver game = new Driver();
        game.Do("click Setting");
        Assert.Contains("[AudioOff]", game.Screen);
        // AudioOff is shown while sound is off; clicking it turns sound on and saves that setting.
        game.Do("click AudioOff");
        Assert.True(game.Save().IsAudio);
        Application.platform = RuntimePlatform.Android;
        game.ShootAt("Obstacle");
        // With sound on, the shot plays ShootBall and the break plays BrokenBricks, in that order;
        // on Android the round also calls vibrate(100).
        Assert.Equal(new[] { "ShootBall", "BrokenBricks" }, AudioSource.Played);
        Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith("vibrate(100)"));

        game = new Driver();
        // Sound is off in a fresh save, so nothing plays; turning vibration off stops the vibrate
        // call even on Android.
        game.Do("click Setting", "click VibrationOn");
        Assert.False(game.Save().IsVibration);
        Assert.Contains("[VibrationOff]", game.Screen);
        Application.platform = RuntimePlatform.Android;
        game.ShootAt("Obstacle");
        Assert.Empty(AudioSource.Played);
        Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("vibrate"));
    }

    [Fact]
    public void TheSkinShopShowsNewSkinsDescriptionsAndUsesOne()
    {
        // The seeded save marks skin 3 as unlocked and new before the game reads it, which is why
        // the shop button's hint shows from the start.
        Driver game = new Driver(d =>
        {
            Directory.CreateDirectory(Path.Combine(d.Data, "GameSave"));
            File.WriteAllText(Path.Combine(d.Data, "GameSave/save.txt"), "{\"BallSkin\":{\"3\":{\"ballId\":\"3\",\"UnlockProgress\":\"20\",\"whetherUnlock\":\"True\",\"whetherPickOn\":\"False\",\"New\":\"True\"}}}");
        });
        Assert.True(Driver.Shown("StartUI/BallSkin/Hint"));
        game.Do("click BallSkin");
        Assert.True(Driver.Shown("StartUI/BallSkin/Hint"));
        Transform items = Driver.Ui("SkinBG/BallArray/Viewport/Content");
        // Shop items follow skin order, with child index equal to skin minus one: skin 2 is locked
        // and skin 3 carries the New badge.
        Assert.True(items.GetChild(1).Find("Lock").gameObject.activeSelf);
        Assert.True(items.GetChild(2).Find("New").gameObject.activeSelf);
        Assert.Equal(7, game.Screen.Split('\n').Count(l => l == "[BallSkinItem]"));
        // Skin 2 is locked, with a 10-block goal and no progress yet, so no Use button is offered.
        game.Do("click BallSkinItem 2");
        string screen = game.Screen;
        Assert.Contains("SkinDescription/State: Locked", screen);
        Assert.Contains("SkinDescription/Description: Break 10 blocks", screen);
        Assert.Contains("SkinDescription/UnlockProgress: 0/10", screen);
        Assert.DoesNotContain("[Use]", screen);

        game.Do("click Close", "click BallSkinItem 3");
        Assert.Contains("SkinDescription/State: Unlocked", game.Screen);
        // Using skin 3 moves the pick to it from skin 1, clears its New flag, and changes the ball
        // sprite and the colour of the first trail under BallPool.
        game.Do("click Use");
        Player save = game.Save();
        Assert.Equal(3, save.CurrentUseBall);
        Assert.Equal("True", save.BallSkin[3]["whetherPickOn"]);
        Assert.Equal("False", save.BallSkin[1]["whetherPickOn"]);
        Assert.Equal("False", save.BallSkin[3]["New"]);
        Assert.Equal("Ball3", GameObject.Find("BallPosition/Ball").GetComponent<SpriteRenderer>().sprite.name);
        TrailRenderer trail = GameObject.Find("BallPool").GetComponentsInChildren<TrailRenderer>(true)[0];
        Assert.Equal(new Color(1, 193f / 255, 7f / 255), trail.startColor);
        game.Do("click Exit");
        Assert.False(Driver.Shown("StartUI/BallSkin/Hint"));
    }

    [Fact]
    public void RemoveAdsIsRefusedByTheStoreUnlessPaid()
    {
        Driver game = new Driver();
        // The store refuses by default: one remove_ads request is sent, a failure prompt shows and
        // nothing is saved.
        game.Do("click RemoveAdvertising", "wait 0.05");
        Assert.Contains("Prompt/Message: Purchase failed. Please try again later.", game.Screen);
        Assert.Equal(new[] { "remove_ads" }, AppStore.Requests);
        Assert.False(game.Save().IsBuyRemoveAds);
        game.Do("click Determine");
        Assert.False(Driver.Shown("Prompt"));

        // Once the store answers paid, the purchase sets the flag, unlocks skin 7 and removes the
        // button. The continue offer then shows a Free badge and resumes the game without a video.
        AppStore.AnswerPaidForTest();
        game.Do("click RemoveAdvertising", "wait 0.05");
        Player save = game.Save();
        Assert.True(save.IsBuyRemoveAds);
        Assert.Equal("True", save.BallSkin[7]["whetherUnlock"]);
        Assert.DoesNotContain("[RemoveAdvertising]", game.Screen);
        game.Lose();
        game.Do("wait 0.6");
        Assert.True(Driver.Shown("GameOver/Continue/CuntiuneBtn/Free"));
        game.Do("click CuntiuneBtn", "wait 0.05");
        Assert.DoesNotContain("video", MobileAds.Shown);
        Assert.False(Driver.Shown("GameOver"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheLeaderboardGetsTheBestScoreAndIsShown()
    {
        Driver game = new Driver();
        game.LoseToSettlement();
        game.Do("click HomePage", "click Leaderboard");
        // The best score, 1 from the single broken block, is posted to the leaderboard before the
        // leaderboard is shown.
        Assert.Equal(1, PlayGamesPlatform.Scores[GPGSIds.leaderboard_hit_ball]);
        Assert.Contains(PlayGamesPlatform.Calls, c => c.Contains("Show") && c.Contains(GPGSIds.leaderboard_hit_ball));
    }

    [Fact]
    public void AServerValueReplacesTheDefaultAfterTheFetch()
    {
        try
        {
            // The server value is set in beforeBoot so that it is in place when the boot fetches.
            new Driver(d => Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues["interstitial_pause_times"] = "2");
            // The fetched value lands asynchronously, so this polls up to 100 times at 20 ms each,
            // two seconds in all, before asserting.
            for (int i = 0; i < 100 && !"2".Equals(RemoteConfig.Instance().getDic()["interstitial_pause_times"]); i++)
            {
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal("2", RemoteConfig.Instance().getDic()["interstitial_pause_times"]);
        }
        finally
        {
            // The dictionary belongs to the shared RemoteConfig instance, so the default of 5 is
            // put back for later facts.
            RemoteConfig.Instance().getDic()["interstitial_pause_times"] = 5;
        }
    }

    [Fact]
    public void APushDuringTheSplashSchedulesANotification()
    {
        new Driver(d =>
        {
            // beforeBoot runs inside the Driver's start, so this push arrives 2.5 seconds into the
            // boot, ahead of the Driver's own 5-second wait.
            HostGame.Wait(2.5f);
            Assert.Equal("", HostGame.Run("push Sale|Half price today"));
        });
        // Exactly one notification is expected, with the push's title and body kept after the
        // leading field.
        Assert.Equal(new[] { "5|Sale|Half price today" }, Assets.SimpleAndroidNotifications.NotificationManager.Sent);
    }

    [Fact]
    public void ClicksScreensLevelsAndAdsReachTheAnalytics()
    {
        Driver game = new Driver();
        game.Do("click BallSkin", "click Exit");
        Assert.Contains("LogAppEvent ShopButton 0 {}", FB.Calls);
        Assert.Contains("NewDesignEvent ShopButton 0", GameAnalytics.Calls);
        // The shop event logs NetWork as True, while the GameOver event below logs False because
        // LoseToSettlement went offline.
        Assert.Contains("LogAppEvent GameShop 0 {LevelID: 1, NetWork: True, IsAds: True, User: 1}", FB.Calls);
        game.LoseToSettlement();
        game.Do("click DoubleScore", "click Restart", "wait 0.1");
        Assert.Contains("LogAppEvent GameOver 0 {LevelID: 1, NetWork: False, IsAds: True, User: 1}", FB.Calls);
        Assert.Contains(FB.Calls, c => c.StartsWith("LogAppEvent LevelStatistic") && c.Contains("LevelVictory: False"));
        Assert.Contains("LogAppEvent new_video_Start 0 {}", FB.Calls);
        Assert.Contains("NewDesignEvent new_video_end 0", GameAnalytics.Calls);
        Assert.Contains("LogAppEvent ClickRestart 0 {}", FB.Calls);
        // SendMessages is called directly here; its value of 2 shows up in the logged event.
        SdkManager.instance.SendMessages("Unregistered", 2f);
        Assert.Contains("LogAppEvent Unregistered 2 {}", FB.Calls);
    }

    [Fact]
    public void TheDebugPanelSetsTheCountAndChoosesALevel()
    {
        Driver game = new Driver();
        // A count of 4 shows 4/6 at once. Level 2 is saved and drops the Tower for 8 blocks, and
        // level 4 brings the Tower back with 6 blocks.
        game.Do("type DestroyObstaclesNumber 4", "click SetCount");
        Assert.Contains("Progress: 4/6", game.Screen);
        game.Do("type Level 2", "click SetLevel");
        string screen = game.Screen;
        Assert.Contains("LevelNumber: 2", screen);
        Assert.Contains("Progress: 0/8", screen);
        Assert.Equal(2, game.Save().Level);
        Assert.Null(GameObject.Find("Tower(Clone)"));
        game.Do("type Level 4", "click SetLevel");
        Assert.Contains("Progress: 0/6", game.Screen);
        Assert.NotNull(GameObject.Find("Tower(Clone)"));
    }
}
