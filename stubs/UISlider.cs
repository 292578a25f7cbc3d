// Stand-in for NGUI's slider: the value that the power bar shows.
using UnityEngine;

public class UISlider : MonoBehaviour {
	public float sliderValue;
}
