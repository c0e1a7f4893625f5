/*
 * Keeps the shooting level's state in statics: Awake sets gameMode to Intro; startGame sets Play,
 * zeroes the kill count and takes enemies.Length as the total; closeBulletBundle hides its panel.
 */
using UnityEngine;

public class FPSControls : MonoBehaviour {

	public static string gameMode;
	public static int noOfEnemyKilled , noOfEnemyLeft;
	public bool bundleBundleOpened;
	public GameObject bulletBundlePanel;
	public GameObject[] enemies;

	void Awake () {
		// The intro runs first; startGame begins the play.
		gameMode = "Intro";
	}

	public void closeBulletBundle()
	{
		bundleBundleOpened = false;
		bulletBundlePanel.SetActive(false);
	}

	public void startGame()
	{
		gameMode = "Play";
		noOfEnemyKilled = 0;
		noOfEnemyLeft = enemies.Length;
	}
}
