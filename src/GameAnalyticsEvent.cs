using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// GameAnalytics counterpart of FacebookEvent, sending the same event names as design events.
/// </summary>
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
        GameAnalyticsHelper.instance.DesignEvent("ContinueButton");
    }
    /// <summary>
    /// 点击商店按钮
    /// </summary>
    public void ShopButtonEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent("ShopButton");
    }
    /// <summary>
    /// 使用皮肤时间
    /// </summary>
    public void SkinUseEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent("SkinUse");
    }
    /// <summary>
    /// 去广告点击事件
    /// </summary>
    public void NoAdsEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent("NoAds");
    }
    /// <summary>
    /// 点击Start按钮事件
    /// </summary>
    public void ClickStartEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent("ClickStart");
    }
    /// <summary>
    /// 点击重新按钮事件
    /// </summary>
    public void ClickRestartEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent("ClickRestart");
    }
    /// <summary>
    /// 红点提示统计
    /// </summary>
    public void Skin_RedButton_Show_Event()
    {
        GameAnalyticsHelper.instance.DesignEvent("Skin_RedButton_Show");
    }
    /// <summary>
    /// 页面跳转冷知识
    /// </summary>
    public void ClickNoThanksEvent()
    {
        GameAnalyticsHelper.instance.DesignEvent("ClickNoThanks");
    }
    /// <summary>
    /// 新玩家广告播放
    /// </summary>
    public void UserVideoStartEvent()
    {
        if (!Universal.IsOldInstall())
        {
            GameAnalyticsHelper.instance.DesignEvent("new_video_Start");
        }
        else
        {
            GameAnalyticsHelper.instance.DesignEvent("old_video_Start");
        }
    }
    /// <summary>
    ///  新玩家广告播放完成
    /// </summary>
    public void UserVideoEndEvent()
    {
        if (!Universal.IsOldInstall())
        {
            GameAnalyticsHelper.instance.DesignEvent("new_video_end");
        }
        else
        {
            GameAnalyticsHelper.instance.DesignEvent("old_video_end");
        }
    }
    /// <summary>
    /// 新老玩家的插屏广告统计
    /// </summary>
    public void UserInterstitial()
    {
        // New or old install is chosen by event name, and network state is sent as the value 1 or
        // 0.
        if (!Universal.IsOldInstall())
        {
            if (Universal.IsNetwork())
            {
                GameAnalyticsHelper.instance.DesignEvent("new_interstitial", 1);
            }
            else
            {
                GameAnalyticsHelper.instance.DesignEvent("new_interstitial", 0);
            }
        }
        else
        {
            if (Universal.IsNetwork())
            {
                GameAnalyticsHelper.instance.DesignEvent("old_interstitial", 1);
            }
            else
            {
                GameAnalyticsHelper.instance.DesignEvent("old_interstitial", 0);
            }
        }
    }

    /// <summary>
    /// 新老玩家的游戏网络统计
    /// </summary>
    public void GameNetwork()
    {
        if (Universal.IsNetwork())
        {
            GameAnalyticsHelper.instance.DesignEvent("network", 1);
        }
        else
        {
            GameAnalyticsHelper.instance.DesignEvent("network", 0);
        }
    }

}
