using UnityEngine;

public class GestionBalle : MonoBehaviour {
	// declare the global variables
	// for manage the score and for test if not good to fire
	public static int scoreGame;
	public static bool isOnFloor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each contact overwrites isOnFloor, so the ball can be thrown only while its latest contact
	/// was with Depart. Touching a pin or anything else clears it.
	/// </summary>
	void OnCollisionEnter(Collision other){
		// Test if have the cube name with quille(clone) Entered when he touches the bowling ball	
		// and not already counted
		if(other.gameObject.name == "quille(Clone)" && other.gameObject.tag == "quille"){
			// a counted pin is untagged, so touching it again before it goes scores nothing
			other.gameObject.tag = "Untagged";
			// if yes, destroy the cube and the bowling ball 
			Destroy(gameObject, 1.5f);
			Destroy(other.gameObject, 0.5f);
			// increment the score
			GestionQuille.scoreGame ++;
		}

		// Test if the ball touches the Depart object, so it can be thrown
		if (other.gameObject.name == "Depart") {
			isOnFloor = true;
		} else {
			isOnFloor = false;
		}
	}


}
