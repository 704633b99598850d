using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game through the host's start on a fresh world and data folder, and reads the screen.
public class Driver
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Driver(Action<Driver> beforeBoot = null)
    {
        HostGame.Boot(Data, 7);
        if (beforeBoot != null)
        {
            beforeBoot(this);
        }
        HostGame.Wait(5);
    }

    public string Screen
    {
        get { return HostGame.Show(); }
    }

    // A command that must succeed: the host says nothing back.
    public void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Equal("", HostGame.Run(line));
        }
    }

    public static Transform Ui(string path)
    {
        return GameObject.Find("Canvas").transform.Find("UI/" + path);
    }

    public static string Text(string path)
    {
        return Ui(path).GetComponent<Text>().text;
    }

    public static bool Shown(string path)
    {
        return Ui(path).gameObject.activeInHierarchy;
    }

    public Player Save()
    {
        return JsonConvert.DeserializeObject<Player>(File.ReadAllText(Path.Combine(Data, "GameSave/save.txt")));
    }

    // What the ball would meet at the edges of its path: "Obstacle", "Model" or "AirWall" when both agree.
    public static string Ahead()
    {
        Vector3 start = GameObject.Find("BallPosition").transform.position;
        RaycastHit left, right;
        Physics.Raycast(start + new Vector3(0, 0, 0.12f), Vector3.left, out left, 100);
        Physics.Raycast(start - new Vector3(0, 0, 0.12f), Vector3.left, out right, 100);
        return left.transform.tag == right.transform.tag ? left.transform.tag : "";
    }

    // Waits for the turning tower to bring the tag in front, then shoots.
    public void ShootAt(string tag)
    {
        for (int i = 0; i < 1200 && Ahead() != tag; i++)
        {
            HostGame.Wait(1f / 60);
        }
        Assert.Equal(tag, Ahead());
        Do("tap", "wait 0.2");
    }

    // Breaks one block, then plays on until the ball meets the model.
    public void Lose()
    {
        ShootAt("Obstacle");
        HostGame.Wait(0.5f);
        ShootAt("Model");
    }

    // Offline there is no continue offer: a loss goes straight to the settlement screen.
    public void LoseToSettlement()
    {
        Do("offline");
        Lose();
        Do("wait 0.5");
    }
}
