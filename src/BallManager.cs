/*
 * Runs the ball side of play through a single shared instance and a pool of ball objects. Start
 * must run first: it creates the "Ball" pool under a new "BallPool" object, finds the camera and
 * launch marker the other methods use, and applies the skin named in the "Image" column of the
 * player's current "Ball" record. ShootBall takes a ball from the pool and launches it, and
 * Restore hands it back and parks it at the launch marker. Skin and mode changes apply to the
 * objects the pool's queue returns and to the marker.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 小球管理，负责小球对战方式相关的控制和对象池操作
/// </summary>
public class BallManager : MonoBehaviour 
{
	/// <summary>
	/// Awake assigns this only while it is null, so a second BallManager leaves the first as the
	/// instance.
	/// </summary>
	public static BallManager instance = null;
	Transform _camera;
	Transform ballPosition;
	int startCount = 15;
	float ballSpeed = 30f;

	private void Awake() 
	{
		if (instance == null)
        {
			instance = this;
        }
			
	}
	private void Start() 
	{
		new PoolManager();
		Dictionary<string, string> ballInfo = GameData.getRecord("Ball", SaveData._instance.player.CurrentUseBall.ToString());

		_camera = GameObject.Find("Main Camera").transform;
		ballPosition = GameObject.Find("BallPosition").transform;
		GameObject ballPool = new GameObject("BallPool");
		
		PoolManager.instance.CreatePool("Ball", null, null);
		PoolManager.instance.GetPool("Ball").Init(Resources.Load<GameObject>("Prefabs/Ball"), ballPool.transform, startCount);

		ChangeBallSprites(ballInfo["Image"]);
    }
	/// <summary>
	/// 射出小球
	/// </summary>
	public void ShootBall() 
	{
		GameObject ball = PoolManager.instance.GetPool("Ball").Get();
		// Restore sets the trail time to 0, so it is set back to 1 second here.
		ball.GetComponent<TrailRenderer>().time = 1f;
		ball.SetActive(true);
		Rigidbody ballRigidbody = ball.GetComponent<Rigidbody>();
		// With ballSpeed 30 the ball moves at (-30, 0, 0).
		ballRigidbody.velocity = Vector3.left * ballSpeed;
	}
	/// <summary>
	/// 小球回收
	/// </summary>
	/// <param name="ball"></param>
	public void Restore(GameObject ball) 
	{
		PoolManager.instance.GetPool("Ball").Restore(ball);
		ball.SetActive(false);
		// The trail time is zeroed before the ball is moved back to the launch marker.
		ball.GetComponent<TrailRenderer>().time = 0;
		ball.transform.position = ballPosition.position;
	}

	/// <summary>
	/// 改变小球的皮肤
	/// </summary>
	/// <param name="spritesName"></param>
	public void ChangeBallSprites(string spritesName) 
	{
		GameObject[] ballArr = PoolManager.instance.GetPool("Ball").ReturnObjectQueue().ToArray();

		for (int i = 0; i < ballArr.Length; i++)
		{
			// The skin goes on each ball's first child, loaded from "Sprites/" plus the given
			// name.
			ballArr[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + spritesName);
		}
		ballPosition.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + spritesName);
	}
	/// <summary>
	/// 根据对战方式调整小球和FixedCamera的位置
	/// </summary>
	/// <param name="isOneModel"></param>
	public void ChangePosition(bool isOneModel) 
	{
		if (isOneModel)
        {
			_camera.position = new Vector3(3.71f,1.54f,0);
			ballPosition.position = new Vector3(2.47f, 0.15f, 0);
		}
        else
        {
			_camera.position = new Vector3(4.91f, 2.2f, 0);
			ballPosition.position = new Vector3(3.13f, 0.15f, 0);
		}
		// Pooled balls are moved to the new marker position so they start from it.
		GameObject[] ballArr = PoolManager.instance.GetPool("Ball").ReturnObjectQueue().ToArray();
		for (int i = 0; i < ballArr.Length; i++)
		{
			ballArr[i].transform.position = ballPosition.position;
		}
	}

	#region ShowBallPosition--小球初始位置、未发射状态下的显示和隐藏
	public Transform GetBallPosition() 
	{
		return ballPosition;
	}
	public void ShowBallPosition() 
	{
		ballPosition.gameObject.SetActive(true);
	}
	public void CloseBallPosition() 
	{
		ballPosition.gameObject.SetActive(false);
	}
    #endregion
}
