// Stand-in for the ad plug-in's AdsManager (AdMob, Unity Ads, Heyzap): it serves no ads. It keeps what was
// initialised, whether the banner shows and which ads were shown, and prints each call.
using System;
using System.Collections.Generic;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();
	public static bool BannerAtLeft;
	public readonly List<string> initialised = new List<string>(), shown = new List<string>();
	public bool bannerShown;

	void Init(string ad, string id) { initialised.Add(ad); Console.WriteLine("ads: init " + ad + " " + id); }
	void Show(string ad) { shown.Add(ad); Console.WriteLine("ads: show " + ad); }

	public void initAdmobBanner(string id) => Init("banner", id);
	public void initAdmobInterstitial(string id) => Init("interstitial", id);
	public void InitUnityadd(string id) => Init("unity", id);
	public void InitHeyzap(string id) => Init("heyzap", id);
	public void RequestRewardBasedVideo(string id) => Init("rewarded video", id);
	public void HideAdmobInterstitial() => Console.WriteLine("ads: hide interstitial");
	public void showBanner() { bannerShown = true; Console.WriteLine("ads: banner shown" + (BannerAtLeft ? " at left" : "")); }
	public void hideBanner() { bannerShown = false; Console.WriteLine("ads: banner hidden"); }
	public void ShowInterstitail() => Show("interstitial");
	public void showHeyzapUnity() => Show("heyzap/unity");
	public void showUnityAdmob() => Show("unity/admob");
	public void showUnityHeyzap() => Show("unity/heyzap");
}
