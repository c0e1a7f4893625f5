/*
 * Turns its object each frame to face target, if one is set.
 */
using UnityEngine;

public class arrowIndic : MonoBehaviour {

	public Transform target;

	void Update () {
		if(target != null)
		{
			transform.LookAt(target);
		}
	}
}
