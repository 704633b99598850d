/*
 * Maps game actions to GameAnalytics design events by passing a fixed event name, and sometimes a
 * value, to GameAnalyticsHelper.instance. Video and interstitial events choose new-user or
 * old-user names from Universal.IsOldInstall. Network events encode connectivity as the value 1 or
 * 0. Awake keeps the first instance as the shared one.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class GameAnalyticsEvent : MonoBehaviour
{

    public static GameAnalyticsEvent instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 点击继续按钮
    /// </summary>
    public void ContinueEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.CONTINUEBUTTON);
    }
    /// <summary>
    /// 点击商店按钮
    /// </summary>
    public void ShopButtonEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.SHOPBUTTON);
    }
    /// <summary>
    /// 使用皮肤时间
    /// </summary>
    public void SkinUseEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.SKINUSE);
    }
    /// <summary>
    /// 去广告点击事件
    /// </summary>
    public void NoAdsEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NOADS);
    }
    /// <summary>
    /// 点击Start按钮事件
    /// </summary>
    public void ClickStartEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.CLICKSTART);
    }
    /// <summary>
    /// 点击重新按钮事件
    /// </summary>
    public void ClickRestartEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.CLICKRESTART);
    }
    /// <summary>
    /// 红点提示统计
    /// </summary>
    public void Skin_RedButton_Show_Event()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.SKIN_REDBUTTON_SHOW);
    }
    /// <summary>
    /// 页面跳转冷知识
    /// </summary>
    public void ClickNoThanksEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.CLICKNOTHANKS);
    }
    /// <summary>
    /// 新玩家广告播放
    /// </summary>
    public void UserVideoStartEvent()
    {
        // New installs use the NEW_USER name and old installs use the OLD_USER name, so the two
        // groups are counted apart.
        if (!Universal.IsOldInstall())
        {
            GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NEW_USER_VIDEO_START);
        }
        else
        {
            GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.OLD_USER_VIDEO_START);
        }
    }
    /// <summary>
    ///  新玩家广告播放完成
    /// </summary>
    public void UserVideoEndEvent()
    {
        if (!Universal.IsOldInstall())
        {
            GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NEW_USER_VIDEO_END);
        }
        else
        {
            GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.OLD_USER_VIDEO_END);
        }
    }
    /// <summary>
    /// 新老玩家的插屏广告统计
    /// </summary>
    public void UserInterstitial()
    {
        // Network state is sent as the event value, 1 when connected and 0 when not. For example,
        // a new user who is offline sends NEW_USER_INTERSTITIAL with 0.
        if (!Universal.IsOldInstall())
        {
            if (Universal.IsNetwork())
            {
                GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NEW_USER_INTERSTITIAL, 1);
            }
            else
            {
                GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NEW_USER_INTERSTITIAL, 0);
            }
        }
        else
        {
            if (Universal.IsNetwork())
            {
                GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.OLD_USER_INTERSTITIAL, 1);
            }
            else
            {
                GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.OLD_USER_INTERSTITIAL, 0);
            }
        }
    }

    /// <summary>
    /// 新老玩家的游戏网络统计
    /// </summary>
    public void GameNetwork()
    {
        // Uses the same 1/0 encoding as UserInterstitial, but under one event name for all
        // players.
        if (Universal.IsNetwork())
        {
            GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NETWORK, 1);
        }
        else
        {
            GameAnalyticsHelper.instance.DesignEvent(GameAnalyticsConfig.NETWORK, 0);
        }
    }

}
