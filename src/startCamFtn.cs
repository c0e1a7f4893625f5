/*
 * Runs a timed intro: after 3 seconds the camera clip plays, 2.5 seconds later the fade image
 * appears, and 0.9 seconds after that the listed objects are hidden and shown and the game starts.
 */
using UnityEngine;

public class startCamFtn : MonoBehaviour {

	public GameObject[] objTOShow,objToHide;
	public FPSControls fpsScript;
	public Animation camAnim;
	public AnimationClip cameraAnim;
	public GameObject fadeOutImg;
	void Start () {
		// Invoke uses scaled time, so this chain needs a nonzero timeScale.
		Time.timeScale = 1;
		Invoke ("playFtn", 3);

	}
	
	void playFtn(){
		camAnim.Play (cameraAnim.name, PlayMode.StopAll);
		Invoke("fadeOutFtn",2.5f);
	}
	void fadeOutFtn(){
		fadeOutImg.SetActive (true);
		Invoke ("startGameFTn", 0.9f);
	}
	void startGameFTn(){
		foreach(GameObject obj in objToHide){
			obj.SetActive (false);
			print ("inside");
		}
		foreach(GameObject obj in objTOShow){
			obj.SetActive (true);
		}
		fpsScript.startGame ();
	}
}
