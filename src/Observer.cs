/*
 * Base for listeners that SkinAchievement.SendMsg notifies when type matches.
 */
using UnityEngine;

public abstract class Observer
{
    public string type;
    public abstract void onNotify(string type);
}
