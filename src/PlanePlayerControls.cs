using UnityEngine;

public class PlanePlayerControls : MonoBehaviour {
	
	//la position du cylindre et les ailes du perso pour voire 
	public Transform guiSpeedElement;
	public GameObject AileDroite,AileGauche;

	//texture boutton et texte
	public GUISkin gSkin;
	public Texture2D SpeedBoostOff;
	public Texture2D SpeedBoostOn;
	public Texture2D RestartButton;
	
	// Pour le texte " Time " qu'on affiche constament
	public GUIStyle BigChronoText;
	public GUIStyle SmallChronoText;

	//Pour le texte de fin du niveau 
	public GUIStyle BiggerChronoText;

	//Pour le texte de game over et de fin du jeu
	public GUIStyle BigGameOverText;
	public GUIStyle SmallGameOverText;

	//fonts qui sont choisies au debut 
	public Font BigfontButton;
	public Font SmallfontButton;

	//les differents sound
	//le soundBoost n'existe plus 
	public AudioClip soundPorte,soundCrash,soundEnd,soundBoost;

	//enable/disable speedBoost
	private bool speedBoostEnable=false;

	//enable/disable le trigger collision avec lees porte/volcan
	//pour le game over
	private bool CollisionOccured=false;

	//variables pour le temps 
	private float timeStartChrono;
	private float timeStopChrono;
	//the starting time of the game 
	private float RestartTime;

	private bool StartChrono = false;
	private bool StopChrono = false;  //fin de jeu 

	//text choisit au debut selon la taille de l'ecran
	private GUIStyle gameOverText;
	private GUIStyle EndChronoText;
	private GUIStyle	LittleChronoText;

	//le temps de la collision en cas de game over
	private float CollisionTime;

	//la font choisit 
	private Font fontButton;

	//position et rotation initial du joueur 
	private Vector3 InitPosition;
	private Quaternion InitOrientation;

	// si le joueur a fini le jeu 
	public static bool finished = false; 


	public float turnSpeed = 5.0f;
	public float maxTurnLean = 50.0f;
	public float maxTilt = 50.0f;
	public float sensitivity = 4.0f;
	public float forwardForce = 30.0f;
	public bool horizontalOrientation = true;
	
	private float normalizedSpeed = 10.0f;
	
	private Vector3 euler = Vector3.zero;
	
	// Use this for initialization
	void Awake () {
		
		// disable orientation autorotation
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		
		// enable screen autorotation in the desired way
		if(horizontalOrientation){
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		} else {
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Portrait;
		}
		
		// The speed marker is set to a height equal to normalizedSpeed, which is 10.
		guiSpeedElement.position = new Vector3(0,normalizedSpeed,0);
		
		//on utilise les bon textes et la bon font selon la taille de l'ecran 
		//j'utilise de BIg pour les iphone 4 
		//et small pour les autre device
		Debug.Log(Screen.height);
		// Screens taller than 512 pixels use the big styles, so 640 takes the big ones and 480 the
		// small ones. The small set reuses BigChronoText for the end text.
		if (Screen.height>512)
			{
			gameOverText = BigGameOverText;
			LittleChronoText=BigChronoText;
			EndChronoText=BiggerChronoText;
			fontButton=BigfontButton;
			}
		else
			{
			gameOverText=SmallGameOverText;
			LittleChronoText = SmallChronoText;
			EndChronoText=BigChronoText;
			fontButton=SmallfontButton;
			}

		//on recupere la position et l'orientantation initial 
		InitPosition=transform.position;
		// restart puts the plane back at this pose.
		InitOrientation=transform.rotation;


		}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {                       
		
	}
	
