using UnityEngine;

public class playerFreeFallControls : MonoBehaviour {

	// gameStatus: 0 in the plane, 1 falling, 2 under the parachute.
	public static string gameMode;
	public static int gameStatus;
	public static bool gameOver , levelComplete;
	public GameObject parachute;

	public void openingParachuteFtn()
	{
		gameStatus = 2;
		parachute.SetActive(true);
		// fallDownScript.Start clears the flag when play begins, so it is set after that has run.
		Invoke("glideFtn", 0);
	}

	void glideFtn()
	{
		fallDownScript.startMovingForward = true;
	}
}
