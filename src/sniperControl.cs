/*
 * Runs a sniper that aims raycastPosition at the player each frame the player is within
 * closedDistance. It casts a ray on its layer mask and applies 5 damage at most once a second
 * while the ray connects. Crossing closedDistance switches between the looping shoot animation
 * with audio and muzzle flash and the idle animation. In hitFtn, the first hit awards 100 cash and
 * plays a hit reaction. The second awards 400, swaps in the ragdoll, updates the shared
 * FPSControls kill count and text, clears the level once all are killed and deactivates the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class sniperControl : MonoBehaviour {

	public Transform bloodProjector;
	public AudioSource itselfAudio;
	public bool onFirstFloor;
	public bool gotHit;
	public AudioClip hitSound,deathSound;
	public FPSPlayer playerScript;
	public Transform player,itself;
	public AnimationClip shoulderHit,deathAnim,shootAnim,idleAnim;
	public Animation itselfAnimation;
	public GameObject ragdoll,bloodEffect,muzzleEffect;
	int counter;
	bool hit, animationOnce, hitPlayerOnce;
	public Text enemyLeft;
	int layerMask;
	public Transform raycastPosition;

	RaycastHit raycasthit;
	hoMove homoveScript;
	public float closedDistance;
	public float raycastRange;

	bool audioBool;
	float distance;
	public FPSPlayer FPSPlayerScript;
	void Start () {
		gotHit = false;
		// Any nonzero SoundOff value disables this source, so its later Play calls make no sound.
		if (PlayerPrefs.GetInt ("SoundOff") != 0) {
			itselfAudio.enabled = false;
		}
		audioBool = true;
		hitPlayerOnce = true;
		counter = 0;
		layerMask = 2048;
		hit = false;
		animationOnce = true;
		// hitFtn waits shoulderHit.length / 3 before resetBool. At 2.5 speed a 1.5 second clip
		// ends after 0.6 seconds, and the reset comes at 0.5.
		itselfAnimation [shoulderHit.name].speed = 2.5f;
		enemyLeft.text = FPSControls.noOfEnemyKilled + " / " + FPSControls.noOfEnemyLeft;
	}
	void resetHitBool(){
		hitPlayerOnce = true;
	}
	void Update () {
			distance = Vector3.Distance (player.transform.position, transform.position);
			if (distance <= closedDistance) {
				raycastPosition.LookAt (player);
				if (Physics.Raycast (raycastPosition.position, raycastPosition.forward, out raycasthit, raycastRange, layerMask)) {

					if (hitPlayerOnce) {
						hitPlayerOnce = false;
						playerScript.ApplyDamage(5f);
						Invoke ("resetHitBool", 1f);
					}

				}
		
				if (animationOnce) {
					itselfAudio.loop = true;
					itselfAudio.Play ();
					itselfAnimation.Play (shootAnim.name, PlayMode.StopAll);
					animationOnce = false;
				muzzleEffect.SetActive(true);
				}
				if (player != null) {
					transform.LookAt (player);
				}
			} else if (!animationOnce) {
				itselfAudio.Stop ();
				itselfAnimation.Play (idleAnim.name, PlayMode.StopAll);
				animationOnce = true;
				muzzleEffect.SetActive(false);
			}
	
	}

	/// <summary>
	/// Runs after the LookAt calls in Update and zeroes pitch and roll, so the sniper only turns
	/// about y.
	/// </summary>
	void LateUpdate () {
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
	}
	public void hitFtn(Vector3 hitPos){
		if (!hit) {
			counter++;
			hit = true;
			if (counter >= 2f) {
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + 400);
				bloodProjector.gameObject.SetActive (true);
				bloodProjector.position = hitPos;
				ragdoll.transform.parent = null;
				ragdoll.SetActive (true);
				// The kill count is capped at noOfEnemyLeft, and levelClearFtn runs whenever the
				// count has reached it.
				if (FPSControls.noOfEnemyKilled < FPSControls.noOfEnemyLeft) {
					FPSControls.noOfEnemyKilled++;
				}
				if (FPSControls.noOfEnemyKilled >= FPSControls.noOfEnemyLeft) {
					FPSPlayerScript.levelClearFtn ();
				}
				player.GetComponent<AudioSource> ().PlayOneShot (deathSound);
				enemyLeft.text = FPSControls.noOfEnemyKilled + " / " + FPSControls.noOfEnemyLeft;
				gameObject.SetActive (false);
			} else {
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + 100);
				gotHit = true;
				itselfAnimation.Play (shoulderHit.name, PlayMode.StopAll);
				bloodEffect.SetActive (true);
				itselfAudio.loop = false;
				itselfAudio.PlayOneShot (hitSound);
				Invoke ("resetBool", shoulderHit.length / 3);
			}
		}
	}
	void bloodOff(){
		bloodEffect.SetActive (false);
	}
	void resetBool(){
		hit = false;
		bloodEffect.SetActive (false);
		if (distance <= closedDistance) {
			itselfAnimation.Play (shootAnim.name, PlayMode.StopAll);
		} else {
			itselfAnimation.Play (idleAnim.name, PlayMode.StopAll);
		}
	}
}
