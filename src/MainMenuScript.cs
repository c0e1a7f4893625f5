/*
 * Runs the main menu: settings and more panels, a quit prompt on Escape, sound and music toggles
 * stored in preferences, and a play button that shows an interstitial and then loads level
 * selection asynchronously. Update drives a loading bar and a parachute image from the load's
 * progress. This starts once playBtnFtn has set loadingbar and showAdCoroutine has begun the load.
 * Escape first closes the more panel, then the settings panel, and only then toggles the quit
 * prompt. Start also writes default preferences, including "levels" as 1, which the game scenes
 * read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	AsyncOperation async;
	bool loadingbar ;
	bool QuitMenu ;
	bool soundBool;
	bool musicBool; 
	public Image soundBG,musicBG;
	public Sprite soundOff , soundOn , musicOn , musicOff;
	public AudioSource BgMusic;
	public AudioClip clickSound;
	public GameObject quitPanel ,loadingBarPanel,  morePanel;
	bool playBtnClicked;
	public Image LoadingBar;
	string levelName;
	public GameObject settingPanel;
	public bool settingOn;
	public bool moreOn;
	public GameObject menuPanel ;
	public Image  parachuteImage;
	/// <summary>
	/// Starting x of the parachute image, taken in Start; the loading bar moves the image right
	/// from here.
	/// </summary>
	float xPosition;
	public AudioSource soldier1, soldier2 , soldier3 , soldier4 , parachuteSound;
	void Start () {
		settingOn = false;
		moreOn = false;
		levelName  = "levelSelection";
		loadingbar = false;
		Time.timeScale = 1;
		QuitMenu = false;
		playBtnClicked = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		preferenceStatus();
		xPosition = parachuteImage.rectTransform.anchoredPosition.x;
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
			AdsManager.Instance.showBanner();
		}
	}
	
	public void openSettingPanel()
	{
		clickFtn();
		settingOn = true;
	
		settingPanel.SetActive(true);

	}

	public void openMorePanel()
	{
		clickFtn();
		moreOn = true;
	
		morePanel.SetActive(true);
	}

	public void closeMorePanel()
	{
		clickFtn();
		moreOn = false;
	
		morePanel.SetActive(false);
	}
	public void closeSettingPanel()
	{
		clickFtn();
		settingOn = false;
	
		settingPanel.SetActive(false);
	}
	void setTimeScale()
	{
		Time.timeScale = 0;
	}

	public void sharkPromo()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.modern.warfare.strike");
	}

	
	public void spacePromo()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.military.helicopter.fighting");
	}

	void Update () {

		// Escape is ignored once Play is pressed, so the quit prompt cannot open during loading.
		if(Input.GetKeyDown(KeyCode.Escape) && !playBtnClicked)
		{
		
			if(moreOn){
				closeMorePanel();
			}
			else if(settingOn){
				closeSettingPanel();
			}
			else{
				QuitMenu=!QuitMenu;
			
				if(QuitMenu)
				{
					quitPanel.SetActive(true);
					menuPanel.SetActive(false);
					// Time freezes 0.667 seconds after the prompt opens. Closing the prompt
					// cancels this pending call, so a quick close never leaves time at 0.
					Invoke ("setTimeScale",0.667f);
					if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
						AdsManager.Instance.	showUnityHeyzap();
					}
					// Volume is muted only when sound is on, and restored under the same condition
					// when the prompt closes.
					if(PlayerPrefs.GetInt ("SoundOff")==0)
					{
						AudioListener.volume = 0;
					}
				}
				else if(!QuitMenu)
				{	
					quitPanel.SetActive(false);
						menuPanel.SetActive(true);
					CancelInvoke("setTimeScale");
					Time.timeScale = 1;
					if(PlayerPrefs.GetInt ("SoundOff")==0)
					{
						AudioListener.volume = 1;
					}
				}
			}
		}

		if(loadingbar && async != null)
		{
			LoadingBar.fillAmount = async.progress;
			// The image moves 670 units right per unit of progress; at progress 0.5 it sits 335
			// units from its start.
			parachuteImage.rectTransform.anchoredPosition = new Vector3( xPosition + (async.progress *670)   ,   parachuteImage.rectTransform.anchoredPosition.y, 0);
			// Past 0.89, the bar snaps to 0.97 full and the image to 649.9 units, so the display
			// holds near full while the load finishes.
			if(async.progress >= 0.89f)
			{
				LoadingBar.fillAmount =  0.97f;
				parachuteImage.rectTransform.anchoredPosition = new Vector3( xPosition + (649.9f)   ,   parachuteImage.rectTransform.anchoredPosition.y, 0);
			}
		}
		LoadALevel(levelName);
	}
	
	
	IEnumerator LoadALevel(string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}
	public void NoQuit()
	{
		quitPanel.SetActive(false);
		menuPanel.SetActive(true);
			QuitMenu = false;
		clickFtn();
			CancelInvoke("setTimeScale");
			Time.timeScale = 1;
		if(PlayerPrefs.GetInt ("SoundOff")==0)
		{
			AudioListener.volume = 1;
		}
	
	}
	public void YesQuit()
	{
		clickFtn();
			Application.Quit();
	}

	void preferenceStatus()
	{
			// Missing preferences get defaults: sound on, music on and saved level 1.
			if(!PlayerPrefs.HasKey("SoundOff"))
			{
				PlayerPrefs.SetInt("SoundOff" , 0);
			}
			if(!PlayerPrefs.HasKey("MusicOff"))
			{
				PlayerPrefs.SetInt("MusicOff" , 0);
				PlayerPrefs.Save();
			}
			if(!PlayerPrefs.HasKey("levels"))
			{
				PlayerPrefs.SetInt("levels" ,1);
				PlayerPrefs.Save();
			}


			if(PlayerPrefs.GetInt  ("MusicOff") == 0)
			{
				musicBool=  true;
			
				musicBG.sprite = musicOn;
				BgMusic.Play();
			}
			else
			{
				musicBool=false;
				BgMusic.Pause();
			
				musicBG.sprite = musicOff;
			}
			
			
			if(PlayerPrefs.GetInt("SoundOff")== 0)
			{
				soundBool = true;
			
				soundBG.sprite = soundOn;
			}
			else
			{
				soundBool = false;
				soundBG.sprite = soundOff;
			}

		// Volume is set to 1 even with sound off. Sound off instead disables the soldier and
		// parachute sources.
		AudioListener.volume = 1;
		if(PlayerPrefs.GetInt("SoundOff")!=0)
		{
			soldier1.enabled = false;
			soldier2.enabled = false;
			soldier3.enabled = false;
			soldier4.enabled = false;
			parachuteSound.enabled = false;


		}
		parachuteSound.Play();
	}
	public void clickFtn()
	{
	

		// The click plays only when "SoundOff" is 0, using this object's own audio source.
		if(PlayerPrefs.GetInt("SoundOff")== 0)
		{
			transform.GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
	}
	public void playBtnFtn()
	{
		// This flag makes Play a one-time action, and it also blocks Escape, More Games and Share
		// afterwards.
		if(!playBtnClicked){
		clickFtn();
		playBtnClicked = true;
		
		loadingbar = true;
		loadingBarPanel.SetActive(true);
		// Both static flags are cleared here, whereas the in-game menu sets them before returning
		// to level selection.
		levelSelectionScript.backFromGame = false;
		levelSelectionScript.backFromLevels = false;
			StartCoroutine("showAdCoroutine");
		}
	}
	
	public IEnumerator showAdCoroutine()
	{
		if(!Application.isEditor)
		{				if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
			AdsManager.Instance.	ShowInterstitail();
				}
		}

		// The load starts 5.5 seconds of scaled time after Play, and the banner is hidden half a
		// second before it.
		yield return new WaitForSeconds(5f);
		print ("inside");
				if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")){
		if(!Application.isEditor)
		{
			AdsManager.Instance.	hideBanner();
		}
		}
		yield return new WaitForSeconds(0.5f);
		// Assigning async here is what lets Update start moving the loading bar.
		async = Application.LoadLevelAsync(levelName);	
	}
	
	public void  soundFtn()
	{
		// Toggles are ignored while loading or while the quit prompt is open.
		if(!loadingbar && !QuitMenu )
		{
		clickFtn();
			// Turning sound off saves "SoundOff" as 1 and disables the menu's soldier and
			// parachute sources. Turning it on re-enables them and restarts the parachute sound.
			if(soundBool)
			{
				soundBool = false;
				soundBG.sprite = soundOff;
				PlayerPrefs.SetInt ("SoundOff", 1);
				PlayerPrefs.Save();
				soldier1.enabled = false;
				soldier2.enabled = false;
				soldier3.enabled = false;
				soldier4.enabled = false;
				parachuteSound.enabled = false;
			}
			else
			{
				soundBool= true;
				soundBG.sprite = soundOn;
				PlayerPrefs.SetInt ("SoundOff", 0);
				PlayerPrefs.Save();
				soldier1.enabled = true;
				soldier2.enabled = true;
				soldier3.enabled = true;
				soldier4.enabled = true;
				parachuteSound.enabled = true;
				parachuteSound.Play();
			}
		}
	}
	
	public void  musicFtn()
	{
		if(!loadingbar && !QuitMenu)
		{
		clickFtn();
			// Music state is kept in musicBool and mirrored to "MusicOff", which the in-game menu
			// reads at start.
			if(musicBool)
			{
				musicBool= false;
				BgMusic.Pause();
				musicBG.sprite = musicOff;
				PlayerPrefs.SetInt ("MusicOff", 1);
				PlayerPrefs.Save();
			}
			else
			{
				musicBool= true;
				BgMusic.Play();
				musicBG.sprite = musicOn;
				PlayerPrefs.SetInt ("MusicOff", 0);
				PlayerPrefs.Save();
			}
		}
	}
	
	public void MoreGamesFtn()
	{
		if(!playBtnClicked){
		clickFtn();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		}
	}

	public void shareFtn()
	{
		if(!playBtnClicked)
		{
			clickFtn();
			SocialNetworks.ShareURL("Elite Paratroopers Strike","https://play.google.com/store/apps/details?id=com.elite.paratroopers.strike");
		}
	}
}
