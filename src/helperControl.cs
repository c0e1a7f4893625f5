using UnityEngine;

public class helperControl : MonoBehaviour {

	public AudioSource itselfAudio;

	//composing all the terrorists and snipers to one array for calculating the closest helper type terrorist available
	public Transform[] enemy;
	bool moveTowardClosest;

	public GameObject muzzleEffect;

	public Animation itselfAnim;
	public AnimationClip fireAnim,idleAnim,dieAnim;
	bool animationOnce;

	public Transform itself;
	public Transform child;
	public Transform[] targetPoints;
	RaycastHit hit = new RaycastHit();
	RaycastHit raycasthit = new RaycastHit();
	public Transform currentTarget;
	bool movingRight = false;
	bool movingLeft = false;
	public float firstWaitTime;
	public float waitTime;

	int random;
	int layer;
	float xPosition;
	float targetXposition;

	//variable for calculating closest target
	float distance;
	float closedDistance;
	float raycastRange;
	public Transform raycastPosition;
	bool hitPlayerOnce;
	int layerMask;

	int index;
	Transform closestEnemy;

	void Start()
	{
		index = 0;
		animationOnce = true;
		// The helper fires within 7 units, but its ray reaches only 5, so between 5 and 7 units it
		// plays the fire effects without hitting.
		closedDistance = 7;
		raycastRange = 5;
		hitPlayerOnce = true;
		// Only colliders on layer 8 can be hit.
		layerMask = 1<<8;
		// currentTarget must already be set, since move uses it from the first frame and the first
		// point change comes after 5 seconds, and the next ones every 5 seconds.
		InvokeRepeating ("moveToNextPoint", 5, 5);
			
	}


	// Update is called once per frame
	void Update () {
		move ();
		rampCheck ();
		raycastFtn ();
	}
	void rampCheck()
	{
		Transform bestTarget = null;
		// Squared distances give the same ordering without a square root. An empty enemy array
		// leaves the previous choice unchanged.
		float closestDistanceSqr = Mathf.Infinity;
		Vector3 currentPosition = transform.position;
		foreach(Transform potentialTarget in enemy)
		{
			Vector3 directionToTarget = potentialTarget.position - currentPosition;
			float dSqrToTarget = directionToTarget.sqrMagnitude;
			if(dSqrToTarget < closestDistanceSqr)
			{
				closestDistanceSqr = dSqrToTarget;
				bestTarget = potentialTarget;
			}
		}
		if (bestTarget != null) {
			print (bestTarget.name+" distance: "+(transform.position.z - bestTarget.position.z));
			// An enemy counts only when its z is less than the helper's by under 50, e.g. helper
			// at 120 and enemy at 90. closestEnemy is never cleared, so raycastFtn keeps using the
			// last one chosen.
			if ((transform.position.z - bestTarget.position.z) > 0) {
				if ((transform.position.z - bestTarget.position.z) < 50) {
					closestEnemy = bestTarget.transform;
					moveTowardClosest = true;
				} else {
					moveTowardClosest = false;
				}
			} else {
				moveTowardClosest = false;
			}
		}
	}

	//moving among points available to move
	void moveToNextPoint()
	{
		// index starts at 0 and is raised before use, so the first move goes to targetPoints[1],
		// and it stays on the last point.
		if(index < targetPoints.Length - 1) { 
			index++;
		}
		currentTarget = targetPoints[index];
	}


	//moving function to move the terrorist
	void move()
	{
		// The helper moves 2.5 units per second, independent of frame rate.
		transform.position = Vector3.MoveTowards(transform.position , currentTarget.position, 2.5f * Time.deltaTime);

		if (transform.position == currentTarget.position) 
		{ 
			movingLeft=movingRight =false;
		}

	}

	//finding out closest target type which is terrorist type and his a helper and hit terrorist type only
	void raycastFtn()
	{
		if (closestEnemy != null) {
			distance = Vector3.Distance (closestEnemy.transform.position, transform.position);
		if(distance <= closedDistance)
		{
				Debug.DrawRay (raycastPosition.position, itself.forward * raycastRange, Color.cyan , raycastRange);
				//hit the enemy if he is visible
				if(Physics.Raycast (raycastPosition.position,itself.forward, out raycasthit, raycastRange,layerMask)){
					// Any layer 8 hit starts the 3 second cooldown, even one not tagged Opponent.
					if(hitPlayerOnce)
					{
						if (raycasthit.collider.tag.Equals ("Opponent")) {
							if (raycasthit.collider.transform.GetComponent<terroristControls> () != null) {
								raycasthit.collider.transform.GetComponent<terroristControls> ().hitFtn (raycasthit.point, 0.25f);
							} else if (raycasthit.collider.transform.GetComponent<sniperControl> () != null) {
								raycasthit.collider.transform.GetComponent<sniperControl> ().hitFtn (raycasthit.point);
							}
						}

						hitPlayerOnce = false;
						print ("inside hit enemy");
						Invoke ("resetHitBool", 3f);
					}
				}
					// Fire audio, animation and muzzle flash start once when the enemy comes in
					// range, and idle plays once when it leaves, instead of restarting every
					// frame.
					if (animationOnce)
					{
						itselfAudio.loop = true;
						itselfAudio.Play ();
						itselfAnim.Play (fireAnim.name , PlayMode.StopAll);
						animationOnce = false;
						muzzleEffect.SetActive (true);
					}
				if (closestEnemy != null)
					transform.LookAt(closestEnemy);
		}
		else{
				if(!animationOnce)
				{
					itselfAudio.Stop ();
					itselfAnim.Play (idleAnim.name , PlayMode.StopAll);
					animationOnce = true;
					muzzleEffect.SetActive (false);
				}
			}
		}
	}

	//reseting terrorists hitting again after a certain time
	void resetHitBool()
	{
		hitPlayerOnce = true;
	}

	//calling idle animation after hitting
	void playIdleFtn(){
		itselfAnim.CrossFade (idleAnim.name);
	}

}
