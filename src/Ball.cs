/*
 * Each frame, checks what the flying ball has reached by casting rays leftward from BallManager's
 * reported ball position, then applies the result. Breaking an obstacle scores and re-arms
 * shooting; hitting a Model or AirWall ends the game unless GameManager reports invincibility. The
 * rays are as long as the ball's distance from that position, so they sweep the whole path
 * travelled so far. Every handled hit ends by handing the ball back to BallManager.Restore.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
    Transform ball;
    RaycastHit ballHit1;
    RaycastHit ballHit2;
    RaycastHit ballHit3;
    /// <summary>
    /// Caches its transform, applies the trail for the player's current ball, then deactivates
    /// itself; Update, and so detection, runs only while the object is active.
    /// </summary>
    void Start() {
        this.ball = this.transform;
        EffectsManager.instance.ChangeTrail(SaveData._instance.player.CurrentUseBall);
        this.gameObject.SetActive(false);
    }

    void ColliderDetection() {
        // Example: a ball 3 units from the reported position gives rays 3 units long, so anything
        // within 3 units to the left of that point can be hit.
        float ballMoveToBlockDistance = (ball.position - BallManager.instance.GetBallPosition().position).magnitude;
        bool leftballCast = Physics.Raycast(BallManager.instance.GetBallPosition().position, Vector3.left, out ballHit1, ballMoveToBlockDistance);
        // The two tilted rays lean slightly toward +z and -z to catch obstacles that the straight
        // ray passes by.
        bool leftTiltballCast = Physics.Raycast(BallManager.instance.GetBallPosition().position, new Vector3(-1, 0, 0.03f), out ballHit2, ballMoveToBlockDistance);
        bool leftInverseTiltballCast = Physics.Raycast(BallManager.instance.GetBallPosition().position, new Vector3(-1, 0, -0.03f), out ballHit3, ballMoveToBlockDistance);
        // An obstacle on any ray wins, checked straight, then +z, then -z. The straight hit counts
        // only when no ray finds an obstacle but all three hit something; otherwise nothing
        // happens this frame.
        if (leftballCast && ballHit1.transform.tag == "Obstacle") {
            IsCollider(ballHit1);
        }
        else if (leftTiltballCast && ballHit2.transform.tag == "Obstacle") {
            IsCollider(ballHit2);
        }
        else if (leftInverseTiltballCast && ballHit3.transform.tag == "Obstacle") {
            IsCollider(ballHit3);
        }
        else if (leftballCast && leftTiltballCast && leftInverseTiltballCast) {
            IsCollider(ballHit1);
        }
    }

    void IsCollider(RaycastHit colliderRaycastHit) {
        // Copies the hit object's tag onto this ball, and the branches below read it back.
        this.tag = colliderRaycastHit.transform.tag;
        if (this.tag == "Model"  && !GameManager.instance.IsInvincible) {
            Vibration.Vibrate(200);
            EffectsManager.instance.DirtyMarkEffects(true, new Vector3(colliderRaycastHit.point.x + 0.06f, colliderRaycastHit.point.y + 0.06f, 0f));
            UIHandler.instance.GameOver();
        }
        else if (this.tag == "Obstacle") {
            Vibration.Vibrate(100);
            GameManager.instance.AddDestroyObstaclesNumber();
            GameManager.instance.AddScore();
            GameManager.instance.IsBallShoot = true;
            UIHandler.instance.ShowCurrentProgressOrLevelNumber(GameManager.instance.DestroyObstaclesNumber, LevelManager.instance.VictoryConditions);
            colliderRaycastHit.transform.gameObject.SetActive(false);
            EffectsManager.instance.BlockEffectPlay(colliderRaycastHit.transform.position);
            EffectsManager.instance.PlayAnimatorEffect(colliderRaycastHit.transform.position);
            SoundManager.instance.SourcePlay("BrokenBricks");
            GameManager.instance.GameVictory();
        }
        else if (this.tag == "AirWall"  && !GameManager.instance.IsInvincible) {
            Vibration.Vibrate(200);
            UIHandler.instance.GameOver();
        }
        // While invincible, shooting is re-armed whatever was hit, so a Model or AirWall hit just
        // returns the ball.
        if(GameManager.instance.IsInvincible) {
            GameManager.instance.IsBallShoot = true;
        }
        BallManager.instance.Restore(this.ball.gameObject);
    }

    void Update() {
        ColliderDetection();
    }
}
