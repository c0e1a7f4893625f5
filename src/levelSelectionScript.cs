using UnityEngine;

public class levelSelectionScript : MonoBehaviour {

	// Set by the menu and the levels for the level selection screen, which is not among these scripts.
	public static bool backFromGame , backFromLevels;
}
