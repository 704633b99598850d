/*
 * Tracks unlock progress for one ball skin whose row comes from the Ball table. When notified with
 * its unlock type while the skin is still locked, it picks a progress rule by type and updates
 * that skin's entry in the player's BallSkin; it then saves the player. Counting rules add one per
 * event and unlock when progress reaches UnlockNum. The high-score rule copies HighScore, and the
 * continuous-login rule treats LoginTime as the start of a one-day window held partly in static
 * fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkinObserver : Observer
{
    Dictionary<string, string> ballTableData;
    // Where a login last moved the shared login window from and to, and the window this skin last
    // counted a login in: a skin judged after another one moved the window for the same login is
    // judged against the window that login fell in.
    static DateTime movedFrom;
    static DateTime movedTo;
    DateTime countedWindow;
    public SkinObserver(string _type,string skinId)
    {
        type = _type;
        SkinAchievement.GetInstance().AddObserver(this);
        ballTableData = GameData.getRecord("Ball", skinId);
    }

    public override void onNotify(string type)
    {
        if (ballTableData["UnlockType"] == type)
        {
            // The save must already hold an entry for this skin ID, or the lookup throws
            // KeyNotFoundException.
            Dictionary<string, string> skinData = SaveData._instance.player.BallSkin[int.Parse(ballTableData["ID"])];
            // Only the exact text "False" counts as locked, so an unlocked skin stops gaining
            // progress.
            if (skinData["whetherUnlock"] == "False")
            {
                UnlockProgress(type, skinData);
            }

        }
        // Saves on every notification, matched or not.
        SaveData._instance._SetData();
    }

    private void UnlockProgress(string type,Dictionary<string,string> skinData)
    {
        switch (type)
        {
            case SkinUnlockType.BREAKBLOCKS:
                BreakBlocksProgress(skinData);
                break;
            case SkinUnlockType.HIGHSCORE:
                HighScoreProgress(skinData);
                break;
            case SkinUnlockType.STARTGAME:
                StartGameProgress(skinData);
                break;
            case SkinUnlockType.CONTINUE:
                ContinueProgress(skinData);
                break;
            case SkinUnlockType.CONTINUOUSLOGIN:
                ContinuousLoginJudgment(skinData);
                break;
            case SkinUnlockType.NOADS:
                NoAdsProgress(skinData);
                break;
            default:break;


        }
    }
    /// <summary>
    /// With UnlockNum 5 and progress "4", the event makes progress "5" and sets whetherUnlock and
    /// New to "True".
    /// </summary>
    private void BreakBlocksProgress(Dictionary<string, string> data)
    {
        data["UnlockProgress"] = AddProgress(data["UnlockProgress"]);
        if (int.Parse(data["UnlockProgress"]) >= int.Parse(ballTableData["UnlockNum"]))
        {
            data["whetherUnlock"] = "True";
            data["New"] = "True";
        }
    }
    private string AddProgress(string data)
    {
        return (int.Parse(data) + 1).ToString();
    }
    private void HighScoreProgress(Dictionary<string, string> data)
    {
        data["UnlockProgress"] = SaveData._instance.player.HighScore.ToString();
        if (int.Parse(data["UnlockProgress"]) >= int.Parse(ballTableData["UnlockNum"]))
        {
            data["whetherUnlock"] = "True";
            data["New"] = "True";
        }
    }
    private void StartGameProgress(Dictionary<string, string> data)
    {
        data["UnlockProgress"] = AddProgress(data["UnlockProgress"]);
        if (int.Parse(data["UnlockProgress"]) >= int.Parse(ballTableData["UnlockNum"]))
        {
            data["whetherUnlock"] = "True";
            data["New"] = "True";
        }
    }
    private void ContinueProgress(Dictionary<string, string> data)
    {
        data["UnlockProgress"] = AddProgress(data["UnlockProgress"]);
        if (int.Parse(data["UnlockProgress"]) >= int.Parse(ballTableData["UnlockNum"]))
        {
            data["whetherUnlock"] = "True";
            data["New"] = "True";
        }
    }
    private void ContinuousLoginProgress(Dictionary<string, string> data)
    {
        data["UnlockProgress"] = AddProgress(data["UnlockProgress"]);
        if (int.Parse(data["UnlockProgress"]) >= int.Parse(ballTableData["UnlockNum"]))
        {
            data["whetherUnlock"] = "True";
            data["New"] = "True";
        }
    }

    private void ContinuousLoginJudgment(Dictionary<string, string> data)
    {
       

        DateTime time = DateTime.Now;

        // On a first login the window is set to start at the next midnight, but only if none was
        // set yet; the streak is then counted as 1.
        if(data["UnlockProgress"]=="0")
        {
           
            DateTime targetTime = new DateTime(time.Year, time.Month, time.Day);
            if (SaveData._instance.player.LoginTime == DateTime.MinValue)
            {
                SaveData._instance.player.LoginTime = targetTime.AddDays(1);
            }
            ContinuousLoginProgress(data);
        }
        else
        {
            // after < 0 means the login window has not opened; before ≥ 0 means the window has
            // closed and the streak restarts at 1, with the window moved to tomorrow.
            DateTime loginTime = SaveData._instance.player.LoginTime;
            // Example: skin A counts a login at 10:00 on day 2 and moves LoginTime from day 2 to
            // day 3. Skin B, judged on the same login, sees LoginTime equal to movedTo while its
            // countedWindow is not day 2, so it is also judged against day 2.
            if (loginTime == movedTo && countedWindow != movedFrom)
            {
                loginTime = movedFrom;
            }
            int after = time.CompareTo(loginTime);
            int before = time.CompareTo(loginTime.AddDays(1));
            if (after < 0)
            {
                //登录太早，不改变连登计数
                return;
            }
            else if (before >= 0)
            {
                //超过24小时，重置连登数
                data["UnlockProgress"] = "1";
                // The window restarts at the next midnight, and movedFrom and movedTo let other
                // skins judged on this login reset too.
                SaveData._instance.player.LoginTime = new DateTime(time.Year, time.Month, time.Day).AddDays(1);
                countedWindow = movedFrom = loginTime;
                movedTo = SaveData._instance.player.LoginTime;
            }
            else
            {
                // A time exactly at the window start gives after 0 and counts nothing.
                if(after > 0 && before < 0)
                {
                    //正常连登，增加连登数，改变登出时间
                    ContinuousLoginProgress(data);
                    countedWindow = loginTime;
                    // OneLogin lets only the first skin counted on a login move the window; later
                    // skins use movedFrom.
                    if (GameManager.instance.OneLogin)
                    {
                        AddLoginTime();
                        GameManager.instance.OneLogin = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shifts the window by one day: a login at 10:00 on day 2 with LoginTime at day 2 leaves it at
    /// day 3, so further logins that day are too early.
    /// </summary>
    private void AddLoginTime()
    {
        movedFrom = SaveData._instance.player.LoginTime;
        SaveData._instance.player.LoginTime = SaveData._instance.player.LoginTime.AddDays(1);
        movedTo = SaveData._instance.player.LoginTime;
    }

    private void NoAdsProgress(Dictionary<string, string> data)
    {
        data["UnlockProgress"] = AddProgress(data["UnlockProgress"]);
        if (int.Parse(data["UnlockProgress"]) >= int.Parse(ballTableData["UnlockNum"]))
        {
            data["whetherUnlock"] = "True";
            data["New"] = "True";
        }
    }
}