	void FixedUpdate () {
		
		// apply some force to make the ship move forward
		rigidbody.AddRelativeForce(0,0,normalizedSpeed * forwardForce); 
		
		// Get acceleration and its orientation
		Vector3 accelerationRes = Input.acceleration;
		if(horizontalOrientation){
			
			// In landscape the device axes are turned a quarter: x becomes minus the old y, and y
			// becomes the old x.
			float tempSwap = accelerationRes.x;  
			accelerationRes.x = -accelerationRes.y;   
			accelerationRes.y = tempSwap;   
			
		}   
		
		// Yaw keeps accumulating, while lean and tilt ease 20% toward their target each step;
		// x=0.5 with maxTurnLean 50 aims the lean at -25.
		euler.y += accelerationRes.x * turnSpeed;  
		euler.z = Mathf.Lerp (euler.z, -accelerationRes.x * maxTurnLean, 0.2f); 
		euler.x = Mathf.Lerp (euler.x, accelerationRes.y * maxTilt, 0.2f);  
		Quaternion rot = Quaternion.Euler(euler);   
		// Quaternion.Lerp clamps t to 0..1, so a sensitivity of 4 snaps straight to the target
		// rotation.
		transform.rotation = Quaternion.Lerp (transform.rotation, rot, sensitivity); 
	}
	
	
	void OnTriggerEnter(Collider col){
		Debug.Log("Collision with "+col.gameObject.name);
		Debug.Log("currentDoor : " + Porte.currentDoor);

		//collision avec le volcan ou l'eau
		if(col.gameObject.name=="volcan 1" || col.gameObject.name=="Water"){
			forwardForce=0;
			CollisionOccured=true;
			CollisionTime = Time.time;
			//il joue le son crash le une seul fois evidemment
			if (Explosion.collisionCount==1)
				AudioSource.PlayClipAtPoint(soundCrash,transform.position,1f);
		}
		
		//pour les autre case 
		else {
		// Every trigger other than "volcan 1" and "Water" must carry a Porte, or the next line
		// throws.
		Porte curDoor = (Porte) col.gameObject.GetComponent(typeof(Porte));
			Debug.Log("doorNumber : " + curDoor.doorNumber);
		
			//si c'est la porte actuel 
			if(curDoor.doorNumber == Porte.currentDoor)
			{
				Porte.currentDoor++;
			
			//si c'est pas la derniere porte on le son des porta
				if( curDoor.doorNumber != 24 && curDoor.doorNumber != 1 ) {
					AudioSource.PlayClipAtPoint(soundPorte,transform.position,1f);
				}
			
			//si si c'est la première porte on démare le temps 
				if (curDoor.doorNumber==1){
					AudioSource.PlayClipAtPoint(soundEnd,transform.position,1f);

				//on initialise le temps de depart
				timeStartChrono=Time.time;
				StartChrono = true;
				}
			
			//si c'est la derniere porte on arrete le temps on set finished à true pour 
			//activer le truc de fin 
				if(curDoor.doorNumber==24){
					AudioSource.PlayClipAtPoint(soundEnd,transform.position,1f);
					finished = true;
					timeStopChrono = Time.time;
					StopChrono = true;
					StartChrono = false; 
				}
			
				
			}
		}
		
	}
	
