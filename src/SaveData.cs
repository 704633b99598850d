/*
 * Keeps one Player record in a JSON file that lasts across scenes and sessions. Awake keeps this
 * as the lasting instance and creates the GameSave folder and an empty save.txt if they are
 * missing. Start loads the file, writing a default Player first when the file is empty. _SetData
 * writes the whole current record, and _GetData replaces it with a new one read from disk.
 */
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public class SaveData : MonoBehaviour
{
    public static SaveData _instance = null;
    [HideInInspector]
    public Player player;
    string filePath;
    [HideInInspector]
    public string versionNum;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            // A second copy destroys itself, so _instance stays the one loaded first.
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        FileInit();
    }

    private void Start()
    {
        SaveInit();
    }
    private void FileInit()
    {

        // Only editor and Android or iPhone builds set filePath; elsewhere it stays null and
        // loading in Start throws.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {

            string path = Application.dataPath + "/GameSave";
            CreateDirectory(path);

            filePath = path + "/save.txt";
            CreateFile(filePath);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.persistentDataPath + "/GameSave";
            CreateDirectory(path);

            filePath = path + "/save.txt";
            CreateFile(filePath);
        }
    }
    private void SaveInit()
    {
        player = new Player();
        // An empty new file deserializes to null, so a default record is written and read back.
        player = GetData(filePath);
        if (player == null)
        {
            Player data = new Player();
            SetData(filePath, data);
        }
        player = GetData(filePath);
    }

    bool IsFileExists(string fileName)
    {
        return File.Exists(fileName);
    }

    bool IsDirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    void CreateFile(string fileName)
    {
        if (IsFileExists(fileName))
        {
            return;
        }
        // File.Create leaves the stream open; closing it lets later reads and writes open the
        // file.
        File.Create(fileName).Close();
    }

    void CreateDirectory(string path)
    {
        if (IsDirectoryExists(path))
        {
            return;
        }
        Directory.CreateDirectory(path);
    }

    void SetData(string path, Player _player)
    {
        string json = JsonConvert.SerializeObject(_player);
        // CreateText overwrites, so each save replaces the whole file.
        StreamWriter sw = File.CreateText(path);
        sw.Write(json);
        sw.Close();
    }
    Player GetData(string path)
    {
        StreamReader sr = File.OpenText(path);
        string allData = sr.ReadToEnd();
        sr.Close();
        // Returns a new object, so references taken from the earlier player no longer track what
        // is saved.
        return JsonConvert.DeserializeObject<Player>(allData);
    }


    public void _GetData()
    {
        player = GetData(filePath);
    }

    public void _SetData()
    {
        SetData(filePath, player);
    }


}
