/*
 * Activates the one enemy object matching the saved "levels" value: 4, 6, 8 and 10 map to slots 0
 * to 3.
 */
using UnityEngine;

public class enemyManager : MonoBehaviour {
	/// <summary>
	/// Needs at least four entries for level 10.
	/// </summary>
	public GameObject[] enemy;
	void Awake()
	{
		print ("levels ID: " + PlayerPrefs.GetInt ("levels"));
		if (PlayerPrefs.GetInt ("levels") == 4) {
			enemy [0].SetActive (true);

		} else if (PlayerPrefs.GetInt ("levels") == 6) {
			enemy [1].SetActive (true);

		} else if (PlayerPrefs.GetInt ("levels") == 8) {
			enemy [2].SetActive (true);

		} 
		else if (PlayerPrefs.GetInt ("levels") == 10) {
			enemy [3].SetActive (true);

		}

	}
	void Update () {
	
	}
}
