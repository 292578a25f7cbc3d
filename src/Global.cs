/*
 * Holds shared static references and flags; OnStart marks all four mode keys as "NotSelected"
 * while flag is true, then clears flag.
 */
using UnityEngine;

public class Global{
	public static UISlider POWER_SLIDER;
	public static bool CAN_SWIPE;
	public static Transform TARGET;
	public static Animation PARTICLE;
	public static       bool flag = true;
	public static void OnStart()
	{
		if(flag)
		{
			PlayerPrefs.SetString("LivesRemain", "NotSelected");
			PlayerPrefs.SetString("UnderMin", "NotSelected");
			PlayerPrefs.SetString("UmissUloose", "NotSelected");
			PlayerPrefs.SetString("Tutorial", "NotSelected");
			flag = false;
		}
	}
}
