using UnityEngine;

public class fallDownScript : MonoBehaviour {

	public float fallingSpeed;
	public float movingSpeed;

	/// <summary>
	/// Static, so every instance shares these flags; Start resets them each time play begins.
	/// </summary>
	public static bool startFalling;
	public static bool startMovingForward;

	// Use this for initialization
	void Start () {
		altitudeCalculator.startMeasure = true;
		startFalling = true;
		startMovingForward = false;
	}
	
	// Update is called once per frame
	void Update () { 
		if(startFalling){
			fallDownFtn ();
		}
	}

	/// <summary>
	/// Runs after every Update of the frame, so forward movement follows the fall.
	/// </summary>
	void LateUpdate(){
		if(startMovingForward){
			moveForward ();
		}
	}

	void moveForward(){
		//move forward
		transform.position = transform.position + new Vector3 (0, 0, movingSpeed * Time.deltaTime);
	}

	void fallDownFtn(){
			//change position // time independent way

			transform.position = transform.position - new Vector3 (0, fallingSpeed * Time.deltaTime, 0);
	}
}
