using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// Tweens of the splash logo, the waiting ball and the victory panel.
public static class GameAnimation
{
    // Fades the logo in, holds it, then calls callback.
    public static void LogoAnimation(Image logo, TweenCallback callback)
    {
        logo.color = new Color(1, 1, 1, 0);
        DOTween.Sequence()
            .Append(logo.DOColor(Color.white, 1f))
            .AppendInterval(0.5f)
            .AppendCallback(callback);
    }

    // The waiting ball pops back in after a shot.
    public static void BallAnimation()
    {
        Transform ball = BallManager.instance.GetBallPosition().GetChild(0);
        ball.localScale = Vector3.zero;
        ball.DOScale(Vector3.one, 0.2f);
    }

    // Brings the victory panel in; NextLevel becomes interactable only when it is done.
    public static void GameVictoryAnimation(Transform panel)
    {
        float seconds = 0.3f;
        Transform content = panel.GetChild(0);
        content.DOScale(Vector3.one, seconds);
        ChangeColor(content, Color.white, seconds);
        DOTween.Sequence().AppendInterval(seconds).AppendCallback(() =>
        {
            UIHandler.instance.IsNextLevelInteractable(true);
        });
    }

    // Run with StartCoroutine after a continue: shooting is allowed at once, the waiting ball
    // flickers, then invincibility ends.
    public static IEnumerator ResurrectionFlicker()
    {
        GameManager.instance.IsBallShoot = true;
        GameObject ball = BallManager.instance.GetBallPosition().GetChild(0).gameObject;
        for (int i = 0; i < 6; i++)
        {
            ball.SetActive(!ball.activeSelf);
            yield return new WaitForSeconds(0.1f);
        }
        ball.SetActive(true);
        GameManager.instance.IsInvincible = false;
    }

    // Tweens every text and image under target, target included.
    public static void ChangeColor(Transform target, Color colour, float seconds)
    {
        Graphic[] graphics = target.GetComponentsInChildren<Graphic>(true);
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].DOColor(colour, seconds);
        }
    }
}
