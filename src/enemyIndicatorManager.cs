/*
 * Reads the saved "levels" value once in Awake to aim the arrow indicator at that level's marker
 * and turn the hut: 180 degrees for levels 4 and 6, zero for 8 and 10.
 */
using UnityEngine;

public class enemyIndicatorManager : MonoBehaviour {

	public arrowIndic arrowScript;

	public Transform level4;
	public Transform level6;
	public Transform level8;
	public Transform level10;

	public Transform hut;
	/// <summary>
	/// Other values, including an unset key, change nothing.
	/// </summary>
	void Awake() {

		if (PlayerPrefs.GetInt("levels") == 4) {
			arrowScript.target = level4;
			hut.localEulerAngles = new Vector3(0f, 180f, 0f);

		} else if (PlayerPrefs.GetInt("levels") == 6) {
			arrowScript.target = level6;
			hut.localEulerAngles = new Vector3(0f, 180f, 0f);
		} else if (PlayerPrefs.GetInt("levels") == 8) {
			arrowScript.target = level8;
			hut.localEulerAngles = new Vector3(0f, 0f, 0f);
		} else if (PlayerPrefs.GetInt("levels") == 10) {
			arrowScript.target = level10;
			hut.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
}
