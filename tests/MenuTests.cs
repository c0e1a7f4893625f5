/*
 * Checks the main menu script. It covers the defaults stored on first start, the sound and music
 * toggles with their sprites and sources, and Escape closing panels and opening the quit dialog.
 * It also covers the play button's loading bar and scene change, and the store and share links.
 * Each test starts from Menu, which builds the menu with its panels closed and runs one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void FirstStartStoresDefaultsPlaysMusicAndShowsBanner()
	{
		MainMenuScript menu = Menu();
		// On a first start, sound and music are both stored as on and levels as 1.
		Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("SoundOff"), PlayerPrefs.GetInt("MusicOff"), PlayerPrefs.GetInt("levels")));
		Assert.True(menu.BgMusic.isPlaying);
		Assert.Same(menu.musicOn, menu.musicBG.sprite);
		Assert.Same(menu.soundOn, menu.soundBG.sprite);
		Assert.True(AdsManager.Instance.bannerShown);
	}

	[Fact]
	public void SavedSettingsAreKeptAtStart()
	{
		PlayerPrefs.SetInt("SoundOff", 1);
		PlayerPrefs.SetInt("MusicOff", 1);
		PlayerPrefs.SetInt("levels", 4);
		MainMenuScript menu = Menu();
		Assert.Equal(4, PlayerPrefs.GetInt("levels"));
		Assert.False(menu.BgMusic.isPlaying);
		Assert.Same(menu.soundOff, menu.soundBG.sprite);
		// With sound stored as off, the soldier sources start disabled.
		Assert.False(menu.soldier3.enabled);
	}

	[Fact]
	public void SoundToggleFlipsSettingSpriteAndSources()
	{
		MainMenuScript menu = Menu();
		menu.soundFtn();
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOff"));
		Assert.Same(menu.soundOff, menu.soundBG.sprite);
		// Turning sound off disables the soldier and parachute sources. Turning it back on enables
		// them and plays the parachute sound.
		Assert.False(menu.soldier1.enabled || menu.parachuteSound.enabled);
		menu.soundFtn();
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOff"));
		Assert.True(menu.soldier4.enabled && menu.parachuteSound.isPlaying);
	}

	[Fact]
	public void SoundAndMusicAreIgnoredWhileQuitPanelIsUpOrLoading()
	{
		MainMenuScript menu = Menu();
		Press(KeyCode.Escape);
		menu.soundFtn();
		menu.musicFtn();
		// NoQuit closes the quit panel, and the play button then starts loading. Toggles made in
		// either state leave both stored settings at 0.
		menu.NoQuit();
		menu.playBtnFtn();
		menu.soundFtn();
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("SoundOff"), PlayerPrefs.GetInt("MusicOff")));
	}

	[Fact]
	public void MusicToggleFlipsSettingMusicAndSprite()
	{
		MainMenuScript menu = Menu();
		menu.musicFtn();
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOff"));
		Assert.False(menu.BgMusic.isPlaying);
		Assert.Same(menu.musicOff, menu.musicBG.sprite);
		menu.musicFtn();
		Assert.True(menu.BgMusic.isPlaying);
	}

	[Fact]
	public void EscapeClosesOpenPanelsBeforeShowingQuit()
	{
		MainMenuScript menu = Menu();
		menu.openSettingPanel();
		menu.openMorePanel();
		// Escape closes the more panel first, then the settings panel. No quit panel opens while
		// either was open.
		Press(KeyCode.Escape);
		Assert.False(menu.morePanel.activeSelf);
		Assert.True(menu.settingPanel.activeSelf);
		Press(KeyCode.Escape);
		Assert.False(menu.settingPanel.activeSelf || menu.quitPanel.activeSelf);
		menu.openMorePanel();
		menu.closeMorePanel();
		Assert.False(menu.moreOn || menu.morePanel.activeSelf);
	}

	[Fact]
	public void QuitDialogStopsTimeAndIsDismissedOrQuits()
	{
		MainMenuScript menu = Menu();
		Press(KeyCode.Escape);
		Assert.True(menu.quitPanel.activeSelf && !menu.menuPanel.activeSelf);
		Assert.Contains("unity/heyzap", AdsManager.Instance.shown);
		// Counting the press frame, time still runs 0.6 s after the quit panel opens and has
		// stopped by 0.8 s.
		Run(0.5f);
		Assert.Equal(1, Time.timeScale);
		Run(0.2f);
		Assert.Equal(0, Time.timeScale);
		Press(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.quitPanel.activeSelf);
		Press(KeyCode.Escape);
		// Closing the dialog with NoQuit before time stops leaves time running a second later.
		menu.NoQuit();
		Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.True(menu.menuPanel.activeSelf);
		menu.YesQuit();
		Assert.True(Host.quit);
	}

	[Fact]
	public void PlayShowsLoadingAndInterstitialThenLoadsLevelSelection()
	{
		MainMenuScript menu = Menu();
		menu.playBtnFtn();
		// A second press while loading adds no second interstitial.
		menu.playBtnFtn();
		Assert.True(menu.loadingBarPanel.activeSelf);
		Assert.Single(AdsManager.Instance.shown, "interstitial");
		Run(6.5f);
		Assert.Equal("menu", Application.loadedLevelName);
		// At 6.5 s the menu is still loaded, the bar is part full and the parachute image has
		// moved right. By 8 s level selection is loaded.
		Assert.InRange(menu.LoadingBar.fillAmount, 0.1f, 0.89f);
		Assert.True(menu.parachuteImage.rectTransform.anchoredPosition.x > 0);
		Run(1.5f);
		Assert.Equal("levelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LinksOpenStorePagesAndShare()
	{
		MainMenuScript menu = Menu();
		string[] printed = Printed(() => { menu.MoreGamesFtn(); menu.sharkPromo(); menu.spacePromo(); menu.shareFtn(); }).Split('\n');
		// Of the four calls, three print store page URLs and one prints a share text holding a
		// store details link.
		Assert.Equal(3, printed.Count(line => line.StartsWith("open URL: https://play.google.com/store/apps/")));
		Assert.Single(printed, line => line.StartsWith("share: ") && line.Contains("https://play.google.com/store/apps/details?id="));
	}
}
