/*
 * Holds the shared list of skin observers and forwards unlock events to them. GetInstance creates
 * the instance and its list together. InitSkinAchievement makes one SkinObserver per Ball table
 * row, and SendMsg calls onNotify on each observer whose type equals the event.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinAchievement
{
    private static SkinAchievement instance = null;
    private static List<Observer> AchievementDataList;
    public static SkinAchievement GetInstance()
    {
        if (instance == null)
        {
            instance = new SkinAchievement();
            AchievementDataList = new List<Observer>();
        }
        return instance;
    }

    public void AddObserver(Observer observer)
    {
        if (AchievementDataList != null)
        {
            AchievementDataList.Add(observer);
        }
    }

    public void RemoveObserver(Observer observer)
    {
        if (AchievementDataList != null)
        {
            AchievementDataList.Remove(observer);
        }
    }

    public void SendMsg( string type)
    {
        // Walks the live list by index, so observers added or removed during onNotify change which
        // ones are reached.
        for(int i = 0; i < AchievementDataList.Count; i++)
        {
            if (AchievementDataList[i].type == type)
            {
                AchievementDataList[i].onNotify(type);
            }
        }
    }

    public void InitSkinAchievement()
    {
        // Each observer registers itself in its constructor, so nothing else keeps it here.
        List<Dictionary<string, string>> ballData = GameData.getRecords("Ball", null);
        // Running this again adds a second observer per row, and each event is then counted twice.
        for(int i = 0; i < ballData.Count; i++)
        {
            new SkinObserver(ballData[i]["UnlockType"], ballData[i]["ID"]);
        }
    }
}
