/*
 * Caches this Animator statically and hashes three trigger names, then fires those triggers on
 * request through Instance.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public static Test Instance;

	private static Animator thisAnimator;
	
	private int Idle;
	private int takeAim;
	private int Shoot;

	// Use this for initialization
	void Awake () {
		
		Instance = this;
		thisAnimator = GetComponent<Animator> ();


	}

	void Start () {
		
		// The hashes are set in Start, so a trigger fired before Start runs uses an id of 0.
		Idle = Animator.StringToHash ("Idle");
		takeAim = Animator.StringToHash ("TakeAim");
		Shoot = Animator.StringToHash("Shoot");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnIdle()
	{
		thisAnimator.SetTrigger (Idle);
	}

	public void OnTakeAim()
	{
		thisAnimator.SetTrigger (takeAim);
	}

	public void OnShoot()
	{
		thisAnimator.SetTrigger (Shoot);
	}


}
