/*
 * Once the static startMeasure is set, each frame shows the player's height as whole metres;
 * cameraPosition moves the camera onto the parachute point.
 */
using UnityEngine;
using UnityEngine.UI;

public class altitudeCalculator : MonoBehaviour {

	public static bool startMeasure;
	public Transform player;
	public Text altitudeText;
	public Transform cam , parachuteCamPoint;

	void Update () {
		if(startMeasure)
		{
			altitudeText.text = (int)player.position.y + " m";
		}
	}

	public void cameraPosition()
	{
		cam.position = parachuteCamPoint.position;
		cam.rotation = parachuteCamPoint.rotation;
	}
}
