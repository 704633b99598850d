/*
 * Holds the player's saved progress and settings, which SaveData writes as JSON with Newtonsoft
 * and reads back into a fresh instance. Each private field is reached through a plain public
 * get/set property, and a new record starts at level 1 with ball 1 in use.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

[Serializable]
public class Player {

    private int level = 1;
    private bool isBuyRemoveAds;
    private int currentUseBall =1;
    /// <summary>
    /// SkinObserver copies this into skin progress for the high-score unlock type.
    /// </summary>
    private long highScore;
    private int specificModelShowNumber;
    private bool isAudio;
    private bool isVibration;
    private bool isEvaluate;
    private DateTime installTime = DateTime.MinValue;
    /// <summary>
    /// DateTime.MinValue means not yet set; SkinObserver replaces LoginTime when it finds this
    /// value.
    /// </summary>
    private DateTime loginTime = DateTime.MinValue;
    /// <summary>
    /// Keyed by ball skin ID; each entry holds text values that SkinObserver reads and writes, such
    /// as UnlockProgress as a number string and whetherUnlock and New as "True" or "False".
    /// </summary>
    private Dictionary<int, Dictionary<string, string>> ballSkin = new Dictionary<int, Dictionary<string, string>>();
    private Dictionary<int, int> rotateRuleIndex = new Dictionary<int, int>();
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }
    public bool IsBuyRemoveAds
    {
        get
        {
            return isBuyRemoveAds;
        }
        set
        {
            isBuyRemoveAds = value;
        }
    }
    public int CurrentUseBall
    {
        get
        {
            return currentUseBall;
        }
        set
        {
            currentUseBall = value;
        }
    }
    public long HighScore
    {
        get
        {
            return highScore;
        }
        set
        {
            highScore = value;
        }
    }
    public int SpecificModelShowNumber
    {
        get
        {
            return specificModelShowNumber;
        }
        set
        {
            specificModelShowNumber = value;
        }
    }
    public bool IsAudio
    {
        get
        {
            return isAudio ;
        }
        set
        {
            isAudio = value ;
        }
    }
    public bool IsVibration
    {
        get
        {
            return isVibration;
        }
        set
        {
            isVibration = value;
        }
    }
    public bool IsEvaluate
    {
        get
        {
            return isEvaluate;
        }
        set
        {
            isEvaluate = value;
        }
    }
    public DateTime InstallTime
    {
        get
        {
            return installTime;
        }
        set
        {
            installTime = value;
        }
    }
    public DateTime LoginTime
    {
        get
        {
            return loginTime;
        }
        set
        {
            loginTime = value;
        }
    }
    public Dictionary<int, Dictionary<string, string>> BallSkin
    {
        get
        {
            return ballSkin;
        }
        set
        {
            ballSkin = value;
        }
    }

    public Dictionary<int,int> RotateRuleIndex 
    { 
            get
            { 
                return rotateRuleIndex;
            } 
            set 
            {
                rotateRuleIndex = value;
            }
    }
}
