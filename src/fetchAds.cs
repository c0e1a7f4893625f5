using UnityEngine;

public class fetchAds : MonoBehaviour {


	[SerializeField]
	private string BannerId;

	[SerializeField]
	private string InterstitialId;

	[SerializeField]
	private string unityid;

	[SerializeField]
	private string heyzappid;

	[SerializeField]
	private string AppLovin_sdk_Key = "YOUR_APPLOVIN_SDK_KEY";

	public static bool initializeOnce = true; //for initialize ads for once

	//set the ids which comes from parent object like calling a function from parent class
	void Awake()
	{
		//for unknown error
		AdsManager manager = AdsManager.Instance;
		// The flag is static, so it survives scene loads. The ad SDKs, the banner side and the
		// timeScale reset happen only in the first Awake of the app run.
		if(initializeOnce)
		{
			//Timescale reset
			Time.timeScale = 1;

			//Banner position on screen
			AdsManager.BannerAtLeft = true;

			//creating banner
			AdsManager.Instance.initAdmobBanner (BannerId);

			//creating interstitial
			AdsManager.Instance.initAdmobInterstitial (InterstitialId);

			//creating Unity video ad
			AdsManager.Instance.InitUnityadd (unityid);

			//creating Heyzap interstitial
			AdsManager.Instance.InitHeyzap(heyzappid);

			//loading reward based video
			AdsManager.Instance.RequestRewardBasedVideo ("YOUR_REWARDED_AD_UNIT_ID");

			initializeOnce = false;
		}
	}
}
