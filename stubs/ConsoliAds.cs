// Stand-in for the ConsoliAds ad SDK: it shows no ad and loads none, and says so.
using System;

public class ConsoliAds {
	public static ConsoliAds Instance = new ConsoliAds();

	public void initialize(bool userConsent) => Console.WriteLine("[ads] initialize");

	public void ShowInterstitial(int sceneIndex) => Console.WriteLine("[ads] interstitial " + sceneIndex + ": no ad shown");

	public void LoadRewarded(int sceneIndex) => Console.WriteLine("[ads] rewarded " + sceneIndex + ": none loaded");
}
