/*
 * Arranges the scene at load time for the stage held in the static
 * playerFreeFallControls.gameStatus: 0 shows the plane interior, 1 starts the free fall with
 * altitude measuring, and 2 sets up the after-fall stage and opens the parachute. Any other value
 * changes nothing here.
 */
using UnityEngine;

public class gameStatusManager : MonoBehaviour {


	public GameObject freeFall;
	public GameObject inPlane;
	public GameObject clouds;
	public GameObject flareObj;
	public GameObject env;
	public GameObject altitudeCal;
	public GameObject enemy;

	public playerFreeFallControls playerFreeFallScript;
	public opponentFreeFallScript parachuteOpen;
	public altitudeCalculator altitudeCalculatorScript;

	public Camera cam;



	//controling different level animation according to the game status
	void Awake()
	{
		//animation in the phone
		if (playerFreeFallControls.gameStatus == 0) {
			inPlane.SetActive (true); 
			altitudeCalculator.startMeasure = false;
		} 
		//animation during falling
		else if (playerFreeFallControls.gameStatus == 1) {
			freeFall.SetActive (true);
			inPlane.SetActive (false);
			altitudeCal.SetActive (true);
			altitudeCalculator.startMeasure = true;
		} 
		//animation after falling
		else if (playerFreeFallControls.gameStatus == 2) {
			// In this stage the camera renders from 0.3 to 500 units.
			cam.farClipPlane = 500;
			cam.nearClipPlane = 0.3f;
			// Only y changes, to 100, and this runs before cameraPosition and openingParachuteFtn
			// are called.
			freeFall.transform.position  = new Vector3(freeFall.transform.position.x, 100, freeFall.transform.position.z);
			altitudeCalculator.startMeasure = false;
			enemy.SetActive (false);
			altitudeCal.SetActive (false);
			altitudeCalculatorScript.cameraPosition ();
			freeFall.SetActive(true);
			inPlane.SetActive(false);
			env.SetActive(true);
			clouds.SetActive (false);
			flareObj.SetActive (false);
			playerFreeFallScript.openingParachuteFtn ();
		}
	}
}
