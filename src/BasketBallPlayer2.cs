/*
 * Positions the shooter, keeps the held ball at the hand point, and on a swipe throws it with a
 * computed launch velocity. OnSwipe, subscribed in OnEnable, calls ShootTheBall only while
 * BallScript.isReady is true. ShootTheBall stores power and aim, starts the aim animation and runs
 * Detach, which releases the ball 0.3 s later with a velocity from GetVelocity. One second after
 * the swipe, GenerateBall spawns a fresh ball from the pool and resets the camera. Whenever
 * changePlayerPos is set, Update moves the player to the next stand point; every frame it turns
 * the player toward Target.
 */
using UnityEngine;
using System.Collections;

public class BasketBallPlayer2 : MonoBehaviour {
	
	public Transform initialBallTransform;

	private Transform currentBall;

	public Transform Target;
	public static BasketBallPlayer2 instance;
	/// <summary>
	/// While true, Update pins currentBall to initialBallTransform every frame; Detach clears it so
	/// physics can move the ball.
	/// </summary>
	bool isParented = true;
	public static bool isGameOver;
	public bool changePlayerPos;
	public Transform[] BBPlayerPositions;
	/// <summary>
	/// Index into BBPlayerPositions that cycles 0 to 4, so the array needs at least five entries.
	/// </summary>
	int difficultyIncrementor = 0;
	Animation playerAnimation;
	public UISlider powerSlider;
	public Transform ballRef;

	void Start () {
		BallScript.isReady = true;
		currentBall = LevelManager.currentBall;
		changePlayerPos = true;
		instance = this;
		isGameOver = false;
		Global.POWER_SLIDER = powerSlider;
	}

	void OnEnable() {
		TouchInput.onSwipe += OnSwipe;
	}
	
	void OnDisable() {
		TouchInput.onSwipe -= OnSwipe;
	}
	void Update () {
		if (changePlayerPos)
		{
			// The stand point is shifted after use, so the next visit to the same index starts
			// from a new spot: index 0 moves 1 unit back along its local z, odd indices 2.5 right,
			// even indices 2.5 left.
			transform.position = BBPlayerPositions[difficultyIncrementor].position;
			if (difficultyIncrementor == 0)
			{
				BBPlayerPositions[difficultyIncrementor].Translate(0, 0, -1);
			}
			else if (difficultyIncrementor % 2 != 0)
			{
				BBPlayerPositions[difficultyIncrementor].Translate(2.5f, 0, 0);
			}
			else if (difficultyIncrementor % 2 == 0)
			{
				BBPlayerPositions[difficultyIncrementor].Translate(-2.5f, 0, 0);
			}

			difficultyIncrementor += 1;
			// The index wraps after 4, for example 4 becomes 5 and then 0.
			if (difficultyIncrementor == 5)
			{
				difficultyIncrementor = 0;
			}
			changePlayerPos = false;

			MyCamera.instance.Reset (new Vector3 (transform.position.x, transform.position.y + 7, transform.position.z));
		}
		transform.LookAt (Target);
		if (isParented) {
			currentBall.position = initialBallTransform.position;
		}
	}
	
