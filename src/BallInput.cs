/*
 * Turns a pointer press into a shot when GameManager allows one, then disarms shooting until other
 * code sets IsBallShoot again. The first shot of a game also closes the UI, logs start events and
 * starts a half-second timer that ends invincibility.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BallInput : MonoBehaviour,IPointerDownHandler {


public void OnPointerDown(PointerEventData eventData)
{
      if (GameManager.instance.IsBallShoot) {
            BallManager.instance.ShootBall();
            GameAnimation.BallAnimation();
            GameManager.instance.IsBallShoot = false;
            SoundManager.instance.MainSourcePlay("ShootBall");
            if (GameManager.instance.GameStart) {
                UIHandler.instance.CloseUI();
                GameManager.instance.GameStart = false;
                FacebookEvent.instance.ClickStart();
                GameAnalyticsEvent.instance.ClickStartEvent();
                // The coroutine runs on this component, so deactivating or destroying its object
                // within 0.5 s stops it and leaves IsInvincible unchanged.
                StartCoroutine(InvincibleTime());
            }
        }
}


    IEnumerator InvincibleTime() {
        yield return new WaitForSeconds(0.5f);
        GameManager.instance.IsInvincible = false;
    }


}
