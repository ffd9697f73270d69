using UnityEngine;

public class MonMenu : MonoBehaviour {
	// declare variables
	// declare variables for state , cube balle and 2d planes images
	public GameObject cubeToInstantiate; // the cube for picking up
	public GameObject boule; // the bowling ball
	private GameObject fire;
	// variable string for the machine state and switch the 
	private string state = "menu";
	// raycast used on mouseButton
	private Ray ray;
	// compteur for the number of tthow per game
	private int compteur;
	// for the size of the window and the button
	private int largeurEcran, hauteurEcran;
	private int largeurButton, hauteurButton;

	//display the images in the startUp
	public Texture init;
	public Texture quit;
	public Texture instructions;
	public Texture tableau3;
	public Texture retour;
	public Texture recommence;
	public Texture start;
	public Texture affiche;

	// variable for limit the number of ball in a game
	private int compteur2;
	// time for reload 
	private float saveTime;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// define the window's size
		largeurEcran = Screen.width;
		hauteurEcran = Screen.height;
		
		// define the button's size
		largeurButton = hauteurEcran / 2 / 2;
		// Buttons are square, a quarter of the screen height on each side. For example, a
		// 1080-pixel-high screen gives 270 by 270 buttons.
		hauteurButton = hauteurEcran / 2 / 2;

