/*
 * Activates Google Play Games and keeps the sign-in and sign-out buttons and the player image in
 * step with authentication. The static once flag lasts across scene loads, so Awake tries an
 * automatic sign-in only the first time; later it just refreshes the UI when already signed in.
 * The public methods sign in, sign out, or open the leaderboard or achievements screen, signing in
 * first when needed.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class playservices : MonoBehaviour {

	public GameObject signInBtn,signOutBtn;

	public Sprite defaultImg;
	public RawImage userLoggedImg;

	private string leaderboard = "LEADERBOARD_ID"; 
	// Use this for initialization
	private static bool once = true;
	void Awake () {
		PlayGamesPlatform.Activate();
		if (once || PlayGamesPlatform.Instance.IsAuthenticated ()) {
			if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
				signOutBtn.SetActive (true);
				signInBtn.SetActive (false);
				userLoggedImg.texture = Social.localUser.image;
			} else {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						signOutBtn.SetActive (true);
						signInBtn.SetActive (false);
						userLoggedImg.texture = Social.localUser.image;
					} else {
						signOutBtn.SetActive (false);
						signInBtn.SetActive (true);
					}
				});
			}
			once = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void signInFtn(){
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				signOutBtn.SetActive(true);
				signInBtn.SetActive(false);
				userLoggedImg.texture = Social.localUser.image;
			} else{
				Debug.Log ("Login failed for some reason");
				signOutBtn.SetActive(false);
				signInBtn.SetActive(true);
			}
		});
	}


	/// <summary>
	/// Casting Social.Active works because Activate in Awake made Play Games the active social
	/// platform.
	/// </summary>
	public void signOutFtn(){
		((PlayGamesPlatform)Social.Active).SignOut ();
		Debug.Log ("Loged out");
		userLoggedImg.texture = defaultImg.texture;
		signOutBtn.SetActive (false);
		signInBtn.SetActive (true);
	}
	public void showLeaderboardFtn(){
		if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
			Social.ShowLeaderboardUI ();
		} else {
			// If this sign-in fails nothing is shown and the buttons are left as they were.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowLeaderboardUI ();
				}
			});
		}
	}
	public void showAchievementftn(){
		if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
			Social.ShowAchievementsUI ();
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowAchievementsUI ();
				}
			});
		}
	}
}
