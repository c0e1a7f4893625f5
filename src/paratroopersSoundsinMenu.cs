using UnityEngine;

public class paratroopersSoundsinMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		// Case-sensitive name match. The collider's object must carry an AudioSource.
		if (col.name.Contains ("soldier")) {
			col.gameObject.GetComponent<AudioSource> ().Play ();
		}
	}
}
