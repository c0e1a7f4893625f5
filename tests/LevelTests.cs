/*
 * Checks the level flow run through GUIManager: pausing with Escape, game over, level clear with
 * its unlock and payment, moving to the next level, restarting and going back to the menu. It also
 * checks the lock images on the level buttons. Each test loads a scene and level with Gui and
 * calls one GUI action. It then checks panels, the static game mode, time scale, volume, stored
 * prefs and the ads that AdsManager recorded.
 */
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	[Fact]
	public void LocksShowUntilTheLevelIsUnlocked()
	{
		PlayerPrefs.SetString("level3Unlocked", "true");
		// The three objects differ only in name, and the name decides which lock shows. level1
		// shows no lock, level2 stays locked and level3 is unlocked by the stored flag.
		levelPreferences[] levels = { Make<levelPreferences>("level1"), Make<levelPreferences>("level2"), Make<levelPreferences>("level3") };
		rescueLock rescue = Make<rescueLock>();
		Run(0.1f);
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(levels, l => l.lockImage.activeSelf));
		Assert.True(rescue.gameObject.activeSelf);
		PlayerPrefs.SetString("level6Unlocked", "true");
		// A new rescueLock hides itself once level 6 is marked unlocked.
		rescue = Make<rescueLock>();
		Run(0.1f);
		Assert.False(rescue.gameObject.activeSelf);
	}

	[Fact]
	public void EscapePausesAndResumesFreeFall()
	{
		GUIManager gui = Gui("scene1", 1);
		Press(KeyCode.Escape);
		Assert.True(gui.PausePanel.activeSelf && !gui.gamePlayPanel.activeSelf);
		// Pausing free fall also stops time and mutes sound, and the ads recorded as unity/heyzap
		// are shown.
		Assert.Equal(("Pause", 0f, 0f), (playerFreeFallControls.gameMode, Time.timeScale, AudioListener.volume));
		Assert.Contains("unity/heyzap", AdsManager.Instance.shown);
		Press(KeyCode.Escape);
		Assert.Equal(("Play", 1f, 1f), (playerFreeFallControls.gameMode, Time.timeScale, AudioListener.volume));
		Assert.True(!gui.PausePanel.activeSelf && gui.gamePlayPanel.activeSelf);
	}

	[Fact]
	public void FpsPauseClosesOpenBundlesFirst()
	{
		GUIManager gui = Gui("scene_03", 6);
		gui.fpsControlScript = Make<FPSControls>();
		gui.fpsPlayerScript = Make<FPSPlayer>();
		Run(0.1f);
		gui.fpsControlScript.startGame();
		gui.fpsControlScript.bundleBundleOpened = gui.fpsPlayerScript.healthPanelOpened = true;
		// Escape closes one thing at a time: the bullet bundle first, then the health panel. Only
		// a third press pauses.
		Press(KeyCode.Escape);
		Assert.False(gui.fpsControlScript.bundleBundleOpened || gui.fpsControlScript.bulletBundlePanel.activeSelf);
		Assert.True(gui.fpsPlayerScript.healthPanelOpened);
		Press(KeyCode.Escape);
		Assert.False(gui.fpsPlayerScript.healthPanelOpened || gui.fpsPlayerScript.healthPanel.activeSelf);
		Assert.Equal("Play", FPSControls.gameMode);
		Press(KeyCode.Escape);
		Assert.Equal(("Pause", 0f), (FPSControls.gameMode, Time.timeScale));
		Assert.True(gui.PausePanel.activeSelf && gui.statsPanel.activeSelf);
		Press(KeyCode.Escape);
		Assert.Equal(("Play", 1f), (FPSControls.gameMode, Time.timeScale));
	}

	[Fact]
	public void GameOverShowsPanelsMutesAndStopsTime()
	{
		GUIManager gui = Gui("scene1", 2);
		gui.gameOverFtn();
		Assert.True(gui.gameOverPanel.activeSelf && gui.statsPanel.activeSelf && !gui.gamePlayPanel.activeSelf);
		Assert.Equal(("GameOver", 0f), (playerFreeFallControls.gameMode, AudioListener.volume));
		Assert.Contains("heyzap/unity", AdsManager.Instance.shown);
		Assert.True(AdsManager.Instance.bannerShown);
		// Time still runs 0.4 s after game over and has stopped by 0.6 s.
		Run(0.4f);
		Assert.Equal(1, Time.timeScale);
		Run(0.2f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelClearUnlocksNextPaysAndShowsPanelLater()
	{
		GUIManager gui = Gui("scene1", 3);
		PlayerPrefs.SetInt("cash", 100);
		gui.levelClearPanel.SetActive(false);
		gui.levelClearFtn();
		// Clearing level 3 marks level 4 unlocked and at once adds 500 to the stored 100 cash. The
		// panel comes up between 1.9 s and 2.1 s later.
		Assert.Equal(("true", 600), (PlayerPrefs.GetString("level4Unlocked"), PlayerPrefs.GetInt("cash")));
		Run(1.9f);
		Assert.False(gui.levelClearPanel.activeSelf);
		Run(0.2f);
		Assert.True(gui.levelClearPanel.activeSelf && !gui.gamePlayPanel.activeSelf);
		Assert.Equal("LevelClear", playerFreeFallControls.gameMode);
		Assert.Contains("unity/admob", AdsManager.Instance.shown);
	}

	[Fact]
	public void EachLevelClearUnlocksTheNextAndOnlyFreeFallPays()
	{
		for (int level = 1; level <= 10; level++)
		{
			Gui("scene2", level).levelClearFtn();
			// Level 10 stores no unlock flag for a level 11.
			Assert.Equal(level < 10 ? "true" : "", PlayerPrefs.GetString("level" + (level + 1) + "Unlocked"));
		}
		// Clears in scene2 pay nothing, unlike the 500 paid in scene1 above.
		Assert.Equal(0, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void NextLevelMovesOnUpToTenAndLoadsLevelSelection()
	{
		for (int level = 1; level <= 10; level++)
		{
			levelSelectionScript.backFromGame = levelSelectionScript.backFromLevels = false;
			Gui("scene1", level).nextLevelFtn();
			// levels becomes the next level, capped at 10, so level 10 stays at 10.
			Assert.Equal(System.Math.Min(level + 1, 10), PlayerPrefs.GetInt("levels"));
			Assert.Equal("levelSelection", Application.loadedLevelName);
			// backFromLevels is set for every level except 5.
			Assert.Equal((true, level != 5), (levelSelectionScript.backFromGame, levelSelectionScript.backFromLevels));
		}
	}

	[Fact]
	public void RestartReloadsTheLevelAndMenuGoesToLevelSelection()
	{
		GUIManager gui = Gui("scene1", 1);
		playerFreeFallControls.gameStatus = 2;
		gui.restartFtn();
		// Restart reloads the current scene and sets the game status back to 0, and the old GUI
		// object is no longer active.
		Assert.Equal(("scene1", 0), (Application.loadedLevelName, playerFreeFallControls.gameStatus));
		Assert.False(gui.gameObject.activeInHierarchy);
		gui = Gui("scene1", 1);
		playerFreeFallControls.gameStatus = 2;
		gui.gameOverFtn();
		gui.restartFtn();
		// After game over, restart leaves the status at 2.
		Assert.Equal(2, playerFreeFallControls.gameStatus);
		levelSelectionScript.backFromGame = false;
		Gui("scene2", 1).menuFtn();
		Assert.Equal("levelSelection", Application.loadedLevelName);
		Assert.True(levelSelectionScript.backFromGame);
	}
}
