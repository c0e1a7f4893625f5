/*
 * Plays hostageDown at four times speed on the first trigger entry by any collider; later entries
 * are ignored.
 */
using UnityEngine;

public class hostageControls : MonoBehaviour {
	public Animation itselAnim;
	public AnimationClip hostageDown;
	bool once;
	void Start () {
		once = true;
		itselAnim [hostageDown.name].speed = 4;
	
	}

	void keepHeadDown(){
		if (once) {
			itselAnim.Play (hostageDown.name,PlayMode.StopAll);
			once = false;
		}
	}
	void OnTriggerEnter(Collider col){
		keepHeadDown ();
	}
}
