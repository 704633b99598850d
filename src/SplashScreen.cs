/*
 * Plays the logo animation and, when it finishes, creates the lasting manager objects and loads
 * the Game scene two seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SplashScreen : MonoBehaviour
{

    Image logo;
    public GameObject saveData;
    public GameObject adsManager;
    public GameObject sdkManager;
    public GameObject firebase;

    void Start()
    {
        // Needs a child named Logo with an Image.
        logo = transform.Find("Logo").GetComponent<Image>();
        GameAnimation.LogoAnimation(logo, Init);
    }

    void Init()
    {
        // Each Instantiate runs that object's Awake at once; their Start methods run later.
        Instantiate(saveData);
        Instantiate(sdkManager);
        Instantiate(firebase);
        Instantiate(adsManager);
        StartCoroutine(LoadGame());
    }

    IEnumerator LoadGame()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Game");
    }
}
