/*
 * Keeps a camera behind and above a target at a fixed pitch. Its yaw eases toward the target's
 * local z rotation plus backAngle, and it is pulled closer when geometry on the line-of-sight mask
 * blocks the view.
 */
using UnityEngine;

public class camFollow : MonoBehaviour
{
	public Transform target;
	public float smooth = 0.3f;
	public float distance = 5.0f;
	public float haight = 3.0f;
	public float Angle = 20f;
	public float backAngle = 270f;
	float yVelocity;
	public float lerpTime ;
	float camDistance;
	public LayerMask lineOfSightMask = 0;
	void Start ()
	{
	
		lerpTime = 0.25f;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// Calculate the current rotation angles
		float wantedRotationAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.localEulerAngles.z + backAngle, ref yVelocity, smooth);
		
		transform.eulerAngles = new Vector3 (Angle, wantedRotationAngle, 0);
		
		Vector3 direction = transform.rotation * -Vector3.forward;
		// The pivot is haight above the target, and the camera sits along the backward direction
		// at the distance AdjustLineOfSight returns.
		float dist = AdjustLineOfSight( target.position + new Vector3(0, haight, 0), direction);
		transform.position = target.position + new Vector3(0, haight, 0) + direction * dist;
	}

	float AdjustLineOfSight(Vector3 target, Vector3 direction){


		camDistance = distance;
		if(distance<0)
		{
			camDistance = -distance;
		}
		RaycastHit hit;
		
		// The ray uses the absolute length, so a distance of 5 with a hit at 3 gives 3. With no
		// hit the signed distance is returned, so a negative distance places the camera in front.
		if (Physics.Raycast(target, direction, out hit, camDistance , lineOfSightMask.value)){
			return hit.distance;
		}else{
			return distance;
		}
	}
}
