/*
 * Debug input hooks that parse text fields and pass the numbers to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    public static Test instance = null;
    public InputField destroyObstaclesNumber;
    public InputField Level;

    /// <summary>
    /// Later copies neither replace the first nor destroy themselves.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ChangeDestroyObstaclesNumber()
    {
        // Empty or non-numeric text makes int.Parse throw FormatException.
        GameManager.instance.SetDestroyObstaclesNumber(int.Parse(destroyObstaclesNumber.text));
    }
    public void SelentionLevel()
    {
        LevelManager.instance.CloseCurrentModel();
        GameManager.instance.SetLevel(int.Parse(Level.text));
    }
}
