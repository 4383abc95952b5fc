using UnityEngine;

public class backgroundmusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	public void playstop()
	{
		// Needs an AudioSource on this object, or this throws.
		GetComponent<AudioSource>().Play ();
	}
}
