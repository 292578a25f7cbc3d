/*
 * Turns an upward drag into a shot. OnPress records the start point, OnDrag updates the power
 * slider and may fire early, and SwipeIt computes power and sideways aim and raises onSwipe.
 * isSwiped stops the release from firing a second shot after a drag has already fired one.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {
	public delegate void OnSwipe (float shootPower,float rightAngle);
	public static event OnSwipe onSwipe;

	public float bestSwipe = 0;
	private Vector2 startPos;
	private Vector2 endPos;
	private Vector2 difference;
	private bool isDrag;
	
	private float nextSwipe = 0;
	private bool isSwiped;
	private float shootPower;
	private float rightAngle;
	
	void Start () {
	
	}

	private void OnDrag(Vector2 delta){
		if (!isDrag) {
			return;
		}
		
		endPos = Input.GetTouch(0).position;
		difference = endPos-startPos;
		
		// Power is the drag's percentage of screen height divided by bestSwipe; with bestSwipe 30,
		// a drag of 30% gives 1.
		shootPower = 100 * difference.y/Screen.height/bestSwipe;
		shootPower = Mathf.Clamp(shootPower,0,1.5f);
		if (Global.CAN_SWIPE) {
			// Power 0..1 maps to 0..0.5 on the slider and above 1 to 0.5..1, so 1.2 shows 0.7.
			Global.POWER_SLIDER.sliderValue = shootPower>1?shootPower-1+0.5f:shootPower*0.5f;
		}
		// An early shot needs 1 s since the press and a slider value above 0.2, which means power
		// above 0.4.
		if (Time.time > nextSwipe && Global.CAN_SWIPE && Global.POWER_SLIDER.sliderValue > 0.2f) {
			shootPower = Mathf.Clamp(shootPower,0.75f,1.15f);
			isDrag = false;
			
			isSwiped = true;
			SwipeIt();
		}
		
	}
	
	private void OnPress(bool flag){
		if (flag) {
			isSwiped = false;
			isDrag = true;
			nextSwipe = Time.time + 1;
			startPos = Input.GetTouch(0).position;
		} else {
			isDrag = false;
			endPos = Input.GetTouch(0).position;
			difference = endPos-startPos;
			
			if (!isSwiped) {
				if (Global.CAN_SWIPE) {
					SwipeIt ();
				}
			}
		}
	}
	
	private void SwipeIt(){
		// Only upward drags longer than 5% of the screen height fire.
		if (difference.y> 0.05*Screen.height) {
			shootPower = 100 * difference.y/Screen.height/bestSwipe;
			shootPower = Mathf.Clamp(shootPower,0.75f,1.15f);
			// This equals difference.x/width: on a 1000 px screen, 100 px right gives 0.1 and 100
			// px left gives -0.1, clamped to ±0.4.
			rightAngle =(Screen.width+difference.x)/Screen.width;
			rightAngle = rightAngle>1?rightAngle-1:-1+rightAngle;
			rightAngle = Mathf.Clamp(rightAngle,-0.4f,0.4f);
			if (onSwipe != null) {
				if(Global.CAN_SWIPE)
					onSwipe(shootPower,rightAngle);
			}
		}
	}
}
