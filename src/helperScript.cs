/*
 * Runs a soldier that, once checkForEnemy is set, picks the nearest transform in enemy each frame.
 * When that target is within closedDistance, the soldier turns toward it and casts a forward ray,
 * calling hitFtn on any terroristControls or sniperControl it hits. A cooldown of one or two
 * seconds separates those calls. startToMoveFtn and stopMoveFtn hand movement to a hoMove script.
 * hitFtn counts incoming hits against totalHealth and updates the health bar, then either plays a
 * hit reaction that resetBool ends in fire or idle, or swaps in the ragdoll and disables the
 * object. The animationOnce flag keeps fire and idle transitions from restarting every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class helperScript : MonoBehaviour {

    public int totalHealth;
    public Image healthBar;
    public GameObject healthBarObj;
    public AudioClip deathSound;
    public AudioClip hitSound;
    public Transform player;
    bool gotHit;
    public GameObject bloodEffect;
    public GameObject bloodProjector;
    public GameObject ragdoll;
    public AudioSource itselfAudio;
    public Transform[] enemy;
    bool moveTowardClosest;

    public GameObject muzzleEffect;
    public Animation itselfAnim;
    public AnimationClip fireAnim, idleAnim, dieAnim, shoulderHit;
    bool animationOnce;

    //for movement
    public Transform itself, child;
    public Transform[] targetPoints;
    public Transform currentTarget;
    bool movingRight;
    bool movingLeft;
    public float firstWaitTime, waitTime;
    int random;
    int layer;
    float xPosition, targetXposition;

    //for shooting
    public Transform raycastPosition;
    float raycastRange;
    RaycastHit raycasthit;
    bool hitPlayerOnce;
    int layerMask;
    int index;
    Transform closestEnemy;

    public bool checkForEnemy; //activated when soldier enters the second or third floor.
    float counter;
    public hoMove homoveScript; //script part of soldier holder, to traverse the upper floor by adding way points.

    bool firstTime;
    float distance;
    float closedDistance; //used for soldier actions, like walk and idle

    bool hit;
    float updatedValue;
    /// <summary>
    /// closedDistance 7 and raycastRange 5 are fixed here, so firing starts at 7 units but the ray
    /// only reaches 5. layerMask is a bit mask, so the ray only sees colliders on the layers whose
    /// bits are set.
    /// </summary>
    void Start() {
        firstTime = true;
        hit = false;
        counter = 0;
        checkForEnemy = false;
        index = 0;
        animationOnce = true;
        closedDistance = 7;
        raycastRange = 5;
        hitPlayerOnce = true;
        layerMask = 256;
    }

    /// <summary>
    /// The first call starts the hoMove path and every later call resumes it, so the path is
    /// started once and then only paused by stopMoveFtn and resumed here.
    /// </summary>
    public void startToMoveFtn() { //called when a object enters collider
        if (firstTime) {
            homoveScript.StartMove(); //when it's called first time 
        } else {
            homoveScript.Resume(); //once it is disabled,used for resuming it.
        }
        firstTime = false;
    }
    public void stopMoveFtn() { //called when object exits the collider

        homoveScript.Pause(); //to pause the hoMove script
    }

    void Update() {
        if (checkForEnemy) { //attack the player only when checkForEnemy is true.
            rampCheck();
            raycastFtn();
        } else {
            muzzleEffect.SetActive(false);
        }
    }
    void rampCheck() { //ramp check start when it'true(means soldier is on the second or third floor)
        Transform bestTarget = null;
        // Squared distances are compared, so no square root is needed. With an empty enemy array
        // bestTarget stays null and closestEnemy keeps its previous value.
        float closestDistanceSqr = Mathf.Infinity;
        Vector3 currentPosition = transform.position;
        foreach (Transform tEnemy in enemy) { 
            Vector3 directionToTarget = tEnemy.position - currentPosition;
            float dSqrToTarget = directionToTarget.sqrMagnitude;
            if (dSqrToTarget < closestDistanceSqr) {
                bestTarget = tEnemy;
                closestDistanceSqr = dSqrToTarget;
            }
        }
        if (bestTarget != null) { //this is to move towards the closest player when he stay in the range of 50.
            // Only targets with a smaller z than the soldier, by less than 50, are taken: at z 100
            // an enemy at z 70 (difference 30) is chosen, one at z 120 (difference -20) is not.
            // closestEnemy is not cleared here, so once set it stays the target for raycastFtn.
            if (transform.position.z - bestTarget.position.z > 0 && transform.position.z - bestTarget.position.z < 50) {
                closestEnemy = bestTarget.transform;
                moveTowardClosest = true;
            }
            else
                moveTowardClosest = false;
        }
    }
    void raycastFtn() {
        if (closestEnemy != null) {
            distance = Vector3.Distance(closestEnemy.transform.position, transform.position);
            if (distance <= closedDistance) {
                // The last argument is the draw duration, so each debug line stays visible for
                // raycastRange seconds.
                Debug.DrawRay(raycastPosition.position, itself.forward * raycastRange, Color.cyan, raycastRange);
                if (Physics.Raycast(raycastPosition.position, itself.forward, out raycasthit, raycastRange, layerMask)) {

                    // hitPlayerOnce is cleared on any ray hit, even one not tagged Opponent, so at
                    // most one damaging call is made per cooldown.
                    if (hitPlayerOnce) {
                        if (raycasthit.collider.tag.Equals("Opponent")) {
                            if (raycasthit.collider.transform.GetComponent<terroristControls>() != null) {
                                raycasthit.collider.transform.GetComponent<terroristControls>().hitFtn(raycasthit.point,0.5f);
                            } else if (raycasthit.collider.transform.GetComponent<sniperControl>() != null) {
                                raycasthit.collider.transform.GetComponent<sniperControl>().hitFtn(raycasthit.point);
                            }

                        }
                        hitPlayerOnce = false;
                        // The int overload of Random.Range excludes its maximum, so the cooldown
                        // is 1 or 2 seconds.
                        Invoke("resetHitBool", Random.Range(1, 3));
                    }

                }
                else {
                    // A miss re-arms the shot at once, so the next frame whose ray hits can call
                    // hitFtn without waiting for the cooldown.
                    resetHitBool();
                }
                // animationOnce starts the fire animation, looping audio and muzzle flash once on
                // entering range. The branch below sets it back once the target is farther than
                // closedDistance.
                if (animationOnce) {
                    itselfAudio.loop = true;
                    itselfAudio.Play();
                    itselfAnim.Play(fireAnim.name, PlayMode.StopAll);
                    animationOnce = false;
                    muzzleEffect.SetActive(true);
                }
                if (closestEnemy != null) {
                    transform.LookAt(closestEnemy);
                }
            } else if (!animationOnce) {
                itselfAudio.Stop();
                itselfAnim.Play(idleAnim.name, PlayMode.StopAll);
                animationOnce = true;
                muzzleEffect.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Lets a caller re-arm the fire start so the next in-range frame replays the fire animation.
    /// It does not stop the audio.
    /// </summary>
    public void resetBoolsOnWalk() {
        animationOnce = true;
        muzzleEffect.SetActive(false);

    }


    void resetHitBool() {
        hitPlayerOnce = true;
    }

    void playIdleFtn() {
        itselfAnim.CrossFade(idleAnim.name);
    }


    /// <summary>
    /// hit blocks further hits until resetBool runs. counter is a float, so the ratio is
    /// fractional: with totalHealth 4 the first hit leaves the bar at 0.75 and the fourth kills.
    /// With totalHealth zero or less the first hit kills.
    /// </summary>
    public void hitFtn(Vector3 hitPos) {
        if (!hit) {
            counter++;
            float t = (counter / totalHealth);
            healthBar.fillAmount = 1-t;
            hit = true;
            if (counter >= totalHealth) { 
                bloodProjector.gameObject.SetActive(true);
                bloodProjector.transform.position = hitPos;
                // Unparenting the ragdoll keeps it active when this object is deactivated below.
                ragdoll.transform.parent = null;
                ragdoll.SetActive(true);
                // Playing on the player's source lets the death sound continue after this object
                // is deactivated.
                player.GetComponent<AudioSource>().PlayOneShot(deathSound);
                healthBarObj.SetActive(false);
                gameObject.SetActive(false);
            } else {
                gotHit = true;
                itselfAnim.Play(shoulderHit.name, PlayMode.StopAll);
                muzzleEffect.SetActive(false);
                bloodEffect.SetActive(true);
                itselfAudio.loop = false;
                itselfAudio.PlayOneShot(hitSound);
                // resetBool runs after a third of the clip's length and clears hit, so this is the
                // shortest gap between counted hits.
                Invoke("resetBool", shoulderHit.length / 3);
            }
        }
    }
    void bloodOff() {
        bloodEffect.SetActive(false);
    }
    void resetBool() {
        hit = false;
        bloodEffect.SetActive(false);
        // distance is whatever raycastFtn last stored, so it may be stale if checkForEnemy has
        // since turned off.
        if (distance <= closedDistance) {
            itselfAnim.Play(fireAnim.name, PlayMode.StopAll);
            muzzleEffect.SetActive(true);
        } else {
            itselfAnim.Play(idleAnim.name, PlayMode.StopAll);
        }
    }
}
