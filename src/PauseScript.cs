/*
 * Runs the pause menu while LevelManager.paused is set. Presses come from the mouse or from
 * MogaCursorScript's simulated clicks, and RaycastFunct turns each one into the name of the scene
 * object hit. Update tints the pressed button with AnimateButton and restores it on release,
 * acting only when the release lands on the same object as the press. The actions resume, restart,
 * return to BeginScene, toggle settings held in BeginScript statics and PlayerPrefs, or slide the
 * settings panel by playing "PauseSettings" forwards or backwards. A Moga Start or Select press
 * followed by its release also resumes; rez and save carry state from press to release.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

 /// <summary>
 /// True while the settings panel is open; resuming rewinds the panel animation only when this is
 /// set.
 /// </summary>
 bool settings;
	public GameObject musicTextOn,musicTextOff, musicTextLeft, musicTextRight;
	Moga_ControllerManager mControllerManager;
	/// <summary>
	/// Set to true only by Restart outside survival mode, just before LoadingScene is loaded;
	/// nothing in this class clears it.
	/// </summary>
	public static bool restart =  false;
	void Awake (){
		// Without a controller manager clone, mControllerManager stays null and the controller
		// resume checks in Update are skipped.
		if (GameObject.Find("MogaControllerManager(Clone)") != null) {
			mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager> ();
		}
	}
	// Use this for initialization
	void Start () {
		settings = false;
		  // Playing the clip backwards from its full length starts the pause menu with the
		  // settings panel closed.
		  GameObject.Find("PauseMenu").GetComponent<Animation>().Play("PauseSettings");
		   GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].speed = -1;
		 GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].time = GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].length;
		 GameObject.Find("PauseMenu").GetComponent<Animation>().Play("PauseSettings");
		
		if(BeginScript.musicOn) {
			
			// The label takes the texture of musicTextOn or musicTextOff; writing sharedMaterial
			// changes every renderer that shares that material.
			GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
			
		}
		else {
			
			GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
			
		}
		if(BeginScript.soundOn) {
			
			// The sound label reuses the music on/off textures.
			GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
			
		}
		else {
			
			GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
			
		}
		// A JoyPosition other than 0 or 1 leaves the joypad label as it was.
		if(BeginScript.JoyPosition==0) {
			
			GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
			
		}
		if(BeginScript.JoyPosition==1) {
			
			GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
			
		}
	}
	/// <summary>
	/// Records that Start or Select went down, so a release resumes only after a press seen while
	/// paused.
	/// </summary>
	bool start;
	/// <summary>
	/// Name of the object under the pointer at press time, compared against the object under the
	/// pointer at release.
	/// </summary>
	string rez;
	// Update is called once per frame
	void Update () {
		
		if(LevelManager.paused) {
			// Both checks need mControllerManager, so without a controller only pointer input
			// works.
			if(mControllerManager != null && (Moga_Input.GetKeyDown(mControllerManager.p1ButtonStart)  || Moga_Input.GetKeyDown(mControllerManager.p1ButtonSelect))){
				start = true;
			}			
			if(mControllerManager != null && (Moga_Input.GetKeyUp(mControllerManager.p1ButtonStart) || Moga_Input.GetKeyUp(mControllerManager.p1ButtonSelect))){
				if(start) {
					start = false;
					if(settings){
						GameObject.Find("PauseMenu").GetComponent<Animation>().Play("PauseSettings");
						GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].speed = -1;
						GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].time = 0;
					}
					settings = false;
					
					// Resuming moves this object to (0, 10, -2), restores timeScale to 1 and
					// clears the paused flag, the same steps as Resume below.
					transform.position = new Vector3(0, 10, -2);
					
					Time.timeScale = 1;
					LevelManager.paused = false;
				}
				
			}   
			
			if( Input.GetMouseButtonDown(0)||MogaCursorScript.simulateMouseButtonDown) {	
				
				rez = RaycastFunct(Input.mousePosition);
				// Only these names get the pressed tint; a press on anything else still sets rez
				// but the release ignores it.
				if(rez=="MainMenu"||rez=="Restart" || rez == "Resume" || rez == "Sound" || rez == "Music" || rez == "Stick" || rez == "Settings" || rez == "SettingsSound" || rez == "SettingsJoyPad" || rez == "SettingsMusic" || rez=="ButtonPause") {
					AnimateButton(GameObject.Find(rez), 1);
				}
			}
			
			
			
			if(Input.GetMouseButtonUp(0)||MogaCursorScript.simulateMouseButtonUp) {
				if(rez=="MainMenu"||rez=="Restart" || rez == "Resume" || rez == "Sound" || rez == "Music" || rez == "Stick" || rez == "Settings" || rez == "SettingsSound" || rez == "SettingsJoyPad" || rez == "SettingsMusic"|| rez=="ButtonPause") {
					AnimateButton(GameObject.Find(rez), 2);
					// If the pointer moved off the button before release, the tint is still
					// restored but no action runs.
					string nowOn = RaycastFunct(Input.mousePosition);
					if(nowOn==rez) {
						
						
						
						if(rez=="MainMenu") {
							settings = false;
							// Time scale persists across scene loads, so it is reset to 1 before
							// leaving for BeginScene.
							Time.timeScale = 1;
							LevelManager.paused = false;
							BeginScript.Back = true;
							Application.LoadLevel("BeginScene");
						}
						
						if(rez=="Resume" || rez=="ButtonPause"){
							if(settings){
								GameObject.Find("PauseMenu").GetComponent<Animation>().Play("PauseSettings");
								GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].speed = -1;
								GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].time = 0;
							}
							settings = false;
							
							transform.position = new Vector3(0, 10, -2);
							
							Time.timeScale = 1;
							LevelManager.paused = false;
							// Clearing rez stops any later name check in this pass from matching.
							rez = nowOn = string.Empty;
							
						}
						
						
						if(rez=="Restart") {
							settings = false;
							
							transform.position = new Vector3(0, 10, -2);
							
							Time.timeScale = 1;
							LevelManager.paused = false;
							
							// Points gained so far are zeroed before the level is reloaded.
							PlayerScript.gainedPoints = 0;
							PlayerScript.gainedenergyPoints = 0;

							// Survival mode (Survival == 1) reloads PlayScene directly at level 1;
							// other modes set restart and go through LoadingScene.
							if(BeginScript.Survival!=1)
							{
								restart= true;
								Application.LoadLevel("LoadingScene");

							}
							else
							{
								LevelManager.Level = 1;
								Application.LoadLevel("PlayScene");
							}
						}
						if(rez=="SettingsMusic") {
							
							// Toggling starts or stops all three music sources, stores 1 or 0
							// under "musicOn" and updates the label.
							BeginScript.musicOn = !BeginScript.musicOn;
							
							if(BeginScript.musicOn) {
								GameObject.Find("MusicBasic").GetComponent<AudioSource>().Play();
								GameObject.Find("MusicBoss").GetComponent<AudioSource>().Play();
								GameObject.Find("MusicRegular").GetComponent<AudioSource>().Play();
							}
							else {
								GameObject.Find("MusicBasic").GetComponent<AudioSource>().Stop();
								GameObject.Find("MusicBoss").GetComponent<AudioSource>().Stop();
								GameObject.Find("MusicRegular").GetComponent<AudioSource>().Stop();
							}
							PlayerPrefs.SetInt("musicOn", BeginScript.musicOn ? 1 : 0);
							if(BeginScript.musicOn) {
								
								GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
							} else {
								GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
							}
							
							
						}
						if(rez=="SettingsSound"){
							BeginScript.soundOn = !BeginScript.soundOn;
							PlayerPrefs.SetInt("soundOn", BeginScript.soundOn ? 1 : 0);
							
							if(BeginScript.soundOn) {		
								GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
							} else {
								GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
							}
						}
						if(rez=="SettingsJoyPad"){
							// (JoyPosition + 1) % 2 swaps 0 and 1; any other stored value, such as
							// 3, becomes 0.
							BeginScript.JoyPosition = (BeginScript.JoyPosition+1)%2;
							
							PlayerPrefs.SetInt("JoyPosition", BeginScript.JoyPosition);
							
							if(BeginScript.JoyPosition == 0) {
								GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
								GameObject.Find("Single Joystick").GetComponent<Joystick>().Disable();
								// In this branch JoyPosition is 0, so both the joystick GUITexture
								// and the first child renderer of joypad_Base are hidden.
								GameObject.Find("Single Joystick").GetComponent<GUITexture>().enabled = BeginScript.JoyPosition>0?true:false;
								GameObject.Find("joypad_Base").transform.GetChild(0).GetComponent<Renderer>().enabled = BeginScript.JoyPosition>0?true:false;
							}
							if(BeginScript.JoyPosition==1) {
								
								GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
								GameObject.Find("Single Joystick").GetComponent<GUITexture>().enabled = BeginScript.JoyPosition>0?true:false;
							GameObject.Find("joypad_Base").transform.GetChild(0).GetComponent<Renderer>().enabled = BeginScript.JoyPosition>0?true:false;
							// The joystick and its base are placed at 15% of screen width and
							// height from the bottom-left, at depth 1 from the camera.
							GameObject.Find("Single Joystick").GetComponent<Joystick>().EnableL(new Vector3(Screen.width*0.15f, Screen.height*0.15f, 1));
							GameObject.Find("joypad_Base").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.15f, Screen.height*0.15f, 1));
							}
						}
						
						if(rez=="Sound"){
							BeginScript.soundOn = !BeginScript.soundOn;
							PlayerPrefs.SetInt("soundOn", BeginScript.soundOn ? 1 : 0);
							// The child renderer is shown when sound is off, so it marks the muted
							// state.
							GameObject.Find("Sound").transform.GetChild(0).GetComponent<Renderer>().enabled = BeginScript.soundOn ? false : true;
						}
						
						if(rez=="Music"){
							BeginScript.musicOn = !BeginScript.musicOn;
							PlayerPrefs.SetInt("musicOn", BeginScript.musicOn ? 1 : 0);
							
							
							// As with Sound, the child renderer is visible only when music is off.
							GameObject.Find("Music").transform.GetChild(0).GetComponent<Renderer>().enabled = BeginScript.musicOn ? false : true;
						}
						
						
						if(rez == "Settings") {
							// The animation direction follows the new settings value: speed 1 when
							// opening, speed -1 from time 0 when closing.
							settings = !settings;
							if(settings){
								GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].speed = 1;
								GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].time = GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].length;
							}
							else{
								
								GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].speed = -1;
								GameObject.Find("PauseMenu").GetComponent<Animation>()["PauseSettings"].time = 0;
							}
							GameObject.Find("PauseMenu").GetComponent<Animation>().Play("PauseSettings");
						}
						
						// Any completed click on a listed button plays the click sound when sound
						// is on, including actions that load a scene.
						if(BeginScript.soundOn) {
							GameObject.Find("ClicksSound").GetComponent<AudioSource>().Play();
						}
					}
				}
				// rez is cleared after every release, so a release without a fresh press does
				// nothing.
				rez = string.Empty;
			}
			
		}
	}
	Material save;
	/// <summary>
	/// Onoff 1 saves the button's material and swaps in a copy with alpha 0.8; any other value
	/// destroys that copy and puts the saved material back. Because save is a single field, each
	/// press must be matched by a release before the next press.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff) {
		
		if(Onoff == 1) {
			
			save = btn.GetComponent<Renderer>().sharedMaterial;
			
			var m = new Material(btn.GetComponent<Renderer>().sharedMaterial);
			
			m.color = new Color(save.color.r,save.color.g,save.color.b, 0.8f);
			
			btn.GetComponent<Renderer>().sharedMaterial = m;
		}
		else {
			if(btn.GetComponent<Renderer>().sharedMaterial != save) {
				Destroy(btn.GetComponent<Renderer>().sharedMaterial);
			}
			btn.GetComponent<Renderer>().sharedMaterial = save;
		}
		
		
	}
	/// <summary>
	/// With simulated Moga clicks, the ray starts at the "cursor" object and goes along +z,
	/// ignoring tach. Otherwise it goes from the main camera through the screen point. Either way
	/// it reaches up to 30 units and returns the hit object's name, or an empty string on a miss.
	/// </summary>
	string RaycastFunct(Vector3 tach) {
		
		Ray ray;
		if(MogaCursorScript.simulateMouseButtonUp || MogaCursorScript.simulateMouseButtonDown) {
			
			RaycastHit hit;
			if(Physics.Raycast( GameObject.Find("cursor").transform.position, Vector3.forward, out hit, 30)) {
				return hit.transform.name;
			}
			return string.Empty;
		}
		ray = Camera.main.ScreenPointToRay(tach + Vector3.forward*4.71f);
		RaycastHit hit2;
		if(Physics.Raycast(ray, out hit2, 30)) {
			return hit2.transform.name;
		}
		return string.Empty;

		
	}
}
