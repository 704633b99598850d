/*
 * Builds in code the objects the game's scenes and prefabs hold. Register must run before the
 * first scene load: it makes the four manager prefabs kept in static fields, registers the Ball
 * and BallSkin prefabs, two tower models and two materials as resources, and registers BuildSplash
 * and BuildGame to run when their scene loads. Each builder sets Current, which the host prints
 * and checks. BuildGame lays out the world, the managers and a Canvas whose UI tree is named and
 * ordered for UIHandler; buttons carry the names the click command matches, and panels start
 * hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Builds what the scene files and prefabs held: the Splash and Game scenes, the prefabs and materials.
public static class Scenes
{
    /// <summary>
    /// Empty until the first scene is built.
    /// </summary>
    public static string Current = "";
    /// <summary>
    /// These four prefabs are kept here from Register until BuildSplash hands them to SplashScreen.
    /// </summary>
    static GameObject saveData;
    static GameObject sdkManager;
    static GameObject firebase;
    static GameObject adsManager;

    public static void Register()
    {
        saveData = Prefab("saveData", typeof(SaveData));
        sdkManager = Prefab("sdkManager", typeof(SdkManager));
        firebase = Prefab("firebase", typeof(FirebaseRemoteConfig), typeof(FirebaseCloudMessaging));
        adsManager = Prefab("adsManager", typeof(GoogleMobileAdsHelper), typeof(AdsManager), typeof(Purchaser));

        GameObject ball = Prefab("Ball", typeof(Ball), typeof(Rigidbody), typeof(TrailRenderer));
        ball.tag = "Ball";
        // Same spot as BallPosition in the Game scene: x 2.47 and height 0.15, the height of the
        // models' rings.
        ball.transform.position = new Vector3(2.47f, 0.15f, 0);
        Make("Sprite", ball.transform, typeof(SpriteRenderer));
        // Registered under Prefabs/Ball, so game code that loads that path gets this object.
        Engine.RegisterResource("Prefabs/Ball", ball);

        GameObject skin = Prefab("BallSkin", typeof(Image), typeof(Button));
        // The skin button gets four Image children, in the order Sprite, PickOn, New, Lock.
        foreach (string child in new[] { "Sprite", "PickOn", "New", "Lock" })
        {
            Make(child, skin.transform, typeof(Image));
        }
        Engine.RegisterResource("Prefabs/BallSkin", skin);

        // Tower has 12 slots on radius 1.2 with slots 3 and 9 solid, and Pillar has 16 slots on
        // radius 1.4 with slots 2, 7 and 12 solid; slot 3 of 12 lies at 90 degrees, at x 0 and z
        // 1.2.
        Engine.RegisterResource("Models/Tower", Model("Tower", 12, 1.2f, 3, 9));
        Engine.RegisterResource("Models/Pillar", Model("Pillar", 16, 1.4f, 2, 7, 12));
        Engine.RegisterResource("Materials/Block", new Material { name = "Block" });
        Engine.RegisterResource("Materials/Base", new Material { name = "Base" });

        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("Game", BuildGame);
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Engine.NewPrefab(name);
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // A null parent leaves the object at the scene root, as AirWall and the managers are.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // Returns the same object, so hiding can wrap a Make call inline.
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text t = Make(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static Transform Btn(string name, Transform parent)
    {
        // Every button carries an Image beside its Button, and its object name is what click NAME
        // matches.
        return Make(name, parent, typeof(Image), typeof(Button)).transform;
    }

    static Transform Panel(string name, Transform parent)
    {
        // Panels start hidden, so Walk, and with it Show and click, ignores them and their
        // children until the game activates them.
        return Hidden(Make(name, parent, typeof(Image))).transform;
    }

    // A model: breakable blocks in a ring at the ball's height ("All"), solid pieces in some slots
    // ("Obstacle"), and the solid centre "Base/mid". Slot 0 faces +x, toward the ball. Pieces of 0.65
    // leave no gap in front as the ring turns (boxes are axis-aligned), so only a missing block shows "mid".
    static GameObject Model(string name, int slots, float radius, params int[] solid)
    {
        GameObject root = Prefab(name, typeof(ObstacleGeneration));
        Transform all = Make("All", root.transform).transform;
        Transform obstacle = Make("Obstacle", root.transform).transform;
        for (int i = 0; i < slots; i++)
        {
            // A slot listed in solid goes under Obstacle, any other under All, and is named by its
            // index, such as Solid3 or Block0.
            bool isSolid = Array.IndexOf(solid, i) >= 0;
            // Slot i sits at 2πi/slots: for 12 slots on radius 1.2, slot 1 is at 30 degrees, so x
            // = 1.2·cos 30° ≈ 1.04 and z = 0.6.
            double angle = 2 * Math.PI * i / slots;
            Transform piece = Make((isSolid ? "Solid" : "Block") + i, isSolid ? obstacle : all, typeof(MeshRenderer)).transform;
            piece.localPosition = new Vector3(radius * (float)Math.Cos(angle), 0.15f, radius * (float)Math.Sin(angle));
            piece.localScale = new Vector3(0.65f, 0.65f, 0.65f);
        }
        Transform mid = Make("mid", Make("Base", root.transform).transform, typeof(MeshRenderer)).transform;
        // The centre is 0.8 wide and 3 high, much taller than the pieces around it.
        mid.localScale = new Vector3(0.8f, 3, 0.8f);
        return root;
    }

    static void BuildSplash()
    {
        // Set as the scene is built, so Show heads its output with this name.
        Current = "Splash";
        GameObject root = new GameObject("SplashScreen");
        Make("Logo", root.transform, typeof(Image));
        SplashScreen splash = root.AddComponent<SplashScreen>();
        splash.saveData = saveData;
        splash.sdkManager = sdkManager;
        splash.firebase = firebase;
        splash.adsManager = adsManager;
        new GameObject("GameAnalytics");
    }

    static void BuildGame()
    {
        Current = "Game";
        // The camera sits further along +x than the ball at 2.47, on the far side of the ball from
        // the model.
        new GameObject("Main Camera").transform.position = new Vector3(3.71f, 1.54f, 0);
        GameObject ballPosition = new GameObject("BallPosition");
        ballPosition.transform.position = new Vector3(2.47f, 0.15f, 0);
        Make("Ball", ballPosition.transform, typeof(SpriteRenderer));
        // AirWall stands at x = -3, beyond the model, and spans 6 by 6 across the ray from the
        // ball; Show names it by its tag when no piece is in the way.
        GameObject wall = Make("AirWall", null, typeof(BoxCollider));
        wall.transform.position = new Vector3(-3, 0, 0);
        wall.transform.localScale = new Vector3(0.2f, 6, 6);
        wall.tag = "AirWall";

        Make("GameManager", null, typeof(GameManager));
        Make("LevelManager", null, typeof(LevelManager));
        Transform effects = Make("EffectsManager", null, typeof(EffectsManager)).transform;
        foreach (string child in new[] { "DirtyMark", "BlockEffect", "AnimatorEffect" })
        {
            // The effects start hidden; EffectsManager finds them by these names in its Awake.
            Hidden(Make(child, effects, typeof(SpriteRenderer)));
        }
        Make("SoundManager", null, typeof(SoundManager));
        Make("BallManager", null, typeof(BallManager));

        Transform canvas = new GameObject("Canvas").transform;
        Make("GameBG", canvas, typeof(Image));
        GameObject ui = Make("UI", canvas);
        BuildUI(ui.transform);
        BuildTestPanel(canvas);
        // UIHandler is added only after BuildUI and the test panel, so every child it looks up is
        // already in place.
        ui.AddComponent<UIHandler>();
    }

    // The children UIHandler finds by name and by index.
    static void BuildUI(Transform ui)
    {
        Label("Score", ui, "Score:0");
        Transform progress = Make("LevelProgress", ui).transform;
        Make("Fill", progress, typeof(Image));
        Make("Bar", progress, typeof(Image));
        Label("LevelNumber", progress, "1");
        Label("Progress", progress, "0/0");
        // BallShoot is the object the tap command looks up.
        Make("BallShoot", ui, typeof(Image));

        Transform start = Make("StartUI", ui).transform;
        // Three BallSkin buttons exist, here and under GameVictory and Settlement; with the panels
        // hidden, click BallSkin reaches only this one.
        Hidden(Make("Hint", Btn("BallSkin", start), typeof(Image)));
        foreach (string name in new[] { "AudioOn", "AudioOff", "VibrationOn", "VibrationOff", "Leaderboard", "RemoveAdvertising", "RecoverAdvertising", "Setting" })
        {
            Btn(name, start);
        }
        Label("TapToStart", start, "Tap to start");

        // Pause starts hidden, so click Pause fails until the game shows it.
        Hidden(Btn("Pause", ui).gameObject);
        Transform pausePanel = Panel("PausePanel", ui);
        Label("Title", pausePanel, "Paused");
        Btn("Play", pausePanel);

        Transform victoryPanel = Panel("GameVictoryPanel", ui);
        Transform victory = Make("GameVictory", victoryPanel).transform;
        // DoubleScore appears again under Settlement; AdsItem hides both until the game shows one.
        AdsItem(Btn("DoubleScore", victory), "Double score");
        Label("Score", victory, "0");
        Label("HighestScore", victory, "Highest Score:0");
        Hidden(Make("Hint", Btn("BallSkin", victory), typeof(Image)));
        Btn("NextLevel", victory);

        Transform gameOver = Panel("GameOver", ui);
        Transform cont = Make("Continue", gameOver).transform;
        Make("Time", cont, typeof(Image));
        // The continue button's name is matched by click exactly as it is spelt here.
        AdsItem(Btn("CuntiuneBtn", cont), "Continue");
        Text noThanks = Label("NoThanksText", Btn("NoThanks", gameOver), "No thanks");
        // Alpha 0 makes the label invisible, but it stays enabled, so Show still lists it.
        noThanks.color = new Color(1, 1, 1, 0);
        Label("VideoHint", gameOver, "Watch a video to continue");
        Label("Slogan", gameOver, "80% Plays");
        Label("ViceSlogan", gameOver, "Chose continue and passed!!!");

        Transform settlement = Panel("Settlement", ui);
        AdsItem(Btn("DoubleScore", settlement), "Double score");
        Hidden(Make("Hint", Btn("BallSkin", settlement), typeof(Image)));
        Label("CurrentScore", settlement, "0");
        Label("HighestScore", settlement, "Highest Score:0");
        Btn("Restart", settlement);
        Btn("HomePage", settlement);

        Transform evaluate = Panel("Evaluate", ui);
        Label("Title", evaluate, "Do you like the game? Rate it");
        Transform stars = Make("StarArray", evaluate).transform;
        // Five Star buttons share one name, so click Star N picks the N-th.
        for (int i = 0; i < 5; i++)
        {
            Btn("Star", stars);
        }
        Label("Text", Btn("Submit", evaluate), "Submit");
        Btn("NotNow", evaluate);

        Transform skinBG = Panel("SkinBG", ui);
        // Content nests as SkinBG/BallArray/Viewport/Content and starts with no children.
        Make("Content", Make("Viewport", Make("BallArray", skinBG).transform).transform);
        Btn("Exit", skinBG);

        Transform description = Panel("SkinDescription", ui);
        Btn("Close", description);
        Label("SkinName", description, "");
        Make("Frame", description, typeof(Image));
        Make("Sample", description, typeof(Image));
        Label("State", description, "");
        Label("Description", description, "");
        Btn("Use", description);
        Label("UnlockProgress", description, "");

        Transform prompt = Panel("Prompt", ui);
        Make("Frame", prompt, typeof(Image));
        Btn("Determine", prompt);
        Label("Message", prompt, "");

        Transform loading = Panel("LoadingRemoveAbs", ui);
        Make("Spinner", loading, typeof(Image));
        Label("Loading", loading, "Loading...");
    }

    // A button item shown for a video: 0 video icon, 1 label, 2 "Free" label (shown instead for ad-free players).
    static void AdsItem(Transform item, string text)
    {
        // The whole item starts hidden.
        Hidden(item.gameObject);
        Make("Video", item, typeof(Image));
        Label("Text", item, text);
        // Free carries the same text with " (free)" added, so "Double score" becomes "Double score
        // (free)".
        Hidden(Label("Free", item, text + " (free)").gameObject);
    }

    static void BuildTestPanel(Transform canvas)
    {
        Transform panel = Make("Test", canvas).transform;
        Test test = panel.gameObject.AddComponent<Test>();
        test.destroyObstaclesNumber = Make("DestroyObstaclesNumber", panel, typeof(InputField)).GetComponent<InputField>();
        test.Level = Make("Level", panel, typeof(InputField)).GetComponent<InputField>();
        // The listeners reach Test through Test.instance when clicked, not through the local test.
        Btn("SetCount", panel).GetComponent<Button>().onClick.AddListener(() => Test.instance.ChangeDestroyObstaclesNumber());
        Btn("SetLevel", panel).GetComponent<Button>().onClick.AddListener(() => Test.instance.SelentionLevel());
    }
}
