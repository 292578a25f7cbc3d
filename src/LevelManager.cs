/*
 * Spawns the first ball on Awake; in timed mode it counts whole seconds down from timer and raises
 * isGameOver once at zero.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public TextMesh BallLeft;
	public TextMesh TimerControl;

	public static float timer, startTime, getTimeValue;
	public static Transform currentBall;
	public Transform ballRef;
	bool onetime;

	void Awake(){
		onetime = true;
		currentBall = PoolManager.Pools["Ball"].Spawn (ballRef, Vector3.zero, Quaternion.identity);
	}

	void Update()
	{
		// timer and startTime are set by UIManager when timed mode starts; until then both stay 0.
		if (PlayerPrefs.GetString ("UnderMin") == "Selected" && Time.time - startTime < timer)
		{
			TimerControl.text = ((int)(timer - (Time.time - startTime))).ToString();
		}
		// Updated in every mode; timer 60 with 15.7 s elapsed gives 44.
		getTimeValue = ((int)(timer - (Time.time - startTime)));
		if (Time.time - startTime >= timer && PlayerPrefs.GetString("UnderMin") == "Selected" && onetime)
		{
			onetime = false;
			BasketBallPlayer2.isGameOver = true;
		}
	}
}
