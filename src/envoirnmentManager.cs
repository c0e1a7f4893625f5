using UnityEngine;

public class envoirnmentManager : MonoBehaviour {

	public Transform player;
	public GameObject TimeFinishLine;
	public GameObject levelClearObj;
	Vector3 position = new Vector3(0, 0, 0);
	int counter;
	bool tunnel;
	float distance;
	public float endPoint = 341;
	public float other = 528;
	bool instantiate;
	bool triggered;
	public GameObject[] Track = new GameObject[2];
	public GameObject forestScene;
	public GameObject forestLanding;
	GameObject trackfinale;
	Vector2 triggerPos;


	//set variable for instantiating new track at a side of the track
	void Awake()
	{
		position = new Vector3 (60, 30, 0);
		triggerPos = new Vector2 (60, 30);
	}

	// Use this for initialization
	void Start () 
	{
		// counter is how many track moves happen before the level clear marker is placed. Levels
		// 1, 3 and 5 give 1, 2 and 3, levels 7 and 9 give 4, and any other level keeps 0, so its
		// first move places the level clear.
		counter = 0; 
		triggered = false;
		instantiate = true;
		tunnel = true;
		// The finish line sits 120 units before the track end, at z 221 with the default endPoint
		// of 341. Passing it moves the track.
		TimeFinishLine.transform.localPosition = new Vector3(triggerPos.x,triggerPos.y,endPoint - 120);

		//counter for different scene according to the number of levels
		if(PlayerPrefs.GetInt("levels") == 1)
		{
			counter = 1;
		}
		else if(PlayerPrefs.GetInt("levels") == 3)
		{
			counter = 2;
		}
		else if(PlayerPrefs.GetInt("levels") == 5)
		{
			counter = 3;
		}
		else if(PlayerPrefs.GetInt("levels") == 7)
		{
			counter = 4;
		}
		else if(PlayerPrefs.GetInt("levels") == 9)
		{
			counter = 4;
		}

		// Levels 3 and 5 hide the running tracks and show the forest scene instead; moveTrack
		// still repositions the hidden tracks.
		if (PlayerPrefs.GetInt ("levels") == 3 || PlayerPrefs.GetInt ("levels") == 5) {
			forestScene.SetActive (true);
			forestLanding.SetActive (true);
			foreach (GameObject obj in Track) {
				obj.SetActive (false);
			}
		}
	}

	// Update is called once per frame
	void Update () {

		// This goes negative once the player is past the finish line. The track moves at 1 unit
		// past, and triggered blocks repeats until setting runs.
		distance = TimeFinishLine.transform.position.z - player.position.z;
		//side track movement 
		if ( distance <= -1 && !triggered)  {
			moveTrack ();
		}

	}
	void OnTriggerEnter(Collider col)
	{
		if (col.name.Contains ("levelTag")) {
			moveTrack();
		}
	}


	//for moving the track
	void moveTrack()
	{
		triggered = true;
		// instantiate also guards the trigger path, so Update and OnTriggerEnter together move the
		// track at most once every 2 seconds.
		if (instantiate) {

			counter--;
			if (counter <= 0) {
				endPoint+=other;
				levelClearObj.transform.localPosition = new Vector3(position.x,position.y,endPoint);
				TimeFinishLine.transform.localPosition = new Vector3(triggerPos.x,triggerPos.y,endPoint+500);		
				instantiate = false;
				Invoke ("setting",2f);

			} else {

				//extending the track at specified length
				endPoint = endPoint + other;
				//alternatively changing the place of track fro right to left and also decide the track from multipl tracks
				if (tunnel) {
					// Track needs at least two entries; the pieces alternate between Track[0] and
					// Track[1].
					trackfinale = Track[0];
				}else if(!tunnel){
					trackfinale = Track[1];
				}
				tunnel = !tunnel;
				//for changing position of tunnel track
				trackfinale.transform.localPosition = new Vector3(position.x,position.y,endPoint);
				TimeFinishLine.transform.localPosition = new Vector3(triggerPos.x,triggerPos.y,endPoint - 120);		
				instantiate = false;
				Invoke ("setting",2f);
			}
		}
	}

	//setting them again active after 2 seconds
	void setting(){
		instantiate = true;
		triggered = false;
	} 


}