		// Pause when escape button is pressed
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// This runs before the switch, and "pause" has no Update case, so play logic stops
			// until a Pause button sets another state.
			state = "pause";
		}

		// Switch for the current state
		// Callindings to the corresponding method with parameters
		switch (state) {
		case "init":
			UpdateInit();
			break;
		case "quit":
			UpdateQuit();
			break;
		case "game":
			UpdateGame();
			break;
		case "boule":
			UpdateBoule();
			break;
		}
	}

	// Creation of the game for the bowling ball and each object 
	void OnGUI() {
		// Menu specific background
		if (state == "menu" || state == "instructions" || state == "sousMenu" || state == "score") {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), affiche, ScaleMode.StretchToFill, false, 0);
		}

		// display the score and the number of throw on the game 
		else {
			GUI.Label(new Rect(10, 10, 100, 100), "Score :" + GestionQuille.scoreGame);
			// compteur2 counts every throw of the game, and (n + 1) / 2 turns it into the frame
			// number. For example, 3 throws shows 2.
			GUI.Label(new Rect(10, 25, 100, 100), "Lancés :" + (compteur2 + 1) / 2);
		}

		// Switch for the current state
		// Call of the corresponding method with parameters
		switch (state) {
		case "menu":
			OnGUIMenu();
			break;
		case "instructions":
			Instructions();
			break;
		case "sousMenu":
			sousMenu();
			break;
		case "score":
			Score();
			break;
		case "pause":
			Pause();
			break;
		}
	}

	// pause the game and record score 
	void Pause() {
		// button for start a new 
		if (GUI.Button(new Rect(largeurEcran / 2 / 2 - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), recommence)) {
			// Restarting clears the throw counters but leaves the score and pins as they are.
			compteur = 0;
			compteur2 = 0;
			state = "game";
		}
		
		// Exit the game
		if (GUI.Button(new Rect((largeurEcran / 2 + largeurEcran / 2 / 2) - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), quit)) {
			state = "quit";
		}

		// label for the scores
		GUI.color = Color.red;
		GUI.Label(new Rect(largeurEcran / 2, hauteurEcran / 2 +  hauteurEcran/3, 100, 100), "Score actuel :" + GestionQuille.scoreGame);
	}

	// Start up of the game and couple of boutons
	void OnGUIMenu() {
		// button for start the game 

		if (GUI.Button(new Rect(largeurEcran / 2 / 2 - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), start)) {
			state = "sousMenu";
		}

		// Exit the game
		if (GUI.Button(new Rect((largeurEcran / 2 + largeurEcran / 2 / 2) - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), quit)) {
			state = "quit";
		}
	}

	// Creation of the submenu for switch between the init, instructions and quit
	void sousMenu() {
		// Possibility to see the start init
		if (GUI.Button(new Rect(largeurEcran / 2 / 2 - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), init)) {
			state = "init";
		}
		// Let to look up the instructions
		if (GUI.Button(new Rect(largeurEcran / 2 / 2 - largeurButton / 2, hauteurEcran / 2 + hauteurEcran / 2 / 2 - hauteurButton / 2, largeurButton,hauteurButton), instructions)) {
			state = "instructions";
		}

		if (GUI.Button(new Rect((largeurEcran / 2 + largeurEcran / 2 / 2) - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), quit)) {
			state = "quit";
		}		
	}

	// instructions for display the instructions and return on the sousMenu
	void Instructions() {

		GUI.Label(new Rect(largeurEcran/2, hauteurEcran/2 - largeurEcran/2/2, largeurEcran/2, largeurEcran/2), tableau3);

		if (GUI.Button(new Rect(largeurEcran / 2 / 2 - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), retour)) {
			state = "sousMenu";
		}
	}

	void Score() {
		if (GUI.Button(new Rect(largeurEcran / 2 / 2 - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), start)) {
			state = "init";
		}
		
		// Exit the game
		if (GUI.Button(new Rect((largeurEcran / 2 + largeurEcran / 2 / 2) - largeurButton / 2, hauteurEcran / 2 - hauteurButton / 2, largeurButton, hauteurButton), quit)) {
			state = "quit";
		}

		GUI.color = Color.red;
		GUI.Label(new Rect(largeurEcran / 2, hauteurEcran / 2 +  hauteurEcran/3, 100, 100), "Score :" + GestionQuille.scoreGame);

	}

	// Update Quit: exit the application
	void UpdateQuit() {
		Application.Quit();
	}

	// Update Init / call the pick up to initial creation
	void UpdateInit() {
		// The score resets only when no throw has been made yet in the game, not at every new
		// frame.
		if (compteur2 == 0) {
			GestionQuille.scoreGame = 0;
		}
		// check if there is a pickup clone to destry for each 
		GameObject[] quille = GameObject.FindGameObjectsWithTag("quille");
		if (quille.Length > 0) {
			for (int i = 0; i < quille.Length; i++) {
				// Old pins go after one second, while the new rack is created in this same call.
				Destroy (quille[i], 1);
			}
		}

		// call to create the number of cube according to the array
		CreateLevel(4, new Vector3(0, 0, 0));
	}

	// method for creation of cube 
	void CreateLevel(int nbCubes, Vector3 beginning) {
		for (int colonne = 0; colonne < nbCubes; colonne++) {
			// Pins in a row are 2 apart on x and start at height 10.
			Vector3 posQuille = new Vector3(colonne * 2, 10, 0);
			Instantiate (cubeToInstantiate, posQuille + beginning, Quaternion.identity);
		}
		
		if (nbCubes > 0){
			// Each next row moves 1 along x and -1.5 along z, so the rows form a triangle.
			CreateLevel(nbCubes - 1, beginning + new Vector3(1, 0, -1.5f));
		}

		// Every recursion level sets this, so the state ends as "boule" once the rack is done.
		state = "boule";
	}

	// method for manage the state cube and ball throw parameters
	void UpdateBoule () {
		// compteur counts the throws made in the current frame, 0 to 2.
		if (compteur < 2) {
			// Instantiate the throw when the game of and go to the state of the boule throw
			Vector3 placeFire = new Vector3(transform.position.x, transform.position.y+25, transform.position.z + 4);
			
			// check if there is a boule clone to destry and don't keep the ball spaw
			GameObject[] balle = GameObject.FindGameObjectsWithTag("boule");
			if (balle.Length > 0) {
				// Every ball found is removed, after 3 s, so the new ball can spawn at once.
				for (int i = 0; i < balle.Length; i++) {
					Destroy (balle[i],3);
				}
			}
			// fire holds the ball that the next click pushes.
			fire = (GameObject)Instantiate(boule, placeFire, transform.rotation);
			state = "game";
		} else {
			state = "game";
		}
	}

	// method on Update Game
	void UpdateGame() {
		// change the state and call the creation with the choosen parameters
		// After the second throw the reload runs wherever that ball has gone.
		if (GestionBalle.isOnFloor || compteur == 2) {			
			// A click counts only while the ball rests on Depart and the frame still has a throw
			// left.
			if (Input.GetMouseButtonDown (0) && compteur < 2) {
				// use the raycast for the limitation of the throw and give path / direction for the ball
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// change force for the bowling ball
				fire.rigidbody.AddForce(new Vector3(ray.direction.x, 0, ray.direction.y)* 10000);
				// change the state
				state = "boule";

				// increment the compteur for lanch limitations
				compteur ++;
				compteur2 ++;
				
				// time the reload of the throw
				if (compteur == 2) {
					saveTime = Time.time;
				}
			}

			// test if the 2 throws of the frame are done for return on init
			Debug.Log(compteur);
			// Three seconds after the second throw the state goes back to "init", which reracks the
			// pins for the next frame.
			if (compteur == 2 && Time.time >= saveTime + 3) {
				compteur = 0;
				state = "init";
			}

			// test if it's up to 20 or 10 total throw , it's change to state of end scores 
			// once the last frame's reload is over
			if (compteur2 == 20 && compteur == 0) {
				compteur2 = 0;
				state = "score";
			}

		} 
	}	
}
