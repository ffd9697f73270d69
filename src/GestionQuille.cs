using UnityEngine;

public class GestionQuille : MonoBehaviour {


	// score for the game / use static for display
	public static int scoreGame;


	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// test if there is a name entered when the cube touch another other 
	void OnCollisionEnter(Collision other){

		// if there is a collision with the name "quille" destroy the touch cube 
		if(other.gameObject.name == "quille(Clone)"){
			// A pin pushed into another pin removes that one too, but only ball contacts raise the
			// score.
			Destroy(other.gameObject, 0.5f);
		}
	}
}