		void OnGUI() {
		       if (gSkin) {
			     GUI.skin = gSkin;
		        	}
		
			
		//on charge au debut 
			if(Time.time - RestartTime <= 3 && Time.time - RestartTime > 2)
			{
				//permet la remise a l'etat initial 
				//cad position initiale et pn arrete les collision en cours
				transform.rotation = InitOrientation;
				Debug.Log("Init pos : " + InitOrientation);
				Debug.Log("Real pos : " + transform.rotation);
				forwardForce = 0.0f;
				GUI.Label(
					new Rect( 
					         Screen.width/5,
					         Screen.height/2,
					         Screen.width,
					         Screen.height),
					         "Start in 1 ...",
					          EndChronoText);
			}
			else if(Time.time - RestartTime <= 2 && Time.time - RestartTime > 1)
			{
				forwardForce = 0.0f;
				transform.rotation = InitOrientation;
				GUI.Label(
					new Rect( 
					         Screen.width/5,
					         Screen.height/2,
					         Screen.width,
					         Screen.height),
					         "Start in 2 ...",
					          EndChronoText);
			}
			else if(Time.time - RestartTime <= 1 && Time.time - RestartTime > 0)
			{
				forwardForce = 0.0f;
				transform.rotation = InitOrientation;
				GUI.Label(
					new Rect( 
					         Screen.width/5,
					         Screen.height/2,
					         Screen.width,
					         Screen.height),
					         "Start in 3 ...",
					          EndChronoText);
			}
		else if(CollisionOccured == false)
 
		{
			
			////boutton speedBoost 
			if(finished == false)
			{
				if (GUI.Button(new Rect(0.0f, Screen.height-(Screen.height/5), Screen.width/8, Screen.height/5), "")) {
					speedBoostEnable = !speedBoostEnable;
				}
			}
			// This runs on every GUI pass, so forwardForce is reimposed here: 30 without boost, 40
			// with it.
			if (speedBoostEnable == false) {
				gSkin.button.normal.background =SpeedBoostOff;
				forwardForce = 30.0f;
				AileDroite.active = false ;
				AileGauche.active = false ;
			}
			else {
				gSkin.button.normal.background = SpeedBoostOn;
				forwardForce = 40.0f;
				AileDroite.active = true ;
				AileGauche.active = true ;
			}
			
		//Affichage du chrono
			if(StartChrono == true)
			{
				GUI.Label(
				new Rect( 
				         Screen.width-Screen.width/4, 
				         0, 
				         Screen.width/4, 
				         100), 
				         ""+(Time.time - timeStartChrono), 
				          LittleChronoText);
			}
			// Before gate 1 is crossed, the chrono reads "0.00".
			if(StartChrono == false && StopChrono == false)
			{
				GUI.Label(
				new Rect( 
				         Screen.width-Screen.width/4, 
				         0, 
				         Screen.width/4, 
				         100), 
				         "0.00", 
				          LittleChronoText);
			}
			if(StopChrono == true)
			{
				GUI.Label(
				new Rect( 
				         Screen.width-Screen.width/4, 
				         0, 
				         Screen.width/4, 
				         100), 
				         ""+(timeStopChrono - timeStartChrono), 
				          LittleChronoText);		
					//text de fin du temps 
					if(Time.time <= timeStopChrono +3 )
					{
						GUI.Label(
						new Rect( 
				         	10, 
					         Screen.height/2, 
					         Screen.width, 
					         Screen.height), 
					        "Finished in : " +(timeStopChrono - timeStartChrono) +" sec", 
					        EndChronoText);
					}
				}
			
			//bouton restart
				if(finished == true)
				{
					forwardForce = 30.0f;
					AileDroite.active = false;
					AileGauche.active = false;
					speedBoostEnable = false;
					gSkin.button.normal.background = RestartButton;
					GUI.skin.font = fontButton;
					if(GUI.Button(new Rect(Screen.width - Screen.width/6, Screen.height - Screen.height/6, Screen.width/6, Screen.height/6),"Restart"))
					{
						restart();
					}
										
				}	
			
			
			
			
			
			}
		
		
			
			//game over
		else {
			AileDroite.active = false;
			AileGauche.active = false;
			//on arrete l'avion 
			rigidbody.velocity = Vector3.zero; 
			GUI.Label(new Rect( Screen.width/5, Screen.height/2, Screen.width, Screen.height), "Game Over", gameOverText ); 
			//bouton restart
			gSkin.button.normal.background = RestartButton;	
			GUI.skin.font = fontButton;
			if(GUI.Button(new Rect(Screen.width - Screen.width/6, Screen.height - Screen.height/6, Screen.width/6, Screen.height/6),"Restart"))
				restart();
			}	
			
	}
	
	//Fonction aui remet l'avion et les differentes variables a l'etat initial du jeau
	void restart(){
		// This resets the statics shared with Porte and Explosion. Setting RestartTime starts the
		// three-second countdown.
		RestartTime = Time.time;
		transform.position = InitPosition;
		transform.rotation = InitOrientation;
		euler = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		forwardForce = 0.0f;
		Porte.currentDoor = 1;
		Explosion.collisionCount=0;
		finished = false;
		CollisionOccured=false;
		speedBoostEnable=false;
		StartChrono = StopChrono = false;
		
		}
	
}
