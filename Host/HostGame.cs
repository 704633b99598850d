/*
 * Drives the game from typed commands. Boot must run before any command: it resets the engine,
 * points the Application paths at the data folder and at the Assets folder next to the executable,
 * seeds Random, registers the scenes and loads Splash. Run splits a line into a verb and the rest,
 * dispatches it, and returns a message, where an empty string means success and an exception
 * becomes an error message. Tap, Click, Type and Show all find their targets through Walk, which
 * yields only active objects, so anything under a hidden panel is out of reach. Wait advances time
 * in fixed steps of 1/60 s.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's loop: sets the engine stand-in up as the editor would, and runs the typed commands.
public static class HostGame
{
    /// <summary>
    /// Returned by help, and appended to the reply for an unknown verb.
    /// </summary>
    const string Help = "commands: tap | click NAME [N] | type NAME TEXT | wait SECONDS | show | offline | online | push TITLE|BODY | help";

    public static void Boot(string dataDir, int seed)
    {
        Engine.Reset();
        // Assets is looked up next to the executable, not in the working directory, so the host
        // can be started from any folder.
        string assets = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets");
        // Made absolute and created up front, so a relative path such as the default ./data
        // resolves once against the working directory and later writes find the folder in place.
        dataDir = Path.GetFullPath(dataDir);
        Directory.CreateDirectory(dataDir);
        Application.platform = RuntimePlatform.WindowsEditor;
        // dataPath and persistentDataPath both point at the one data folder, so everything the
        // game writes lands there.
        Application.dataPath = dataDir;
        Application.persistentDataPath = dataDir;
        Application.streamingAssetsPath = Path.Combine(assets, "StreamingAssets");
        Engine.ResourcesRoot = Path.Combine(assets, "Resources");
        // Seeding here fixes the sequence UnityEngine.Random draws, so two runs with the same seed
        // draw the same numbers.
        UnityEngine.Random.InitState(seed);
        // Starts online; the offline and online commands flip this same value later.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Scenes.Register();
        SceneManager.LoadScene("Splash");
    }

    public static string Run(string line)
    {
        // Splits into at most two parts, so in "type Level 12 b" the rest keeps its inner spaces;
        // a null or blank line yields no words and an empty reply.
        string[] words = (line ?? "").Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            // Verbs are matched case-insensitively; the rest keeps its case.
            switch (words[0].ToLowerInvariant())
            {
                case "tap":
                    return Tap() ? "" : "nothing to tap: no active BallShoot";
                case "click":
                    return ClickCommand(rest);
                case "type":
                    // Example: rest "Level 12" gives NAME Level and TEXT 12; a bare NAME sets the
                    // field to the empty string.
                    string[] args = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (args.Length == 0)
                    {
                        return "usage: type NAME TEXT";
                    }
                    return Type(args[0], args.Length > 1 ? args[1] : "") ? "" : "no active input field " + args[0];
                case "wait":
                    float seconds;
                    // The invariant culture makes "0.5" parse the same on every locale; negative
                    // values are refused.
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        return "usage: wait SECONDS";
                    }
                    Wait(seconds);
                    return "";
                case "show":
                    return Show();
                case "offline":
                    Application.internetReachability = NetworkReachability.NotReachable;
                    return "";
                case "online":
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    return "";
                case "push":
                    // Splits on the first bar only: "push Hi|a|b" delivers title Hi and body a|b;
                    // with no bar the whole rest is the title and the body is empty.
                    int bar = rest.IndexOf('|');
                    Firebase.Messaging.FirebaseMessaging.Deliver(bar < 0 ? rest : rest.Substring(0, bar), bar < 0 ? "" : rest.Substring(bar + 1));
                    return "";
                case "help":
                    return Help;
                default:
                    return "unknown command: " + words[0] + " (" + Help + ")";
            }
        }
        catch (Exception e)
        {
            // An exception from any command, the game code it calls included, comes back with its
            // stack trace instead of ending the read loop.
            return "error: " + e;
        }
    }

    public static void Wait(float seconds)
    {
        // Rounded to whole frames: wait 0.5 runs 30 frames, and wait 0.005 rounds to 0 and runs
        // none.
        int frames = (int)Math.Round(seconds * 60);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(1f / 60);
        }
    }

    public static bool Tap()
    {
        // Tap goes to the first active object named BallShoot in walk order.
        Transform area = Active<Transform>("BallShoot");
        if (area == null)
        {
            return false;
        }
        foreach (MonoBehaviour handler in area.GetComponentsInChildren<MonoBehaviour>())
        {
            // Only enabled handlers on BallShoot itself get the press, not those on its children.
            if (handler.gameObject == area.gameObject && handler.enabled && handler is IPointerDownHandler)
            {
                ((IPointerDownHandler)handler).OnPointerDown(new PointerEventData());
            }
        }
        // True even when no handler reacted; false only when no BallShoot is active.
        return true;
    }

    public static bool Click(string name, int n = 1)
    {
        // Shares the click command's path; any returned message means nothing was pressed.
        return ClickButton(name, n) == "";
    }

    public static bool Type(string name, string text)
    {
        // The first active object with this name that carries an InputField; a same-named object
        // without one is passed over.
        InputField field = Active<InputField>(name);
        if (field == null)
        {
            return false;
        }
        field.text = text;
        return true;
    }

    // Every active text as "path: text" and every active button as "[NAME]", in hierarchy order.
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("-- " + Scenes.Current + " --");
        foreach (Transform t in Walk())
        {
            Text text = t.GetComponent<Text>();
            Button button = t.GetComponent<Button>();
            InputField field = t.GetComponent<InputField>();
            if (text != null && text.enabled)
            {
                // Only color, b, i and size tags are stripped, so "<b>Score</b>" shows as Score;
                // other tags stay in the output.
                screen.Append("\n" + PathOf(t) + ": " + Regex.Replace(text.text ?? "", "</?(color|b|i|size)[^>]*>", ""));
            }
            if (button != null && button.enabled)
            {
                // Buttons are listed by their own name only, so repeated names such as Star or
                // DoubleScore appear once per button, in the order click NAME N counts them.
                screen.Append("\n[" + t.name + "]" + (button.interactable ? "" : " (not interactable)"));
            }
            if (field != null && field.enabled)
            {
                screen.Append("\n" + PathOf(t) + " (input): " + field.text);
            }
        }
        GameObject ball = GameObject.Find("BallPosition");
        RaycastHit hit;
        // Only in Game: a ray is cast 100 units along -x from the waiting ball toward the model
        // and the wall behind it, and the first hit is named by its tag, where anything not tagged
        // Obstacle or AirWall counts as the solid model.
        if (Scenes.Current == "Game" && ball != null && Physics.Raycast(ball.transform.position, Vector3.left, out hit, 100))
        {
            string tag = hit.transform.tag;
            screen.Append("\nahead of the ball: " + (tag == "Obstacle" ? "a block" : tag == "AirWall" ? "the wall" : "the solid model"));
        }
        return screen.ToString();
    }

    static string ClickCommand(string rest)
    {
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int n = 1;
        // Accepts NAME, or NAME N with N of at least 1; "click Star 3" presses the third active
        // Star, and a third word gets the usage message.
        if (args.Length == 0 || args.Length > 2 || args.Length == 2 && (!int.TryParse(args[1], out n) || n < 1))
        {
            return "usage: click NAME [N]";
        }
        return ClickButton(args[0], n);
    }

    static string ClickButton(string name, int n)
    {
        int seen = 0;
        foreach (Transform t in Walk())
        {
            Button button = t.GetComponent<Button>();
            // ++seen is the last term, so it counts only enabled buttons with the right name; the
            // n-th of these is the one pressed or refused.
            if (t.name == name && button != null && button.enabled && ++seen == n)
            {
                if (!button.interactable)
                {
                    return name + " is not interactable";
                }
                button.onClick.Invoke();
                return "";
            }
        }
        // Tells no match apart from too few: "click Star 6" with five active stars returns "only 5
        // active button(s) Star".
        return seen == 0 ? "no active button " + name : "only " + seen + " active button(s) " + name;
    }

    /// <summary>
    /// Returns the first active object in walk order that has this name and a T, so among
    /// duplicates the earliest in the hierarchy wins.
    /// </summary>
    static T Active<T>(string name) where T : Component
    {
        foreach (Transform t in Walk())
        {
            T found = t.GetComponent<T>();
            if (t.name == name && found != null)
            {
                return found;
            }
        }
        return null;
    }

    // Active objects of the scene, depth first in hierarchy order.
    static IEnumerable<Transform> Walk()
    {
        Stack<Transform> todo = new Stack<Transform>();
        List<GameObject> roots = Engine.Roots();
        // Roots, and later children, are pushed in reverse so they pop in hierarchy order.
        for (int i = roots.Count - 1; i >= 0; i--)
        {
            todo.Push(roots[i].transform);
        }
        while (todo.Count > 0)
        {
            Transform t = todo.Pop();
            // An inactive object is skipped together with its whole subtree, since its children
            // are never pushed.
            if (t == null || !t.gameObject.activeInHierarchy)
            {
                continue;
            }
            yield return t;
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                todo.Push(t.GetChild(i));
            }
        }
    }

    static string PathOf(Transform t)
    {
        // Recurses up to the root: a Text named Score under Canvas/UI gives "Canvas/UI/Score".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
