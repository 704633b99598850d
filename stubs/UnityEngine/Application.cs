// Stand-in for the Unity engine (UnityEngine): Application, PlayerPrefs, Resources, Debug, WWW and device info.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { ChineseSimplified, English, French }

    // Every value is settable by the host.
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string dataPath { get; set; } = Environment.CurrentDirectory;
        public static string streamingAssetsPath { get; set; } = Environment.CurrentDirectory;
        public static string persistentDataPath { get; set; } = Environment.CurrentDirectory;
        public static string version { get; set; } = "1.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static void OpenURL(string url)
        {
            // Only logs the URL, unlike Unity, which hands it to the device's browser or to the
            // app that handles it.
            Debug.Log("[url] " + url);
        }
    }

    // Kept in memory, read from and written to <persistentDataPath>/PlayerPrefs.txt ("key<TAB>value", escaped).
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null)
                    return prefs;
                prefs = new Dictionary<string, string>();
                foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
                {
                    string[] p = line.Split('\t');
                    if (p.Length == 2)
                        prefs[Uri.UnescapeDataString(p[0])] = Uri.UnescapeDataString(p[1]);
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value ?? "";
            // Writes the whole file on every set, unlike Unity, which keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Prefs)
                lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Forget() => prefs = null;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        // The registered asset if it is a T; else a Sprite (.png) or AudioClip (.wav) from the file under Engine.ResourcesRoot.
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (Engine.resources.TryGetValue(path, out asset) && asset is T)
                return (T)asset;
            if (typeof(T).IsAssignableFrom(typeof(Sprite)))
                return (T)Placeholder(path + ".png", () => new Sprite());
            if (typeof(T).IsAssignableFrom(typeof(AudioClip)))
                return (T)Placeholder(path + ".wav", () => new AudioClip());
            // Any other asset type gives null here, as does a file that isn't there, unlike Unity,
            // which loads any asset type found under a Resources folder.
            return null;
        }

        // One asset per file, named after the last part of the path.
        static Object Placeholder(string path, Func<Object> make)
        {
            Object asset;
            string file = Path.Combine(Engine.ResourcesRoot ?? "", path);
            if (placeholders.TryGetValue(file, out asset) || !File.Exists(file))
                return asset;
            asset = placeholders[file] = make();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        internal static void Clear() => placeholders.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");

        public static void LogWarning(object message) => Console.WriteLine("[warning] " + (message ?? "Null"));

        public static void LogError(object message) => Console.WriteLine("[error] " + (message ?? "Null"));
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[vibrate] Handheld.Vibrate()");
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    // Reads file://<path> and jar:file://<zip>!/<entry> at once; any other URL fails with an error.
    public class WWW
    {
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("jar:file://"))
                {
                    string[] parts = url.Substring("jar:file://".Length).Split(new[] { "!/" }, 2, StringSplitOptions.None);
                    using (ZipArchive zip = ZipFile.OpenRead(parts[0]))
                    using (MemoryStream output = new MemoryStream())
                    {
                        ZipArchiveEntry entry = zip.GetEntry(parts[1]);
                        if (entry == null)
                            throw new FileNotFoundException("No entry " + parts[1] + " in " + parts[0]);
                        using (Stream input = entry.Open())
                            input.CopyTo(output);
                        bytes = output.ToArray();
                    }
                }
                else if (url.StartsWith("file://"))
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                else
                    throw new NotSupportedException("Only file:// and jar:file:// URLs can be read here: " + url);
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
            // The request is already finished when the constructor returns, unlike Unity, where
            // the download runs in the background and isDone turns true only in a later frame.
            isDone = true;
        }

        public bool isDone { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
    }
}
