/*
 * Hides this lock object when the saved level6Unlocked string equals "true"; a missing key leaves
 * it shown.
 */
using UnityEngine;

public class rescueLock : MonoBehaviour {

	void Awake () {
		print (PlayerPrefs.GetString ("level6Unlocked"));
		if (PlayerPrefs.GetString ("level6Unlocked").Equals ("true")) {
			gameObject.SetActive (false);
		}
	}
}
