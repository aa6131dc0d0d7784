/*
 * Drives the level-selection map camera. Awake finds the scene objects, fits an orthographic view
 * to the width of Background1, and starts the universe and turret loads as coroutines. Update
 * turns one pointer into taps, double taps and drags. Drags and the momentum left after release
 * move the camera through a shared force vector, which is pushed back inside padded background
 * bounds, while onTop, onBehind and staticPlanets shift against the camera for parallax. Tapping a
 * planet starts PositionSelector and fills the description and play button from the loaded
 * universe; tapping playLevel hands the chosen mission to TestGameScript through static fields and
 * loads the loading scene.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionScript : MonoBehaviour {
	GameObject bottomInterface;
	/// <summary>
	/// Pixels per world unit vertically, used to turn pixel drags into world movement.
	/// </summary>
	float aspectRatio;
	/// <summary>
	/// Drag velocity in screen pixels per frame; set while dragging, then applied as decaying
	/// momentum once the finger lifts.
	/// </summary>
	Vector3 force;
	Vector3 previousPosition;
	Transform myTransform;
	bool moveCameraWithFinger;
	Transform background1;
	Transform staticPlanets;
	/// <summary>
	/// World-space limits of Background1 widened by 3 units on each side; the camera's visible
	/// edges are kept inside them.
	/// </summary>
	float left,right,top,bottom;
	float defaultOrthographicSize;
	/// <summary>
	/// Half the visible width and height in world units, recomputed whenever the orthographic size
	/// changes.
	/// </summary>
	float xEdgeDistance, yEdgeDistance;
	
	GameObject clickedOn;
	bool selected;

	Material save;
	bool moveOnLate;
	Vector3 scaleSave;

	TextMesh statusText;
	GameObject selector;
	GameObject SelectedObject;
	public TurretManager playerTurrets;

	TextMesh levelDescription;
	public UniversumManager activeUniverse;
	GameObject playButton;
	
	MissionInfo selectedMission;
	
	bool lockEverything = false;
	
	Transform onTop;
	Transform onBehind;
	Vector3 startPositionOfBackground;
	Transform background2;
	
	/// <summary>
	/// Entries from the last mission's unlock list, filled by LoadingManager before this scene
	/// loads; null or empty means no unlock animation.
	/// </summary>
	public static string[] levelsToUnlock;

	Vector3 defLocalScale;
	Vector2 topParticeSize;
	Vector2 behindParticleSize;

	void Awake () {
		//Refresh playerturrets && universeManager
		activeUniverse = new UniversumManager(1);
		// Level data is filled only after this coroutine finishes, which is when loadedUniversXml
		// becomes true.
		StartCoroutine(LoadUnversum());

		playerTurrets = new TurretManager();
		StartCoroutine(playerTurrets.LoadTurrets());

		// Sets normal game speed whatever scale the previous scene left behind.
		Time.timeScale = 1;
		myTransform = transform;
		defaultOrthographicSize = GetComponent<Camera>().orthographicSize;
		background1 = GameObject.Find("Background1").transform;
		staticPlanets = GameObject.Find("staticPlanets").transform;
		
		background2 = GameObject.Find("Background2").transform;
		
		statusText = GameObject.Find("StatusText").GetComponent<TextMesh>();
		selector = GameObject.Find("Selector");

		onTop = GameObject.Find("onTop").transform;
		onBehind = GameObject.Find("onBehind").transform;
		
		
		bottomInterface = GameObject.Find("interface");
		
		float heighthalfsize = Screen.height/2f;
		float widhalfsize = Screen.width/2f;

		left = background1.position.x - background1.localScale.x/2f-3f;
		right = background1.position.x + background1.localScale.x/2f+3f;;
		top = background1.position.y + background1.localScale.y/2f+3f;
		bottom = background1.position.y - background1.localScale.y/2f-3f;;

		// Fits the view to the unpadded background width: visible width is 2 × size × aspect, so a
		// 40-unit background at aspect 2 gives size 10.
		GetComponent<Camera>().orthographicSize = ((right-3)-(left+3))/2/GetComponent<Camera>().aspect;
		// For example, a screen 1080 px high with orthographic size 10 gives 54 pixels per world
		// unit.
		aspectRatio = Screen.height/(GetComponent<Camera>().orthographicSize*2);

		xEdgeDistance = GetComponent<Camera>().orthographicSize*1f*GetComponent<Camera>().aspect;
		yEdgeDistance = GetComponent<Camera>().orthographicSize;

		playButton = GameObject.Find("playLevel");
		levelDescription = GameObject.Find("levelDescription").GetComponent<TextMesh>();
		
	

		
		// Starts the camera with the lower-left corner of its view on the lower-left corner of the
		// unpadded background.
		myTransform.position = new Vector3(left + 3f + GetComponent<Camera>().orthographicSize*GetComponent<Camera>().aspect,
		                                   bottom + 3f + GetComponent<Camera>().orthographicSize
		                                   ,myTransform.position.z);
		
		// Pins the status text's grandparent to the top-right screen corner and the interface
		// parent to bottom centre, one unit in front of the camera; this is repeated after every
		// zoom because those screen points map to new world positions.
		statusText.transform.parent.parent.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1));
		bottomInterface.transform.parent.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width*.5f,0f, 1));

		// Scales these layers by current over default size so they keep their apparent size when
		// zoomed out.
		staticPlanets.localScale = Vector3.one * (GetComponent<Camera>().orthographicSize/defaultOrthographicSize);
		startPositionOfBackground = staticPlanets.position;
		
		// Keeps the unzoomed scale so later zoom toggles multiply from it instead of compounding.
		defLocalScale = background2.localScale;
		 background2.localScale *= GetComponent<Camera>().orthographicSize/defaultOrthographicSize;
		staticPlanets.localScale = Vector3.one * (GetComponent<Camera>().orthographicSize/defaultOrthographicSize);
		
	}
	public bool loadedUniversXml;

	float StartX;
	float StartY;
	float currentX;
	float currentY;
	float timeClicked;
	bool scroll;
	
	/// <summary>
	/// After the levels load, each child of "planets" at index i shows its renderer only while
	/// level i is locked; children matched by levelsToUnlock are left untouched.
	/// </summary>
	IEnumerator LoadUnversum(){
		yield return StartCoroutine(activeUniverse.LoadLevels());
		
		GameObject planets = GameObject.Find("planets");
		for(int i=0;i<activeUniverse.levels.Length;i++){
			if(!ContainsThatLevel(levelsToUnlock,i+1))
				planets.transform.GetChild(i).GetComponent<Renderer>().enabled = !activeUniverse.levels[i].Unlocked;
		}
		
		loadedUniversXml = true;
	}
	
	/// <summary>
	/// Returns true when any entry equals the number, so an entry "12" matches 12 only; a null
	/// array gives false.
	/// </summary>
	bool ContainsThatLevel(string[] what,int number){
		if(what!=null){
			for(int a=0;a<what.Length;a++){
				if(what[a] == number.ToString()){
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Casts from the screen point up to 500 units and returns the hit object, or null for empty
	/// space.
	/// </summary>
	GameObject RaycastFunct(Vector3 v){
		Ray ray = GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 500)) {
			return hit.transform.gameObject;
		}
		return null;
	}
	
	/// <summary>
	/// With Onoff 1, shrinks the button to 80% and swaps in a material copy darkened by 0.2 per
	/// channel, keeping the old scale and material in scaleSave and save; any other value restores
	/// them, so press and release must alternate on one button at a time; "PlayerName" is ignored.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff){
		if(btn.name != "PlayerName"){
			if(Onoff==1){
				scaleSave = btn.transform.localScale;
				btn.transform.localScale = scaleSave*0.8f;
				save = btn.GetComponent<Renderer>().sharedMaterial;
				Material newMat = new Material(btn.GetComponent<Renderer>().sharedMaterial);
				newMat.color = new Color(save.color.r-0.2f,save.color.g-0.2f,save.color.b-0.2f,save.color.a);
				btn.GetComponent<Renderer>().sharedMaterial = newMat;
			}else{
				btn.transform.localScale = scaleSave;
				if(btn.GetComponent<Renderer>().sharedMaterial != save){
					Destroy(btn.GetComponent<Renderer>().sharedMaterial);
				}
				btn.GetComponent<Renderer>().sharedMaterial = save;
			}
		}
	}
	
	/// <summary>
	/// Records this scene as the previous one for LoadingManager; when unlocks are pending, it
	/// starts UnlockLevelAnimation by name.
	/// </summary>
	void Start(){
		LoadingManager.previousLevel = Application.loadedLevelName;
		if((levelsToUnlock !=null) && (levelsToUnlock.Length>0)){
			lockEverything = true;
			//unlock animation level
			StartCoroutine("UnlockLevelAnimation");
		}
	}

	/// <summary>
	/// Waits one frame, then clears lockEverything and levelsToUnlock so a later return to this
	/// scene does not replay the unlocks.
	/// </summary>
	IEnumerator UnlockLevelAnimation(){
		yield return null;
		lockEverything = false;
		levelsToUnlock = null;
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			clickedOn = RaycastFunct(Input.mousePosition);

			
			if(clickedOn == null){
				
				// Two empty-space presses less than 0.2 s apart form a double tap; a timeClicked
				// of zero means there was no earlier tap.
				if((Time.time - timeClicked)<0.2f && timeClicked!=0){
					// At default size, zooms out to fit the background width, fixes x at 2 and
					// resets the parallax layers; otherwise zooms back in to the default size.
					if(GetComponent<Camera>().orthographicSize == defaultOrthographicSize){
						
						GetComponent<Camera>().orthographicSize = ((right-3)-(left+3))/2/GetComponent<Camera>().aspect;
						transform.position = new Vector3(2,transform.position.y,transform.position.z);
						
						
						background2.localScale = defLocalScale * GetComponent<Camera>().orthographicSize/defaultOrthographicSize;
						staticPlanets.localScale = Vector3.one * (GetComponent<Camera>().orthographicSize/defaultOrthographicSize);
						staticPlanets.position = startPositionOfBackground;
						onTop.localScale = Vector3.one * 3f;
						onBehind.localScale = Vector3.one *3f;
						
					}else{
						
						background2.localScale = defLocalScale * 1.15f;
						staticPlanets.localScale = Vector3.one;
						onTop.localScale = Vector3.one;
						onBehind.localScale = Vector3.one;
	
						
						GetComponent<Camera>().orthographicSize = defaultOrthographicSize;
						
					}

					// Edge distances, HUD anchors and pixel scale depend on the orthographic size,
					// so they are refreshed after either zoom.
					xEdgeDistance = GetComponent<Camera>().orthographicSize*1f*GetComponent<Camera>().aspect;
					yEdgeDistance = GetComponent<Camera>().orthographicSize;
					
					statusText.transform.parent.parent.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1));
					bottomInterface.transform.parent.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width*.5f,0f, 1));
					aspectRatio = Screen.height/(GetComponent<Camera>().orthographicSize*2);


					
				}
				
				// Any empty-space press starts a pan with zero force from this pointer position.
				timeClicked = Time.time;
				force = Vector3.zero;
				previousPosition = Input.mousePosition;
				moveCameraWithFinger = true;
			}
		}else if(Input.GetMouseButtonUp(0)){
			moveCameraWithFinger = false;
			
			// While zoomed out, only vertical momentum survives the release, because the view
			// already spans the full width.
			if(defaultOrthographicSize != GetComponent<Camera>().orthographicSize){
				force = new Vector3(0,force.y,0);
			}
			
			if(clickedOn != null){
				GameObject nowOn = RaycastFunct(Input.mousePosition);
				
				// A tap counts only when the release lands on the same object as the press.
				if(nowOn == clickedOn){
					if(nowOn.tag != "interface"){
						// Tapping a new non-interface object moves the selector to it; tapping the
						// selected one again plays the selector and bottom interface animations
						// backwards to hide them.
						if(nowOn != SelectedObject){
							SelectedObject = nowOn;
							// Restarting by name cancels a selector move that is still running.
							StopCoroutine("PositionSelector");
							StartCoroutine("PositionSelector");
						}else{
							selected = false;
							SelectedObject = null;
							// A selector move still waiting for the hide animation would need
							// SelectedObject.
							StopCoroutine("PositionSelector");
							selector.GetComponent<Animation>()["SelectorAnimation"].speed = -1;
							selector.GetComponent<Animation>()["SelectorAnimation"].normalizedTime = 1;
							selector.GetComponent<Animation>().Play("SelectorAnimation");
							
							bottomInterface.GetComponent<Animation>()["showInterfaceBottom"].speed = -1;
							bottomInterface.GetComponent<Animation>().Play("showInterfaceBottom");
						}
						if(nowOn.tag == "level"){
							// Level objects carry a 1-based number after '#', so a name such as
							// "Planet#3" maps to levels[2].
							int levelNumberIndex = int.Parse(nowOn.name.Split('#')[1])-1;
							
							// The play button is re-enabled first and disabled again only for a
							// locked level or a locked first mission.
							playButton.GetComponent<Collider>().enabled = true;
							playButton.GetComponent<Renderer>().material.color = Color.white;
							
							if(activeUniverse.levels[levelNumberIndex].Unlocked){
								// Description and selectedMission change only when both the level
								// and its first mission are unlocked; otherwise the previous text
								// and mission remain and the play button is disabled.
								if(activeUniverse.levels[levelNumberIndex].FirstMission.Unlocked == true){
									levelDescription.text = activeUniverse.levels[levelNumberIndex].FirstMission.Description + string.Empty;
									levelDescription.AdjustTextSize(true, LanguageManager.hasWhiteSpaces);
									selectedMission = activeUniverse.levels[levelNumberIndex].FirstMission;
								}else{
									playButton.GetComponent<Collider>().enabled = false;
									playButton.GetComponent<Renderer>().material.color = Color.red;
								}
							}else{
								levelDescription.text = "Locked lolddddddddddddddo njanjanja dadadad xoxxooxox dfsak fdnao kfnki xoxxooxox dfsak fdnao kfnki xoxxooxox dfsak fdnao kfnki xoxxooxox dfsak fdnao kfndsadadsadasdakdsad";
								levelDescription.AdjustTextSize(true, LanguageManager.hasWhiteSpaces);
								playButton.GetComponent<Collider>().enabled = false;
								playButton.GetComponent<Renderer>().material.color = Color.red;
							}
							
						}
					}else if(nowOn.name =="playLevel"){
						TestGameScript.currentMission = selectedMission;
						LoadingManager.nextLevel = "TestGame";
						Application.LoadLevel("NewLoadingScene");
					}
				}
			}
			
			clickedOn = null;
			if(!scroll){
			}
		}else if(Input.GetMouseButton(0)){
			if(moveCameraWithFinger){
				scroll = true;
				// Force is the pixel movement since the last frame, halved and inverted so the map
				// follows the finger.
				force = (previousPosition - Input.mousePosition)*.5f;
				if(defaultOrthographicSize != GetComponent<Camera>().orthographicSize){
					force = new Vector3(0,force.y,0);
				}
				previousPosition = Input.mousePosition;
			}else if(clickedOn != null){
				GameObject nowOn = RaycastFunct(Input.mousePosition);
				if(nowOn != clickedOn && nowOn == null){
					previousPosition = Input.mousePosition;
					moveCameraWithFinger = true;
				}
			}
		}
		
		// While dragging, if the next step would carry a view edge past a limit, the drag stops
		// and force on that axis is set to 3 pointing back inward.
		if(moveCameraWithFinger){
			
				if(myTransform.position.x + xEdgeDistance + force.x*.01f > right ){
					moveCameraWithFinger = false;
					force = new Vector3(-3,force.y,0);
				}
				if(myTransform.position.x - xEdgeDistance + force.x*.01f < left){
					moveCameraWithFinger = false;
					force = new Vector3(3,force.y,0);
				}
				if(myTransform.position.y + yEdgeDistance + force.y*.01f  >  top){
					moveCameraWithFinger = false;
					force = new Vector3(force.x, -3,0);
				}
				if(myTransform.position.y - yEdgeDistance + force.y*.01f < bottom){
					moveCameraWithFinger = false;
					force = new Vector3(force.x, 3,0);
				}
			
			// Moves the camera by force converted to world units; for example, 10 px at 54 px per
			// unit gives about 0.41 units. onTop moves the other way scaled by 10/size,
			// staticPlanets by size/500 and onBehind by size/200, giving different parallax
			// speeds.
			myTransform.position += (force/aspectRatio)*2.2f;
			onTop.position -= (force/aspectRatio)*2.2f*(10/GetComponent<Camera>().orthographicSize);
			staticPlanets.position -= (force/aspectRatio)*2.2f/(500/GetComponent<Camera>().orthographicSize);
			onBehind.position -= (force/aspectRatio)*2.2f/(200/GetComponent<Camera>().orthographicSize);
		}else{

		
			//check if we hit edge
				if(myTransform.position.x + xEdgeDistance + (force.x*.01f) > right ){
					force = new Vector3(-3,force.y,0);
				}
				if(myTransform.position.x - xEdgeDistance + force.x*.01f < left){
					force = new Vector3(3,force.y,0);
				}
				if(myTransform.position.y + yEdgeDistance + force.y*.01f  >  top){
					force = new Vector3(force.x, -3,0);
				}
				if(myTransform.position.y - yEdgeDistance + force.y*.01f < bottom){
					force = new Vector3(force.x, 3,0);
				}
			

			//move to side
			myTransform.Translate(force*.01f);
			staticPlanets.Translate(-force*.001f);
			
			force = force*0.92f;
		}
	}
	
	/// <summary>
	/// If the selector is already shown, hides it with a reversed animation and waits until that
	/// stops. It then places the selector one unit lower in z than SelectedObject and plays the
	/// animation forward. The bottom interface slides in only when nothing was selected before.
	/// </summary>
	IEnumerator PositionSelector (){
		bool moveInterface = true;
		if(selected){
			moveInterface = false;
			selector.GetComponent<Animation>().Stop();
			selector.GetComponent<Animation>()["SelectorAnimation"].speed = -1;
			selector.GetComponent<Animation>()["SelectorAnimation"].normalizedTime = 1;
			selector.GetComponent<Animation>().Play("SelectorAnimation");
		}
		selected = true;
		while(selector.GetComponent<Animation>().IsPlaying("SelectorAnimation")){
		yield return null;
		yield return null;
		}
		selector.transform.position = (SelectedObject.transform.position) - Vector3.forward;
		
		selector.GetComponent<Animation>()["SelectorAnimation"].speed = 1;
		selector.GetComponent<Animation>()["SelectorAnimation"].normalizedTime = 0;
		selector.GetComponent<Animation>().Play("SelectorAnimation");

		if(moveInterface){
			bottomInterface.GetComponent<Animation>()["showInterfaceBottom"].speed = 1;
			bottomInterface.GetComponent<Animation>().Play("showInterfaceBottom");
		}
	}
}
