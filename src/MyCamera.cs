/*
 * Switches the camera between a fixed view behind the shooter and a follow view that trails the
 * shot toward Global.TARGET. Reset positions it relative to a point and aims at the target. Follow
 * and SmoothFollow set targetPos and start coroutines that ease smoothDamp and targetPos.y. While
 * follow is true, LateUpdate turns toward the target and lerps toward targetPos. Reset stops all
 * coroutines, cancelling any follow or shake in progress.
 */
using UnityEngine;
using System.Collections;

public class MyCamera : MonoBehaviour {
	
	public static MyCamera instance;
	Transform target;
	Vector3 targetPos;
	bool follow;
	IEnumerator smoothPosRoutine;

	Transform mTrans;
	float speed = 8;
	float smoothDamp = 0.5f;

	void Awake(){
		instance = this;
		mTrans = transform;
	}

	void Start () {
		target = Global.TARGET;
	}

	void Update () {
	
	}

	void LateUpdate(){
		if (follow) {
			
			Vector3 lookDir = target.position - mTrans.position;
			Quaternion rotation = Quaternion.LookRotation(lookDir);
			// speed*deltaTime is clamped to 1, so a long frame snaps to the target rotation
			// instead of overshooting.
			mTrans.rotation = Quaternion.Slerp(mTrans.rotation,rotation,Mathf.Clamp01(speed*Time.deltaTime));
			
			mTrans.position = Vector3.Lerp(mTrans.position,targetPos,Time.deltaTime*smoothDamp);		
			
		}
	}

	public void Reset(){
		follow = false;
		StopAllCoroutines ();
		mTrans.LookAt (Global.TARGET);
		mTrans.position -= mTrans.rotation * Vector3.forward * 6;
		mTrans.position -= mTrans.rotation * -Vector3.up * 1;
		mTrans.LookAt (Global.TARGET);
		if(Global.POWER_SLIDER)
			Global.POWER_SLIDER.sliderValue = 0;
	}

	public void Reset(Vector3 position){
		follow = false;
		StopAllCoroutines ();
		mTrans.position = position;
		mTrans.LookAt (Global.TARGET);
		// The net offset in the camera's own axes is 14 back, 0.8 right and 1 down, then the
		// camera is re-aimed.
		mTrans.position -= mTrans.rotation * Vector3.forward * 14;
		mTrans.position -= mTrans.rotation * -Vector3.right * 0.4f;
		mTrans.position -= mTrans.rotation * -Vector3.up * -1;
		mTrans.position -= mTrans.rotation * -Vector3.right * 0.4f;
		mTrans.LookAt (Global.TARGET);
		if(Global.POWER_SLIDER)
			Global.POWER_SLIDER.sliderValue = 0;
	}

	public void Follow(){
		StopCoroutine ("ShakeIt");
		targetPos = mTrans.position;
		StartCoroutine (Smooth (1,2,0.5f));
		// Over 0.5 s targetPos.y eases from 10 above the current height back down to it, while
		// smoothDamp goes from 1 to 2.
		StartCoroutine (smoothPosRoutine = SmoothPos (targetPos.y+10,targetPos.y,0.5f));
		follow = true;
	}

	public void SmoothFollow(){
		// SmoothPos is not started by name, so it is stopped by the routine it was started with.
		if (smoothPosRoutine != null)
			StopCoroutine (smoothPosRoutine);
		targetPos = Global.TARGET.transform.position;
		targetPos.y+=25;
		StartCoroutine (Smooth (0.6f,0.3f,5));
		// Sets targetPos.y to absolute heights from 25 down to -10 over 5 s, replacing the +25
		// above after the first frame.
		StartCoroutine (smoothPosRoutine = SmoothPos (25,-10,5));
		follow = true;
	}
	
	IEnumerator Smooth(float frm,float to,float time){
		float i = 0;
		float rate = 1/time;
		// i grows by deltaTime/time, so the loop lasts about time seconds; an overshoot past 1 is
		// clamped by Mathf.Lerp.
		while (i<1) {
			i+= rate*Time.deltaTime;
			
			smoothDamp = Mathf.Lerp(frm,to,i);
			
			yield return 0;
		}
	}

	IEnumerator SmoothPos(float frm,float to,float time){
		float i = 0;
		float rate = 1/time;
		while (i<1) {
			i+= rate*Time.deltaTime;
			targetPos.y = Mathf.Lerp(frm,to,i);
			yield return 0;
		}
	}

	public void Shake(){
		StopCoroutine ("ShakeIt");
		// Vibrates when "Vibration" is 0, which is also what GetInt returns for an unset key.
		if (PlayerPrefs.GetInt ("Vibration") == 0) {
			if(SystemInfo.supportsVibration)
				Handheld.Vibrate ();
		}
		StartCoroutine ("ShakeIt");
	}
	
	IEnumerator ShakeIt()
	{
		float shakeVal = 0.05f;
		float rate = 2;
		float i = 0;
		// With rate 2 the shake lasts about 0.5 s, and the offsets add up, so the camera can end
		// away from its start.
		while (i < 1) {
			i+= rate*Time.deltaTime;
			mTrans.position = new Vector3(
				mTrans.position.x + Random.Range(-shakeVal,shakeVal),
				mTrans.position.y + Random.Range(-shakeVal,shakeVal),
				mTrans.position.z + Random.Range(-shakeVal,shakeVal));
			yield return 0;
		}
	}
}