	/// <summary>
	/// Starts from the given angle, lowers it by power error and sideways aim, clamps it to 45..50
	/// degrees, and solves v = sqrt(d*g/sin 2θ) over a distance corrected for height; for example,
	/// power 1 with aim 0 keeps 50 degrees.
	/// </summary>
	Vector3 GetVelocity(Transform currentTransform,Transform target,float angle){
		float dev = angle*Mathf.Abs(shootPower-1);
		Vector3 currVelocity = target.position - currentTransform.position;
		float distance = currVelocity.magnitude;
		angle-=dev;
		angle-= angle*Mathf.Abs(rightAngle);
		
		// Power 1.05 gives dev 2.5 and angle 47.5; this branch then subtracts 20 to reach 27.5,
		// which the clamp raises to 45.
		if(shootPower>1.03f || shootPower<0.95f){
			angle-=20;
		}
		angle = Mathf.Clamp(angle,45,50);
		
		float diff  =  currVelocity.y+0.3f;
		
		float angleInRadians = angle*Mathf.Deg2Rad;
		
		// The height difference plus 0.3 becomes extra horizontal distance, and y is replaced so
		// that the normalized direction rises at roughly θ.
		distance+=diff/Mathf.Tan(angleInRadians);
		currVelocity.y = distance*Mathf.Tan(angleInRadians);
		// Aim beyond ±0.1 bends x. Offsets larger than 1 unit are scaled by half the aim, with the
		// sign flipped when the ball is at positive x; smaller offsets get 6*rightAngle added.
		if(rightAngle>0.1 || rightAngle<-0.1){
			if(currVelocity.x>1 || currVelocity.x<-1){
				currVelocity.x+= currentTransform.position.x>0?currVelocity.x*-rightAngle*0.5f:currVelocity.x*rightAngle*0.5f;
			}else{
				currVelocity.x+=6*rightAngle;
			}
		}
		float velocity = Mathf.Sqrt(Mathf.Abs(distance*Physics.gravity.y)/Mathf.Sin(2*angleInRadians));
		// At 50 degrees this adds 50/45-0.75, about 0.36.
		if(angle>45){
			velocity+=angle/45-0.75f;
		}
		// Outside 0.9..1.08 the speed changes by 40% of the power error, otherwise by 5%: power
		// 1.15 gives +6%, power 1.05 gives +0.25%.
		if(shootPower >1.08f || shootPower<0.9f){
			velocity += velocity*0.4f*(shootPower-1);
		}else{
			velocity += velocity*0.05f*(shootPower-1);
		}
		return velocity*currVelocity.normalized;
	}

	/// <summary>
	/// Written by ShootTheBall before Detach runs, then read by GetVelocity.
	/// </summary>
	private float shootPower = 0;
	private float rightAngle = 0;
	void ShootTheBall(float shootPower,float rightAngle){
		Global.CAN_SWIPE = false;
		this.shootPower = shootPower;
		this.rightAngle = rightAngle;
		GetComponent<Animator>().SetBool("takeAim",true);
		StartCoroutine(Detach());

		MyCamera.instance.Follow();
		// Called by name 1 s later, after Detach's 0.3 s release has happened.
		Invoke("GenerateBall",1);
	}

	void GenerateBall(){
		GetComponent<Animator>().SetBool("takeAim",false);
		Global.CAN_SWIPE = true;
		// currentBall is replaced, and the thrown ball stays in the scene.
		currentBall = PoolManager.Pools["Ball"].Spawn (ballRef, initialBallTransform.position, Quaternion.identity);
		isParented = true;
		currentBall.GetComponent<Rigidbody>().isKinematic = true;
		currentBall.position = initialBallTransform.position;
		MyCamera.instance.Reset(new Vector3 (transform.position.x, transform.position.y + 7, transform.position.z));
	}
	void OnSwipe (float shootPower, float rightAngle) {
		if (BallScript.isReady) {
			ShootTheBall(shootPower,rightAngle);
			Global.CAN_SWIPE = false;
		// Clearing isReady blocks further shots until it is set true again.
		BallScript.isReady = false;
		}
	}
	
	public IEnumerator Detach(){
		yield return new WaitForSeconds(0.3f);
		isParented = false;
		currentBall.GetComponent<Rigidbody>().isKinematic = false;
		// The ball is moved 6 units above the player before launch, so GetVelocity measures from
		// that point.
		currentBall.position = new Vector3(transform.position.x,transform.position.y+6,transform.position.z);
		currentBall.GetComponent<Rigidbody>().velocity = GetVelocity(currentBall, Global.TARGET, 50);
		currentBall.GetComponent<Rigidbody>().AddTorque(-1,0,-1,ForceMode.Impulse);
	}
}
