/*
 * Saves the player's upgrade stats, money, level and inventory to PlayerPrefs, switches scenes,
 * and runs the menu and notification animations. Load2 calls Save before leaving for FirstScene
 * when First.Back is set, while Load goes to LoadingScene only while the static Back flag is
 * false. PlayHover, Flicker and FlickerOut are coroutines that poll Time.time and yield between
 * steps to fade audio volume or material alpha. FlickerOut and ColorPrimal share the save, save2
 * and save3 material fields, and Flicker holds NeedToHideNotification true from the end of its
 * fade-in until it finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class Win : MonoBehaviour {
	public GUITexture diagram;
	
	public bool hideInvertory = true; 
	
	private DateTime timeToShowNextElement;
	public float mov;
	public bool tutorialStarted = false;
	public bool tutorialDamage = false;
	public bool tutorialBuy = false;
	private float startTime;
	
	public Material invertory1;
	public Material invertory2;
	
	
	public bool showInvertory = false;
	
	private bool loading = false;
	private bool NeedToHideNotification = false;
	private bool NeedToHideNotificationMana = false;
	private bool NeedToHideNotificationHp  = false;
	
	public float step = 2f;
	
	private Color Grayish = new Color(1f, 1f, 1f, 0.5f);
	
	
	
	private string clickedOn = string.Empty;
	private string clickedOnMove = string.Empty;
	private string pressedButton = string.Empty;
	private string OnTop = "Skills";
	
	
	
	public GameObject bckg;
	public GameObject achivmentHolder;
	
	private float aspectRatio;
	
	private float force = 0;
	private float timeClicked = 0;
	private float StartY;
	private float EndY;
	private bool clicked = false;
	private bool moved = false;
	
	
	public Material Maton;
	public Material matOff;
	public Material HolderMat;
	
	
	private bool NotClickable = false;
	
	private string pressedOnPanel = string.Empty;
	
	
	
	private GUISkin d;
	private float NotificationTime = 0f;
	
	
	private bool HidingNotification = false;
	
	
	private Font Red;
	private Font RedCost;
	private Font RedCost2;
	
	private Font Level1;
	private Font Level2;
	
	private Font Green;
	private Font Upgrade;
	private Font Description;
	
	private Font level1;
	private Font level2;
	
	private Font Green2;
	private Font Normal;
	
	
	public Material enabledMenu;
	private Material save;
	
	
	private TextMesh CategoryText;
	private TextMesh Line1Text;
	private TextMesh Line2Text;
	private TextMesh DescriptionText;
	private TextMesh costText;
	
	private TextMesh MoneyText;
	private TextMesh EnergyText;
	
	private TextMesh Line22Text;
	private TextMesh Line11Text;
	private TextMesh UnlockedText;
	
	private Color greenish;
	private Color cyanish;
	private Color redish;
	
	public GameObject UpgradeIcon;
	
	public Material iconEnergy;
	public Material iconMoney;
	
	private bool tutorialBlast = false;
	
	private int clicks = 0;
	
	private Material save2;
	private Material save3;
	// The dimmed copy of save2 that AnimateHover put on the hovered object.
	private Material dimmed2;
	
	
	
	/// <summary>
	/// Static, so every Win instance reads the same value; Load changes scene only while it is
	/// false.
	/// </summary>
	public static bool Back = false;
	
	private bool backingUp = false;
	
	/// <summary>
	/// Every key is the loaded save slot followed by a field name, so each slot keeps its own
	/// values; with a slot of 2 the money key becomes "2Money".
	/// </summary>
	void Save() {
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "IceDmg", PlayerScript.iceDmg);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "IceDur", PlayerScript.iceDur);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "ChargedBlast", PlayerScript.chargedBlast);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "CloneDmg", PlayerScript.cloneDmg);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "CloneDur", PlayerScript.cloneDuration);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "Critical", PlayerScript.criticalChance);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "Stun", PlayerScript.stunChance);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "MaxHP", PlayerScript.MaxHP);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "MaxMana", PlayerScript.MaxMana);
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "Money", PlayerScript.money);
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "ScaterLevel", PlayerScript.ScatterLevel);
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "PlayerDamage", PlayerScript.playerDamage);
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "NumberofGuns", PlayerScript.gunNumber);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "BulletSpeed", PlayerScript.fireRate);
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "PlayerSpeed", PlayerScript.playerSpeed);
		PlayerPrefs.SetFloat(PlayerScript.loadedSave + "ScaterPercente", PlayerScript.scaterPercent);
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "EnergyPoints", PlayerScript.energyPoints);
		
		// The level is written twice, once as its own int key and once inside the summary string
		// below.
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "Level", LevelManager.Level);
		// Builds the slot summary; level 3, money 500 and 12 energy points give "Level:
		// 3\n\n500\n\n12". Its key puts "Save" before the slot, the reverse of the other keys.
		string data = "Level: " + LevelManager.Level + "\n\n" + PlayerScript.money + "\n\n" + PlayerScript.energyPoints;
		PlayerPrefs.SetString("Save" + PlayerScript.loadedSave, data);
		
		PlayerPrefs.SetString(PlayerScript.loadedSave + "Invertory", PlayerScript.saveInvertory());
		PlayerPrefs.SetInt(PlayerScript.loadedSave + "Equipped", PlayerScript.equipped);
		
		
		
		// Writes the preferences to disk now instead of waiting for the application to quit, so an
		// abrupt exit does not lose the values set above.
		PlayerPrefs.Save();
	}
	public void Load() {
		
		if (!Back) {
			Application.LoadLevel("LoadingScene");
		}
	}
	
	/// <summary>
	/// Saving comes before the scene load so the progress is stored before this scene is replaced.
	/// </summary>
	public void Load2() {
		if (First.Back) {
			Save();
			Application.LoadLevel("FirstScene");
		}
	}
	
	/// <summary>
	/// Starts the hover clip at full volume and lowers it by 0.1 about every 0.05 s, two 0.025 s
	/// waits per step, until it is no longer above 0.1. That takes roughly nine steps. The clip
	/// keeps playing at the low volume, because this only fades it.
	/// </summary>
	private IEnumerator PlayHover() {
		GameObject.Find("HoverSound").GetComponent<AudioSource>().volume = 1f;
		GameObject.Find("HoverSound").GetComponent<AudioSource>().Play();
		while (GameObject.Find("HoverSound").GetComponent<AudioSource>().volume > 0.1f) {
			yield return new WaitForSeconds(0.025f);
			GameObject.Find("HoverSound").GetComponent<AudioSource>().volume -= 0.1f;
			yield return new WaitForSeconds(0.025f);
		}
	}
	
	private IEnumerator Flicker() {
		float elapsed = 0;
		float start = Time.time;
		// The colour is read once, so every phase keeps the original RGB and changes only alpha.
		Color c = achivmentHolder.GetComponent<Renderer>().material.color;
		while(elapsed < 0.8f) {
			elapsed = Time.time - start;
			// The cosine term runs from 0.5 to 2.5, and Mathf.Lerp clamps its factor to 1. So
			// alpha sits at the end value except when the cosine drops below -0.5, and at -1 it
			// reaches the midpoint. That makes a flicker between the midpoint and 0.8.
			float time = Mathf.Cos(-Time.time * 20) * 1f + 1.5f;
			// Alpha starts 0.2 below the original, but not lower than 0.1.
			Color c2 = new Color(c.r, c.g, c.b, Mathf.Lerp(Mathf.Max(c.a - 0.2f,0.1f), 0.8f, time));
			achivmentHolder.GetComponent<Renderer>().material.color = c2;
			yield return new WaitForSeconds(0.025f);
		}
		achivmentHolder.GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 0.8f);
		elapsed = 0;
		start = Time.time;
		while(elapsed < 0.35f) {
			elapsed = Time.time - start;
			float time = Mathf.Cos(-Time.time * 8) * 1f + 1.5f;
			Color c2 = new Color(c.r, c.g, c.b, Mathf.Lerp(0.8f, 1f, time));
			achivmentHolder.GetComponent<Renderer>().material.color = c2;
			yield return new WaitForSeconds(0.025f);
		}
		// Set once the notification is fully shown, and kept through the 2 s hold and the fade-out
		// below.
		NeedToHideNotification = true;
		achivmentHolder.GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 1f);
		yield return new WaitForSeconds(2f);
		elapsed = 0;
		start = Time.time;
		while(elapsed < 0.35f) {
			elapsed = Time.time - start;
			float time = Mathf.Cos(-Time.time * 8) * 1f + 1.5f;
			Color c2 = new Color(c.r, c.g, c.b, Mathf.Lerp(0.8f, 1f, time));
			achivmentHolder.GetComponent<Renderer>().material.color = c2;
			yield return new WaitForSeconds(0.025f);
		}
		elapsed = 0;
		achivmentHolder.GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 0.8f);
		start = Time.time;
		while(elapsed < 0.8f) {
			elapsed = Time.time - start;
			float time = Mathf.Cos(-Time.time * 20) * 1f + 1.5f;
			Color c2 = new Color(c.r, c.g, c.b, Mathf.Lerp(0.8f, 0.2f, time));
			achivmentHolder.GetComponent<Renderer>().material.color = c2;
			yield return new WaitForSeconds(0.025f);
		}
		NeedToHideNotification = false;
		achivmentHolder.GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 0.2f);
	}
	
	/// <summary>
	/// Shows the enabled menu with its mesh, fades out UpgradeIcon and UpgradesHolder, then
	/// destroys bck and spawns a copy of achivmentHolder using the Menu5 material. It finishes by
	/// moving and retinting icon, moving Thingy, and giving menu1Holder2 the settings mesh.
	/// </summary>
	private IEnumerator FlickerOut() {
		GameObject.Find("Menu1Holder1").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Menu1Holder1").GetComponent<MeshRenderer>().material = enabledMenu;
		GameObject.Find("Menu1Holder1").GetComponent<MeshFilter>().mesh = Gvr.Internal.UiGeometry.Instance.MeshForEnabledMenu;
		GameObject.Find ("SettingsMenu").GetComponent<Renderer>().material = save2;
		GameObject.Find ("SettingsMenu").GetComponent<MeshFilter>().mesh = Gvr.Internal.UiGeometry.Instance.meshForsettingsMenu;
		save = GameObject.Find("UpgradesHolder").GetComponent<Renderer>().material;
		float time = 0;
		float startTime = Time.time;
		while(time < 0.3f) {
			yield return null;
			time = Time.time - startTime;
			// time * 10 reaches 1 at 0.1 s, so alpha falls from 0.8 to 0 in the first tenth of a
			// second (0.4 at 0.05 s) and stays 0 for the rest of the 0.3 s loop.
			Color c = new Color(save.color.r, save.color.g, save.color.b, Mathf.Lerp(0.8f, 0f, time * 10));
			if (GameObject.Find("UpgradeIcon"))GameObject.Find("UpgradeIcon").GetComponent<Renderer>().material.color = c;
			ColorPrimal(c);
		}
		GameObject.Find("UpgradeIcon").GetComponent<Renderer>().enabled = false;
		ColorPrimal(new Color(save.color.r, save.color.g, save.color.b, 0f));
		Destroy(GameObject.Find("bck"));
		// A new instance of achivmentHolder at a fixed world position with no rotation. The
		// original object is not changed.
		GameObject ac = Instantiate(achivmentHolder, new Vector3(-75.718F, 97.917F, 213.253F), Quaternion.Euler(0, 0, 0));
		ac.GetComponent<Renderer>().enabled = true;
		save = (Material)Resources.Load ("Menu5");
		ac.GetComponent<Renderer>().material = save;
		time = 0;
		startTime = Time.time;
		save = (Material)Resources.Load ("Menu5");
		// save3 takes menu1Holder2's material and is then given to the icon renderer.
		save3 = GameObject.Find("menu1Holder2").GetComponent<Renderer>().material;
		yield return new WaitForSeconds(0.02f);
		GameObject.Find("icon").transform.position = new Vector3( -659.945F, -822.64F, -678.296F);
		GameObject.Find("icon").GetComponent<MeshRenderer>().material = save3;
		GameObject.Find("Thingy").transform.position = new Vector3( 350.131F, 0F, -344.052F);
		// Copies the Menu5 colour onto save3, which the icon now renders with.
		save3.color = save.color;
		GameObject.Find("icon").GetComponent<Transform>().localScale = new Vector3(27.14113F, 1f, 29.138F);
		// save2 now refers to menu1Holder2's material, and the next run of this coroutine applies
		// it to SettingsMenu.
		save2 = GameObject.Find("menu1Holder2").GetComponent<Renderer>().material;
		GameObject.Find ("Menu1Holder1").GetComponent<Renderer>().material = matOff;
		GameObject.Find("menu1Holder2").GetComponent<MeshFilter>().mesh = Gvr.Internal.UiGeometry.Instance.meshForsettingsMenu;
	}

	// Tints the UpgradesHolder material, the one FlickerOut read save from.
	private void ColorPrimal(Color c) {
		// Renderer.material returns this renderer's own material instance, so the tint does not
		// reach other objects that share the same material asset.
		GameObject.Find("UpgradesHolder").GetComponent<Renderer>().material.color = c;
	}
}
