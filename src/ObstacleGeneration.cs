/*
 * Prepares one obstacle model made of optional child groups named All, Obstacle and Base. Awake
 * finds the groups, then tags their pieces, turns off their shadows and adds colliders. Start
 * reads the Colors table and paints the groups with the row picked by
 * LevelManager.instance.RandomNum. Init makes a model ready for reuse: it shows the object and
 * every All piece, zeroes the rotation, then hides a random set of All pieces.
 */
using System.Collections.Generic;
using UnityEngine;


public class ObstacleGeneration : MonoBehaviour
{
    Transform all;
    Transform obstacle;
    Transform _base;
    /// <summary>
    /// Filled in Start; InitModelColor called before then throws on the null list.
    /// </summary>
    List<Dictionary<string, string>> colorTable;

    void Awake()
    {
        // A missing group leaves its field null, and each later method returns early or skips that
        // group.
        if (transform.Find("All") != null)
        {
            all = transform.Find("All");
        }
        if (transform.Find("Obstacle") != null)
        {
            obstacle = transform.Find("Obstacle");
        }
        if (transform.Find("Base") != null)
        {
            _base = transform.Find("Base");
        }
        // Each call adds a new collider per piece, so these run once here and not in Init.
        SetAllTag();
        SetObstacleTag();
        SetBaseTag();
    }
    private void Start()
    {
        colorTable = GameData.getRecords("Colors", null);
        InitModelColor(LevelManager.instance.RandomNum);
    }

    public void Init(int ObstacleNumber)
    {
        InitObstacle();
        RandomInitObstacle(ObstacleNumber);
    }


    private void SetAllTag()
    {
        if(all == null)
        {
            return;
        }
        // Every All child needs a MeshRenderer, or GetComponent returns null and the shadow lines
        // throw.
        for (int i = 0; i < all.childCount; i++)
        {
            all.GetChild(i).tag = "Obstacle";
            all.GetChild(i).GetComponent<MeshRenderer>().receiveShadows = false;
            all.GetChild(i).GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            all.GetChild(i).gameObject.AddComponent<BoxCollider>();
        }
    }



    private void SetObstacleTag()
    {
        if(obstacle == null)
        {
            return;
        }
        for (int i = 0; i < obstacle.childCount; i++)
        {
            obstacle.GetChild(i).tag = "Model";
            obstacle.GetChild(i).GetComponent<MeshRenderer>().receiveShadows = false;
            obstacle.GetChild(i).GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            MeshCollider meshCollider = obstacle.GetChild(i).gameObject.AddComponent<MeshCollider>();
            meshCollider.convex = true;
        }
    }

    /// <summary>
    /// Only the child named mid is set up; other Base children keep their tag and get no collider.
    /// </summary>
    private void SetBaseTag()
    {
        if(_base == null)
        {
            return;
        }
        if(_base.Find("mid") == null)
        {
            return;
        }
        Transform trans = _base.Find("mid");
        trans.tag = "Model";
        MeshRenderer mr = trans.GetComponent<MeshRenderer>();
        mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        mr.receiveShadows = false;
        MeshCollider meshCollider =trans.gameObject.AddComponent<MeshCollider>();
        meshCollider.convex = true;
    }
    /// <summary>
    /// Indexes are drawn with repeats, so number is an upper bound: with 10 pieces and number 3,
    /// one to three pieces end up hidden. Zero or less hides none.
    /// </summary>
    private void RandomInitObstacle(int number)
    {
        if (all == null || all.childCount == 0)
        {
            return;
        }
        for (int i = 0; i < number; i++)
        {
            int index = Random.Range(0, all.childCount);
            all.GetChild(index).gameObject.SetActive(false);
        }
    }

    private void InitObstacle()
    {
        // Reactivates the whole model first, so pieces hidden by an earlier RandomInitObstacle
        // come back before a new set is hidden.
        gameObject.SetActive(true);
        transform.eulerAngles = Vector3.zero;
        if(all == null)
        {
            return;
        }
        for(int i = 0;i<all.childCount;i++)
        {
            all.GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// randomNum indexes the Colors rows from zero, and each BlockColor and BaseColor cell holds
    /// r|g|b in 0 to 255. All gets the block color, while Base and Obstacle share the base color.
    /// </summary>
    public void InitModelColor(int randomNum)
    {
        string[] blockColor = colorTable[randomNum]["BlockColor"].Split('|');
        string[] baseColor = colorTable[randomNum]["BaseColor"].Split('|');

        Material blockMaterial = Resources.Load<Material>("Materials/Block");
        Material baseMaterial = Resources.Load<Material>("Materials/Base");

        if (all != null)
        {
            ChangeMaterialColor(all, blockColor, blockMaterial,"block");
        }
        if (_base != null)
        {
            ChangeMaterialColor(_base, baseColor, baseMaterial,"base");
        }
        if (obstacle != null)
        {
             ChangeMaterialColor(obstacle, baseColor, baseMaterial,null);
        }
    }
    private void ChangeMaterialColor(Transform baseChild, string[] colorArray, Material childMaterial,string particleName)
    {
        // Needs at least three numeric parts; "255|128|0" gives Color(1, 0.502, 0).
        float r = float.Parse(colorArray[0]);
        float g = float.Parse(colorArray[1]);
        float b = float.Parse(colorArray[2]);
        Color color = new Color(r / 255, g / 255, b / 255);
        childMaterial.color = color;
        for (int i = 0; i < baseChild.childCount; i++)
        {
            baseChild.GetChild(i).GetComponent<MeshRenderer>().material = childMaterial;
        }
        // Obstacle passes null, so only the block and base groups recolor their effects.
        if (particleName != null)
        {
            EffectsManager.instance.ChangeEffectsColor(particleName, color);
        }
    }
}
