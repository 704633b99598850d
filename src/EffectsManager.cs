/*
 * Owns the three effect objects, found by name under it in Awake, and moves, tints and shows them;
 * it also recolours every ball trail under BallPool from a skin's record. Block and animator
 * effects appear at a position for effectTime, half a second, through a coroutine and then hide
 * again, while the dirty mark stays as it is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Ball trails and the effect objects of the Game scene.
public class EffectsManager : MonoBehaviour
{
    public static EffectsManager instance = null;

    float effectTime = 0.5f;
    GameObject dirtyMark;
    GameObject blockEffect;
    GameObject animatorEffect;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // A missing child makes Find return null, so Awake throws on .gameObject.
        dirtyMark = transform.Find("DirtyMark").gameObject;
        blockEffect = transform.Find("BlockEffect").gameObject;
        animatorEffect = transform.Find("AnimatorEffect").gameObject;
    }

    // Trail colour of a ball skin; TrailColor is "R|G|B" in 0 to 255.
    public void ChangeTrail(int ballId)
    {
        GameObject ballPool = GameObject.Find("BallPool");
        Dictionary<string, string> ballData = GameData.getRecord("Ball", ballId.ToString());
        string[] rgb = ballData["TrailColor"].Split('|');
        // Example: "255|128|0" gives 1, about 0.5 and 0.
        float r = float.Parse(rgb[0], CultureInfo.InvariantCulture) / 255;
        float g = float.Parse(rgb[1], CultureInfo.InvariantCulture) / 255;
        float b = float.Parse(rgb[2], CultureInfo.InvariantCulture) / 255;

        // true includes inactive pooled balls, so balls not yet in play get the colour too.
        TrailRenderer[] trails = ballPool.GetComponentsInChildren<TrailRenderer>(true);
        for (int i = 0; i < trails.Length; i++)
        {
            trails[i].startColor = new Color(r, g, b);
            // Each trail fades from the full colour to the same colour at alpha 0.
            trails[i].endColor = new Color(r, g, b, 0);
        }
    }

    // The mark left where a ball hit the model.
    public void DirtyMarkEffects(bool show, Vector3 position)
    {
        dirtyMark.SetActive(show);
        dirtyMark.transform.position = position;
    }

    public void BlockEffectPlay(Vector3 position)
    {
        StartCoroutine(PlayEffect(blockEffect, position));
    }

    public void PlayAnimatorEffect(Vector3 position)
    {
        StartCoroutine(PlayEffect(animatorEffect, position));
    }

    IEnumerator PlayEffect(GameObject effect, Vector3 position)
    {
        effect.transform.position = position;
        effect.SetActive(true);
        yield return new WaitForSeconds(effectTime);
        effect.SetActive(false);
    }

    // "block" tints the block effects, "base" the dirty mark.
    public void ChangeEffectsColor(string name, Color colour)
    {
        // Any other name changes nothing.
        switch (name)
        {
            case "block":
                blockEffect.GetComponent<SpriteRenderer>().color = colour;
                animatorEffect.GetComponent<SpriteRenderer>().color = colour;
                break;
            case "base":
                dirtyMark.GetComponent<SpriteRenderer>().color = colour;
                break;
        }
    }
}
