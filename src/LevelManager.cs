using System.Collections.Generic;
using UnityEngine;

// Shows the model of each level and picks the colour row of the models.
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance = null;

    float rotateSpeed = 60f;
    // One model per prefab name, reused when a later level names it again.
    Dictionary<string, GameObject> models = new Dictionary<string, GameObject>();
    GameObject currentModel;

    public int VictoryConditions { get; private set; }

    // Row index in the Colors table.
    public int RandomNum { get; private set; }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        RandomNum = Random.Range(0, GameData.getRecords("Colors").Count);
    }

    void Update()
    {
        if (currentModel != null && currentModel.activeSelf)
        {
            currentModel.transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }
    }

    // Shows and re-arms the model of a level; past the last row, levels start again from the first.
    public void ShowLevel(int level)
    {
        List<Dictionary<string, string>> levels = GameData.getRecords("Level");
        Dictionary<string, string> row = levels[(level - 1) % levels.Count];
        VictoryConditions = int.Parse(row["VictoryCondtions"]);

        string modelName = row["Model"];
        GameObject model;
        if (!models.TryGetValue(modelName, out model))
        {
            model = Instantiate(Resources.Load<GameObject>("Models/" + modelName));
            models.Add(modelName, model);
        }
        model.GetComponent<ObstacleGeneration>().Init(int.Parse(row["ObstacleNumber"]));
        currentModel = model;
    }

    public void CloseCurrentModel()
    {
        if (currentModel != null)
        {
            currentModel.SetActive(false);
        }
    }

    public void ChangeCurrentModelColor()
    {
        RandomNum = Random.Range(0, GameData.getRecords("Colors").Count);
        if (currentModel != null)
        {
            currentModel.GetComponent<ObstacleGeneration>().InitModelColor(RandomNum);
        }
    }

    // Background sprite name of the current colour row.
    public string GetBackGround()
    {
        return GameData.getRecords("Colors")[RandomNum]["BackGround"];
    }
}
