/*
 * Publishes its own transform as Global.TARGET on Awake, for the camera and shooter.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	
	void Awake () {
		Global.TARGET = transform;
	}
}
