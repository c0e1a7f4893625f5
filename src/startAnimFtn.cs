/*
 * Plays the clips in anim in turn, each scheduled after the previous clip's length, and moves
 * forward until the last clip begins. In a scene named with scene2, that moment also starts a turn
 * toward 76 degrees here and on rotatePlayer.ins.
 */
using UnityEngine;

public class startAnimFtn : MonoBehaviour {

	public Animation itselfANim;
	public AnimationClip[] anim;
	int counter;
	public float speed;
	bool rotate;
	public GameObject muzzleEffect;
	bool once;
	void Start () {
		once = true;
		counter = -1;
		playAnim ();
	}
	
	void Update () {
		if (counter < anim.Length - 1) {
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
		if (rotate) {
			if (once) {
				once = false;

			}
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, Mathf.Lerp(transform.localEulerAngles.y,76  ,5*Time.deltaTime),transform.localEulerAngles.z);

		}
	}
	void playAnim(){
		if (counter < anim.Length - 1) {
			counter++;	
			itselfANim.CrossFade (anim [counter].name);
			Invoke ("playAnim", anim [counter].length);
		}
		// With one clip this runs inside Start, so rotatePlayer.ins must already be set.
		if (Application.loadedLevelName.Contains ("scene2") && counter >=anim.Length-1) {
			rotate = true;
			rotatePlayer.ins. roratePla=true;
		}
	}
}
