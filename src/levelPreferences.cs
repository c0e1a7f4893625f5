/*
 * Hides the lock image when PlayerPrefs marks this object's level unlocked; Awake always unlocks
 * level1 first.
 */
using UnityEngine;

public class levelPreferences : MonoBehaviour {

	public GameObject lockImage;

	public void setTextures(){
		// The key is this GameObject's name plus "Unlocked"; any value other than "true" keeps the
		// lock shown.
		if(PlayerPrefs.GetString(transform.name + "Unlocked").Equals("true")){
			lockImage.SetActive (false);
		}

		else{
			lockImage.SetActive (true);
		}
	}

	void Awake(){
		PlayerPrefs.SetString ("level1Unlocked", "true");
		setTextures ();
	}
}
