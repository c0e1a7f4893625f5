/*
 * Checks the platform services: ad setup, Play Games sign-in with its buttons, leaderboard and
 * achievements, and in-app purchases through OpenIAB. World resets the run-once flags, the Play
 * Games instance and the purchase events before each test, so every test sees a first start. What
 * the services did is read from the AdsManager records, the Play Games progress and the console
 * output captured by Printed.
 */
using GooglePlayGames;
using OnePF;
using UnityEngine;
using Xunit;

public class ServicesTests : World
{
	[Fact]
	public void AdsAreSetUpOncePerRun()
	{
		Make<fetchAds>();
		Run(0.1f);
		// This second fetchAds finds setup already done and starts no second round of
		// initialisation.
		Make<fetchAds>();
		Run(0.1f);
		Assert.True(AdsManager.BannerAtLeft);
		// Each ad kind is initialised exactly once, in this order.
		Assert.Equal(new[] { "banner", "interstitial", "unity", "heyzap", "rewarded video" }, AdsManager.Instance.initialised);
	}

	[Fact]
	public void SignInAtStartThenSignOutAndInSwapTheButtons()
	{
		playservices services = Make<playservices>();
		Run(0.1f);
		// Sign-in at start succeeds, so the sign-out button shows.
		Assert.True(services.signOutBtn.activeSelf && !services.signInBtn.activeSelf);
		services.signOutFtn();
		Assert.True(services.signInBtn.activeSelf && !services.signOutBtn.activeSelf);
		// The leaderboard still opens after signing out.
		Assert.Contains("leaderboards", Printed(services.showLeaderboardFtn));
		services.signOutFtn();
		// Signing in again brings back the sign-out button and loads the user's picture.
		services.signInFtn();
		Assert.True(services.signOutBtn.activeSelf && !services.signInBtn.activeSelf);
		Assert.NotNull(services.userLoggedImg.texture);
		Assert.Contains("achievements", Printed(services.showAchievementftn));
	}

	[Fact]
	public void RefusedSignInShowsNothing()
	{
		// With sign-in refused, the buttons stay on sign-in, nothing opens or posts, and no
		// picture is loaded.
		PlayGamesPlatform.SignInRefused = true;
		playservices services = Make<playservices>();
		Run(0.1f);
		Assert.True(services.signInBtn.activeSelf && !services.signOutBtn.activeSelf);
		string printed = Printed(() => { services.showLeaderboardFtn(); services.showAchievementftn(); services.signInFtn(); Make<gamePlayService>().postLeaderboardScoreFtn(); });
		Assert.DoesNotContain("leaderboard", printed);
		Assert.DoesNotContain("achievements", printed);
		Assert.True(services.signInBtn.activeSelf);
		Assert.Null(services.userLoggedImg.texture);
	}

	[Fact]
	public void ScoreIsPostedAfterSignInAndReachedAchievementsAreReported()
	{
		PlayGamesPlatform platform = PlayGamesPlatform.Activate();
		PlayerPrefs.SetInt("cash", 1200);
		PlayerPrefs.SetInt("totolGemCollected", 5);
		PlayerPrefs.SetString("distance3000Reached", "true");
		gamePlayService service = Make<gamePlayService>();
		service.checkAchievement();
		// Before any score is posted, checking achievements reports nothing.
		Assert.Empty(platform.progress);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 1200", Printed(service.postLeaderboardScoreFtn));
		service.checkAchievement();
		// Posting the 1200 cash as the score comes first. The check then reports both gem
		// achievements, 3 and 5, with 5 gems collected, plus the distance one, each at 100.
		Assert.Equal(new[] { "YOUR_3_GEMS_ACHIEVEMENT_ID", "YOUR_5_GEMS_ACHIEVEMENT_ID", "YOUR_DISTANCE_3000_ACHIEVEMENT_ID" }, platform.progress.Keys);
		Assert.All(platform.progress.Values, done => Assert.Equal(100, done));
	}

	static InAppMenu Store()
	{
		InAppMenu store = Make<InAppMenu>();
		Run(0.1f);
		return store;
	}

	[Fact]
	public void UnpaidPurchaseChangesNothing()
	{
		InAppMenu store = Store();
		AdsManager.Instance.showBanner();
		// Without a succeeded-purchase event, the store prints a failed purchase and changes
		// neither cash, the bundle flag nor the banner.
		string printed = Printed(() => { store.InappFtn("remove_ads"); store.InappFtn("coins_5"); });
		Assert.Contains("purchaseFailedEvent", printed);
		Assert.Equal((0, ""), (PlayerPrefs.GetInt("cash"), PlayerPrefs.GetString("bundlePurchase")));
		Assert.True(AdsManager.Instance.bannerShown);
	}

	[Fact]
	public void PaidCoinsAreCreditedAndRemoveAdsTurnsAdsOff()
	{
		InAppMenu store = Store();
		GameObject coinsVideo = new GameObject("Coins video");
		coinsVideo.transform.parent = new GameObject("store").transform;
		// A storeControls on an object named Coins video shows its purchased panel when coins are
		// bought.
		storeControls controls = coinsVideo.AddComponent<storeControls>();
		controls.coinsPurchasedPanel = new GameObject("purchased");
		controls.coinsPurchasedPanel.SetActive(false);
		PlayerPrefs.SetInt("cash", 300);
		store.InappFtn("coins_5");
		OpenIABEventManager.TestPurchaseSucceeded(new Purchase { Sku = "coins_5" });
		// coins_5 adds 5000 to the stored 300.
		Assert.Equal(5300, PlayerPrefs.GetInt("cash"));
		Assert.True(controls.coinsPurchasedPanel.activeSelf);
		AdsManager.Instance.showBanner();
		store.InappFtn("remove_ads");
		OpenIABEventManager.TestPurchaseSucceeded(new Purchase { Sku = "remove_ads" });
		// remove_ads stores the bundle flag and hides the banner.
		Assert.Equal("true", PlayerPrefs.GetString("bundlePurchase"));
		Assert.False(AdsManager.Instance.bannerShown);
	}

	[Fact]
	public void AdsAreHeldBackOnceBundlePurchased()
	{
		PlayerPrefs.SetString("bundlePurchase", "true");
		GUIManager gui = Gui("scene1", 1);
		MainMenuScript menu = Menu();
		Press(KeyCode.Escape);
		// With the bundle bought, pause and quit still open their panels, but no ad and no banner
		// is shown.
		Assert.True(gui.PausePanel.activeSelf && menu.quitPanel.activeSelf);
		menu.NoQuit();
		menu.playBtnFtn();
		gui.levelClearFtn();
		Run(2.1f);
		Assert.True(gui.levelClearPanel.activeSelf);
		gui.gameOverFtn();
		Run(0.6f);
		Assert.False(AdsManager.Instance.bannerShown);
		Assert.Empty(AdsManager.Instance.shown);
	}
}
