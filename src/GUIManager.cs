/*
 * Drives the in-game menus. It switches between the gameplay, pause, stats, game-over and
 * level-clear panels, and ties each switch to time scale, listener volume, ads and saved progress.
 * Two static game modes are tracked side by side: one for the free-fall scene "scene1", and one
 * for the shooting scenes ("scene2" and names containing "scene_03"). Paused picks between them by
 * the loaded scene name. levelClearFtn unlocks the next level from the current "levels" value, and
 * nextLevelFtn then advances that value, so the unlock must run first. Ads are shown or hidden
 * only when the "bundlePurchase" preference is not "true".
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {
	public altitudeCalculator altScript;
	public Text  bulletsLeftInGameplay;
	public  Text  coins , enemyKilled , bulletsLeft;
	AsyncOperation async;
	/// <summary>
	/// Set only in scene1, by gameOverFtn. restartFtn reads it so that a restart after a game over
	/// keeps the free-fall game status.
	/// </summary>
	bool gameOver;
	public Transform bgMusic;
	public GameObject gameOverPanel ,gamePlayPanel, PausePanel , levelClearPanel , statsPanel;
	public FPSControls fpsControlScript;
	public FPSPlayer fpsPlayerScript;

	AdsManager manager;
		/// <summary>
		/// Set when level 5 is cleared, after which nextLevelFtn leaves the back-from-levels flag
		/// of level selection unset.
		/// </summary>
		bool level5Cleared;
	string level;
	public GameObject altitude;

	void Start () {

		// Restores the running state that a paused or game-over session may have left: mode
		// "Play", time scale 1 and full volume. Music follows the saved "MusicOff" flag, where 1
		// means paused.
		playerFreeFallControls.gameMode = "Play";
		gameOver = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		if(PlayerPrefs.GetInt ("MusicOff")==1)
		{
			bgMusic.GetComponent<AudioSource>().Pause();
		}
		else
		{
			bgMusic.GetComponent<AudioSource>().Play();
		}

		 manager = AdsManager.Instance ;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if(!Application.isEditor)
		{
				AdsManager.Instance.HideAdmobInterstitial();
		}
		Time.timeScale = 1;
		AudioListener.volume = 1;
	}

	public void OpenstatPanel()
	{
		// Stats are filled only in the shooting scenes; elsewhere the panel opens with whatever
		// text it already holds. Bullets are copied from the gameplay label rather than read from
		// a counter.
		statsPanel.SetActive(true);
		if(Application.loadedLevelName.Equals("scene2") ||Application.loadedLevelName.Contains("scene_03"))
		{
			coins.text=PlayerPrefs.GetInt("cash").ToString();
			enemyKilled.text = FPSControls.noOfEnemyKilled.ToString();
			bulletsLeft.text = bulletsLeftInGameplay.text;
		}
	}


	void Update () {

		
		// Escape toggles pause, since Paused both pauses and resumes.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Paused();	
		}

	}

	public void nextLevelFtn()
	{
		if(Application.loadedLevelName.Equals("scene2"))
		{
			PlayerPrefs.Save();
		}
		// Advances the saved level by one, up to 10; for example 4 becomes 5. A value of 10, or
		// any value outside 1 to 9, is left unchanged.
		if(PlayerPrefs.GetInt ("levels")==1)
		{
			PlayerPrefs.SetInt ("levels",2);
		}
		else if(PlayerPrefs.GetInt ("levels")==2)
		{
			PlayerPrefs.SetInt ("levels",3);
		}
		else if(PlayerPrefs.GetInt ("levels")==3)
		{
			PlayerPrefs.SetInt ("levels",4);
		}
		else if(PlayerPrefs.GetInt ("levels")==4)
		{
			PlayerPrefs.SetInt ("levels",5);
		}
		else if(PlayerPrefs.GetInt ("levels")==5)
		{
			level5Cleared =true;
			PlayerPrefs.SetInt ("levels",6);
		}
		else if(PlayerPrefs.GetInt ("levels")==6)
		{
			PlayerPrefs.SetInt ("levels",7);
		}
		else if(PlayerPrefs.GetInt ("levels")==7)
		{
			PlayerPrefs.SetInt ("levels",8);
		}
		else if(PlayerPrefs.GetInt ("levels")==8)
		{
			PlayerPrefs.SetInt ("levels",9);
		}
		else if(PlayerPrefs.GetInt ("levels")==9)
		{
			PlayerPrefs.SetInt ("levels",10);
		}

		// Static flags keep their values across the scene load, so level selection can read them
		// once it starts.
		playerFreeFallControls.gameStatus = 0;
		Application.LoadLevel("levelSelection");
		// After level 5 the back-from-levels flag is not set here, so only the back-from-game flag
		// is raised for level selection.
		if(!level5Cleared)
		{
			levelSelectionScript.backFromLevels = true;
		}
		levelSelectionScript.backFromGame = true;
			
				if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
			manager.hideBanner();
		}
	}

	public void gameOverFtn()
	{
		// Game over is marked only in scene1, the one scene where restartFtn checks it.
		if(Application.loadedLevelName.Equals("scene1"))
		{
			gameOver = true;
		}
	
		print ("gameover");
		AudioListener.volume = 0;
		gameOverPanel.SetActive(true);
		statsPanel.SetActive(true);
		playerFreeFallControls.gameMode = "GameOver";
		gamePlayPanel.SetActive(false);
		// Time is frozen half a second later rather than at once. Invoke counts in scaled time, so
		// the delay elapses while time still runs.
		Invoke ("setTimeScale",0.5f);
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
		AdsManager.Instance.showHeyzapUnity();
				manager.showBanner();
		}
	}
	void setTimeScale()
	{
		Time.timeScale = 0;
	}

	public void levelClearFtn()
	{

		if(Application.loadedLevelName.Equals("scene1"))
		{
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+500);
			PlayerPrefs.Save();
		}
		// Unlocks the level after the current one; for example, levels 3 sets "level4Unlocked" to
		// "true". The "levels" value itself is advanced later by nextLevelFtn.
		if(PlayerPrefs.GetInt ("levels")==1)
		{
			PlayerPrefs.SetString("level2Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==2)
		{
			PlayerPrefs.SetString("level3Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==3)
		{
			PlayerPrefs.SetString("level4Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==4)
		{
			PlayerPrefs.SetString("level5Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==5)
		{
			PlayerPrefs.SetString("level6Unlocked","true");
		}	
		else if(PlayerPrefs.GetInt ("levels")==6)
		{
			PlayerPrefs.SetString("level7Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==7)
		{
			PlayerPrefs.SetString("level8Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==8)
		{
			PlayerPrefs.SetString("level9Unlocked","true");
		}
		else if(PlayerPrefs.GetInt ("levels")==9)
		{
			PlayerPrefs.SetString("level10Unlocked","true");
		}
		
		
		
	
		// The level-clear panel appears two seconds later through timeSet, measured in scaled
		// time.
		Invoke("timeSet", 2.0f);
	}
	void timeSet()
	{
		print ("level clear");
		// Shows the level-clear panel, mutes audio and clears the free-fall game status; the time
		// scale is left running.
		playerFreeFallControls.gameMode = "LevelClear";
		gamePlayPanel.SetActive(false);
		levelClearPanel.SetActive(true);
		AudioListener.volume =0;
		playerFreeFallControls.gameStatus = 0;
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
				AdsManager.Instance.showUnityAdmob();

				manager.showBanner();
		}
	}

	void timeScaleSet()
	{
		Time.timeScale = 0;
	}


	public void restartFtn()
	{
	

		if(Application.loadedLevelName.Equals("scene2"))
		{
			PlayerPrefs.Save();
		}

		// In scene1 the free-fall status is reset only when the run did not end in game over.
		// After a game over, the status carries into the reloaded scene.
		if(Application.loadedLevelName.Equals("scene1")&& !gameOver)
		{

			playerFreeFallControls.gameStatus = 0;
		}
	
		print ("restart status: " + playerFreeFallControls.gameStatus);
		Application.LoadLevel(Application.loadedLevel);

		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
				manager.hideBanner();
		}
	}
	public void menuFtn()
	{
		levelSelectionScript.backFromGame = true;
		
		if(Application.loadedLevelName.Equals("scene2"))
		{
			PlayerPrefs.Save();
		}
		Application.LoadLevel("levelSelection");

		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
				manager.hideBanner();
		}
	}
	public void resumeFtn()
	{
	

		gamePlayPanel.SetActive(true);
		PausePanel.SetActive(false);
	
		statsPanel.SetActive(false);

		// Resuming restores the mode of the matching controller. In scene1 the altitude display
		// shows only while the game status is 1.
		if(Application.loadedLevelName.Equals("scene1"))
		{
			playerFreeFallControls.gameMode = "Play";
		
			if(playerFreeFallControls.gameStatus == 1)
			{
				altitude.SetActive(true);
			}
			else
			{
				altitude.SetActive(false);
			}
		}
		else
		{
			FPSControls.gameMode ="Play";
		}
		
		 Time.timeScale =1;
		AudioListener.volume =1;
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
				manager.hideBanner();
		}
	}

	public void Paused()
	{
	

		// In the shooting scenes, the first Escape closes an open bullet bundle or health panel,
		// and it pauses only when neither is open. A press while already paused resumes.
		if(Application.loadedLevelName.Equals("scene2") ||Application.loadedLevelName.Contains("scene_03"))
		{
			if(FPSControls.gameMode=="Play")
			{


				if(fpsControlScript.bundleBundleOpened)
				{
				 fpsControlScript.closeBulletBundle();
				}
				else if(fpsPlayerScript.healthPanelOpened)
				{
					fpsPlayerScript.closeHealthBundle();
				}
				else
				{

					FPSControls.gameMode = "Pause";
					
					
					PausePanel.SetActive(true);
					// Pausing here also fills and opens the stats panel, which resumeFtn hides
					// again.
					OpenstatPanel();
					gamePlayPanel.SetActive(false);
					Time.timeScale = 0;
					AudioListener.volume =0;
					if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
						manager.showUnityHeyzap();
						manager.showBanner();
					}


				}
			
			}
			else if(FPSControls.gameMode.Equals("Pause"))
			{
				resumeFtn();
			}
		}
		else if(!playerFreeFallControls.gameOver && !playerFreeFallControls.levelComplete)
		{
			if(playerFreeFallControls.gameMode=="Play")
			{


				playerFreeFallControls.gameMode = "Pause";
				
			
				PausePanel.SetActive(true);
				gamePlayPanel.SetActive(false);
				Time.timeScale = 0;
				AudioListener.volume =0;
				if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
					manager.showUnityHeyzap();
					manager.showBanner();
				}



			}
			else if(playerFreeFallControls.gameMode.Equals("Pause"))
			{
				resumeFtn();

			}
		}
		


	}
	
}
