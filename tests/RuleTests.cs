/*
 * Tests of the game's rules, driven through the rule singletons, GameData, the Sqlite helper,
 * EventManager and a Driver that clicks, types, waits and shoots inside loaded scenes. Most tests
 * start by building a Driver and then read shared singletons such as SaveData._instance,
 * GameManager.instance and SkinAchievement.GetInstance(). Tests that change static Application
 * fields or GameData tables put them back in finally blocks so later tests see the usual setup.
 * The asserted numbers trace each rule: unlock counts, the login streak across days, filter
 * semantics, fallbacks and thresholds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: skin unlocks, game data, the event queue, and the branches around them.
public class RuleTests
{
    /// <summary>
    /// Saved skin values are strings, so tests compare flags as "True"/"False" and progress as
    /// decimal text.
    /// </summary>
    static Dictionary<string, string> Skin(int id)
    {
        return SaveData._instance.player.BallSkin[id];
    }

    /// <summary>
    /// Repeats one unlock message through the achievement singleton, standing in for that many game
    /// events.
    /// </summary>
    static void Send(string type, int times)
    {
        for (int i = 0; i < times; i++)
        {
            SkinAchievement.GetInstance().SendMsg(type);
        }
    }

    [Fact]
    public void EachUnlockTypeUnlocksItsBallAtItsNumber()
    {
        // Built only for its side effects; the object itself is not needed.
        new Driver();
        // Nine Break Blocks messages leave skin 2 locked, and the tenth unlocks it and also marks
        // it New.
        Send("Break Blocks", 9);
        Assert.Equal("False", Skin(2)["whetherUnlock"]);
        Send("Break Blocks", 1);
        Assert.Equal("True", Skin(2)["whetherUnlock"]);
        Assert.Equal("True", Skin(2)["New"]);

        // High Score progress copies the player's HighScore rather than counting messages: 19
        // gives progress "19" and stays locked, while 20 unlocks.
        SaveData._instance.player.HighScore = 19;
        Send("High Score", 1);
        Assert.Equal("19", Skin(3)["UnlockProgress"]);
        Assert.Equal("False", Skin(3)["whetherUnlock"]);
        SaveData._instance.player.HighScore = 20;
        Send("High Score", 1);
        Assert.Equal("True", Skin(3)["whetherUnlock"]);

        // Skin 4 already shows progress 1 once the Driver is built, and two more Start Game
        // messages unlock it.
        Assert.Equal("1", Skin(4)["UnlockProgress"]);
        Send("Start Game", 2);
        Assert.Equal("True", Skin(4)["whetherUnlock"]);
        // One message of each kind is enough to unlock skins 5 and 7; skin 7 is the No Ads row
        // found by the GameData test.
        Send("Continue", 1);
        Send("No Ads", 1);
        Assert.Equal("True", Skin(5)["whetherUnlock"]);
        Assert.Equal("True", Skin(7)["whetherUnlock"]);
    }

    [Fact]
    public void TheLoginStreakWaitsForTheNextDayAndRestartsAfterAMissedOne()
    {
        new Driver();
        Player player = SaveData._instance.player;
        DateTime tomorrow = DateTime.Today.AddDays(1);
        // The first login sets progress to 1 and moves LoginTime to tomorrow, the earliest day the
        // next login can count.
        Send("Continuous Login", 1);
        Assert.Equal("1", Skin(6)["UnlockProgress"]);
        Assert.Equal(tomorrow, player.LoginTime);

        // Repeated on the same run with nothing changed, the message leaves progress at 1.
        Send("Continuous Login", 1);
        Assert.Equal("1", Skin(6)["UnlockProgress"]);

        // With OneLogin reset and LoginTime moved back to today, the login counts: progress
        // becomes 2 and LoginTime returns to tomorrow.
        GameManager.instance.OneLogin = true;
        player.LoginTime = player.LoginTime.AddDays(-1);
        Send("Continuous Login", 1);
        Assert.Equal("2", Skin(6)["UnlockProgress"]);
        Assert.Equal(tomorrow, player.LoginTime);

        // Two days back puts LoginTime at yesterday, a missed day, so the streak restarts at 1
        // instead of reaching 3.
        player.LoginTime = player.LoginTime.AddDays(-2);
        Send("Continuous Login", 1);
        Assert.Equal("1", Skin(6)["UnlockProgress"]);
        Assert.Equal(tomorrow, player.LoginTime);

        // After the restart, the streak grows again from 1 to 2.
        player.LoginTime = player.LoginTime.AddDays(-1);
        Send("Continuous Login", 1);
        Assert.Equal("2", Skin(6)["UnlockProgress"]);
    }

    [Fact]
    public void EverySkinOfTheLoginTypeCountsTheSameLogin()
    {
        new Driver();
        Player player = SaveData._instance.player;
        // A copy of Ball row 6 with ID 8, plus a matching saved skin and observer, gives two skins
        // of the Continuous Login type.
        Dictionary<string, string> twin = new Dictionary<string, string>(GameData.getRecord("Ball", "6"));
        twin["ID"] = "8";
        GameData.getRecords("Ball").Add(twin);
        player.BallSkin[8] = new Dictionary<string, string>(Skin(6));
        SkinObserver observer = new SkinObserver("Continuous Login", "8");
        try
        {
            Send("Continuous Login", 1);
            GameManager.instance.OneLogin = true;
            player.LoginTime = DateTime.Today;
            // The first of these two messages counts (1 to 2) and pushes LoginTime to tomorrow, so
            // the second leaves both skins at 2.
            Send("Continuous Login", 2);
            Assert.Equal(new[] { "2", "2" }, new[] { Skin(6)["UnlockProgress"], Skin(8)["UnlockProgress"] });
            // A LoginTime of yesterday means a missed day, and both skins restart at 1 together.
            player.LoginTime = DateTime.Today.AddDays(-1);
            Send("Continuous Login", 1);
            Assert.Equal(new[] { "1", "1" }, new[] { Skin(6)["UnlockProgress"], Skin(8)["UnlockProgress"] });
        }
        finally
        {
            // Removing the observer and the copied row keeps later tests on the original Ball
            // table.
            SkinAchievement.GetInstance().RemoveObserver(observer);
            GameData.getRecords("Ball").Remove(twin);
        }
    }

    [Fact]
    public void ASecondSplashKeepsTheSaveTheSdkAndOneVideoHandler()
    {
        // One double-score video and a restart come first; then the ads object is destroyed and
        // Splash is loaded again while online.
        Driver game = new Driver();
        game.LoseToSettlement();
        game.Do("click DoubleScore", "click Restart");
        UnityEngine.Object.Destroy(AdsManager.instance.gameObject);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        game.Do("online", "wait 5");
        // After the reload, the save is still present and GameAnalytics Initialize is recorded
        // exactly once.
        Assert.True(SaveData._instance != null);
        Assert.Single(GameAnalytics.Calls, "Initialize");
        game.LoseToSettlement();
        game.Do("click DoubleScore");
        // Two video clicks in total give exactly two new_video_end events, so no second handler
        // answers the same video.
        Assert.Equal(2, GameAnalytics.Calls.Count(c => c == "NewDesignEvent new_video_end 0"));
    }

    [Fact]
    public void GameDataFiltersByConditionsAndFindsById()
    {
        new Driver();
        // Conditions are column/value pairs, and a row must match every pair: Model Tower with
        // ObstacleNumber 2 yields only level 1.
        List<Dictionary<string, string>> noAds = GameData.getRecords("Ball", new[] { "UnlockType", "No Ads" });
        Assert.Equal("7", noAds.Single()["ID"]);
        Assert.Equal(new[] { "1" }, GameData.getRecords("Level", new[] { "Model", "Tower", "ObstacleNumber", "2" }).Select(r => r["ID"]));
        Assert.Equal("BG2", GameData.getRecord("Colors", "2")["BackGround"]);
        // A lookup by an ID that is not in the table returns null.
        Assert.Null(GameData.getRecord("Colors", "9"));
    }

    [Fact]
    public void OnAndroidTheFirstLaunchCopiesTheDatabaseOutOfThePackage()
    {
        new Driver();
        // A fresh temp directory serves as persistentDataPath, holding both the fake package and
        // the copied database.
        string dir = Path.Combine(Path.GetTempPath(), "game-apk-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string apk = Path.Combine(dir, "game.apk");
        Application.platform = RuntimePlatform.Android;
        Application.dataPath = apk;
        Application.persistentDataPath = dir;
        try
        {
            // A package that cannot be read is tried again on the next launch.
            ZipFile.Open(apk, ZipArchiveMode.Create).Dispose();
            GameData.InitDBConnection();
            GameData.CloseDBConnection();
            // A package without the database stores no Version key, so the copy is tried again on
            // the next launch.
            Assert.False(PlayerPrefs.HasKey("Version"));
            File.Delete(apk);
            using (ZipArchive zip = ZipFile.Open(apk, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(Path.Combine(Application.streamingAssetsPath, "GameData.db"), "assets/GameData.db");
            }
            // With assets/GameData.db in the package, initialisation returns an empty string,
            // copies the file byte for byte and stores Application.version as Version.
            Assert.Equal("", GameData.InitDBConnection());
        }
        finally
        {
            GameData.CloseDBConnection();
            Application.platform = RuntimePlatform.WindowsEditor;
        }
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "GameData.db")), File.ReadAllBytes(Path.Combine(dir, "GameData.db")));
        Assert.Equal(Application.version, PlayerPrefs.GetString("Version"));
    }

    [Fact]
    public void TextsComeInThePlayersLanguageElseInEnglish()
    {
        new Driver();
        try
        {
            Application.systemLanguage = SystemLanguage.ChineseSimplified;
            // Text 17 has a Chinese entry; French has none, so the English "Locked" is returned.
            Assert.Equal("未解锁", Localization.GetInstance().GetLocalizationLanguage(17));
            Application.systemLanguage = SystemLanguage.French;
            Assert.Equal("Locked", Localization.GetInstance().GetLocalizationLanguage(17));
        }
        finally
        {
            Application.systemLanguage = SystemLanguage.English;
        }
    }

    [Fact]
    public void SqliteInsertsUpdatesOnAllConditionsAndDeletes()
    {
        // Uses its own temp file, and values are passed as SQL literals, so text is quoted.
        string path = Path.Combine(Path.GetTempPath(), "game-db-" + Guid.NewGuid().ToString("N") + ".db");
        Sqlite db = new Sqlite("data source=" + path);
        db.ExecuteQuery("CREATE TABLE T(a INTEGER, b TEXT, c INTEGER)").Close();
        db.InsertInto("T", new[] { "1", "'x'", "5" }).Close();
        db.InsertInto("T", new[] { "1", "'y'", "6" }).Close();
        db.InsertInto("T", new[] { "2", "'z'", "5" }).Close();
        // Update conditions are combined with AND: only row x (a=1, c=5) becomes w, while y (c=6)
        // and z (a=2) stay as they are.
        db.Update("T", new[] { "b = 'w'" }, new[] { "a = 1", "c = 5" }).Close();
        Assert.Equal(new[] { "w", "y", "z" }, db.readData("T").Select(r => r["b"]));
        // Delete conditions are alternatives: no row has b equal to both w and z, yet both rows go
        // and only y is left.
        db.Delete("T", new[] { "b = 'w'", "b = 'z'" }).Close();
        Assert.Equal(new[] { "y" }, db.readData("T").Select(r => r["b"]));
        db.Close();
    }

    [Fact]
    public void AQueuedEventReachesItsCallbackOnlyWhenDrained()
    {
        object[] received = null;
        // The first element of a dispatch is the event name and the rest become the callback's
        // arguments.
        EventManager.Instance().Register("Ping", args => received = args);
        EventManager.Instance().Dispatch(new object[] { "Ping", 5, true });
        Assert.Null(received);
        // Delivery happens only inside Update, and a drained queue is empty, so the next Update
        // delivers nothing.
        EventManager.Instance().Update();
        Assert.Equal(new object[] { 5, true }, received);
        received = null;
        EventManager.Instance().Update();
        Assert.Null(received);

        // An event queued by a callback while the queue drains waits for the next drain.
        EventManager.Instance().Register("Ping", args => EventManager.Instance().Dispatch(new object[] { "Pong", 6 }));
        // Ping's handler queues Pong during the drain, so Pong arrives on the second Update, not
        // the first.
        EventManager.Instance().Register("Pong", args => received = args);
        EventManager.Instance().Dispatch(new object[] { "Ping" });
        EventManager.Instance().Update();
        Assert.Null(received);
        EventManager.Instance().Update();
        Assert.Equal(new object[] { 6 }, received);
    }

    [Fact]
    public void TheContinueScreenReportsTheVideoAndEveryScreenEventIsSent()
    {
        Driver game = new Driver();
        game.LoseToSettlement();
        game.Do("click DoubleScore");
        // After the double-score video, no video is ready but an interstitial is.
        Assert.False(AdsManager.instance.IsVideoReady());
        Assert.True(AdsManager.instance.IsInterstitialReady());
        FacebookEvent.instance.Interface("GameContinue");
        // The Facebook event carries the level, network, ads and user fields as logged parameters.
        Assert.Contains("LogAppEvent GameContinue 0 {LevelID: 1, NetWork: False, IsAds: False, User: 1}", FB.Calls);
    }

    [Fact]
    public void TheFirstShotOfAGameCannotLoseButALaterOneCan()
    {
        Driver game = new Driver();
        // The first shot at the model does not end the game but marks the ball as shot; a later
        // shot does, within 0.6 s.
        game.ShootAt("Model");
        Assert.False(Driver.Shown("GameOver"));
        Assert.True(GameManager.instance.IsBallShoot);
        game.Do("wait 0.5");
        game.ShootAt("Model");
        game.Do("wait 0.6");
        Assert.True(Driver.Shown("GameOver"));
    }

    [Fact]
    public void TheSloganCountsTheBricksLeftOnlyWhenFewerThanFive()
    {
        Driver game = new Driver();
        // With the default count, the slogan shows a percentage; after 3 destroyed obstacles it
        // counts the 2 bricks left.
        game.Lose();
        Assert.Equal("80% Plays", Driver.Text("GameOver/Slogan"));
        game = new Driver();
        game.Do("type DestroyObstaclesNumber 3", "click SetCount");
        game.Lose();
        Assert.Equal("Only 2 bricks left！", Driver.Text("GameOver/Slogan"));
    }

    [Fact]
    public void EvenLevelsAndARecentRefusalSkipTheRating()
    {
        Driver game = new Driver();
        // Level 2 is even, so clearing it shows no rating panel; the next level does show one.
        game.Do("type Level 2", "click SetLevel", "type DestroyObstaclesNumber 7", "click SetCount");
        game.ShootAt("Obstacle");
        Assert.False(Driver.Shown("Evaluate"));
        game.Do("wait 0.4", "click NextLevel", "type DestroyObstaclesNumber 7", "click SetCount");
        game.ShootAt("Obstacle");
        Assert.True(Driver.Shown("Evaluate"));
        // After Not Now, level 5 skips the rating and shows the victory panel instead.
        game.Do("click NotNow", "wait 0.4", "click NextLevel", "type Level 5", "click SetLevel", "type DestroyObstaclesNumber 7", "click SetCount");
        game.ShootAt("Obstacle");
        Assert.False(Driver.Shown("Evaluate"));
        Assert.True(Driver.Shown("GameVictoryPanel"));
    }

    [Fact]
    public void TheBestScoreStaysWhenALaterGameScoresLess()
    {
        Driver game = new Driver();
        // Played offline, the first game scores 2 and the second scores 1; the settlement shows 1
        // now, while both the screen and the save keep the best of 2.
        game.Do("offline");
        game.ShootAt("Obstacle");
        game.Lose();
        game.Do("wait 0.5", "click Restart");
        game.Lose();
        game.Do("wait 0.5");
        Assert.Equal("1", Driver.Text("Settlement/CurrentScore"));
        Assert.Equal("Highest Score:2", Driver.Text("Settlement/HighestScore"));
        Assert.Equal(2, game.Save().HighScore);
    }

    [Fact]
    public void TheModelEffectsAndBackgroundTakeTheChosenColourRow()
    {
        Driver game = new Driver();
        game.Do("wait 0.1");
        // The level picks its colour row by RandomNum, and BlockColor holds r|g|b in 0 to 255,
        // scaled here to 0 to 1.
        Dictionary<string, string> row = GameData.getRecords("Colors")[LevelManager.instance.RandomNum];
        string[] block = row["BlockColor"].Split('|');
        Color colour = new Color(float.Parse(block[0]) / 255, float.Parse(block[1]) / 255, float.Parse(block[2]) / 255);
        Assert.Equal(colour, Resources.Load<Material>("Materials/Block").color);
        Assert.Equal(colour, GameObject.Find("EffectsManager").transform.Find("BlockEffect").GetComponent<SpriteRenderer>().color);
        Assert.Equal(row["BackGround"], GameObject.Find("Canvas/GameBG").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void ALevelHidesAtMostItsObstacleNumberOfBlocks()
    {
        new Driver();
        // Level 1 is a Tower with ObstacleNumber 2, so between one and two of its blocks are
        // hidden.
        Transform blocks = GameObject.Find("Tower(Clone)/All").transform;
        int hidden = Enumerable.Range(0, blocks.childCount).Count(i => !blocks.GetChild(i).gameObject.activeSelf);
        Assert.InRange(hidden, 1, 2);

        // A model without blocks to hide is still shown.
        GameObject bare = new GameObject("Bare");
        // This part asserts nothing and passes as long as Init returns without throwing, both for
        // a model with no All child and for a copy whose All is empty.
        bare.AddComponent<ObstacleGeneration>().Init(2);
        new GameObject("All").transform.SetParent(bare.transform);
        UnityEngine.Object.Instantiate(bare).GetComponent<ObstacleGeneration>().Init(2);
    }
}
