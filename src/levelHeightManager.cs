/*
 * Reads the saved levels value in Awake. For 1, 3, 5 or 7 it lifts freeFall to 100, 150, 200 or
 * 250 and altitide to ten times that; other values keep the scene positions.
 */
using UnityEngine;

public class levelHeightManager : MonoBehaviour {
	public Transform freeFall,altitide,cloud;
	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.GetInt ("levels") == 1) {
			freeFall.position = new Vector3 (0, 100, 0);
			altitide.position = new Vector3 (0, 1000, 0);
		} else if (PlayerPrefs.GetInt ("levels") == 3) {
			freeFall.position = new Vector3 (0, 150, 0);
			altitide.position = new Vector3 (0, 1500, 0);
		} else if (PlayerPrefs.GetInt ("levels") == 5) {
			freeFall.position = new Vector3 (0, 200, 0);
			altitide.position = new Vector3 (0, 2000, 0);
		} else if (PlayerPrefs.GetInt ("levels") == 7) {
			freeFall.position = new Vector3 (0, 250, 0);
			altitide.position = new Vector3 (0, 2500, 0);
		}
		// The cloud is always set 5 below freeFall, for example at 145 for level 3.
		cloud.position = new Vector3 (cloud.position.x, freeFall.position.y-5, cloud.position.z);
	}
	
}
