using System.Collections;
using UnityEngine;

// Runs a game: level start, score, victory, restart and pause.
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    // Static so these happen once per run, not once per Game scene load.
    static bool firstStart = true;
    static bool oneLogin = true;

    public bool IsInvincible;
    public bool IsBallShoot;
    public bool GameStart;
    public long Score;
    public int Level;
    public int DestroyObstaclesNumber;

    // True while a level is being played; a won level is not reported as lost.
    bool levelRunning;

    // True until SkinObserver has moved the login window once in this run.
    public bool OneLogin
    {
        get { return oneLogin; }
        set { oneLogin = value; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Level = SaveData._instance.player.Level;
    }

    void Start()
    {
        if (firstStart)
        {
            firstStart = false;
            // A second call would register every skin observer again.
            SkinAchievement.GetInstance().InitSkinAchievement();
            SkinAchievement.GetInstance().SendMsg(SkinUnlockType.CONTINUOUSLOGIN);
            FacebookEvent.instance.GameNetwork();
            GameAnalyticsEvent.instance.GameNetwork();
        }
        BeginLevel();
        StartLevelTimer();
    }

    void Update()
    {
        // EventManager only queues; the events run here.
        EventManager.Instance().Update();
    }

    // Shows the level's model and lets the player shoot.
    void BeginLevel()
    {
        LevelManager.instance.ShowLevel(Level);
        IsBallShoot = true;
        GameStart = true;
        levelRunning = true;
        UIHandler.instance.ResetUI();
        SkinAchievement.GetInstance().SendMsg(SkinUnlockType.STARTGAME);
    }

    void StartLevelTimer()
    {
        FacebookEvent.instance.StartPassLevelTime();
        FacebookEvent.instance.AddLevelStartNumber();
    }

    public void AddDestroyObstaclesNumber()
    {
        DestroyObstaclesNumber++;
        SkinAchievement.GetInstance().SendMsg(SkinUnlockType.BREAKBLOCKS);
    }

    public void AddScore()
    {
        Score++;
    }

    public void GameVictory()
    {
        if (DestroyObstaclesNumber >= LevelManager.instance.VictoryConditions)
        {
            IsBallShoot = false;
            levelRunning = false;
            StartCoroutine(EndLevel("True", false));
            UIHandler.instance.GameVictory();
        }
    }

    // Stops the level timer and reports the level on the next frame, when the timer has been
    // truncated; the next level's timer starts only after that, as starting it resets the time.
    IEnumerator EndLevel(string isVictory, bool startNextTimer)
    {
        FacebookEvent.instance.EndPassLevelTime();
        yield return null;
        FacebookEvent.instance.LevelStatistic(isVictory);
        if (startNextTimer)
        {
            StartLevelTimer();
        }
    }

    // Saves the score if it is a new best and returns the best score.
    public long WhetherHighScore()
    {
        Player player = SaveData._instance.player;
        if (Score > player.HighScore)
        {
            player.HighScore = Score;
            SaveData._instance._SetData();
            SkinAchievement.GetInstance().SendMsg(SkinUnlockType.HIGHSCORE);
        }
        return player.HighScore;
    }

    public void Pause()
    {
        Time.timeScale = 0;
    }

    public void Play()
    {
        Time.timeScale = 1;
    }

    // Next level; the score is kept.
    public void GameNext()
    {
        LevelManager.instance.CloseCurrentModel();
        SaveLevel(Level + 1);
        DestroyObstaclesNumber = 0;
        BeginLevel();
        StartLevelTimer();
    }

    // Restarts the current level after a loss.
    public void GameOver()
    {
        bool lost = levelRunning;
        Score = 0;
        DestroyObstaclesNumber = 0;
        BallManager.instance.ShowBallPosition();
        Play();
        // ShowLevel in BeginLevel re-arms the model.
        BeginLevel();
        if (lost)
        {
            StartCoroutine(EndLevel("False", true));
        }
        else
        {
            StartLevelTimer();
        }
    }

    // Debug panel
    public void SetDestroyObstaclesNumber(int number)
    {
        DestroyObstaclesNumber = number;
        UIHandler.instance.ShowCurrentProgressOrLevelNumber(DestroyObstaclesNumber, LevelManager.instance.VictoryConditions);
    }

    public void SetLevel(int level)
    {
        SaveLevel(level);
        DestroyObstaclesNumber = 0;
        LevelManager.instance.ShowLevel(Level);
        UIHandler.instance.ShowCurrentProgressOrLevelNumber(DestroyObstaclesNumber, LevelManager.instance.VictoryConditions);
    }

    void SaveLevel(int level)
    {
        Level = level;
        SaveData._instance.player.Level = level;
        SaveData._instance._SetData();
    }
}
