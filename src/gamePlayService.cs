/*
 * Posts the saved "cash" value to a Google Play Games leaderboard and unlocks achievements from
 * saved progress. postLeaderboardScoreFtn reports the score and opens the leaderboard UI only
 * after a successful report, signing the user in first when needed. checkAchievement reads the
 * saved gem total and distance flags and passes each goal that is met to unLockachievementFtn,
 * which reports it at full progress only while the local user is signed in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class gamePlayService : MonoBehaviour {

	string leaderboard = "YOUR_LEADERBOARD_ID";
	string gems3Achievement = "YOUR_3_GEMS_ACHIEVEMENT_ID", gems5Achievement = "YOUR_5_GEMS_ACHIEVEMENT_ID", gems8Achievement = "YOUR_8_GEMS_ACHIEVEMENT_ID";
	string distance3000Achievement = "YOUR_DISTANCE_3000_ACHIEVEMENT_ID", distance5000Achievement = "YOUR_DISTANCE_5000_ACHIEVEMENT_ID";

	//this function is attached to the RANK button in home scene
	public void postLeaderboardScoreFtn()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
			
			
			Social.ReportScore(PlayerPrefs.GetInt("cash"), leaderboard, (bool success) => {
				if(success)
				{
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
				}
			});
		} else {
			
			// Without a session, sign-in comes first; if it fails, no score is reported and no UI
			// opens.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					
					Social.ReportScore (PlayerPrefs.GetInt ("cash"), leaderboard, (bool successful) => {
						if (successful) {
							((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard);
						}
					});
				}
			});
		}

		
	}
	

	

	void unLockachievementFtn(string achievementName)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress(achievementName, 100.0f, (bool success) => {
			    if (success)
			    {
					Debug.Log("achievement Unlocked:  "+achievementName);
			    }
			    else
			    {
					Debug.Log("Login failed for some reason");
			    }
			});
		}
	}

	public void checkAchievement()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated()) {
			// These are separate ifs, not else-if, so a total of 8 reports the 3, 5 and 8 gem
			// achievements in one call.
			if(PlayerPrefs.GetInt("totolGemCollected") >= 3 )
			{
				unLockachievementFtn(gems3Achievement);
			}
			if(PlayerPrefs.GetInt("totolGemCollected") >= 5 )
			{
				unLockachievementFtn(gems5Achievement);
			}
			if(PlayerPrefs.GetInt("totolGemCollected") >= 8 )
			{
				unLockachievementFtn(gems8Achievement);
			}
			if(PlayerPrefs.GetString("distance3000Reached").Equals("true"))
			{
				unLockachievementFtn(distance3000Achievement);
			}
			if( PlayerPrefs.GetString("distance5000Reached").Equals("true"))
			{
				unLockachievementFtn(distance5000Achievement);
			}
		}
	}
}
