/*
 * Tracks level play time and a rating cooldown, records the install time on first launch, and
 * builds Facebook analytics events from game, ad and network state. Each reporting method attaches
 * fields to one event name, either directly or through helpers such as UserState, NetworkState and
 * AdsState, and then sends that event. The helpers must run before the send for their fields to go
 * with it. Level time comes from the TimeKeeping coroutine: StartPassLevelTime restarts it,
 * EndPassLevelTime stops it, and LevelStatistic reads the result. Many methods rely on singletons
 * such as SdkManager.instance, SaveData._instance and AdsManager.instance already being set.
 */
using Stores;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-level collector for Facebook analytics events; fields for each event are queued on
/// SdkManager with AddMessage and flushed by SendMessages under the same event name.
/// </summary>
public class FacebookEvent : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake. Later instances leave it unchanged, so callers always
    /// reach the first one.
    /// </summary>
    public static FacebookEvent instance = null;
    private bool isStartCounting = false;
    private bool evaluateCd = false;       //评分被拒绝倒计时
    public bool EvaluateCd
    {
        get { return evaluateCd; }
    }
    /// <summary>
    /// This is the loop condition of TimeKeeping. Clearing it in EndPassLevelTime ends the timer
    /// the next time the coroutine resumes.
    /// </summary>
    private bool startCounting = false;    //是否开始计时
    private int levelStartNumber = 0;      //关卡开始次数
    private float passLevelTimer = 0.0f;   //关卡时间
    public float PassLevelTimer
    {
        get { return passLevelTimer; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        InitInstallTime();
    }
    /// <summary>
    /// 添加关卡开始次数
    /// </summary>
    public void AddLevelStartNumber()
    {
        levelStartNumber += 1;
    }
    /// <summary>
    /// 评分倒计时
    /// </summary>
    public IEnumerator EvaluateCdTimer()
    {
        // The flag stays true until the loop exits. That happens after 300 seconds of accumulated
        // frame time, or as soon as the player's IsEvaluate becomes true. It only runs if a caller
        // passes this enumerator to StartCoroutine.
        evaluateCd = true;
        float evaluateCdTime = 0;
        while (evaluateCdTime < 300f && !SaveData._instance.player.IsEvaluate)
        {
            // Time.deltaTime scales with Time.timeScale, so the countdown does not advance while
            // the time scale is 0.
            evaluateCdTime += Time.deltaTime;
            yield return null;
        }

        evaluateCd = false;
    }

    /// <summary>
    /// 开始计时关卡时间
    /// </summary>
    public void StartPassLevelTime()
    {
        // Stopping by name first keeps only one timer running. StopCoroutine with a string only
        // affects coroutines started by that string, which is why StartCoroutine also uses the
        // name.
        StopCoroutine("TimeKeeping");
        StartCoroutine("TimeKeeping");
    }
    /// <summary>
    /// 关卡事件结束
    /// </summary>
    public void EndPassLevelTime()
    {
        startCounting = false;
        levelStartNumber = 0;
    }
    /// <summary>
    /// 时间计时器
    /// </summary>
    public IEnumerator TimeKeeping()
    {
        // Each start resets the time to zero, so a restarted level counts from scratch.
        passLevelTimer = 0.0f;
        startCounting = true;
        while (startCounting)
        {
            passLevelTimer += Time.deltaTime;
            yield return null;
        }
        // Once the loop ends, the time is truncated to whole seconds, e.g. 12.87 becomes 12. This
        // runs one resume after EndPassLevelTime clears the flag, not at the moment it is called.
        passLevelTimer = (int)PassLevelTimer;
    }
    /// <summary>
    /// 记录安装时间
    /// </summary>
    private void InitInstallTime()
    {
        // An unset DateTime holds DateTime.MinValue, so this branch treats an unset install time
        // as the first launch.
        if (SaveData._instance.player.InstallTime == DateTime.MinValue)
        {
            if (SaveData._instance.player.Level == 1)
            {
                // On a first launch that starts at level 1, vibration is switched on by default.
                SaveData._instance.player.IsVibration = true;
            }
            SaveData._instance.player.InstallTime = DateTime.Now;
            // Persists the new install time so that later launches skip this block.
            SaveData._instance._SetData();
        }
    }

    /// <summary>
    /// 网络状态
    /// </summary>
    /// <param name="eventName">事件名</param>
    private void NetworkState(string eventName)
    {
        // bool.ToString gives "True" or "False", so the NetWork field is always one of those two
        // strings.
        if (Universal.IsNetwork())
        {
            SdkManager.instance.AddMessage(eventName, "NetWork", true.ToString());
        }
        else
        {
            SdkManager.instance.AddMessage(eventName, "NetWork", false.ToString());
        }
    }
    /// <summary>
    /// 用户状态
    /// </summary>
    private void UserState(string eventName)
    {
        // Old installs report User as "0" and new installs as "1".
        if (Universal.IsOldInstall())
        {
            SdkManager.instance.AddMessage(eventName, "User", 0.ToString());
        }
        else
        {
            SdkManager.instance.AddMessage(eventName, "User", 1.ToString());
        }
    }
    /// <summary>
    /// 视频状态
    /// </summary>
    private void VideoState(string eventName)
    {
        SdkManager.instance.AddMessage(eventName, "IsVideo", AdsManager.instance.IsVideoReady().ToString());
    }
    /// <summary>
    /// 插屏广告状态
    /// </summary>
    private void InterstitialState(string eventName)
    {
        SdkManager.instance.AddMessage(eventName, "IsInterstitial", AdsManager.instance.IsInterstitialReady().ToString());
    }

    /// <summary>
    /// 广告状态
    /// </summary>
    public void AdsState(string eventName)
    {
        // The continue event reports video readiness and every other event reports interstitial
        // readiness, both under the same IsAds field.
        if (eventName == FacebookEventConfig.GAMECONTINUE)
        {
            SdkManager.instance.AddMessage(eventName, "IsAds", AdsManager.instance.IsVideoReady().ToString());
        }
        else
        {
            SdkManager.instance.AddMessage(eventName, "IsAds", AdsManager.instance.IsInterstitialReady().ToString());
        }
    }

    /// <summary>
    /// 关卡统计
    /// </summary>
    public void LevelStatistic(string isVictory)
    {
        string eventName = FacebookEventConfig.LEVELSTATISTIC;
        UserState(eventName);
        SdkManager.instance.AddMessage(eventName, "LevelID", GameManager.instance.Level);
        SdkManager.instance.AddMessage(eventName, "LevelVictory", isVictory);
        // The level time is sent as the event's value, so call this after EndPassLevelTime has let
        // the timer stop.
        SdkManager.instance.SendMessages(eventName, PassLevelTimer);
    }
    /// <summary>
    /// 点击继续按钮
    /// </summary>
    public void ContinueButton()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.CONTINUEBUTTON);
    }
    /// <summary>
    /// 点击商店按钮
    /// </summary>
    public void ShopButton()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.SHOPBUTTON);
    }
    /// <summary>
    /// 使用皮肤
    /// </summary>
    public void SkinUse(string id)
    {
        SdkManager.instance.AddMessage(FacebookEventConfig.SKINUSE, "ChangeSkin", id);
        SdkManager.instance.SendMessages(FacebookEventConfig.SKINUSE);
    }
    /// <summary>
    /// 去广告购买点击数
    /// </summary>
    public void NoAds()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.NOADS);
    }
    /// <summary>
    /// 点击Start按钮事件
    /// </summary>
    public void ClickStart()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.CLICKSTART);
    }
    /// <summary>
    /// 点击重来按钮事件
    /// </summary>
    public void ClickRestart()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.CLICKRESTART);
    }
    /// <summary>
    /// 红点提示统计
    /// </summary>
    public void SkinRedButtonShow()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.SKIN_REDBUTTON_SHOW);
    }
    /// <summary>
    /// 页面跳转冷知识
    /// </summary>
    public void ClickNoThanks()
    {
        SdkManager.instance.SendMessages(FacebookEventConfig.CLICKNOTHANKS);
    }
    /// <summary>
    /// 右上角广告按钮显示统计
    /// </summary>
    public void Interface(string eventName)
    {
        // Attaches four fields (LevelID, NetWork, IsAds, User) to the given event name, then sends
        // it with a value of 0.
        SdkManager.instance.AddMessage(eventName, "LevelID", GameManager.instance.Level);
        NetworkState(eventName);
        AdsState(eventName);
        UserState(eventName);
        SdkManager.instance.SendMessages(eventName, 0f);
    }


    /// <summary>
    /// 游戏返回主页
    /// </summary>
    public void GameBack()
    {
        SdkManager.instance.AddMessage(FacebookEventConfig.GAMEBACK, "LevelID", GameManager.instance.Level);
        SdkManager.instance.SendMessages(FacebookEventConfig.GAMEBACK, 0f);
    }
    /// <summary>
    /// 新玩家广告播放
    /// </summary>
    public void UserVideoStart()
    {
        // Picks between new-user and old-user event names instead of adding a field, so the two
        // groups arrive as separate events.
        if (!Universal.IsOldInstall())
        {
            SdkManager.instance.SendMessages(FacebookEventConfig.NEW_USER_VIDEO_START);
        }
        else
        {
            SdkManager.instance.SendMessages(FacebookEventConfig.OLD_USER_VIDEO_START);
        }
    }
    /// <summary>
    /// 新玩家广告播放完成
    /// </summary>
    public void UserVideoEnd()
    {
        if (!Universal.IsOldInstall())
        {
            SdkManager.instance.SendMessages(FacebookEventConfig.NEW_USER_VIDEO_END);
        }
        else
        {
            SdkManager.instance.SendMessages(FacebookEventConfig.OLD_USER_VIDEO_END);
        }
    }
    /// <summary>
    /// 新老玩家的插屏广告统计
    /// </summary>
    public void UserInterstitial()
    {
        if (!Universal.IsOldInstall())
        {
            // The network field is attached to whichever event name is chosen, and the same name
            // is then sent, so the field goes with it.
            SdkManager.instance.AddMessage(FacebookEventConfig.NEW_USER_INTERSTITIAL, "network", Universal.IsNetwork().ToString());
            SdkManager.instance.SendMessages(FacebookEventConfig.NEW_USER_INTERSTITIAL, 0f);
        }
        else
        {
            SdkManager.instance.AddMessage(FacebookEventConfig.OLD_USER_INTERSTITIAL, "network", Universal.IsNetwork().ToString());
            SdkManager.instance.SendMessages(FacebookEventConfig.OLD_USER_INTERSTITIAL, 0f);
        }
    }


    /// <summary>
    /// 新老玩家的游戏网络统计
    /// </summary>
    public void GameNetwork()
    {

        // Unlike UserInterstitial, one event name is used for all players, and the connection
        // state is carried only in the network field.
        SdkManager.instance.AddMessage(FacebookEventConfig.NETWORK, "network", Universal.IsNetwork().ToString());
        SdkManager.instance.SendMessages(FacebookEventConfig.NETWORK, 0f);
    }
}
