/*
 * Holds one ball's unlock and selection state; Init looks up the Ball record for the id, parses
 * its ID field and marks only ball 1 as unlocked and picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallAttributes : MonoBehaviour {
    public int ballId;
    public int UnlockProgress;
    public bool whetherUnlock;
    public bool whetherPickOn;
    public bool New;

    public void Init(string id) {
        Dictionary<string, string> data = GameData.getRecord("Ball", id);
        // int.Parse throws if the record's ID is not an integer.
        ballId = int.Parse(data["ID"]);
        //The first ball is always available
        if(ballId == 1) {
            whetherUnlock = true;
            whetherPickOn = true;
        }
        else {
            whetherUnlock = false;
            whetherPickOn = false;
        }
    }
}
