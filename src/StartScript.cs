/*
 * Runs the menu shown between levels, from an object that also carries a camera. Start places
 * widgets at fixed fractions of the screen, fills the achievement panel from
 * BeginScript.achievements and calls UnlockStuff to draw each skill tile's level from the
 * PlayerScript statics. Update works in one of two modes chosen by NotClickable. While the
 * achievement panel opened by Flicker is up, it only scrolls that panel and watches for Close.
 * Otherwise it turns press, drag and release over named colliders, found by RaycastFunct, into
 * button feedback (AnimateButton), hover dimming (AnimateHover, AnimateInAppHover), info texts
 * (setTexts and its inventory and store variants) and actions such as upgrades, equipping and
 * leaving, which saves every stat to PlayerPrefs first; OnTop names the front panel and clickedOn
 * the object that Upgrade and Equip act on.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Needs a Camera and an Animation holding the MovLeft1 clip on the same object, since Start reads
/// GetComponent&lt;Camera&gt;().orthographicSize and plays that clip. Almost every other scene
/// object is looked up by name with GameObject.Find or FindChild at the moment it is used, so
/// renaming an object in the scene breaks the matching string here.
/// </summary>
public class StartScript : MonoBehaviour {

	/// <summary>
	/// The hovered object's sharedMaterial from before AnimateHover replaced it; it goes back on
	/// that object when the hover moves on or the pointer is released.
	/// </summary>
	private Material save2;
	// The dimmed copy of save2 that AnimateHover put on the hovered object.
	private Material dimmed2;
	
	/// <summary>
	/// Gates the background slide at the end of Update; Start sets it to false, and while it is
	/// true bckg's pixel inset moves in steps toward a step of -5.
	/// </summary>
	private bool loading = false;

	/// <summary>
	/// Vertical pixel offset of bckg's GUITexture inset during that slide: Update adds 10 per frame
	/// while it is below -5, so -45 goes -35, -25, -15, -5 and stops; with the default of 2 nothing
	/// moves.
	/// </summary>
	public float step = 2;
	/// <summary>
	/// While true, the next press plays the exit clips of the Notification objects instead of
	/// reaching any button, and the following release only clears this flag, so the whole click is
	/// used up.
	/// </summary>
	public bool NeedToHideNotification = false;

	/// <summary>
	/// This flag and the HP one below are set by the first Capacity or Barrier purchase, which
	/// shows an unlock banner; while either is true a press only dismisses the banner (after one
	/// second), releases and drags are ignored, and HideManaHP clears the flag once the exit clip
	/// ends.
	/// </summary>
	public bool NeedToHideNotificationMana = false;
	public bool NeedToHideNotificationHp = false;
	
	//bg
	public GameObject bckg;

	//Achivment Vars
	public GameObject achivmentHolder;
	/// <summary>
	/// Screen pixels per world unit of this orthographic camera, Screen.height over twice
	/// orthographicSize; 1080 pixels with a size of 5 gives 108. Start turns pixel positions into
	/// world positions with it, and Update turns drag distances into scroll force.
	/// </summary>
	private float aspectRatio;
	/// <summary>
	/// Scroll speed of the achievement holder in world units per frame; a drag sets it, each
	/// in-bounds frame moves the holder by half of it and multiplies it by 0.92, and FlickerOut
	/// sets it to zero.
	/// </summary>
	private float force;
	/// <summary>
	/// Set to zero whenever a drag frame moves the panel and when FlickerOut closes it.
	/// </summary>
	private float timeClicked;
	/// <summary>
	/// Pointer y in pixels from the previous drag frame; each frame measures its step from here and
	/// then moves it to the current y, so force reflects one frame's motion, not the distance from
	/// the press.
	/// </summary>
	private float StartY;
	private float EndY;
	/// <summary>
	/// True from a press on the open achievement panel until the holder hits a scroll limit or
	/// FlickerOut runs; drag frames change force only while it is set.
	/// </summary>
	private bool clicked = false;
	/// <summary>
	/// Set when a drag frame produces a nonzero force and cleared on every new press.
	/// </summary>
	private bool moved = false;

	/// <summary>
	/// Given to each earned achievement icon in Start. This material, matOff and the panel
	/// materials change color in Flicker and FlickerOut through the assets themselves, so every
	/// renderer that uses them changes too.
	/// </summary>
	public Material Maton;
	public Material matOff;
	/// <summary>
	/// Background material of the achievement panel, faded in step with the icons.
	/// </summary>
	public Material HolderMat;
	/// <summary>
	/// True while the achievement panel is open. It switches Update to scroll-only handling, so
	/// menu buttons, hover, the money counters and the Escape save are skipped until FlickerOut
	/// resets it.
	/// </summary>
	private bool NotClickable = false;
	//End

	//Fonts
	private Font Red;
	/// <summary>
	/// Like Red above, these fonts are loaded from Resources/Fonts in Start; a path that does not
	/// resolve to a Font leaves the field null instead of throwing, because the load is cast with
	/// as.
	/// </summary>
	private Font RedCost;
	private Font RedCost2;
	private Font Level1;
	private Font Level2;
	private Font Green;
	private Font Upgrade;
	private Font Description;
	private Font Green2;
	private Font Normal;
	//End

	

	private string clickedOn = "";
	/// <summary>
	/// Name of the object hovered last during a drag. AnimateHover gets it as the old object to
	/// restore, and the release handler passes it once more with an empty new name to undo the last
	/// dimming.
	/// </summary>
	private string clickedOnMove = "";
	/// <summary>
	/// Button name recorded on press; most actions run only when the raycast on release returns the
	/// same name, so sliding off a button before letting go cancels it.
	/// </summary>
	private string pressedButton = "";

	//Mult mtr
	public Material enabledMenu;
	
	//saves
	private Material save;
	/// <summary>
	/// The material an object had before AnimateInAppHover put a copy on it.
	/// </summary>
	private Material save3;
	
	//Categroy Text
	private Color Grayish = new Color (1,1,1,0.5f);
	/// <summary>
	/// Title line of the info panel; this and the other TextMesh fields below are found by object
	/// name in Start and rewritten by setTexts, setInventoryTexts, setInAppTexts and Transition, so
	/// Start must run before any of those.
	/// </summary>
	private TextMesh CategoryText;
	
	//Lines
	private TextMesh Line1Text;
	private TextMesh Line2Text;
	
	/// <summary>
	/// Time.time when a Barrier or Capacity unlock banner appeared; a press dismisses the banner
	/// only once more than one second has passed, so a banner shown at 12.0 ignores presses until
	/// just after 13.0.
	/// </summary>
	public float NotificationTime;
	//Description
	private TextMesh DescriptionText;
	
	//Cost
	public float mov=0;
	/// <summary>
	/// Price of the selected upgrade; it is green when the player can pay and every prerequisite is
	/// met, red otherwise, and reads MAX at a level cap.
	/// </summary>
	private TextMesh costText;
	
	//MoneyHolder
	private TextMesh MoneyText;
	private TextMesh EnergyText;
	/// <summary>
	/// Currency icon beside the price: setTexts gives it iconMoney for skills paid in coins and
	/// iconEnergy for those paid in energy, and Transition hides it while the inventory is in
	/// front.
	/// </summary>
	public GameObject UpgradeIcon;
	
	//Icons
	public Material iconEnergy;
	public Material iconMoney;
	
	private TextMesh Line22Text;
	private TextMesh Line11Text;
	private TextMesh UnlockedText;
	//End
	
	//Invertory
	public bool showInvertory;
	public bool hideInvertory = true;

	/// <summary>
	/// Label colors built in Start from 0-255 channel values divided by 255; Transition uses
	/// greenish for the inventory headings and cyanish and redish for the Current and Next headings
	/// of skills.
	/// </summary>
	private Color greenish;
	private Color cyanish;
	private Color redish;

	/// <summary>
	/// Which panel is in front: "Skills" for upgrade tiles, "Invertory" for equipment or "InApp"
	/// for the store. Transition and Transition2 change it only when starting from the expected
	/// panel, and Update, AnimateButton and both hover methods branch on it.
	/// </summary>
	private	string OnTop = "Skills";
	//End
	
	//Othe
	string pressedOnPanel = "";
	/// <summary>
	/// Latches after the first Escape, so holding or repeating the key saves and starts the exit
	/// animation only once in this scene.
	/// </summary>
	private bool backingUp;
	
	
	/// <summary>
	/// Static, so it keeps its value across scene loads; Load does not load LoadingScene while it
	/// is true.
	/// </summary>
	public static bool Back = false;
	/// <summary>
	/// Coroutine that opens the achievement panel. It moves the holder's parent into view while
	/// fully transparent, then steps the alpha of the five panel materials through uneven values
	/// (0.4, 0.2, 0.6, 0.1 ...) until it reaches 1, holds for 0.9 s and flickers once more up to 1,
	/// about 1.6 s of waits in all. With the frame rate capped at 35 in Start, any wait shorter
	/// than a frame (about 29 ms) still takes a frame, so it runs somewhat longer.
	/// </summary>
	IEnumerator Flicker()
	{
		// Looked up by name on each run; the colors are written to sharedMaterial, so any other
		// renderer sharing these assets fades along with the panel.
		Material textMaterial = GameObject.Find("text3").GetComponent<Renderer>().sharedMaterial;
		Material surfaceMaterial = GameObject.Find("polySurface27").GetComponent<Renderer>().sharedMaterial;
		
		// The sound starts before the first wait, so it plays even if FlickerOut stops this
		// coroutine straight away.
		if(BeginScript.soundOn)
			GameObject.Find("AchivmentOnSounds").GetComponent<AudioSource>().Play();
		
		// Set before the first wait, so Update switches to scroll mode at once and menu buttons
		// are ignored while the panel fades in.
		NotClickable  = true;
		yield return new WaitForSeconds(.15f);  
		
		// All five materials go transparent before the holder is moved on screen, so it does not
		// show for a frame at whatever alpha it had.
		Color color = new Color (1,1,1,0);
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		
		// Puts the panel's parent into view; FlickerOut later parks it at y -41.74.
		this.achivmentHolder.transform.parent.transform.position =  new Vector3(-0.5f,-5.275394f,-3.6f);
		
		// From here each step sets one alpha on all five materials and waits a few hundredths of a
		// second; the values jump up and down, so it reads as a flicker rather than a smooth fade.
		yield return new WaitForSeconds(.15f); 
		color = new Color (1,1,1,0.4f); 
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.04f);
		color = new Color (1,1,1,0.2f);
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.036f);
		
		color = new Color (1,1,1,0.6f);
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.03f);
		
		color = new Color (1,1,1,0.1f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.013f);
		
		color = new Color (1,1,1,0.3f);
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.02f);
		
		color = new Color (1,1,1,0.1f);
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.04f);
		
		color = new Color (1,1,1,0.6f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.036f);
		
		color = new Color (1,1,1,0.2f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.03f);
		
		color = new Color (1,1,1,0.4f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.024f);
		
		color = new Color (1,1,1,0.6f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.03f);
		
		color = new Color (1,1,1,0.8f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.03f); 
		
		color = new Color (1,1,1,1f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		// Holds at full opacity for 0.9 s before a second, shorter flicker.
		yield return new WaitForSeconds(.9f);    
		
		color = new Color (1,1,1,1f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.036f);
		
		color = new Color (1,1,1,0.6f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.03f);
		
		color = new Color (1,1,1,0.8f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.03f); 
		
		color = new Color (1,1,1,1f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		// The panel ends fully opaque and stays open until FlickerOut runs.
		NotClickable = true;
		
	}
	
	/// <summary>
	/// Coroutine that closes the achievement panel: it stops a Flicker that is still running, gives
	/// input back to the menu at once, fades the five materials through 0.6, 0.3, 0.5, 0.3, 0.1 and
	/// 0.4 to 0 over about a quarter second of waits, and finally parks the holder's parent far
	/// below the view.
	/// </summary>
	IEnumerator FlickerOut()
	{
		// This works because Flicker is started by its name string in Update; StopCoroutine with a
		// string stops only coroutines that were started that way.
		StopCoroutine("Flicker");
		Material textMaterial = GameObject.Find("text3").GetComponent<Renderer>().sharedMaterial;
		Material surfaceMaterial = GameObject.Find("polySurface27").GetComponent<Renderer>().sharedMaterial;


		if(BeginScript.soundOn)
			GameObject.Find("AchivmentOffSounds").GetComponent<AudioSource>().Play();

		// NotClickable goes false before any wait, so Update handles the menu again from the next
		// frame while the fade still runs; clicked and force are cleared so the panel stops
		// scrolling.
		NotClickable  = false;
		clicked=false;
		force =0;
		textMaterial = GameObject.Find("text3").GetComponent<Renderer>().sharedMaterial;
		surfaceMaterial = GameObject.Find("polySurface27").GetComponent<Renderer>().sharedMaterial;
		this.NotClickable = false;
		timeClicked = 0;
		// Each step below sets one alpha on all five materials and waits, as Flicker does, but
		// ends at 0.
		yield return new WaitForSeconds(.036f);  

		Color color = new Color (1,1,1,0.6f);
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;

		yield return new WaitForSeconds(.036f);  
		
		yield return new WaitForSeconds(.02f);
		
		color = new Color (1,1,1,0.3f);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.04f);
		
		color = new Color (1,1,1,0.5f);
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.02f);
		
		color = new Color (1,1,1,0.3f);
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
        yield return new WaitForSeconds(.02f);
		
		color = new Color (1,1,1,0.1f);
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;

		yield return new WaitForSeconds(.04f);
		
		color = new Color (1,1,1,0.4f);
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		yield return new WaitForSeconds(.036f);
		
		color = new Color (1,1,1,0);
		
		
		
		HolderMat.color =color;
		textMaterial.color = color;
		surfaceMaterial.color = color;
		Maton.color = color;
		matOff.color = color;
		
		// Moved away only after alpha reaches 0, so the panel vanishes before it jumps.
		achivmentHolder.transform.parent.transform.position =  new Vector3(-0.5f,-41.73747f,-.55f);
		
	}

	
	// Use this for initialization
	void Start () {
		// Screen.height is an int and orthographicSize a float, so this division is in floating
		// point.
		aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
		// Widgets are placed with (pixel - half) / aspectRatio, measured from the screen center:
		// on 1920x1080 with aspectRatio 108, moreApps at 92.5% of the width and 12% of the height
		// lands at x = (1776-960)/108 ≈ 7.56 and y = (129.6-540)/108 ≈ -3.80, at depth 3.5.
		int halfHeight = Screen.height/2;
		int halfWidth = Screen.width/2;
		greenish = new Color(104/255f, 1f, 0f);
		cyanish = new Color(0f, 1f, 223/255f);
		redish = new Color(1f, 129/255f, 0f);
		
		GameObject.Find("moreApps").transform.position= new Vector3(((Screen.width*0.925f)-halfWidth)/aspectRatio, (((Screen.height*0.12f)-halfHeight)/aspectRatio), 3.5f);
        
		// Each label shows progress toward one tier, clamped at the target: with 250 Blast kills
		// progress0 reads 200/200 while progress1 reads 250/400. Three labels share each counter
		// index, index 6 has no label, and index 7 feeds labels 18 to 20.
		GameObject.Find("progress0").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[0],0,200).ToString()+"/200";
		GameObject.Find("progress1").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[0],0,400).ToString()+"/400";
		GameObject.Find("progress2").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[0],0,600).ToString()+"/600";
		GameObject.Find("progress3").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[1],0,25).ToString()+"/25";
		GameObject.Find("progress4").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[1],0,100).ToString()+"/100";
		GameObject.Find("progress5").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[1],0,500).ToString()+"/500";
		GameObject.Find("progress6").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[2],0,50).ToString()+"/50";
		GameObject.Find("progress7").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[2],0,100).ToString()+"/100";
		GameObject.Find("progress8").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[2],0,250).ToString()+"/250";
		GameObject.Find("progress9").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[3],0,10).ToString()+"/10";
		GameObject.Find("progress10").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[3],0,50).ToString()+"/50";
		GameObject.Find("progress11").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[3],0,100).ToString()+"/100";
		GameObject.Find("progress12").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[4],0,250).ToString()+"/250";
		GameObject.Find("progress13").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[4],0,500).ToString()+"/500";
		GameObject.Find("progress14").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[4],0,999).ToString()+"/999";
		GameObject.Find("progress15").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[5],0,100).ToString()+"/100";
		GameObject.Find("progress16").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[5],0,250).ToString()+"/250";
		GameObject.Find("progress17").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[5],0,500).ToString()+"/500";
		GameObject.Find("progress18").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[7],0,50).ToString()+"/50";
		GameObject.Find("progress19").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[7],0,250).ToString()+"/250";
		GameObject.Find("progress20").GetComponent<TextMesh>().text=Mathf.Clamp(BeginScript.achievements[7],0,500).ToString()+"/500";

		// The tier checks are independent, so a counter of 450 marks tiers 0 and 1 as earned but
		// not tier 2. An earned tier swaps its icon to Maton, replaces the text with the earned
		// wording and hides its progress label.
		if(BeginScript.achievements[0]>=200)
		{
			GameObject.Find("AchIcon0").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text0").GetComponent<TextMesh>().text="You have killed\n200 enemies\nwith Blast";
			GameObject.Find("progress0").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[0]>=400)
		{
			GameObject.Find("AchIcon1").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text1").GetComponent<TextMesh>().text="You have killed\n400 enemies\nwith Blast";
			GameObject.Find("progress1").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[0]>=600)
		{
			GameObject.Find("AchIcon2").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text2").GetComponent<TextMesh>().text="You have killed\n600 enemies\nwith Blast";
			GameObject.Find("progress2").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[1]>=25)
		{
			GameObject.Find("AchIcon3").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text3").GetComponent<TextMesh>().text="You have increased\ncombo multiplier\nto 25";
			GameObject.Find("progress3").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[1]>=100)
		{
			GameObject.Find("AchIcon4").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text4").GetComponent<TextMesh>().text="You have increased\ncombo multiplier\nto 100";
			GameObject.Find("progress4").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[1]>=500)
		{
			GameObject.Find("AchIcon5").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text5").GetComponent<TextMesh>().text="You have increased\ncombo multiplier\nto 500";
			GameObject.Find("progress5").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[2]>=50)
		{
			GameObject.Find("AchIcon6").GetComponent<Renderer>().material= Maton;
			GameObject.Find("text6").GetComponent<TextMesh>().text="You have stunned\n50 enemies\nwith your turret";
			GameObject.Find("progress6").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[2]>=100)
		{
			GameObject.Find("AchIcon7").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text7").GetComponent<TextMesh>().text="You have stunned\n100 enemies\nwith your turret";
			GameObject.Find("progress7").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[2]>=250)
		{
			GameObject.Find("AchIcon8").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text8").GetComponent<TextMesh>().text="You have stunned\n250 enemies\nwith your turret";
			GameObject.Find("progress8").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[3]>=10)
		{
			GameObject.Find("AchIcon9").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text9").GetComponent<TextMesh>().text="You have finished\n10 levels\nwith rank A";
			GameObject.Find("progress9").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[3]>=50)
		{
			GameObject.Find("AchIcon10").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text10").GetComponent<TextMesh>().text="You have finished\n50 levels\nwith rank A";
			GameObject.Find("progress10").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[3]>=100)
		{
			GameObject.Find("AchIcon11").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text11").GetComponent<TextMesh>().text="You have finished\n100 levels\nwith rank A";
			GameObject.Find("progress11").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[4]>=250)
		{
			GameObject.Find("AchIcon12").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text12").GetComponent<TextMesh>().text="You have killed\n250 enemies\nwith Mayhem";
			GameObject.Find("progress12").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[4]>=500)
		{
			GameObject.Find("AchIcon13").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text13").GetComponent<TextMesh>().text="You have killed\n500 enemies\nwith Mayhem";
			GameObject.Find("progress13").GetComponent<Renderer>().enabled = false;
		}
		
		if(BeginScript.achievements[4]>=999)
		{
			GameObject.Find("AchIcon14").GetComponent<Renderer>().material= Maton;
			GameObject.Find("text14").GetComponent<TextMesh>().text="You have killed\n999 enemies\nwith Mayhem";
			GameObject.Find("progress14").GetComponent<Renderer>().enabled = false;
		}

		if(BeginScript.achievements[5]>=100)
		{
			GameObject.Find("AchIcon15").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text15").GetComponent<TextMesh>().text="You have killed\n100 enemies\nwith Salvo";
			GameObject.Find("progress15").GetComponent<Renderer>().enabled = false;
		}

		if(BeginScript.achievements[5]>=250)
		{
			GameObject.Find("AchIcon16").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text16").GetComponent<TextMesh>().text="You have killed\n250 enemies\nwith Salvo";
			GameObject.Find("progress16").GetComponent<Renderer>().enabled = false;
		}

		if(BeginScript.achievements[5]>=500)
		{
			GameObject.Find("AchIcon17").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text17").GetComponent<TextMesh>().text="You have killed\n500 enemies\nwith Salvo";
			GameObject.Find("progress17").GetComponent<Renderer>().enabled = false;
		}

		
		// This tier compares its counter against 11111 and has no progress label to hide.
		if(BeginScript.achievements[6]>=11111)
		{
			GameObject.Find("AchIcon21").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text21").GetComponent<TextMesh>().text="You have gotten\nevery possible\nrank";
		}
		
		
		if(BeginScript.achievements[7]>=50)
		{
			GameObject.Find("AchIcon18").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text18").GetComponent<TextMesh>().text="You have\nlanded 50\ncritical strikes";
			GameObject.Find("progress18").GetComponent<Renderer>().enabled = false;
		}

		if(BeginScript.achievements[7]>=250)
		{
			GameObject.Find("AchIcon19").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text19").GetComponent<TextMesh>().text="You have\nlanded 250\ncritical strikes";
			GameObject.Find("progress19").GetComponent<Renderer>().enabled = false;
		}

		if(BeginScript.achievements[7]>=500)
		{
			GameObject.Find("AchIcon20").GetComponent<Renderer>().material = Maton;
			GameObject.Find("text20").GetComponent<TextMesh>().text="You have\nlanded 500\ncritical strikes";
			GameObject.Find("progress20").GetComponent<Renderer>().enabled = false;
		}
		
		// On screens narrower than 1.4:1 the achievement model's scale is divided by the camera
		// aspect; on a 4:3 screen, aspect about 1.33, that multiplies it by 0.75.
		if(Camera.main.aspect <1.4f)
			GameObject.Find("achivments tomas").transform.localScale/=Camera.main.aspect;
        
		GameObject.Find("LeveNumber").GetComponent<TextMesh>().text = LevelManager.Level.ToString();
       
        
		// The money counter, achievement button and inventory button use the same pixel-to-world
		// formula as moreApps, each at fixed fractions of the screen.
		GameObject.Find("MoneyHolder").transform.position = new Vector3(((Screen.width*0.01f)-halfWidth)/aspectRatio, (((Screen.height*0.9f)-halfHeight)/aspectRatio), 3.5f);
		GameObject.Find("AchIcon").transform.position= new Vector3(((Screen.width*0.014f)-halfWidth)/aspectRatio, (((Screen.height*0.118f)-halfHeight)/aspectRatio), 3.5f);
		GameObject.Find("Invertory").transform.position= new Vector3(((Screen.width*0.88f)-halfWidth)/aspectRatio, (((Screen.height*0.85f)-halfHeight)/aspectRatio), 3.5f);
		
		// Plays the entry move; Escape and Back replay the same clip from its end at speed -1 to
		// leave.
		GetComponent<Animation>().Play("MovLeft1");
		// Caps rendering at 35 frames per second; the per-frame scroll decay and the fade loops in
		// this class advance once per frame, so their pace follows this rate.
		Application.targetFrameRate = 35;
		Red = Resources.Load("Fonts/Red") as Font;
		
		Level1 = Resources.Load("Fonts/level1") as Font;
		Level2 = Resources.Load("Fonts/level2") as Font;
		
		RedCost = Resources.Load("Fonts/RedCost") as Font;
		RedCost2 = Resources.Load("Fonts/RedCost2") as Font;
		
		Green = Resources.Load("Fonts/Green") as Font;
		Green2 = Resources.Load("Fonts/Normal2") as Font;
		
		Normal = Resources.Load("Fonts/Normal") as Font;
		Upgrade = Resources.Load("Fonts/UpgradeNeki 3") as Font;
		Description = Resources.Load("Fonts/Description") as Font;
		
		// Cached once here; later writes go through these references instead of new lookups.
		CategoryText = GameObject.Find("CategoryText").GetComponent<TextMesh>();
		costText = GameObject.Find("CostText").GetComponent<TextMesh>();
		
		
		MoneyText = GameObject.Find("MoneyText").GetComponent<TextMesh>();
		EnergyText = GameObject.Find("EnergyText").GetComponent<TextMesh>();
		
		
		Line1Text = GameObject.Find("Line1Text").GetComponent<TextMesh>();
		Line2Text = GameObject.Find("Line2Text").GetComponent<TextMesh>();
		
		Line11Text = GameObject.Find("Line11Text").GetComponent<TextMesh>();
		Line22Text = GameObject.Find("Line22Text").GetComponent<TextMesh>();
		
		UnlockedText = GameObject.Find("UnlockedText").GetComponent<TextMesh>();
		
		DescriptionText = GameObject.Find("DescriptionText").GetComponent<TextMesh>();
		
		
		loading = false;
		showInvertory = false;
		hideInvertory = true;
		
		
		
		// Runs after the lookups above; it reads only PlayerScript and finds the tiles by name.
		UnlockStuff();
		// Sets the Invertory and Skills button materials to opaque white; being shared materials,
		// the color applies to every renderer that uses them.
		GameObject.Find("Invertory").transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;
		
		GameObject.Find("Skills").transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;
		
		//invertory
		for(int i=0;i<7;i++)
		{
			// Slots Item1 to Item7 map to PlayerScript.Invertory[0] to [6]; locked slots get the
			// half-transparent Grayish tint.
			if(PlayerScript.Invertory[i].Unlocked)
				GameObject.Find("InvertoryMenu").transform.FindChild("Item"+(i+1)).GetComponent<Renderer>().sharedMaterial.color = Color.white;
			else
				GameObject.Find("InvertoryMenu").transform.FindChild("Item"+(i+1)).GetComponent<Renderer>().sharedMaterial.color = Grayish;
		}
		
		
		// Hides every selection (Sel) and equipped (Equip) marker in the inventory, then shows
		// only the marker of PlayerScript.equipped; -1 means nothing is equipped, so no marker is
		// shown.
		foreach(Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
		{
			if(rend.name.Contains("Sel"))
				rend.enabled = false;
		}
		
		foreach(Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
		{
			if(rend.name.Contains("Equip"))
				rend.enabled = false;
		}
		
		
		if(PlayerScript.equipped>-1)
		{
			GameObject.Find("InvertoryMenu").transform.FindChild("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = true;
		}
		//end
	}
	
	/// <summary>
	/// Returns the name of the first collider hit within 30 world units, or an empty string when
	/// nothing is hit; every caller decides what was touched by comparing this name, so scene
	/// object names serve as button ids.
	/// </summary>
	string RaycastFunct(Vector3 tach)
	{
		
		
		
		// When any simulated cursor flag of MogaCursorScript is set, the ray starts at the cursor
		// object and points along world +z, and the tach argument is not used.
		if(MogaCursorScript.simulateMouseButtonUp||MogaCursorScript.simulateMouseButtonDown||MogaCursorScript.simulateMouseButton)
		{
			RaycastHit hit2;
			if(Physics.Raycast(GameObject.Find("cursor").transform.position, Vector3.forward, out hit2, 30f))
				return hit2.transform.name;
			return string.Empty;
		}
		
		
		// Otherwise the ray runs from the main camera through the given screen point.
		Ray ray =  Camera.main.ScreenPointToRay(tach+Vector3.forward*4.71f);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit, 30.0f))
			return hit.transform.name;
		return "";
	}
	
	/// <summary>
	/// Loads LoadingScene unless the static Back flag is set.
	/// </summary>
	public void Load()
	{
		if(Back==false)
			Application.LoadLevel("LoadingScene");
	}
	
	/// <summary>
	/// Returns to FirstScene only once First.Back is set; the Back button and Escape set it just
	/// before replaying MovLeft1 backwards.
	/// </summary>
	public void Load2()
	{
		if(First.Back)
			Application.LoadLevel("FirstScene");
	}
	

	/// <summary>
	/// Applies a store product by id. It plays the product's glow and restarts AdPoints (stopped
	/// first so it plays from the beginning), swaps the Number price texture, credits PlayerScript
	/// and then asks the Android activity to run BuyInApp with the same id. The credit comes before
	/// the Java call, whose exceptions are swallowed, so it still happens if the call fails; an
	/// unknown id changes nothing but still schedules zvuk.
	/// </summary>
	void AnimInApp(string what)
	{




		switch (what) 
		{
		case "Atoms1500":
			GameObject.Find("glow1").GetComponent<Animation>().Play();
			GameObject.Find("Number").GetComponent<Renderer>().material.mainTexture = Resources.Load("inAppPriceAtom3000") as Texture;
			// 1000*1500/1000 is integer arithmetic on constants and equals 1500, so exactly 1500
			// is added; the coin cases work the same way with 4000, and 4000*50000 = 200000000
			// still fits in an int.
			PlayerScript.energyPoints=(int)(PlayerScript.energyPoints+(int)(1000*1500/1000));
			GameObject.Find("AdPoints").GetComponent<Animation>().Stop();
			GameObject.Find("AdPoints").GetComponent<Animation>().Play();

			// AndroidJavaClass wraps the Unity player class and currentActivity is the running
			// Android activity; the using blocks release both Java references even when Call
			// throws.
			try
			{
			using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						jo.Call("BuyInApp",new object[]{"Atoms1500"});
					}
				}
			}
			catch(System.Exception ex)
			{}
			break;

		// Same steps as Atoms1500 with glow2 and 3500 energy.
		case "Atoms3500":
				
			GameObject.Find("Number").GetComponent<Renderer>().material.mainTexture = Resources.Load("inAppPriceAtom15000") as Texture;
			GameObject.Find("AdPoints").GetComponent<Animation>().Stop();
			GameObject.Find("AdPoints").GetComponent<Animation>().Play();
			GameObject.Find("glow2").GetComponent<Animation>().Play();
			PlayerScript.energyPoints=(int)(PlayerScript.energyPoints+(int)(1000*3500/1000));

			try
			{
				using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						jo.Call("BuyInApp",new object[]{"Atoms3500"});
					}
				}
			}
			catch(System.Exception ex)
			{}
			break;
		
		case "Atoms10000":
				
			GameObject.Find("Number").GetComponent<Renderer>().material.mainTexture = Resources.Load("inAppPriceAtom40000") as Texture;
			GameObject.Find("AdPoints").GetComponent<Animation>().Stop();
			GameObject.Find("AdPoints").GetComponent<Animation>().Play();
			GameObject.Find("glow3").GetComponent<Animation>().Play();
			PlayerScript.energyPoints=(int)(PlayerScript.energyPoints+(int)(1000*10000/1000));

			try
			{
				using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						jo.Call("BuyInApp",new object[]{"Atoms10000"});
					}
				}
			}
			catch(System.Exception ex)
			{}
			break;
		
		case "Coins5000":
				
			GameObject.Find("Number").GetComponent<Renderer>().material.mainTexture = Resources.Load("inAppPriceCoin10000") as Texture;
			GameObject.Find("AdPoints").GetComponent<Animation>().Stop();
			GameObject.Find("AdPoints").GetComponent<Animation>().Play();
			GameObject.Find("glow4").GetComponent<Animation>().Play();
			// Coin products credit money the same way; this adds 5000.
			PlayerScript.money=(int)(PlayerScript.money+(int)(4000*5000/4000));

			try
			{
				using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						jo.Call("BuyInApp",new object[]{"Coins5000"});
					}
				}
			}
			catch(System.Exception ex)
			{}
			break;
		
		case "Coins12000":
				
			GameObject.Find("Number").GetComponent<Renderer>().material.mainTexture = Resources.Load("inAppPriceCoin50000") as Texture;
			GameObject.Find("AdPoints").GetComponent<Animation>().Stop();
			GameObject.Find("AdPoints").GetComponent<Animation>().Play();
			GameObject.Find("glow5").GetComponent<Animation>().Play();
			PlayerScript.money=(int)(PlayerScript.money+(int)(4000*12000/4000));

			try
			{
				using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						jo.Call("BuyInApp",new object[]{"Coins12000"});
					}
				}
			}
			catch(System.Exception ex)
			{}
			break;
		
		case "Coins50000":
				
			GameObject.Find("Number").GetComponent<Renderer>().material.mainTexture = Resources.Load("inAppPriceCoin90000") as Texture;
			GameObject.Find("AdPoints").GetComponent<Animation>().Stop();
			GameObject.Find("AdPoints").GetComponent<Animation>().Play();
			GameObject.Find("glow6").GetComponent<Animation>().Play();
			PlayerScript.money=(int)(PlayerScript.money+(int)(4000*50000/4000));

			try
			{
				using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						jo.Call("BuyInApp",new object[]{"Coins50000"});
					}
				}
			}
			catch(System.Exception ex)
			{}
			break;
		}
		// The purchase sounds follow 0.3 s later.
		Invoke("zvuk",0.3f);

	}

	/// <summary>
	/// Plays the notification and purchase sounds together when sound is on.
	/// </summary>
	void zvuk()
	{
		if(BeginScript.soundOn)
		{
			GameObject.Find("Notification2Sound").GetComponent<AudioSource>().Play();
			GameObject.Find("InappSound").GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Press and release feedback for a named button. Onoff 1 (press) may play a click, keeps the
	/// renderer's sharedMaterial in save and puts a copy at alpha 0.8 in its place; any other value
	/// (release) destroys that copy, puts save back and plays the upgrade sound for Upgrade. With
	/// one save field only one button can be held at a time, and each press needs a release on the
	/// same name.
	/// </summary>
	void AnimateButton(string buttonName,int Onoff)
	{
		GameObject Btn = GameObject.Find(buttonName);
		if(Onoff==1)
		{
			// Only these buttons click on press; Close, AchIcon, moreApps and Upgrade make no
			// press sound here, and Upgrade gets its sound on release. In the inventory panel
			// Equip plays the equip sound instead.
			if(buttonName.Contains("aItem")||buttonName=="Skills"||buttonName=="Equip"||buttonName=="Back" || buttonName=="Play" || buttonName=="Invertory" || buttonName == "InApp" || buttonName == "InAppBack")
			{//Mouse Down
				if(BeginScript.soundOn)
				{
					if(OnTop=="Invertory")
					{
						if(buttonName=="Equip")
							GameObject.Find("EquipSound").GetComponent<AudioSource>().Play();
						else
							GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
					}
					else
						GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
				}
				
			}
			
			
			// The copy keeps every setting of the original and changes only alpha to 0.8; since
			// each press makes a new Material, the release branch destroys it.
			save = Btn.GetComponent<Renderer>().sharedMaterial;
			Material newMaterial= new Material(Btn.GetComponent<Renderer>().sharedMaterial);
			newMaterial.color = new Color( save.color.r, save.color.g, save.color.b, 0.8f );
			Btn.GetComponent<Renderer>().sharedMaterial = newMaterial;
		}
		else
		{
			
			// save stays null until the first press, so a release before any press leaves the
			// material alone.
			if(Btn!=null&&save!=null)
			{
				// The dimmed copy goes when the material it was copied from is put back.
				if(Btn.GetComponent<Renderer>().sharedMaterial!=save) Destroy(Btn.GetComponent<Renderer>().sharedMaterial);
				Btn.GetComponent<Renderer>().sharedMaterial= save;
			}
			
			
			if (buttonName == "Upgrade")
			{
				if(BeginScript.soundOn)
					GameObject.Find("UpgradeSound").GetComponent<AudioSource>().Play();
			}
		}
	}
	
	/// <summary>
	/// Coroutine fading the hover sound: full volume, then 0.1 less after each pair of 25 ms waits
	/// until the volume is about 0.1, roughly nine steps or half a second at 35 fps. The hover
	/// methods restart it by name, so only one fade runs at a time.
	/// </summary>
	IEnumerator PlayHover()
	{
		GameObject.Find("HoverSound").GetComponent<AudioSource>().volume = 1;
		GameObject.Find("HoverSound").GetComponent<AudioSource>().Play();
		
		// The clip is only turned down, not stopped; float steps of 0.1 from 1 can end one step
		// either side of exactly 0.1.
		while(GameObject.Find("HoverSound").GetComponent<AudioSource>().volume>0.1f)
		{
			
			yield return new WaitForSeconds(0.025f);
			GameObject.Find("HoverSound").GetComponent<AudioSource>().volume -= 0.1f;
			yield return new WaitForSeconds(0.025f);
		}
		
	}


	/// <summary>
	/// Hover highlight used while OnTop is "InApp". Only the new object changes: old is compared
	/// for the sound but nothing is restored on it. Store items move BuyMenu's Sel marker and get
	/// an undimmed copy of their material, other Item names and skill tiles get a copy at alpha
	/// 0.6, and the listed buttons, aItem ones included, are found globally and dimmed the same
	/// way; the prior material goes to save3.
	/// </summary>
	void AnimateInAppHover(string old, string novv)
	{

		if(novv!=string.Empty&&novv!="Info")
		{

			if(!novv.Contains("aItem")&&novv!="InAppBack" && novv!="InApp" && novv!="Play" && novv!="Back" && novv!="Skills" && novv!="Invertory" && novv!="Upgrade" && novv!="Equip")
			{
				
				// The hover sound restarts only when the pointer reaches a different object, not
				// on every frame of a drag over the same one; stopping it first keeps a single
				// fade running.
				if(old!=novv&&BeginScript.soundOn)
				{
					StopCoroutine("PlayHover");
					StartCoroutine("PlayHover");
				}
				if(novv.Contains("Item"))
				{


					// Store items keep full alpha; only the Sel marker shows the hover.
					if(OnTop=="InApp")
					{

						save3 = GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
						
						
						
						
						
						foreach(Renderer rend in GameObject.Find("BuyMenu").GetComponentsInChildren<Renderer>())
						{					
							if(rend.name.Contains("Sel"))
								rend.enabled = false;
							
						}
						
						
						GameObject.Find("BuyMenu").transform.FindChild(novv+"Sel").gameObject.GetComponent<Renderer>().enabled = true;
						Material  newMaterial2= new Material(GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);
						GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial= newMaterial2;





					}
					else
					{
						
						save3 = GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
						
						
						
						
						
						foreach(Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
						{					
							if(rend.name.Contains("Sel"))
								rend.enabled = false;
							
						}
						
						
						GameObject.Find("InvertoryMenu").transform.FindChild(novv+"Sel").gameObject.GetComponent<Renderer>().enabled = true;
						Material  newMaterial2= new Material(GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);
						newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
						GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial= newMaterial2;
					}

				}
				else
				{
					save3 = GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
					
					
					
					Material  newMaterial2= new Material(GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);
					newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
					GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial= newMaterial2;
				}
			}
			else
			{
				// Panel buttons are found globally by name and dimmed to 0.6.
				save3 = GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial;




				Material  newMaterial2= new Material(GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial);
				newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
				GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial= newMaterial2;


				
			}
		}

		
		
	}

	/// <summary>
	/// Moves the hover highlight from old to novv. It first undoes the previous highlight,
	/// destroying dimmed2 and putting save2 back on old, then saves novv's current material in
	/// save2 and gives novv a copy at alpha 0.6, kept in dimmed2. Update calls this on every drag
	/// frame with old equal to novv, so the restore must come first, or save2 would capture the
	/// dimmed copy. An empty novv, as the release handler passes, only restores.
	/// </summary>
	void AnimateHover(string old, string novv)
	{

		// aItem store buttons are blanked here so their look is left to AnimateButton; a blank old
		// skips the restore and a blank novv skips the highlight.
		if(old.Contains("aItem"))
		{
			old=string.Empty;
		}
		
		if(novv.Contains("aItem"))
		{
			novv=string.Empty;
		}
		
		// Nothing is restored for an empty or Info name, matching the highlight step below, which
		// never dims Info.
		if(old!=string.Empty&&old!="Info")
		{
			// The dimmed copy made below goes before the saved material is put back.
			if(dimmed2!=null) Destroy(dimmed2);
			// Names other than the listed buttons are children of a menu: those containing Item
			// are looked up under InvertoryMenu, the rest are skill tiles under upgradeMenu, and
			// the listed buttons are found globally. FindChild returns null for a name that is not
			// under that parent, and the .gameObject access that follows then throws.
			if(!old.Contains("aItem")&&old!="InAppBack" && old!="InApp" && old!="Play" && old!="Back" && old!="Skills" && old!="Invertory" && old!="Upgrade" && old!="Equip")
			{
				if(old.Contains("aItem"))
				{
					GameObject.Find("BuyMenu").transform.FindChild(old).gameObject.GetComponent<Renderer>().sharedMaterial= save2;

				}
				else if(old.Contains("Item"))
				{
					GameObject.Find("InvertoryMenu").transform.FindChild(old).gameObject.GetComponent<Renderer>().sharedMaterial= save2;

				}
				else
				{
					GameObject.Find("upgradeMenu").transform.FindChild(old).gameObject.GetComponent<Renderer>().sharedMaterial= save2;
				}
			}
			else
			{

				GameObject.Find(old).GetComponent<Renderer>().sharedMaterial= save2;


			}
		}
		
		if(novv!=string.Empty&&novv!="Info")
		{
			if(!novv.Contains("aItem")&&novv!="InAppBack" && novv!="InApp" && novv!="Play" && novv!="Back" && novv!="Skills" && novv!="Invertory" && novv!="Upgrade" && novv!="Equip")
			{
				
				if(old!=novv&&BeginScript.soundOn)
				{
					StopCoroutine("PlayHover");
					StartCoroutine("PlayHover");
				}
				// Names containing Item are inventory slots, or store items when the store is in
				// front; other names are skill tiles.
				if(novv.Contains("Item"))
				{
					if(OnTop=="InApp")
					{
						save2 = GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
						
						
						
						
						
						foreach(Renderer rend in GameObject.Find("BuyMenu").GetComponentsInChildren<Renderer>())
						{					
							if(rend.name.Contains("Sel"))
								rend.enabled = false;
							
						}
						
						
						GameObject.Find("BuyMenu").transform.FindChild(novv+"Sel").gameObject.GetComponent<Renderer>().enabled = true;
						Material  newMaterial2= new Material(GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);
						newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
						GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial= newMaterial2;
						dimmed2 = newMaterial2;
					}
					else
					{
						// The inventory item's material is saved before it is replaced; every Sel
						// renderer in the panel is hidden and only the hovered item's novv+"Sel"
						// child is shown.
						save2 = GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
						
						
						
						
						
						foreach(Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
						{					
							if(rend.name.Contains("Sel"))
								rend.enabled = false;
							
						}
						
						
						GameObject.Find("InvertoryMenu").transform.FindChild(novv+"Sel").gameObject.GetComponent<Renderer>().enabled = true;
						Material  newMaterial2= new Material(GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);
						newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
						GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial= newMaterial2;
						dimmed2 = newMaterial2;
					}
				}
				else
				{
					// Skill tiles get only the dimmed copy, no Sel marker; their selection ring is
					// switched by the drag code in Update.
					save2 = GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
					
					
					
					Material  newMaterial2= new Material(GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);
					newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
					GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial= newMaterial2;
					dimmed2 = newMaterial2;
				}
			}
			else
			{
				save2 = GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial;




				Material  newMaterial2= new Material(GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial);
				newMaterial2.color = new Color(newMaterial2.color.r,newMaterial2.color.g,newMaterial2.color.b,0.6f);
				GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial= newMaterial2;
				dimmed2 = newMaterial2;


				
			}
		}
		
	}
	
	/// <summary>
	/// Coroutine marking a skill tile as newly available: it gives the tile the enabledMenu
	/// material, shows the overlay child of the same name, plays the unlock sound and the tile's
	/// Particle child, then pulses the overlay. The 0.0001 s waits each last one frame, so the
	/// pulse takes about 14 frames, around 0.4 s at 35 fps.
	/// </summary>
	IEnumerator UnlockedMenu(string what)
	{
		GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().sharedMaterial = enabledMenu;
		GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().enabled = true;
		
		Color Col = new Color(1,1,1,0);

        if(BeginScript.soundOn)
		    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
        
        GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what+"Particle").transform.GetComponent<ParticleSystem>().Play();
        
		// Alpha climbs by 0.1 per frame to about 0.7, then drops back to 0 or just below, and the
		// overlay is hidden.
		while(Col.a<0.7)
		{
			Col.a+=0.1f;
			// The overlay's sharedMaterial is edited, so any other renderer sharing it pulses as
			// well.
			GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().sharedMaterial.color = Col;
			yield return new WaitForSeconds(0.0001f);
		}
		while(Col.a>0)
		{
			Col.a-=0.1f;
			GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().sharedMaterial.color = Col;
			yield return new WaitForSeconds(0.0001f);
		}
		GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(0.001f); 
		
		
	}
	
	/// <summary>
	/// Redraws every skill tile from the PlayerScript stats when the scene starts. Each skill's
	/// level is derived from its stat; level 1 or more shows the tile's texture and level text, and
	/// Scatter, Barrier and Capacity also pick a bar texture. A skill with prerequisites that is
	/// still at level 0 instead gets the enabledMenu material once those prerequisites reach level
	/// 3, the same rule the Upgrade handler in Update enforces.
	/// </summary>
	void UnlockStuff()
	{
		// numberToUnlock is reused for each skill's derived level in turn.
		int numberToUnlock = PlayerScript.ScatterLevel;
		string what;
		if (numberToUnlock >= 1) 
		{ 
			what = "Scatter";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().material = enabledMenu;
			GameObject.Find("upgradeMenu").transform.FindChild("Scatter").FindChild("ScatterText").GetComponent<Renderer>().enabled = true;
			// Scatter caps at 35, and from then on its level text reads max.
			if(PlayerScript.ScatterLevel<35)
				GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = PlayerScript.ScatterLevel.ToString("F0");
			else
				GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = "max";


			// The bar texture name is built from gunNumber-1, so 3 guns load Baars/scatter02;
			// eight or more guns stay on scatter07.
			if(PlayerScript.gunNumber-1<8)
			{
				
				GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().enabled = true;
				GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/scatter0"+(PlayerScript.gunNumber-1)) as Texture;
			}
			else
			{
				GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().enabled = true;
				GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/scatter07") as Texture;
			
			}
		}
		else if(PlayerScript.criticalChance>=3 && PlayerScript.stunChance>=3)
		{
			// Scatter at level 0 opens once Critical and Stun are both 3 or more.
			GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponent<Renderer>().material = enabledMenu;
		}
		
		
		// The cast binds before /10, so this is integer division of the truncated HP gain: MaxHP
		// 135 gives 35/10 = 3.
		numberToUnlock = ((int)(PlayerScript.MaxHP-100)/10);
		if (numberToUnlock >=1) 
		{   
			what = "Barrier";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Barrier").FindChild("BarrierText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Barrier").GetComponentInChildren<TextMesh>().text = ((PlayerScript.MaxHP-100)/10).ToString("F0");
			if(PlayerScript.MaxHP>=110)
			{
				
				GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().enabled = true;
			}
			
			
			// The bar index counts each 100 HP above 110, capped at 4: MaxHP 330 gives 220/100
			// truncated to 2, so Baars/barrier2.
			if((int)((PlayerScript.MaxHP-110)/100)<5)
			{
				GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/barrier"+(int)((PlayerScript.MaxHP-110)/100)) as Texture;
			}
			else
			{
				GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/barrier4") as Texture;
			}
		}
		
		
		// Capacity level counts each 20 mana above 100, so MaxMana 160 is level 3; its bar index
		// counts 200 mana above 120, capped at battery4.
		numberToUnlock = ((int)(PlayerScript.MaxMana-100)/20);
		if (numberToUnlock >=1) 
		{   
			what="Capacity";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Capacity").FindChild("CapacityText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Capacity").GetComponentInChildren<TextMesh>().text = (((int)(PlayerScript.MaxMana-100)/20)).ToString("F0");
			if(PlayerScript.MaxMana>=120)
			{
				
				GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().enabled = true;
			}
			
			if((int)((PlayerScript.MaxMana-120)/200)<5)
			{
				GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/battery"+((int)((PlayerScript.MaxMana-120)/200))) as Texture;
			}
			else
			{
				GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/battery4") as Texture;
			}
		}
		
		
		// Critical is capped at 99; below that, a +N text shows the equipped item's critical
		// bonus, and it is hidden when nothing is equipped or the item gives none.
		numberToUnlock = ((int)(PlayerScript.criticalChance));
		if (numberToUnlock >=1) 
		{   
			what="Critical";
			GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().material = enabledMenu;
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText").GetComponent<Renderer>().enabled = true;
			if(numberToUnlock<99)
			{
				GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = ((int)(PlayerScript.criticalChance)).ToString("F0");
				if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Critical>0)
				{
					GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Critical;
					GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = true;
				}
				else
					GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = false;
			}
			else
				GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = "max";

		}
		else if((int)((PlayerScript.fireRate-2)/0.2f)>=3)
		{
			// Critical at level 0 opens once Speed, fire rate above 2 in steps of 0.2, reaches
			// level 3.
			GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponent<Renderer>().material = enabledMenu;
		}
		
		
		
		// playerDamage is an int, so this is integer division: 30 gives 3 and 29 gives 2.
		numberToUnlock = ((PlayerScript.playerDamage-18)/4);
		if (numberToUnlock >=1) 
		{   
			what="Damage";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Damage").GetComponentInChildren<TextMesh>().text = ((PlayerScript.playerDamage-18)/4).ToString("F0");
			
			
			GameObject.Find("upgradeMenuTextures").transform.FindChild("Damage").GetComponent<Renderer>().enabled = true;
			
			// The item bonus is shown in Damage levels: the item's damage is divided by 4, the
			// damage one level adds.
			if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Damage>0)
			{
				GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Damage/4;
				GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = true;
			}
			else
				GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = false;
		}
		
		
		// DualTime level counts half seconds of clone duration above 4.5, so 6.0 seconds is level
		// 3.
		numberToUnlock = (int)((PlayerScript.cloneDuration-4.5f)/0.5f);
		if (numberToUnlock >=1) 
		{   
			what="DualTime";
			GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().material = enabledMenu;
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("DualTime").FindChild("DualTimeText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponentInChildren<TextMesh>().text = (((int)((PlayerScript.cloneDuration-4.5f)/0.5f))).ToString("F0");
		}
		else if((int)(PlayerScript.cloneDmg-99)>=3 && (int)((PlayerScript.MaxMana-100)/20)>=3)
		{
			// DualTime at level 0 opens once Dual and Capacity are both level 3.
			GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponent<Renderer>().material = enabledMenu;
		}
		
		
		// Dual level is clone damage above 99, one level per point.
		numberToUnlock = (int)(PlayerScript.cloneDmg-99);
		if (numberToUnlock >=1) 
		{   
			what="Dual";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Dual").FindChild("DualText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Dual").GetComponentInChildren<TextMesh>().text = ((PlayerScript.cloneDmg-99)).ToString("F0");
		}
		
		
		// EnergyBlast level counts steps of 5 ice damage above 60.
		numberToUnlock = (int)((PlayerScript.iceDmg-60)/5);
		if (numberToUnlock >=1) 
		{   
			what="EnergyBlast";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").FindChild("EnergyBlastText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.iceDmg-60)/5)).ToString("F0");
		}
		
		
		// Freeze level counts half seconds of iceDur.
		numberToUnlock = (int)(PlayerScript.iceDur/0.5f);
		if (numberToUnlock >=1) 
		{   
			what="Freeze";
			GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().material = enabledMenu;
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Freeze").FindChild("FreezeText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponentInChildren<TextMesh>().text = (((int)(PlayerScript.iceDur/0.5f))).ToString("F0");
		}
		else if((int)((PlayerScript.iceDmg-60)/5)>=3 && (int)((PlayerScript.MaxHP-100)/10)>=3)
		{
			// Freeze at level 0 opens once EnergyBlast and Barrier are both level 3.
			GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponent<Renderer>().material = enabledMenu;
		}
		
		
		// Mega level counts tenths of chargedBlast above 0.4, so 0.4 is level 0.
		numberToUnlock = (int)(PlayerScript.chargedBlast*10-4);
		if (numberToUnlock > 0) 
		{   
			what="Mega";
			GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().material = enabledMenu;
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Mega").FindChild("MegaText").GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponentInChildren<TextMesh>().text = ((int)(PlayerScript.chargedBlast*10-4)).ToString("F0");
		}
		else if((int)(PlayerScript.iceDur/0.5f)>=3 && (int)((PlayerScript.cloneDuration-4.5f)/0.5f)>=3)
		{
			// Mega at level 0 opens once Freeze and DualTime are both level 3.
			GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponent<Renderer>().material = enabledMenu;
		}
		
		
		// Speed level counts 0.2 steps of fire rate above 2; the item bonus text below divides the
		// item's FireRate by the same 0.2.
		numberToUnlock = ((int)((PlayerScript.fireRate-2f)/0.2f));
		if (numberToUnlock >=1) 
		{   
			what="Speed";
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText").GetComponent<Renderer>().enabled = true;
			
			GameObject.Find("upgradeMenu").transform.FindChild("Speed").GetComponentInChildren<TextMesh>().text = (((int)((PlayerScript.fireRate-2f)/0.2f))).ToString("F0");
			
			GameObject.Find("upgradeMenuTextures").transform.FindChild("Speed").GetComponent<Renderer>().enabled = true;
			
			if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].FireRate>0)
			{
				GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<TextMesh>().text = ("+"+PlayerScript.Invertory[PlayerScript.equipped].FireRate/0.2f);
				GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = true;
			}
			else
				GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = false;
		
		}
		
		
		
		// Stun follows Critical: capped at 99 and showing the item bonus.
		numberToUnlock =((int)PlayerScript.stunChance);
		if (numberToUnlock >=1) 
		{   
			what="Stun";
			GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().material = enabledMenu;
			GameObject.Find("upgradeMenuTextures").transform.FindChild(what).GetComponent<Renderer>().enabled = true;
			GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText").GetComponent<Renderer>().enabled = true;
			
			
			if(numberToUnlock<99)
			{
				GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = PlayerScript.stunChance.ToString("F0");
				if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Stun>0)
				{
					GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Stun;
					GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = true;
				}
				else
					GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = false;
			}
			else
				GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = "max";
		}
		else if(((PlayerScript.playerDamage-18)/4)>=3)
		{
			// Stun at level 0 opens once Damage is level 3, that is playerDamage 30.
			GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponent<Renderer>().material = enabledMenu;
		}
		
	}
	
	/// <summary>
	/// Store navigation. "InApp" from the skill panel hides the skill selection rings and asks the
	/// Android activity to OpenInapp, swallowing any exception from the Java call; OnTop is left as
	/// it is. Any other value brings the skill panel back when the store is in front: the buttons
	/// swap, Info's move plays backwards, upgradeMenu comes forward, BuyMenu goes back and OnTop
	/// becomes "Skills".
	/// </summary>
	void Transition2(string what)
	{
		if(what == "InApp")
		{
			if(OnTop == "Skills")
			{
				
				foreach(MeshRenderer ren in GameObject.Find("upgradeMenuSelection").transform.GetComponentsInChildren<MeshRenderer>())
					ren.enabled=false;

				try
				{
					using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
						{
							jo.Call("OpenInapp");
						}
					}
				}
				catch(System.Exception ex)
				{}
			}
		}
		else if(OnTop == "InApp")
		{
			GameObject.Find("Invertory").GetComponent<Renderer>().enabled = true;
			GameObject.Find("Invertory").GetComponent<Collider>().enabled = true;
			
			GameObject.Find("Skills").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Skills").GetComponent<Collider>().enabled = false;
			
			// Setting the clip time to its length and the speed to -1 plays InfoMove from its end
			// back to its start.
			GameObject.Find("Info").GetComponent<Animation>()["InfoMove"].time = GameObject.Find("Info").GetComponent<Animation>()["InfoMove"].length;
			GameObject.Find("Info").GetComponent<Animation>()["InfoMove"].speed = -1;
			GameObject.Find("Info").GetComponent<Animation>().Play("InfoMove");
			
			GameObject.Find("upgradeMenu").GetComponent<Animation>().Play("GoFrontBig");
			GameObject.Find("upgradeMenuTextures").GetComponent<Animation>().Play("GoFrontBig");
			
			GameObject.Find("BuyMenu").GetComponent<Animation>().Play("GoBackBig");
			
			GameObject.Find("InApp").GetComponent<Renderer>().enabled = true;
			GameObject.Find("InApp").GetComponent<Collider>().enabled = true;
			
			
			GameObject.Find("InAppBack").GetComponent<Renderer>().enabled = false;
			GameObject.Find("InAppBack").GetComponent<Collider>().enabled = false;
			
			
			OnTop = "Skills";
		}
	}
	
	/// <summary>
	/// Swaps between the skill panel and the inventory panel. Each direction runs only from the
	/// other panel, so repeated presses do not replay the slide clips. It switches which of
	/// Invertory/Skills and Upgrade/Equip are visible and clickable, resets the info labels and
	/// sets OnTop.
	/// </summary>
	void Transition(string what)
	{
		if(what == "Invertory")
		{
			
			if(OnTop == "Skills")
			{
				
				
				
				// The collider is turned off along with the renderer, so RaycastFunct cannot
				// return the hidden button.
				GameObject.Find("Invertory").GetComponent<Renderer>().enabled = false;
				GameObject.Find("Invertory").GetComponent<Collider>().enabled = false;
				
				GameObject.Find("Skills").GetComponent<Renderer>().enabled = true;
				GameObject.Find("Skills").GetComponent<Collider>().enabled = true;
				
				Line11Text.color = greenish;
				Line22Text.color = greenish;
				
				
				Line11Text.text = "First Bonus";
				Line22Text.text = "Second Bonus";
				
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
				
				DescriptionText.text = string.Empty;
				
				
				
				foreach(MeshRenderer ren in GameObject.Find("upgradeMenuSelection").transform.GetComponentsInChildren<MeshRenderer>())
					ren.enabled=false;
				
				UpgradeIcon.GetComponent<Renderer>().enabled = false;
				
				costText.text = string.Empty;
				costText.GetComponent<Renderer>().enabled = false;
				
				UnlockedText.text = string.Empty;
				UnlockedText.GetComponent<Renderer>().enabled = true;
				
				GameObject.Find("Upgrade").GetComponent<Renderer>().enabled = false;
				GameObject.Find("Upgrade").GetComponent<Collider>().enabled = false;
				GameObject.Find("Equip").GetComponent<Renderer>().enabled = true;
				GameObject.Find("Equip").GetComponent<Collider>().enabled = true;
				
				GameObject.Find("upgradeMenu").GetComponent<Animation>().Play("GoBackBig");
				GameObject.Find("upgradeMenuTextures").GetComponent<Animation>().Play("GoBackBig");
				
				GameObject.Find("InvertoryMenu").GetComponent<Animation>().Play("GoFrontBig");
				
				// The action button reads EQUIP while the inventory is in front; the opposite
				// branch sets it back to UPGRADE.
				OnTop = "Invertory";
				GameObject.Find("BuyText").transform.GetComponent<TextMesh>().text = "EQUIP";
			}
			
		}
		else if(what == "Skills")
		{
			if(OnTop == "Invertory")
			{
				
				GameObject.Find("Invertory").GetComponent<Renderer>().enabled = true;
				GameObject.Find("Invertory").GetComponent<Collider>().enabled = true;
				
				GameObject.Find("Skills").GetComponent<Renderer>().enabled = false;
				GameObject.Find("Skills").GetComponent<Collider>().enabled = false;
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				
				Line11Text.text = "Current:";
				Line22Text.text = "Next:";
				
				Line1Text.text = "Values For current";
				Line2Text.text = "Values For Next";
				
				DescriptionText.text = "Description of Skill";
				
				costText.text = string.Empty;
				costText.text = string.Empty;
				costText.GetComponent<Renderer>().enabled = true;
				
				UnlockedText.text = string.Empty;
				UnlockedText.GetComponent<Renderer>().enabled = false;
				
				
				GameObject.Find("Upgrade").GetComponent<Renderer>().enabled = true;
				GameObject.Find("Upgrade").GetComponent<Collider>().enabled = true;
				
				GameObject.Find("Equip").GetComponent<Renderer>().enabled = false;
				GameObject.Find("Equip").GetComponent<Collider>().enabled = false;
				
				
				UpgradeIcon.GetComponent<Renderer>().enabled = true;
				
				GameObject.Find("BuyText").GetComponent<TextMesh>().text = "UPGRADE";
				
				
				
				
				GameObject.Find("upgradeMenu").GetComponent<Animation>().Play("GoFrontBig");
				GameObject.Find("upgradeMenuTextures").GetComponent<Animation>().Play("GoFrontBig");
				
				GameObject.Find("InvertoryMenu").GetComponent<Animation>().Play("GoBackBig");
				
                OnTop = "Skills";

			}
		}
	}
	
	/// <summary>
	/// Coroutine started when a press dismisses an unlock banner. It polls every 10 ms until the
	/// banner's exit clip stops playing and only then clears the flag, so menu input stays blocked
	/// until the clip ends; the Mana banner is waited for before the HP one.
	/// </summary>
	public IEnumerator HideManaHP()
	{
		if(NeedToHideNotificationMana)
		{
			// IsPlaying stays true until the clip ends.
			while(GameObject.Find("UnlockedMana").GetComponent<Animation>().IsPlaying("UnlockAwayMana"))
			{
				yield return new WaitForSeconds(0.01f);
			}
			
			NeedToHideNotificationMana = false;
			
			
		}
		if(NeedToHideNotificationHp)
		{
			while(GameObject.Find("UnlockedHP").GetComponent<Animation>().IsPlaying("UnlockAwayHp"))
			{
				yield return new WaitForSeconds(0.01f);
			}
			NeedToHideNotificationHp = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Achievement panel open: only scrolling and the Close button are handled in this frame.
		if (this.NotClickable)
		{
			// Each press starts a new drag, clearing moved and setting clicked, so a panel that is
			// still coasting can be caught and pushed the other way.
			if ((Input.GetMouseButtonDown(0)||MogaCursorScript.simulateMouseButtonDown))
			{
				this.moved=false;
				this.clicked = true;
				
				// Only a press on Close is remembered; a press anywhere else blanks it, so a
				// release counts as Close only when both press and release hit it.
				pressedOnPanel = RaycastFunct(Input.mousePosition);
				if(pressedOnPanel!="Close")
					pressedOnPanel = "";
				
				// Both ends start at the press height, so the first drag frame measures from here.
				EndY =this.StartY = Input.mousePosition.y; 
				
			}
			else if ((Input.GetMouseButtonUp(0)||MogaCursorScript.simulateMouseButtonUp))
			{
				
				// Release zeroes the drag anchors but keeps force, so the panel coasts and slows
				// under the 0.92 decay.
				EndY =this.StartY = 0;
				string releasedOnPanel = RaycastFunct(Input.mousePosition);
				if (releasedOnPanel == this.pressedOnPanel &&this.pressedOnPanel=="Close")
				{
					StartCoroutine("FlickerOut");
				}
			}
			else if((Input.GetMouseButton(0)||MogaCursorScript.simulateMouseButton))
			{
				
				
				// Drag frames count only after a press on the panel; once a scroll limit clears
				// clicked, dragging does nothing until the next press.
				if (this.clicked)
				{
					this.EndY = Input.mousePosition.y;
					// Pixels become world units: dragging up 54 px on a screen with 108 px per
					// unit gives StartY-EndY = -54 and force -0.5, and the holder then moves up by
					// half of that, 0.25.
					this.force = ((this.StartY-this.EndY) / this.aspectRatio);
					this.StartY = this.EndY;
					
					// Holding still gives force 0, which stops any coasting.
					if (this.force != 0)
					{
						this.timeClicked = 0;
						this.moved = true;
					}
				}
			}
			
			
			// The move is made only if the predicted y stays between -5.5 and 4.5; force then
			// decays, e.g. 1.0, 0.92, 0.85 on successive frames.
			if ((this.achivmentHolder.transform.position.y - this.force*.5f)<4.5f)
			{	
				if ((this.achivmentHolder.transform.position.y - this.force*.5f)>-5.5f)
				{
					this.achivmentHolder.transform.Translate(0, -this.force*.5f, 0);
					this.force = this.force * .92f;
				}
				else
				{
					// Beyond the lower limit the drag is dropped and force becomes -0.1, nudging
					// the holder up by 0.05; later in-range frames decay that nudge.
					this.clicked = false;
					this.force = -.1f;
					this.achivmentHolder.transform.Translate(0, -this.force*.5f, 0);
				}
			}
			else
			{
				// Beyond the upper limit the same happens the other way, a 0.05 step down.
				this.clicked = false;
				this.force = .1f;
				this.achivmentHolder.transform.Translate(0, -this.force*.5f, 0);
			}
		}
		else
		{
			// Escape, or the simulated escape, saves progress and starts the exit like the Back
			// button.
			if (Input.GetKeyUp(KeyCode.Escape) || MogaCursorScript.simulateEscapeUp)
			{ //Escape on anrdoid
				if(!backingUp)
				{
					backingUp = true;
					
					
					// Keys are the save slot prefix followed by a field name, so with loadedSave 2
					// the money goes under "2Money"; Play and Back below write the same keys, so a
					// field added to one list has to be added to all three.
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"IceDmg",PlayerScript.iceDmg);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"IceDur",PlayerScript.iceDur);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"ChargedBlast",PlayerScript.chargedBlast);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"CloneDmg",PlayerScript.cloneDmg);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"CloneDur",PlayerScript.cloneDuration);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"Critical",PlayerScript.criticalChance);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"Stun",PlayerScript.stunChance);
					
					
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"MaxHP",PlayerScript.MaxHP);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"MaxMana",PlayerScript.MaxMana);
					
					
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"Money", PlayerScript.money);
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"PlayerDamage", PlayerScript.playerDamage);
					
					
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"NumberofGuns", PlayerScript.gunNumber);
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"ScaterLevel", PlayerScript.ScatterLevel);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"BulletSpeed", PlayerScript.fireRate);
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"PlayerSpeed",PlayerScript.playerSpeed);
					PlayerPrefs.SetFloat(PlayerScript.loadedSave+"ScaterPercente", PlayerScript.scaterPercent);
					
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"EnergyPoints", PlayerScript.energyPoints);
					
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"Level", LevelManager.Level);
					// Summary for the save slot list, level, money and energy separated by blank
					// lines, e.g. "Level: 12\n\n5000\n\n300", stored under "Save" plus the slot.
					string data = "Level: "+LevelManager.Level+"\n\n"+PlayerScript.money+"\n\n"+PlayerScript.energyPoints;
					PlayerPrefs.SetString("Save"+PlayerScript.loadedSave, data);
					
					
					PlayerPrefs.SetString(PlayerScript.loadedSave+"Invertory", PlayerScript.saveInvertory());
					PlayerPrefs.SetInt(PlayerScript.loadedSave+"Equipped", PlayerScript.equipped);
					// Writes PlayerPrefs to disk before the scene can change.
					PlayerPrefs.Save();
					
					// The exit is MovLeft1 played backwards from its end; First.Back is set first,
					// and it is what Load2 checks.
					First.Back = true;
					GetComponent<Animation>()["MovLeft1"].time =GetComponent<Animation>()["MovLeft1"].length;
					GetComponent<Animation>()["MovLeft1"].speed = -1;
					GetComponent<Animation>().Play("MovLeft1");
				}
			}
			// The counters are refreshed every frame, so purchases and store credits show at once.
			MoneyText.text = PlayerScript.money.ToString("F0");
			EnergyText.text = PlayerScript.energyPoints.ToString("F0");
			
			
			// Press order: an open general notification is dismissed first, then the HP banner,
			// then the Mana banner, and only when none is pending does the press reach a button.
			if ((Input.GetMouseButtonDown(0)||MogaCursorScript.simulateMouseButtonDown) )
			{
				// The notification objects play their exit clips; the flag itself is cleared on
				// the next release.
				if(NeedToHideNotification)
				{
					GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationText");
					GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextExits");
					
					
					
					GameObject.Find("NotificationRotate2").GetComponent<Animation>().Play("NotificationRotateExit");
					GameObject.Find("NotificationRotate").GetComponent<Animation>().Play("NotificationRotateExit");
					GameObject.Find("Notification").GetComponent<Animation>().Play("NotificationAway");
					
					GameObject.Find("NotificationIcon").GetComponent<Animation>().Play("NotificationIconAway");
					GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackOut");
				}
				else if(NeedToHideNotificationHp&&(NotificationTime+1<Time.time))
				{
					
					// The banner's exit clip runs at triple speed, and HideManaHP waits for it to
					// finish before clearing the flag.
					GameObject.Find("UnlockedHP").GetComponent<Animation>()["UnlockAwayHp"].speed = 3;
					GameObject.Find("UnlockedHP").GetComponent<Animation>().Play("UnlockAwayHp");
					StartCoroutine("HideManaHP");
				}
				else if(NeedToHideNotificationMana&&(NotificationTime+1<Time.time))
				{
					
					GameObject.Find("UnlockedMana").GetComponent<Animation>()["UnlockAwayMana"].speed = 3;
					GameObject.Find("UnlockedMana").GetComponent<Animation>().Play("UnlockAwayMana");
					StartCoroutine("HideManaHP");
				}
				else
				{
					// A hit on one of the listed buttons shows pressed feedback and becomes
					// pressedButton, a hit on anything else clears pressedButton, and hitting
					// nothing leaves it as it was.
					string s = RaycastFunct(Input.mousePosition);
					
					if(s!=string.Empty)
					{
						if(s.Contains("aItem")||s =="Close"||s=="AchIcon"||s=="moreApps"||s=="Equip"||s=="Upgrade" || s=="Play" || s=="Back" || s=="Skills" || s=="Invertory" || s == "InApp" || s == "InAppBack")
						{
							AnimateButton(s ,1);
							pressedButton = s;
						}
						else
							pressedButton = string.Empty;
					}
				}
			}
			
			if ((Input.GetMouseButtonUp(0)||MogaCursorScript.simulateMouseButtonUp))
			{
				// The release that follows a notification dismissal does nothing else.
				if(NeedToHideNotification)
				{
					NeedToHideNotification = false;
				}
				else if(!NeedToHideNotificationHp&&!NeedToHideNotificationMana)
				{
					
					// Undoes the hover highlight of the last object dragged over before any action
					// runs.
					if(OnTop!="InApp")
					{
						AnimateHover(clickedOnMove, string.Empty);
					}
					else
					{
						AnimateInAppHover(clickedOnMove, string.Empty);
					}
					
					// Restores the look of whichever button was pressed, even when the release
					// lands somewhere else.
					if(pressedButton!=null)
					{
						if(pressedButton.Contains("aItem")||pressedButton =="Close"||pressedButton=="AchIcon"||pressedButton=="moreApps" || pressedButton=="Play" || pressedButton=="Back"||pressedButton=="Upgrade" || pressedButton=="Equip" || pressedButton=="Skills" || pressedButton=="Invertory" || pressedButton == "InApp" || pressedButton == "InAppBack")
						{
							AnimateButton(pressedButton ,2);
						}
					}
					
					string s = RaycastFunct(Input.mousePosition);
					
					
					
					// Shows the info text of the released object; setTexts does nothing for a name
					// that is not a skill tile.
					setTexts(s);
					
					// The actions below run only when press and release hit the same object.
					if(pressedButton==s)
					{
						if(s.Contains("aItem"))
						{
							AnimateButton(pressedButton,2);
							pressedButton = string.Empty;
							
							// The digit in the aItem name picks the product sent to the Buy
							// handler of StartUpGameObject(Clone); each digit is tested in turn,
							// so a name holding several digits would send several purchases.
							if(s.Contains("1"))
								GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","Atoms1500");
							if(s.Contains("2"))
								GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","Atoms3500");
							if(s.Contains("3"))
								GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","Atoms10000");
							if(s.Contains("4"))
								GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","Coins5000");
							if(s.Contains("5"))
								GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","Coins12000");
							if(s.Contains("6"))
								GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","Coins50000");
						}
					}
					// The aItem branch has already cleared pressedButton, so a store press cannot
					// also match any of the buttons below.
					if(pressedButton==s)
					{
						if(s=="Play")
						{//Mouse Up
							AnimateButton(pressedButton ,2);
							pressedButton = string.Empty;
							
								// Saves the same keys as the Escape path, then loads LoadingScene
								// directly, without the exit clip or First.Back.
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"IceDmg",PlayerScript.iceDmg);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"IceDur",PlayerScript.iceDur);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"ChargedBlast",PlayerScript.chargedBlast);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"CloneDmg",PlayerScript.cloneDmg);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"CloneDur",PlayerScript.cloneDuration);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"Critical",PlayerScript.criticalChance);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"Stun",PlayerScript.stunChance);
								
								
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"MaxHP",PlayerScript.MaxHP);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"MaxMana",PlayerScript.MaxMana);
								
								
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"Money", PlayerScript.money);
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"ScaterLevel", PlayerScript.ScatterLevel);
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"PlayerDamage", PlayerScript.playerDamage);
								
								
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"NumberofGuns", PlayerScript.gunNumber);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"BulletSpeed", PlayerScript.fireRate);
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"PlayerSpeed",PlayerScript.playerSpeed);
								PlayerPrefs.SetFloat(PlayerScript.loadedSave+"ScaterPercente", PlayerScript.scaterPercent);
								
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"EnergyPoints", PlayerScript.energyPoints);
								
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"Level", LevelManager.Level);
								string data = "Level: "+LevelManager.Level+"\n\n"+PlayerScript.money+"\n\n"+PlayerScript.energyPoints;
								PlayerPrefs.SetString("Save"+PlayerScript.loadedSave, data);
								
								
								PlayerPrefs.SetString(PlayerScript.loadedSave+"Invertory", PlayerScript.saveInvertory());
								PlayerPrefs.SetInt(PlayerScript.loadedSave+"Equipped", PlayerScript.equipped);
								PlayerPrefs.Save();
								
								
								Application.LoadLevel("LoadingScene");
						}
						else if(s=="AchIcon")
						{
							// Opens the in-game achievement panel and also asks the Android
							// activity to show its achievements screen; where that call throws,
							// the exception is swallowed and only the panel appears.
							StartCoroutine("Flicker");
							NotClickable = true;
							try
							{
								using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
									using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
									{
										jo.Call("ShowAchievements");
									}
								}
							}
							catch(System.Exception ex)
							{}
						}
						else if(s=="moreApps")
						{
							// Hands the CMS singleton the action name "Level".
							ZenvirixCMS.Instance.StartCMSAction("Level");
						}
						else if(s=="Close")
						{
							StartCoroutine("FlickerOut");
							NotClickable = false;
						}
						else if(s=="Invertory")
						{
							StartCoroutine("Transition", s);
							AnimateButton(pressedButton ,2);
							pressedButton = string.Empty;
						}
						else if(s=="Skills")
						{
							StartCoroutine("Transition", s);
							AnimateButton(pressedButton ,2);
							pressedButton = string.Empty;
						}
						else if(s=="InApp")
						{
							StartCoroutine("Transition2", s);
							AnimateButton(pressedButton ,2);
							pressedButton = string.Empty;
						}
						else if(s=="InAppBack")
						{
							StartCoroutine("Transition2", s);
							AnimateButton(pressedButton ,2);
							pressedButton = string.Empty;
						}
						else if(s=="Back")
						{
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"IceDmg",PlayerScript.iceDmg);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"IceDur",PlayerScript.iceDur);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"ChargedBlast",PlayerScript.chargedBlast);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"CloneDmg",PlayerScript.cloneDmg);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"CloneDur",PlayerScript.cloneDuration);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"Critical",PlayerScript.criticalChance);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"Stun",PlayerScript.stunChance);
							
							
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"MaxHP",PlayerScript.MaxHP);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"MaxMana",PlayerScript.MaxMana);
							
							
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"Money", PlayerScript.money);
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"PlayerDamage", PlayerScript.playerDamage);
							
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"ScaterLevel", PlayerScript.ScatterLevel);
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"NumberofGuns", PlayerScript.gunNumber);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"BulletSpeed", PlayerScript.fireRate);
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"PlayerSpeed",PlayerScript.playerSpeed);
							PlayerPrefs.SetFloat(PlayerScript.loadedSave+"ScaterPercente", PlayerScript.scaterPercent);
							
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"EnergyPoints", PlayerScript.energyPoints);
							
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"Level", LevelManager.Level);
							string data = "Level: "+LevelManager.Level+"\n\n"+PlayerScript.money+"\n\n"+PlayerScript.energyPoints;
							PlayerPrefs.SetString("Save"+PlayerScript.loadedSave, data);
							
							
							PlayerPrefs.SetString(PlayerScript.loadedSave+"Invertory", PlayerScript.saveInvertory());
							PlayerPrefs.SetInt(PlayerScript.loadedSave+"Equipped", PlayerScript.equipped);
							PlayerPrefs.Save();

							First.Back = true;
							GetComponent<Animation>()["MovLeft1"].time =GetComponent<Animation>()["MovLeft1"].length;
							GetComponent<Animation>()["MovLeft1"].speed = -1;
							GetComponent<Animation>().Play("MovLeft1");
						}
						else if(s=="Upgrade")
						{
							AnimateButton(pressedButton ,2);
							pressedButton = string.Empty;
							// clickedOn is the tile released on most recently; an empty selection,
							// Play and Back are ignored, and upgrades happen only while the skill
							// panel is in front.
							if(clickedOn!=string.Empty && clickedOn !="Play" && clickedOn!="Back")
							{
								if(OnTop=="Skills")
								{
									if(clickedOn=="Scatter")
									{
										// Scatter costs coins, 1000 + 500 per level (level 3 costs
										// 2500), and stops at level 35. With enough coins but
										// Critical or Stun below 3 nothing happens; with too few
										// coins the store opens.
										if(PlayerScript.ScatterLevel<35 && PlayerScript.money>=1000+500*PlayerScript.ScatterLevel)
										{
											if(PlayerScript.criticalChance>=3 && PlayerScript.stunChance>=3)
											{ //Stun and Critical
												// The coins go before the Android UpgradeSkill
												// report, whose exceptions are swallowed, so the
												// purchase stands even when the report fails.
												PlayerScript.money-=1000+500*PlayerScript.ScatterLevel;





												try
												{
													using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
													{
														using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
														{
															jo.Call("UpgradeSkill",new object[]{"Scatter"});
														}
													}
												}
												catch(System.Exception ex)
												{}
												// A gun is added on the purchase made with one gun
												// or at a level that is a multiple of 5, i.e. at
												// levels 0, 5, 10 up to 30; the other purchases
												// raise scaterPercent instead.
												if((PlayerScript.ScatterLevel)%5==0||PlayerScript.gunNumber==1)
												{
													
													
													// C# reads scaterPercent*gunNumber with the old
													// count before ++ raises it, so the percentage is
													// rescaled to the new count: 1.4 with 2 guns becomes
													// 1.4*2/3 ≈ 0.93 with 3.
													PlayerScript.scaterPercent = PlayerScript.scaterPercent*PlayerScript.gunNumber/(++PlayerScript.gunNumber);
													PlayerScript.ScatterLevel++;
													
													if(PlayerScript.gunNumber>=2)
													{
														GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().enabled = true;
													}
													
													if(PlayerScript.gunNumber-1<8)
													{
														
														GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/scatter0"+(PlayerScript.gunNumber-1)) as Texture;
													}
												}
												else
												{
													
													
													// Between new guns each purchase adds 0.2 divided by
													// the gun count: 0.1 with 2 guns, 0.05 with 4.
													PlayerScript.scaterPercent+=0.2f/PlayerScript.gunNumber;
													PlayerScript.ScatterLevel++;
												}
												
												// The price shown after a purchase is for the next
												// level and is red when the remaining coins cannot
												// cover it; at level 35 it reads MAX.
												if(PlayerScript.ScatterLevel!=35)
												{
													if(PlayerScript.money<1000+500*PlayerScript.ScatterLevel)
														costText.color = Color.red;
													else
														costText.color = Color.green;
													costText.text = (1000+500*PlayerScript.ScatterLevel).ToString("F0");
												}
												else
													costText.text = "MAX";
												GameObject.Find("upgradeMenu").transform.FindChild("Scatter").FindChild("ScatterText").GetComponent<Renderer>().enabled = true;
												if(PlayerScript.ScatterLevel==35)
													GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = "MAX"; 
												else
													GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = PlayerScript.ScatterLevel.ToString("F0"); 
												GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
												
												
											}
										}
										else if(PlayerScript.money<1000+500*PlayerScript.ScatterLevel)
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									if(clickedOn=="Barrier")
									{
										// Barrier costs energy, 400 + 100 * (MaxHP/10 - 9) with
										// MaxHP/10 truncated: MaxHP 100 costs 500 and 110 costs
										// 600. Each purchase adds 10 MaxHP.
										if(PlayerScript.energyPoints>=400+100*((int)(PlayerScript.MaxHP/10)-9))
										{
											PlayerScript.energyPoints-=400+100*((int)(PlayerScript.MaxHP/10)-9);

											try
											{
												using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
												{
													using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
													{
														jo.Call("UpgradeSkill",new object[]{"Barrier"});
													}
												}
											}
											catch(System.Exception ex)
											{}
											// HP rises after the energy is taken, so the next
											// price below is computed from the new MaxHP.
											PlayerScript.MaxHP+=10;
											
											
											
											// MaxHP reaching exactly 110 marks the first Barrier
											// purchase: the HP banner plays at double speed,
											// NotificationTime is recorded, and menu input waits
											// until the banner is dismissed.
											if(PlayerScript.MaxHP==110)
											{
												
												GameObject.Find("UnlockedHP").GetComponent<Animation>()["UnlockAppear"].speed = 2;
												
												
												if(BeginScript.soundOn)
													GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();
												
												NotificationTime = Time.time;
												GameObject.Find("UnlockedHP").GetComponent<Animation>().Play("UnlockAppear");
												NeedToHideNotificationHp = true;
											}
											
											
											
											
											if(PlayerScript.energyPoints<400+100*((int)(PlayerScript.MaxHP/10)-9))
												costText.color = Color.red;
											else
												costText.color = Color.green;
											costText.text = (400+100*((int)(PlayerScript.MaxHP/10)-9)).ToString("F0");
											GameObject.Find("upgradeMenu").transform.FindChild("Barrier").FindChild("BarrierText").GetComponent<Renderer>().enabled = true;
											GameObject.Find("upgradeMenu").transform.FindChild("Barrier").GetComponentInChildren<TextMesh>().text = ((PlayerScript.MaxHP-100)/10).ToString("F0");
											GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											if(PlayerScript.MaxHP>=110)
											{
												
												GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().enabled = true;
											}
											
											
											// Bar index as in UnlockStuff; past index 4 the
											// texture is left as it is.
											if((int)((PlayerScript.MaxHP-110)/100)<5)
											{
												GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/barrier"+((int)((PlayerScript.MaxHP-110)/100))) as Texture;
											}
											
											// Freeze unlocks with the pulse only when this
											// purchase takes Barrier to exactly level 3 while
											// EnergyBlast is already 3 or more; the EnergyBlast
											// branch covers the other order.
											if((PlayerScript.iceDmg-60)/5>=3 && (PlayerScript.MaxHP-100)/10==3)
											{
												StartCoroutine(UnlockedMenu("Freeze"));
												GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponent<Renderer>().sharedMaterial = enabledMenu;
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									if(clickedOn=="Capacity")
									{
										// Capacity costs 400 + 100 * (level + 1) in energy, so
										// MaxMana 100 costs 500 and 120 costs 600; each purchase
										// adds 20 MaxMana.
										if(PlayerScript.energyPoints>=400+100*(((int)((PlayerScript.MaxMana-100)/20))+1))
										{
											PlayerScript.energyPoints-=400+100*(((int)((PlayerScript.MaxMana-100)/20))+1);

											try
											{
												using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
												{
													using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
													{
														jo.Call("UpgradeSkill",new object[]{"Battery"});
													}
												}
											}
											catch(System.Exception ex)
											{}
											PlayerScript.MaxMana+=20;
											
											
											
											// The first purchase, MaxMana 120, shows the Mana
											// banner as Barrier does for HP.
											if(PlayerScript.MaxMana==120)
											{
												
												GameObject.Find("UnlockedMana").GetComponent<Animation>()["UnlockAppear"].speed = 2;
												
												if(BeginScript.soundOn)
													GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();
												
												
												NeedToHideNotificationMana = true;
												
												GameObject.Find("UnlockedMana").GetComponent<Animation>().Play("UnlockAppear");
												NotificationTime = Time.time;
											}
											
											
											
											if(PlayerScript.energyPoints<400+100*(((int)((PlayerScript.MaxMana-100)/20))+1))
												costText.color = Color.red;
											else
												costText.color = Color.green;
											costText.text = (400+100*(((int)((PlayerScript.MaxMana-100)/20))+1)).ToString("F0");
											GameObject.Find("upgradeMenu").transform.FindChild("Capacity").FindChild("CapacityText").GetComponent<Renderer>().enabled = true;
											GameObject.Find("upgradeMenu").transform.FindChild("Capacity").GetComponentInChildren<TextMesh>().text = ((PlayerScript.MaxMana-100)/20).ToString("F0");
											GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											if(PlayerScript.MaxMana>=110)
											{
												
												GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().enabled = true;
											}
											
											if((int)((PlayerScript.MaxMana-120)/200)<5)
											{
												GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/battery"+((int)((PlayerScript.MaxMana-120)/200))) as Texture;
											}
											
											// DualTime unlocks when Capacity reaches exactly 3
											// with Dual already at 3; the Dual branch handles the
											// other order.
											if((PlayerScript.cloneDmg-99)>=3 && (PlayerScript.MaxMana-100)/20==3)
											{
												StartCoroutine(UnlockedMenu("DualTime"));
												GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponent<Renderer>().sharedMaterial = enabledMenu;
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									
									if(clickedOn=="Damage")
									{
										// The multiplication happens before the division:
										// playerDamage 22 costs 500 + 200*4/4 = 700 coins and 26
										// costs 900. Each purchase adds 4 damage.
										if(PlayerScript.money>=500+200*(PlayerScript.playerDamage-18)/4)
										{
											PlayerScript.money-=500+200*(PlayerScript.playerDamage-18)/4;
											// Damage rises after the coins are taken, so the price
											// and level shown below already include this purchase.
											PlayerScript.playerDamage+=4;

											try
											{
												using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
												{
													using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
													{
														jo.Call("UpgradeSkill",new object[]{"IntenseShooter"});
													}
												}
											}
											catch(System.Exception ex)
											{}
											if(PlayerScript.money<500+200*(PlayerScript.playerDamage-18)/4)
												costText.color = Color.red;
											else
												costText.color = Color.green;
											costText.text = (500+200*(PlayerScript.playerDamage-18)/4).ToString("F0");
											GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText").GetComponent<Renderer>().enabled = true;
											GameObject.Find("upgradeMenu").transform.FindChild("Damage").GetComponentInChildren<TextMesh>().text = ((PlayerScript.playerDamage-18)/4).ToString("F0");
											GameObject.Find("upgradeMenuTextures").transform.FindChild("Damage").GetComponent<Renderer>().enabled = true;
											
											if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Damage>0)
											{
												GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Damage/4;
												GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = true;
											}
											else
												GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = false;
											GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											// Damage reaching exactly level 3 unlocks Stun.
											if((PlayerScript.playerDamage-18)/4==3)
											{
												StartCoroutine(UnlockedMenu("Stun"));
												GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponent<Renderer>().sharedMaterial = enabledMenu;
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									
									
									if(clickedOn=="Dual")
									{
										// Dual costs energy, 150 + 50 per level, so cloneDmg 99
										// costs 150; each purchase adds one point.
										if(PlayerScript.energyPoints>=150+50*(int)(PlayerScript.cloneDmg-99))
										{
											float add = 1;
											PlayerScript.energyPoints-=150+50*(int)(PlayerScript.cloneDmg-99);
											PlayerScript.cloneDmg+=add;



											try
											{
												using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
												{
													using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
													{
														jo.Call("UpgradeSkill",new object[]{"Salvo"});
													}
												}
											}
											catch(System.Exception ex)
											{}
											if(PlayerScript.energyPoints<150+50*(int)(PlayerScript.cloneDmg-99))
												costText.color = Color.red;
											else
												costText.color = Color.green;
											
											costText.text = (150+50*(int)(PlayerScript.cloneDmg-99)).ToString("F0");
											GameObject.Find("upgradeMenu").transform.FindChild("Dual").FindChild("DualText").GetComponent<Renderer>().enabled = true;
											GameObject.Find("upgradeMenu").transform.FindChild("Dual").GetComponentInChildren<TextMesh>().text = (PlayerScript.cloneDmg-99).ToString("F0");
											GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											if((int)(PlayerScript.cloneDmg-99)==3 && (int)((PlayerScript.MaxMana-100)/20)>=3)
											{
												StartCoroutine(UnlockedMenu("DualTime"));
												GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponent<Renderer>().sharedMaterial = enabledMenu;
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									if(clickedOn=="DualTime")
									{
										// DualTime checks the price before the prerequisites:
										// without Dual 3 and Capacity 3 an affordable press does
										// nothing, while a short balance opens the store.
										if(PlayerScript.energyPoints>=500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f))
										{
											if((int)(PlayerScript.cloneDmg-99)>=3 && (int)((PlayerScript.MaxMana-100)/20)>=3)
											{
												PlayerScript.energyPoints-=500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f);
												PlayerScript.cloneDuration+=0.5f;



												try
												{
													using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
													{
														using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
														{
															jo.Call("UpgradeSkill",new object[]{"SalvoTime"});
														}
													}
												}
												catch(System.Exception ex)
												{}
												if(500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f)<PlayerScript.energyPoints)
													costText.color = Color.red;
												else
													costText.color = Color.green;
												
												if(PlayerScript.energyPoints<500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f))
													costText.color = Color.red;
												else
													costText.color = Color.green;
												
												costText.text = (500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f)).ToString("F0");
												GameObject.Find("upgradeMenu").transform.FindChild("DualTime").FindChild("DualTimeText").GetComponent<Renderer>().enabled = true;
												GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponentInChildren<TextMesh>().text = ((PlayerScript.cloneDuration-4.5f)/0.5f).ToString("F0");
												GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
												// Mega unlocks when this purchase brings DualTime to
												// exactly 3 with Freeze already at 3.
												if(PlayerScript.iceDur/0.5f>=3 && (PlayerScript.cloneDuration-4.5f)/0.5f==3)
												{
													StartCoroutine(UnlockedMenu("Mega"));
													GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponent<Renderer>().sharedMaterial = enabledMenu;
												}
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									
									
									
									if(clickedOn=="EnergyBlast")
									{
										// EnergyBlast costs energy, 150 + 50 per level, so iceDmg
										// 60 costs 150; each purchase adds 5 ice damage.
										if(PlayerScript.energyPoints>=150+50*(int)((PlayerScript.iceDmg-60)/5))
										{
											PlayerScript.energyPoints-=150+50*(int)((PlayerScript.iceDmg-60)/5);
											PlayerScript.iceDmg+=5;


											try
											{
												using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
												{
													using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
													{
														jo.Call("UpgradeSkill",new object[]{"EnergyBlast"});
													}
												}
											}
											catch(System.Exception ex)
											{}
											if(PlayerScript.energyPoints<150+50*(int)((PlayerScript.iceDmg-60)/5))
												costText.color = Color.red;
											else
												costText.color = Color.green;
											
											costText.text = (150+50*(int)((PlayerScript.iceDmg-60)/5)).ToString("F0");
											GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").FindChild("EnergyBlastText").GetComponent<Renderer>().enabled = true;
											GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").GetComponentInChildren<TextMesh>().text = ((PlayerScript.iceDmg-60)/5).ToString("F0");
											GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											// Freeze unlocks when EnergyBlast reaches exactly 3
											// with Barrier already at 3.
											if((PlayerScript.iceDmg-60)/5==3 && (PlayerScript.MaxHP-100)/10>=3)
											{
												StartCoroutine(UnlockedMenu("Freeze"));
												GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponent<Renderer>().sharedMaterial = enabledMenu;
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									
									
									if(clickedOn=="Freeze")
									{
										// Freeze costs energy, 500 + 100 per half second of
										// iceDur, and adds 0.5; unlike DualTime, a short balance
										// opens the store only when the prerequisites are met.
										if(PlayerScript.energyPoints>=500+100*(int)(PlayerScript.iceDur/0.5f))
										{
											if((PlayerScript.iceDmg-60)/5>=3 && (PlayerScript.MaxHP-100)/10>=3)
											{
												PlayerScript.energyPoints-=500+100*(int)(PlayerScript.iceDur/0.5f);
												PlayerScript.iceDur+=0.5f;



												try
												{
													using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
													{
														using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
														{
															jo.Call("UpgradeSkill",new object[]{"EMP"});
														}
													}
												}
												catch(System.Exception ex)
												{}
												if(PlayerScript.energyPoints<500+100*(int)(PlayerScript.iceDur/0.5f))
													costText.color = Color.red;
												else 
													costText.color = Color.green;
												
												costText.text = (500+100*(int)(PlayerScript.iceDur/0.5f)).ToString("F0");
												GameObject.Find("upgradeMenu").transform.FindChild("Freeze").FindChild("FreezeText").GetComponent<Renderer>().enabled = true;
												GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponentInChildren<TextMesh>().text = (PlayerScript.iceDur/0.5f).ToString("F0");
												GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
												if(PlayerScript.iceDur/0.5f==3 && (int)((PlayerScript.cloneDuration-4.5f)/0.5f)>=3)
												{
													StartCoroutine(UnlockedMenu("Mega"));
													GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponent<Renderer>().sharedMaterial = enabledMenu;
												}
											}
										}
										else
										{
											if((PlayerScript.iceDmg-60)/5>=3 && (PlayerScript.MaxHP-100)/10>=3)
											{
												StartCoroutine("Transition2", "InApp");
											}
										}
									}
									
									if(clickedOn=="Mega")
									{
										// Mega costs energy, 1000 + 300 per level (chargedBlast
										// 0.4 costs 1000), and adds 0.1; a short balance opens the
										// store only once Freeze and DualTime are at 3.
										if(PlayerScript.energyPoints>=1000+300*(int)(PlayerScript.chargedBlast*10-4))
										{
											if((int)(PlayerScript.iceDur/0.5f)>=3 && (int)((PlayerScript.cloneDuration-4.5f)/0.5f)>=3)
											{
												PlayerScript.energyPoints-=1000+300*(int)(PlayerScript.chargedBlast*10-4);
												PlayerScript.chargedBlast+=0.1f;



												try
												{
													using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
													{
														using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
														{
															jo.Call("UpgradeSkill",new object[]{"Mayhem"});
														}
													}
												}
												catch(System.Exception ex)
												{}
												if(PlayerScript.energyPoints<1000+300*(int)(PlayerScript.chargedBlast*10-4))
													costText.color = Color.red;
												else 
													costText.color = Color.green;
												
												costText.text = (1000+300*(int)(PlayerScript.chargedBlast*10-4)).ToString("F0");
												GameObject.Find("upgradeMenu").transform.FindChild("Mega").FindChild("MegaText").GetComponent<Renderer>().enabled = true;
												GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponentInChildren<TextMesh>().text = ((PlayerScript.chargedBlast-0.4f)*10).ToString("F0");
												GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											}
										}
										else
										{
											if((int)(PlayerScript.iceDur/0.5f)>=3 && (int)((PlayerScript.cloneDuration-4.5f)/0.5f)>=3)
											{
												StartCoroutine("Transition2", "InApp");
											}
										}
									}
									
									if(clickedOn=="Speed")
									{
										// Speed costs coins, 500 + 200 per level, and adds 0.2 to
										// fireRate.
										if(PlayerScript.money>=500+200*(int)((PlayerScript.fireRate-2f)/0.2f))
										{
											PlayerScript.money-=500+200*(int)((PlayerScript.fireRate-2f)/0.2f);
											PlayerScript.fireRate+=0.2f;

											try
											{
												using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
												{
													using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
													{
														jo.Call("UpgradeSkill",new object[]{"SwiftShooter"});
													}
												}
											}
											catch(System.Exception ex)
											{}
											if(PlayerScript.money<500+200*(int)((PlayerScript.fireRate-2f)/0.2f))
												costText.color = Color.red;
											else
												costText.color = Color.green;
											costText.text = (500+200*(int)((PlayerScript.fireRate-2f)/0.2f)).ToString("F0");
											GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText").GetComponent<Renderer>().enabled = true;
											GameObject.Find("upgradeMenu").transform.FindChild("Speed").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.fireRate-2f)/0.2f)).ToString("F0");
											GameObject.Find("upgradeMenuTextures").transform.FindChild("Speed").GetComponent<Renderer>().enabled = true;
											
											if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].FireRate>0)
											{
												GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].FireRate/0.2f;
												GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = true;
											}
											else
												GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = false;
											GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
											// Critical unlocks when Speed reaches level 3; the
											// test accepts 3 to 3.1 instead of exactly 3, so small
											// float drift after several +0.2 steps still matches.
											if((PlayerScript.fireRate-2f)/0.2f>=3 && (PlayerScript.fireRate-2f)/0.2f<=3.1f)
											{
												StartCoroutine(UnlockedMenu("Critical"));
												GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponent<Renderer>().sharedMaterial = enabledMenu;
											}
										}
										else
										{
											StartCoroutine("Transition2", "InApp");
										}
									}
									
									
									if(clickedOn=="Critical")
									{
										// Critical costs coins, 500 + 300 per percent (3% costs
										// 1400), and stops at 99; the else path, short of coins or
										// already at 99, opens the store when Speed is at 3.
										if(PlayerScript.money>=500+300*(int)PlayerScript.criticalChance && (int)PlayerScript.criticalChance<99)
										{
											if((PlayerScript.fireRate-2f)/0.2f>=3)
											{
												PlayerScript.money-=500+300*(int)PlayerScript.criticalChance;
												PlayerScript.criticalChance++;

												try
												{
													using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
													{
														using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
														{
															jo.Call("UpgradeSkill",new object[]{"Surgeon"});
														}
													}
												}
												catch(System.Exception ex)
												{}
												if((int)PlayerScript.criticalChance<99)
												{
													if(PlayerScript.money<500+300*(int)PlayerScript.criticalChance)
														costText.color = Color.red;
													else
														costText.color = Color.green;
													costText.text = (500+300*(int)PlayerScript.criticalChance).ToString("F0");
												}
												else
													costText.text = "MAX";
												GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText").GetComponent<Renderer>().enabled = true;
												if((int)PlayerScript.criticalChance<99)
												{
													GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = ((int)(PlayerScript.criticalChance)).ToString("F0");
													if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Critical>0)
													{
														GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Critical;
														GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = true;
													}
													else
														GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = false;
												}
												else
													GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = "max";
												GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
												// Scatter unlocks when Critical reaches exactly 3
												// with Stun already at 3 or more; the Stun branch
												// checks the other order.
												if((PlayerScript.criticalChance==3) && PlayerScript.stunChance>=3)
												{
													StartCoroutine(UnlockedMenu("Scatter"));
													GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponent<Renderer>().sharedMaterial = enabledMenu;
												}
											}
										}
										else
										{
											if((PlayerScript.fireRate-2f)/0.2f>=3)
												StartCoroutine("Transition2", "InApp");
										}
									}
									
									if(clickedOn=="Stun")
									{
										// Stun follows Critical: coins, 500 + 300 per percent,
										// capped at 99, and gated on Damage level 3.
										if(PlayerScript.money>=500+300*(int)PlayerScript.stunChance && PlayerScript.stunChance<99)
										{
											if((PlayerScript.playerDamage-18)/4>=3)
											{
												PlayerScript.money-=500+300*(int)PlayerScript.stunChance;
												PlayerScript.stunChance++;



												try
												{
													using(AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
													{
														using(AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity"))
														{
															jo.Call("UpgradeSkill",new object[]{"Shock"});
														}
													}
												}
												catch(System.Exception ex)
												{}
												if(PlayerScript.stunChance<99)
												{
													if(PlayerScript.money<500+300*(int)PlayerScript.stunChance)
														costText.color = Color.red;
													else
														costText.color = Color.green;
													costText.text = (500+300*(int)PlayerScript.stunChance).ToString("F0");
												}
												else
													costText.text = "MAX";
												
												GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText").GetComponent<Renderer>().enabled = true;
												if(PlayerScript.stunChance<99)
												{
													GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = PlayerScript.stunChance.ToString("F0");
													if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Stun>0)
													{
														GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Stun;
														GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = true;
													}
													else
														GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = false;
												}
												else
													GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = "MAX";
												GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
												if(PlayerScript.criticalChance>=3 && PlayerScript.stunChance==3)
												{
													StartCoroutine(UnlockedMenu("Scatter"));
													GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponent<Renderer>().sharedMaterial = enabledMenu;
												}
											}
										}
										else
										{
											if((PlayerScript.playerDamage-18)/4>=3)
												StartCoroutine("Transition2", "InApp");
										}
									}
									
									// Refreshes the info panel for the selected skill after the
									// branches above, whether or not anything was bought.
									setTexts(clickedOn);
								}
							}
						}//Upgrade button
					}
						
					// Equip acts on any release over the button, without the press-and-release
					// match used above; the digit in clickedOn picks the slot.
					if(s=="Equip")
					{
						AnimateButton(pressedButton ,2);
						pressedButton = string.Empty;
						// Nothing happens without a selection, or when the selection is Play or
						// Back.
						if(clickedOn!=string.Empty && clickedOn !="Play" && clickedOn!="Back")
						{
							if(OnTop=="Invertory")
							{
								// Slot N (1 to 7) is Invertory[N-1], and a locked slot is ignored;
								// the previous equipped marker is hidden before the new one
								// animates in.
								if(clickedOn.Contains("1"))
								{
									if(PlayerScript.Invertory[0].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										PlayerScript.equipped = 0;
										GameObject.Find("Item1Equip").GetComponent<Animation>().Play();
									}
								}
								if(clickedOn.Contains("2"))
								{
									if(PlayerScript.Invertory[1].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										
										PlayerScript.equipped = 1;
										GameObject.Find("Item2Equip").GetComponent<Animation>().Play();
									}
								}
								if(clickedOn.Contains("3"))
								{
									if(PlayerScript.Invertory[2].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										
										PlayerScript.equipped = 2;
										GameObject.Find("Item3Equip").GetComponent<Animation>().Play();
									}
								}
								if(clickedOn.Contains("4"))
								{
									if(PlayerScript.Invertory[3].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										
										PlayerScript.equipped = 3;
										GameObject.Find("Item4Equip").GetComponent<Animation>().Play();
									}
								}
								if(clickedOn.Contains("5"))
								{
									if(PlayerScript.Invertory[4].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										
										PlayerScript.equipped = 4;
										GameObject.Find("Item5Equip").GetComponent<Animation>().Play();
									}
								}
								if(clickedOn.Contains("6"))
								{
									if(PlayerScript.Invertory[5].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										
										PlayerScript.equipped = 5;
										GameObject.Find("Item6Equip").GetComponent<Animation>().Play();
									}
								}
								if(clickedOn.Contains("7"))
								{
									if(PlayerScript.Invertory[6].Unlocked)
									{
										if(PlayerScript.equipped>-1)
										{
											GameObject.Find("Item"+(PlayerScript.equipped+1)+"Equip").GetComponent<Renderer>().enabled = false;
										}
										
										PlayerScript.equipped = 6;
										GameObject.Find("Item7Equip").GetComponent<Animation>().Play();
									}
								}
								
								
								// The equipped item's bonuses are copied onto the skill tiles:
								// damage shown in levels of 4, fire rate in steps of 0.2, stun and
								// critical as they are; a zero bonus, or nothing equipped, hides
								// the text.
								if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Damage>0)
								{
									GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Damage/4;
									GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = true;
								}
								else
									GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = false;
								
								if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Stun>0)
								{
									GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Stun;
									GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = true;
								}
								else
									GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = false;
								
								if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].FireRate>0)
								{
									GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<TextMesh>().text = ("+"+PlayerScript.Invertory[PlayerScript.equipped].FireRate/0.2f);
									GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = true;
								}
								else
									GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = false;
								
								if(PlayerScript.equipped>-1&&PlayerScript.Invertory[PlayerScript.equipped].Critical>0)
								{
									GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<TextMesh>().text = "+"+PlayerScript.Invertory[PlayerScript.equipped].Critical;
									GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = true;
								}
								else
									GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = false;
							}
							else if(OnTop=="InApp")
							{
								// With the store in front, Equip credits the amounts named in
								// setInAppTexts for the selected product: 3000, 15000 or 40000
								// energy, or 10000, 50000 or 90000 coins.
								if(clickedOn.Contains("1"))
								{
									PlayerScript.energyPoints+=(int)(1000*3000/1000);
								}
								if(clickedOn.Contains("2"))
								{	
									PlayerScript.energyPoints+=(int)(1000*15000/1000);
								}
								if(clickedOn.Contains("3"))
								{	
									PlayerScript.energyPoints+=(int)(1000*40000/1000);
								}
								if(clickedOn.Contains("4"))
								{
									PlayerScript.money+=(int)(4000*10000/4000);
								}
								if(clickedOn.Contains("5"))
								{	
									PlayerScript.money+=(int)(4000*50000/4000);
								}
								if(clickedOn.Contains("6"))
								{	
									PlayerScript.money+=(int)(4000*90000/4000);
								}
							}
						}
					}
					else if(s!=string.Empty && s!="Upgrade")
					{
						// Any other non-empty release, Play and Back included, becomes the
						// selection that Upgrade and Equip act on.
						clickedOn = s;
					}
				}
				
			}
			
			
			// While the pointer is held and no notification is pending, the object under it drives
			// hover and the info texts.
			if(Input.GetMouseButton(0)||MogaCursorScript.simulateMouseButton)
			{
				if(!NeedToHideNotification&&!NeedToHideNotificationHp&&!NeedToHideNotificationMana)
				{
					if(!NeedToHideNotificationHp&&!NeedToHideNotificationMana)
					{
						string S  = RaycastFunct(Input.mousePosition);
						// Panel buttons, aItem store buttons, Info and empty hits are left out, so
						// dragging over them neither hovers nor changes the info text.
						if(S!=string.Empty&&!S.Contains("aItem")&&S!="Play"&&S!="Back"&&S!="Skills"&&S!="Invertory"&&S!="InApp"&&S!="InAppBack"&& S!="Info" && S!="Upgrade" && S!="Equip")
						{
							// Each selection ring under upgradeMenuSelection is named after its
							// tile; only the ring matching the hovered name stays visible, and its
							// info is filled in.
							if(OnTop=="Skills")
							{
								foreach(MeshRenderer ren in GameObject.Find("upgradeMenuSelection").transform.GetComponentsInChildren<MeshRenderer>())
								{
									if(ren.gameObject.name!=S)
										ren.enabled=false;
									else
									{
										ren.enabled=true;
										setTexts(S);
									}
								}
							}
							else if(OnTop=="Invertory")
							{
								setInventoryTexts(S);
							}
							else
							{
								setInAppTexts(S);
							}
							// clickedOnMove keeps the hovered name for the next frame's restore
							// and for the release handler.
							if(S!=string.Empty)
							{
								if(OnTop!="InApp")
								{
									AnimateHover(clickedOnMove, S);
								}
								else
								{
									AnimateInAppHover(clickedOnMove, S);
								}
								clickedOnMove = S;
							}
			
						}
					}
				}
			}
			
			
			
			// Background slide: steps of 10 pixels per frame until step is no longer below -5.
			if (this.loading)
			{
				if(this.step<-5)
				{
					this.step+=10;
					
					
					// pixelInset is in screen pixels, so the background keeps the full screen size
					// and only its y offset changes.
					this.bckg.transform.GetComponent<GUITexture>().pixelInset = new Rect(0, this.step, Screen.width, Screen.height);
				}
			}
		}
	
		}
	
	
	
	
	/// <summary>
	/// Fills the info panel for an inventory slot chosen by the digit in the name, 1 to 7 meaning
	/// Invertory[0] to [6]: a green "Unlocked" with the item's bonuses, or a red "Locked" with the
	/// level that unlocks it. Each digit is tested separately, so a name holding several digits
	/// ends up with the text of the later block. The bonus wording is literal text here, kept apart
	/// from the item values that UnlockStuff reads.
	/// </summary>
	void setInventoryTexts(string text)
	{
		if(text.Contains("1"))
		{
			if(!PlayerScript.Invertory[0].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			if(PlayerScript.Invertory[0].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "greenhorn";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "No Bonuses";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
				
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Default";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
				
			}
		
		
		}
		
		
		
		if(text.Contains("2"))
		{
			if(!PlayerScript.Invertory[1].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			
			if(PlayerScript.Invertory[1].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "Stinger";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "swift shooter +2";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Stinger";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = "Unlocks at level 10";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
		
		
		}
		
		
		
		if(text.Contains("3"))
		{
			if(!PlayerScript.Invertory[2].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			
			if(PlayerScript.Invertory[2].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "Wasp";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "swift shooter +6";
				Line22Text.text = "surgeon +2";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Wasp";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = "Unlocks at level  20";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
		
			
		}
		
		
		if(text.Contains("4"))
		{
			if(!PlayerScript.Invertory[3].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			
			if(PlayerScript.Invertory[3].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "Hornet";
				
				DescriptionText.text = " ";
				
				Line11Text.text = "swift shooter +10";
				Line22Text.text = "surgeon +4";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Hornet";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = "Unlocks at level 30";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
		
			
		}
		
		
		
		if(text.Contains("5"))
		{
			if(!PlayerScript.Invertory[4].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			
			if(PlayerScript.Invertory[4].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "Bullfrog";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "intense shooter +3";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Bullfrog";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = "Unlocks at level 5";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
		
			
		}
		
		
		
		if(text.Contains("6"))
		{
			if(!PlayerScript.Invertory[5].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			
			if(PlayerScript.Invertory[5].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "Warhog";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "intense shooter +8";
				Line22Text.text = "shock +4";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Warhog";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = "Unlocks at level 15";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			
			
			
			
		}
		
		
		
		if(text.Contains("7"))
		{
			if(!PlayerScript.Invertory[6].Unlocked)
				UnlockedText.color = Color.red;
			else
				UnlockedText.color = Color.green;
			
			if(PlayerScript.Invertory[6].Unlocked)
			{
				UnlockedText.text = "Unlocked";
				CategoryText.text = "Taurus";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "intense shooter +12";
				Line22Text.text = "shock +6";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
			else
			{
				UnlockedText.text = "Locked";
				CategoryText.text = "Taurus";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Not Available";
				Line22Text.text = "Unlocks at level 25";
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
			}
		
		
		
		}
	
	}
	
	
	
	
	

	/// <summary>
	/// Store version of setInventoryTexts: the digit 1 to 6 picks the product title and amount, and
	/// UnlockedText is blanked because products have no lock state.
	/// </summary>
	void setInAppTexts(string text)
	{
		if(text.Contains("1"))
		{
			UnlockedText.text = string.Empty;
				CategoryText.text = "Small Energy";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Adds 3000 Energy";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
		
		}
		
		if(text.Contains("2"))
		{
			UnlockedText.text = string.Empty;
				CategoryText.text = "Medium Energy";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Adds 15000 Energy";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
		}
		
		if(text.Contains("3"))
		{
			UnlockedText.text = string.Empty;
				CategoryText.text = "Big Energy";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Adds 40000 Energy";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
		}
		
		if(text.Contains("4"))
		{
			UnlockedText.text = string.Empty;
				CategoryText.text = "Small Coins";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Adds 10000 Coins";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
		
		}
		
		if(text.Contains("5"))
		{
			UnlockedText.text = string.Empty;
				CategoryText.text = "medium Coins";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Adds 50000 Coins";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
		}
		
		if(text.Contains("6"))
		{
			UnlockedText.text = string.Empty;
				CategoryText.text = "Big Coins";
				
				DescriptionText.text = string.Empty;
				
				Line11Text.text = "Adds 90000 Coins";
				Line22Text.text = string.Empty;
				Line1Text.text = string.Empty;
				Line2Text.text = string.Empty;
			
		
		}
	
	}
	
	
	
	
	
	/// <summary>
	/// Fills the info panel for a skill tile name and does nothing for other names. For each skill
	/// it picks the currency icon, writes the next price in green or red, sets title and
	/// description, and fills two lines: "Needed:" with the prerequisites in red while they are
	/// unmet, otherwise "Current:" and "Next:" values. It uses the same formulas as the Upgrade
	/// handler in Update, so the two must change together.
	/// </summary>
	void setTexts(string text)
	{
		// Scatter is priced in coins and reads MAX at level 35.
		if(text=="Scatter")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			
			
			if(PlayerScript.ScatterLevel < 35)
			{
				// Red when the coins fall short or either prerequisite is missing, so green means
				// a press will buy.
				if(PlayerScript.money<1000+500*PlayerScript.ScatterLevel || PlayerScript.criticalChance<3 ||PlayerScript.stunChance<3) 
					costText.color = Color.red;
				else
					costText.color = Color.green;
				
				costText.text = (1000+500*PlayerScript.ScatterLevel).ToString("F0");
			}
			else
				costText.text = "MAX";
			
			CategoryText.text = "Scatter Shoot";
			
			DescriptionText.text = "Turret fires multiple shots";
			
			// Unmet prerequisites replace the current value with the requirement while still
			// previewing the next gun count.
			if(PlayerScript.criticalChance<3 ||PlayerScript.stunChance<3)
			{
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				
				Line1Text.text = "Surgeon 3, Shock 3";
				Line2Text.text = (PlayerScript.gunNumber+1)+" shots";
			}
			else
			{
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				if(PlayerScript.ScatterLevel<35)
				{
					// The bonus within a gun tier is ((level-1) mod 5) * 20 percent: at level 7
					// with 3 guns the current line reads "3 shots + 20% dmg" and the next line,
					// using level mod 5, "3 shots + 40% dmg".
					if((PlayerScript.ScatterLevel-1)%5>0)
						Line1Text.text = PlayerScript.gunNumber+((PlayerScript.gunNumber>1)?" shots":" shot")+" + "+(((PlayerScript.ScatterLevel-1)%5)*20)+"% dmg";
					else
						Line1Text.text = PlayerScript.gunNumber+(PlayerScript.gunNumber>1?" shots":" shot");
				}
				else
					Line2Text.text = PlayerScript.gunNumber+" shots max damage!";
				
				if(PlayerScript.ScatterLevel<36)
				{
					Line22Text.text = "Next:";
					// A new gun comes with the next purchase when the level is a multiple of 5 or
					// there is only one gun, the same test the Upgrade handler uses; at level 10
					// with 3 guns Next shows "4 shots".
					if((PlayerScript.ScatterLevel)%5==0||PlayerScript.gunNumber==1)
					{
						if(PlayerScript.ScatterLevel<36)
							Line2Text.text = PlayerScript.gunNumber+1+" shots ";
						else
							Line2Text.text = PlayerScript.gunNumber+" shots max damage!";
					}
					else
					{
						if(PlayerScript.ScatterLevel<35)
							Line2Text.text = PlayerScript.gunNumber+" shots + "+(((PlayerScript.ScatterLevel)%5)*20)+"% dmg";
						else
							Line2Text.text = PlayerScript.gunNumber+" shots max damage!";
					}
				}
				else
				{
					Line22Text.text = "MAX";
					Line2Text.text = string.Empty;
				}
			}
		}
		if(text=="Barrier")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			
			// The price truncates MaxHP/10 as the purchase does: MaxHP 120 costs 700.
			if(PlayerScript.energyPoints<400+100*((int)(PlayerScript.MaxHP/10)-9))
				costText.color = Color.red;
			else
				costText.color = Color.green;
			
			costText.text = (400+100*((int)(PlayerScript.MaxHP/10)-9)).ToString("F0");
			
			
			CategoryText.text = "Energy Barrier";
			
			DescriptionText.text = "Increases shield capacity";
			
			
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			
			
			Line11Text.text = "Current:";
			Line22Text.text = "Next:";
			
			Line1Text.text = PlayerScript.MaxHP.ToString("F0");
			Line2Text.text = (PlayerScript.MaxHP+10).ToString("F0");
		
		}
		
		// Capacity shows MaxMana now and MaxMana + 20 next.
		if(text=="Capacity")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			
			if(PlayerScript.energyPoints<400+100*(((int)((PlayerScript.MaxMana-100)/20))+1))
				costText.color = Color.red;
			else
				costText.color = Color.green;
			
			costText.text = (400+100*(((int)((PlayerScript.MaxMana-100)/20))+1)).ToString("F0");
			
			CategoryText.text = "Energy Battery";
			
			DescriptionText.text = "Increases energy capacity";
			
			
			
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			
			
			Line11Text.text = "Current:";
			
			
			Line22Text.text = "Next:";
			
			Line1Text.text = PlayerScript.MaxMana.ToString("F0");
			Line2Text.text = (PlayerScript.MaxMana+20).ToString("F0");
			
		}
		
		// Critical is priced in coins and caps at 99.
		if(text=="Critical")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			
			if((int)PlayerScript.criticalChance<99)
			{
				// A fire rate below 2.6, i.e. Speed under level 3, also turns the price red.
				if(PlayerScript.money<500+300*(int)PlayerScript.criticalChance || ((PlayerScript.fireRate-2)/0.2f)<3) 
					costText.color = Color.red;
				else
					costText.color = Color.green;
				
				costText.text = (500+300*(int)PlayerScript.criticalChance).ToString("F0");
			}
			else
				costText.text = "MAX";
			
			DescriptionText.text = "Chance for critical damage";
			
			CategoryText.text = "Surgeon";
			
			
			if(((PlayerScript.fireRate-2)/0.2f)<3)
			{
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				
				Line1Text.text = "Swift Shooter 3";
				Line2Text.text = (PlayerScript.criticalChance+1).ToString("F0")+"% chance.";
			}
			else
			{
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				Line11Text.text = "Current:";
				
				Line1Text.text = PlayerScript.criticalChance.ToString("F0")+"% chance.";
				
				if((int)PlayerScript.criticalChance<99)
				{
					Line22Text.text = "Next:";
					Line2Text.text = (PlayerScript.criticalChance+1).ToString("F0")+"% chance.";
				}
				else
				{
					Line22Text.text = "MAX";
					Line2Text.text = string.Empty;
				}
			}
		
		}
		
		// Damage shows the current damage and the damage after one more +4.
		if(text=="Damage")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			
			// The same integer price as the purchase: playerDamage 22 shows 700.
			if(PlayerScript.money<500+200*(PlayerScript.playerDamage-18)/4)
				costText.color = Color.red;
			else
				costText.color = Color.green;
			
			costText.text = (500+200*(PlayerScript.playerDamage-18)/4).ToString("F0");
			
			DescriptionText.text = "Increases damage";
			
			CategoryText.text = "Intense shooter";
			
			
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			
			
			Line11Text.text = "Current:";
			
			
			Line22Text.text = "Next:";
			
			Line1Text.text = PlayerScript.playerDamage.ToString("F0")+" ";
			Line2Text.text = (PlayerScript.playerDamage+4).ToString("F0")+" ";
		
		}
		
		if(text=="Dual")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if(PlayerScript.energyPoints<150+50*(int)(PlayerScript.cloneDmg-99))
				costText.color = Color.red;
			else
				costText.color = Color.green;
			
			costText.text = (150+50*(int)(PlayerScript.cloneDmg-99)).ToString("F0");
			
			DescriptionText.text = "Activates backup turret";
			
			CategoryText.text = "Salvo";
			
			
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			
			
			Line11Text.text = "Current:";
			
			
			Line22Text.text = "Next:";
			
			// Level 0, cloneDmg 99, shows None; otherwise the current value reads as cloneDmg
			// percent.
			if((PlayerScript.cloneDmg-99)>=1)
				Line1Text.text = PlayerScript.cloneDmg.ToString("F0")+"% of turret damage";
			else
				Line1Text.text = "None";
			Line2Text.text = (PlayerScript.cloneDmg+1).ToString("F0")+"% of turret damage";
		
		}
		
		// DualTime shows durations to one decimal: cloneDuration 5.5 reads 5.5 now and 6.0 next.
		if(text=="DualTime")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			// Red when energy is short or Dual or Capacity is below 3.
			if(PlayerScript.energyPoints<500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f) || (PlayerScript.cloneDmg-99<3 || (PlayerScript.MaxMana-100)/20<3))
				costText.color = Color.red;
			else
				costText.color = Color.green;
			
			costText.text = (500+100*((int)((PlayerScript.cloneDuration-4.5f)/0.5f))).ToString("F0");
			
			DescriptionText.text = "Increases \"Salvo\" duration.";
			
			CategoryText.text = "salvo time";
			
			
			
			if(PlayerScript.cloneDmg-99<3 || (PlayerScript.MaxMana-100)/20<3)
			{
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				
				Line1Text.text = "Salvo 3, Battery 3";
				Line2Text.text = (PlayerScript.cloneDuration+0.5f).ToString("F1")+" seconds";
			}
			else
			{
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				Line11Text.text = "Current:";
				
				Line22Text.text = "Next";
				
				if((PlayerScript.cloneDuration-4.5f)/0.5f>0)
				{
					Line1Text.text = PlayerScript.cloneDuration.ToString("F1")+" seconds";
					Line2Text.text = (PlayerScript.cloneDuration+0.5f).ToString("F1")+" seconds";
				}
				else
				{
					Line1Text.text = "4.5 seconds";
					Line2Text.text = (PlayerScript.cloneDuration+0.5f).ToString("F1")+" seconds";
				}
			}
		}
		
		
		// EnergyBlast shows iceDmg to one decimal, and iceDmg + 5 as next.
		if(text=="EnergyBlast")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if(PlayerScript.energyPoints<150+50*(int)((PlayerScript.iceDmg-60)/5))
				costText.color = Color.red;
			else
				costText.color = Color.green;
			costText.text = (150+50*(int)((PlayerScript.iceDmg-60)/5)).ToString("F0");
			
			
			DescriptionText.text = "focused blast of energy";
			
			CategoryText.text = "Energy Blast";
			
			
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			
			
			Line11Text.text = "Current:";
			
			
			Line22Text.text = "Next:";
			
			// At level 0 the lines read None and a fixed first-level text.
			if((PlayerScript.iceDmg-60)/5>0)
			{
				Line1Text.text = PlayerScript.iceDmg.ToString("F1")+"";
				Line2Text.text = (PlayerScript.iceDmg+5).ToString("F1")+" ";
			}
			else
			{
				Line1Text.text = "None";
				Line2Text.text = "80 blast dmg ";
			}
		
		}
		
		if(text=="Freeze")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			// Red when energy is short or EnergyBlast or Barrier is below 3.
			if(PlayerScript.energyPoints<500+100*(int)(PlayerScript.iceDur/0.5f) || (PlayerScript.iceDmg-60)/5<3 || (PlayerScript.MaxHP-100)/10<3)
				costText.color = Color.red;
			else
				costText.color = Color.green;
			costText.text = (500+100*(int)((PlayerScript.iceDur/0.5f))).ToString("F0");
			
			
			DescriptionText.text = "Energy blast stuns enemies";
			
			CategoryText.text = "emp";
			
			
			if((PlayerScript.iceDmg-60)/5<3 || (PlayerScript.MaxHP-100)/10<3)
			{
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				
				Line1Text.text = "energy blast 3, barrier 3";
				Line2Text.text = (PlayerScript.iceDur+0.5f).ToString("F1")+" seconds stunned";
			}
			else
			{
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				Line11Text.text = "Current:";
				
				Line22Text.text = "Next:";
				
				if(PlayerScript.iceDur/0.5f>0)
				{
					Line1Text.text = PlayerScript.iceDur.ToString("F1")+" seconds stunned";
					Line2Text.text = (PlayerScript.iceDur+0.5f).ToString("F1")+" seconds stunned";
				}
				else
				{
					Line1Text.text = "0 seconds stunned";
					Line2Text.text = (PlayerScript.iceDur+0.5f).ToString("F1")+" seconds stunned";
				}
			}
		
		}
		
		// Mega is priced in energy, 1000 + 300 per level, and red until Freeze and DualTime both
		// reach 3.
		if(text=="Mega")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if(PlayerScript.energyPoints<1000+300*(int)(PlayerScript.chargedBlast*10-4) || (PlayerScript.iceDur/0.5f)<3 || ((int)((PlayerScript.cloneDuration-4.5f)/0.5f))<3)
				costText.color = Color.red;
			else
				costText.color = Color.green;
			costText.text = (1000+300*(int)((PlayerScript.chargedBlast*10-4))).ToString("F0");
			
			
			DescriptionText.text = "mayhem damages all enemies ";
			
			CategoryText.text = "mayhem";
			
			
			if((int)(PlayerScript.iceDur/0.5f)<3 || ((int)((PlayerScript.cloneDuration-4.5f)/0.5f))<3)
			{
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				
				Line1Text.text = "emp 3,salvo time 3";
				// Next value in percent: chargedBlast 0.4 gives (0.4 + 0.1) * 100 = 50%.
				Line2Text.text = ((PlayerScript.chargedBlast+0.1f)*100).ToString("F0")+"% of energy blast dmg";
			}
			else
			{
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				Line11Text.text = "Current";
				
				Line22Text.text = "Next:";
				
				// Level 0, chargedBlast 0.4, shows fixed 0% and 50% texts.
				if((PlayerScript.chargedBlast-0.4f)*10>0)
				{
					Line1Text.text = (PlayerScript.chargedBlast*100).ToString("F1")+"% of blast dmg";
					Line2Text.text = ((PlayerScript.chargedBlast+0.1f)*100).ToString("F1")+"% of blast dmg";
				}
				else
				{
					Line1Text.text = "0% of blast dmg";
					Line2Text.text = "50% of blast dmg";
				}
			}
		}
		
		
		// Fire rate to one decimal; each level adds 0.2 bullets per second.
		if(text=="Speed")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			if(PlayerScript.money<500+200*(int)((PlayerScript.fireRate-2.0f)/0.2f))
				costText.color = Color.red;
			else
				costText.color = Color.green;
			costText.text = (500+200*((int)((PlayerScript.fireRate-2.0f)/0.2f))).ToString("F0");
			
			
			DescriptionText.text = "Increases fire rate";
			
			CategoryText.text = "Speed";
			
			
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			
			
			Line11Text.text = "Current:";
			
			
			Line22Text.text = "Next:";
			
			Line1Text.text = PlayerScript.fireRate.ToString("F1")+" bullets per second";
			Line2Text.text = (PlayerScript.fireRate+0.2f).ToString("F1")+" bullets per second";
		}
		
		// Stun is priced in coins, caps at 99 and is red until Damage reaches level 3.
		if(text=="Stun")
		{
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			if((int)PlayerScript.stunChance<99)
			{
				if(PlayerScript.money<500+300*(int)PlayerScript.stunChance || (PlayerScript.playerDamage-18)/4<3)
					costText.color = Color.red;
				else
					costText.color = Color.green;
				costText.text = (500+300*(int)(PlayerScript.stunChance)).ToString("F0");
			}
			else
				costText.text = "MAX";
			
			DescriptionText.text = "Chance to stun enemy";
			
			CategoryText.text = "Shock";
			
			
			// Stun's prerequisite is Damage level 3, which is playerDamage of 30 or more.
			if((PlayerScript.playerDamage-18)/4<3)
			{
				
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				
				Line1Text.text = "intense shooter 3";
				Line2Text.text = (PlayerScript.stunChance+1)+"% to stun enemy";
			}
			else
			{
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				
				Line11Text.text = "Current:";
				
				Line1Text.text = PlayerScript.stunChance.ToString("F0")+"% to stun enemy";
				
				if((int)PlayerScript.stunChance<99)
				{
					Line22Text.text = "Next:";
					Line2Text.text = (PlayerScript.stunChance+1).ToString("F0")+"% to stun enemy";
				}
				else
				{
					Line22Text.text = "MAX";
					Line2Text.text = string.Empty;
				}
			}
		}
	}

}
