/*
 * Publishes the instance in ins and, while roratePla is set, eases the local y angle toward 76
 * degrees each frame.
 */
using UnityEngine;

public class rotatePlayer : MonoBehaviour {

	public bool roratePla;
	public static rotatePlayer ins;
	void Start () {
		ins = this;
	}
	
	void Update () {
		if (roratePla) {
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, Mathf.Lerp(transform.localEulerAngles.y,76  ,5*Time.deltaTime),transform.localEulerAngles.z);

		}
	}
}
