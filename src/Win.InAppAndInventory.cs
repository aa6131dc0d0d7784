/*
 * Handles two kinds of shop panel work for the Win component: crediting in-app purchase packs, and
 * filling the shared detail text fields for inventory items and purchase packs. AnimInApp takes a
 * pack key and plays the matching glow and counter animations. It swaps the price texture, adds
 * the pack amount to PlayerScript's static balance, asks the current Android activity to run
 * BuyInApp with the same key, and then schedules zvuk. setInventoryTexts and setInAppTexts write
 * the same seven text fields that the skill panel also uses, so whichever setter runs last decides
 * what the panel shows.
 */
using System;
using UnityEngine;
using System.Linq;

public partial class Win : MonoBehaviour
{
	/// <summary>
	/// Takes an exact pack key such as "Atoms1500" or "Coins12000". Energy packs raise
	/// PlayerScript.energyPoints and coin packs raise PlayerScript.money. A key with no matching
	/// case changes nothing, but the sound is still scheduled below. Each case credits the balance
	/// before the platform call, so the balance has already grown even if that call throws.
	/// </summary>
	void AnimInApp(string what)
	{
		switch(what) {
		
		case "Atoms1500":
		{
			GameObject.Find ("glow1").GetComponent <Animation>().Play ();
			// The texture for the "Number" renderer is loaded by name from a Resources folder. If
			// no asset has that name, the cast yields null and the renderer is given no texture.
			GameObject.Find ("Number").GetComponent <Renderer>().material.mainTexture = Resources.Load ("inAppPriceAtom3000") as Texture;
			PlayerScript.energyPoints += 1500;
			// Stop rewinds the AdPoints animation, so Play starts it again from its first frame on
			// every purchase.
			GameObject.Find ("AdPoints").GetComponent <Animation>().Stop ();
			GameObject.Find ("AdPoints").GetComponent <Animation>().Play ();
			
			// The key is passed to a Java method named BuyInApp on the current UnityPlayer
			// activity through the Android bridge. Any exception is caught and dropped, so the
			// method always goes on to schedule the sound.
			try {
				// The using blocks dispose both Java references after the call, so the bridge
				// handles are released on each pass.
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("BuyInApp", new object[1] { "Atoms1500" });
				}	
			} catch (Exception e) { }			
			break;
		}
		case "Atoms3500":
		{
			// Follows the same steps as the first case, with its own glow object, price texture
			// and amount. Only the order of the animation and credit steps differs, and nothing
			// reads the balance in between.
			GameObject.Find ("Number").GetComponent <Renderer>().material.mainTexture = Resources.Load ("inAppPriceAtom15000") as Texture;
			GameObject.Find ("AdPoints").GetComponent <Animation>().Stop ();
			GameObject.Find ("AdPoints").GetComponent <Animation>().Play ();
			GameObject.Find ("glow2").GetComponent <Animation>().Play ();
			PlayerScript.energyPoints += 3500;
			
			try {
				using(AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo2.Call("BuyInApp", new object[1] { "Atoms3500" });
				}	
			} catch (Exception e) { }			
			break;
		}
		case "Atoms10000":
		{
			GameObject.Find ("Number").GetComponent <Renderer>().material.mainTexture = Resources.Load ("inAppPriceAtom40000") as Texture;
			GameObject.Find ("AdPoints").GetComponent <Animation>().Stop ();
			GameObject.Find ("AdPoints").GetComponent <Animation>().Play ();
			GameObject.Find ("glow3").GetComponent <Animation>().Play ();
			PlayerScript.energyPoints += 10000;
			
			try {
				using(AndroidJavaClass jc3 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject jo3 = jc3.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo3.Call("BuyInApp", new object[1] { "Atoms10000" });
				}	
			} catch (Exception e) { }
			break;
		}
		case "Coins5000":
		{
			GameObject.Find ("Number").GetComponent <Renderer>().material.mainTexture = Resources.Load ("inAppPriceCoin10000") as Texture;
			GameObject.Find ("AdPoints").GetComponent <Animation>().Stop ();
			GameObject.Find ("AdPoints").GetComponent <Animation>().Play ();
			GameObject.Find ("glow4").GetComponent <Animation>().Play ();
			// Coin packs follow the same steps but credit PlayerScript.money instead of
			// energyPoints.
			PlayerScript.money += 5000;
			
			try {
				using(AndroidJavaClass jc4 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject jo4 = jc4.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo4.Call("BuyInApp", new object[1] { "Coins5000" });
				}	
			} catch (Exception e) { }			
			break;
		}
		case "Coins12000":
		{
			GameObject.Find ("Number").GetComponent <Renderer>().material.mainTexture = Resources.Load ("inAppPriceCoin50000") as Texture;
			GameObject.Find ("AdPoints").GetComponent <Animation>().Stop ();
			GameObject.Find ("AdPoints").GetComponent <Animation>().Play ();
			
			GameObject.Find ("glow5").GetComponent <Animation>().Play ();
			PlayerScript.money += 12000;
			
			try {
				using(AndroidJavaClass jc5 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject jo5 = jc5.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo5.Call("BuyInApp", new object[1] { "Coins12000" });
				}	
			} catch (Exception e) { }			
			break;
		}
		case "Coins50000":
		{
			GameObject.Find ("Number").GetComponent <Renderer>().material.mainTexture = Resources.Load ("inAppPriceCoin90000") as Texture;
			GameObject.Find ("AdPoints").GetComponent <Animation>().Stop ();
			GameObject.Find ("AdPoints").GetComponent <Animation>().Play ();
			GameObject.Find ("glow6").GetComponent <Animation>().Play ();
			PlayerScript.money += 50000;
			
			try {
				using(AndroidJavaClass jc6 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject jo6 = jc6.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo6.Call("BuyInApp", new object[1] { "Coins50000" });
				}	
			} catch (Exception e) { }			
			break;
		}
		}
		// Invoke finds zvuk by its string name, so renaming zvuk without updating this string
		// stops the sound with no error. The 0.3 second delay runs in scaled game time.
		Invoke ("zvuk",0.3f);	
	}
	
	/// <summary>
	/// Plays both sounds together only when BeginScript.soundOn is set. The flag is read when this
	/// runs, not when AnimInApp scheduled it.
	/// </summary>
	void zvuk()
	{	
		if (BeginScript.soundOn) {
			GameObject.Find ("Notification2Sound").GetComponent<AudioSource>().Play ();
			GameObject.Find ("InappSound").GetComponent<AudioSource>().Play ();
		}	
	}

	/// <summary>
	/// Digits are matched with Contains rather than equality, so each digit present in text runs
	/// its own block, in order from 1 to 7. A key holding several digits, e.g. "12", fills the
	/// fields for slot 1 and then overwrites them with slot 2. Digit n reads
	/// PlayerScript.Invertory[n-1], so a text containing "7" needs at least seven entries. A text
	/// with none of the digits leaves every field as it was.
	/// </summary>
	void setInventoryTexts(string text)
	{
		// The colour is picked first: red for locked, green for unlocked. The assignments below
		// test the same flag again, so the colour and the "Locked"/"Unlocked" word always agree.
		if (text.Contains ("1")) {			
			
			if (!PlayerScript.Invertory [0].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			// Each branch sets all seven fields and blanks the unused ones, so no text from an
			// earlier selection stays on the panel.
			if (PlayerScript.Invertory [0].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="greenhorn";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "No Bonuses";
				this.Line22Text.text = string.Empty;
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text = "Default";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = string.Empty;
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
		// Locked items show their unlock level on Line22Text; slot 1 has no such line. Unlocked
		// items list their bonuses on Line11Text and Line22Text.
		if (text.Contains ("2")) {
			
			if (!PlayerScript.Invertory [1].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			
			if (PlayerScript.Invertory [1].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="Stinger";
				this.DescriptionText.text =string.Empty ;
				this.Line11Text.text = "swift shooter +2";
				this.Line22Text.text = string.Empty;
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text ="Stinger";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = "Unlocks at level 10";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
		if (text.Contains ("3")) {
			
			if (!PlayerScript.Invertory [2].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			
			if (PlayerScript.Invertory [2].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="Wasp";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "swift shooter +6";
				this.Line22Text.text = "surgeon +2";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text ="Wasp";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = "Unlocks at level 20";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
		if (text.Contains ("4")) {
			
			if (!PlayerScript.Invertory [3].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			
			if (PlayerScript.Invertory [3].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="Hornet";
				this.DescriptionText.text = " ";
				this.Line11Text.text = "swift shooter +10";
				this.Line22Text.text = "surgeon +4";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text ="Hornet";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = "Unlocks at level 30";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
		if (text.Contains ("5")) {
			
			if (!PlayerScript.Invertory [4].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			if (PlayerScript.Invertory [4].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="Bullfrog";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "intense shooter +3";
				this.Line22Text.text = string.Empty;
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text ="Bullfrog";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = "Unlocks at level 5";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
		if (text.Contains ("6")) {
			
			if (!PlayerScript.Invertory [5].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			if (PlayerScript.Invertory [5].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="Warhog";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "intense shooter +8";
				this.Line22Text.text = "shock +4";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text ="Warhog";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = "Unlocks at level 15";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
		if (text.Contains ("7")) {
			
			if (!PlayerScript.Invertory [6].Unlocked) {
				this.UnlockedText.color = Color.red;
			} else {
				this.UnlockedText.color = Color.green;
			}
			
			if (PlayerScript.Invertory [6].Unlocked) {
				this.UnlockedText.text = "Unlocked";
				this.CategoryText.text ="Taurus";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "intense shooter +12";
				this.Line22Text.text = "shock +6";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			} else {
				this.UnlockedText.text = "Locked";
				this.CategoryText.text ="Taurus";
				this.DescriptionText.text = string.Empty;
				this.Line11Text.text = "Not Available";
				this.Line22Text.text = "Unlocks at level  25";
				this.Line1Text.text = string.Empty;
				this.Line2Text.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Uses the same digit matching as setInventoryTexts, with digits 1 to 6 for the six packs. It
	/// blanks UnlockedText but leaves its colour untouched. The amounts shown are literal strings;
	/// nothing here reads or changes a balance.
	/// </summary>
	void setInAppTexts(string text)
	{
		if (text.Contains ("1")) {
			
			this.UnlockedText.text = string.Empty;	
			this.CategoryText.text = "Small Energy";
			this.DescriptionText.text = string.Empty;
			this.Line11Text.text = "Adds 3000 Energy";
			this.Line22Text.text = string.Empty;
			this.Line1Text.text = string.Empty;
			this.Line2Text.text = string.Empty;
		}
		if (text.Contains ("2")) {
			
			this.UnlockedText.text = string.Empty;	
			this.CategoryText.text = "Medium Energy";
			this.DescriptionText.text = string.Empty;
			this.Line11Text.text = "Adds 15000 Energy";
			this.Line22Text.text = string.Empty;
			this.Line1Text.text = string.Empty;
			this.Line2Text.text = string.Empty;
		}
		if (text.Contains ("3")) {
			
			this.UnlockedText.text = string.Empty;	
			this.CategoryText.text = "Big Energy";

			this.DescriptionText.text = string.Empty;
			this.Line11Text.text = "Adds 40000 Energy";
			this.Line22Text.text = string.Empty;
			this.Line1Text.text = string.Empty;
			this.Line2Text.text = string.Empty;
		}
		if (text.Contains ("4")) {
			
			this.UnlockedText.text = string.Empty;	
			this.CategoryText.text = "Small Coins";
			
			this.DescriptionText.text = string.Empty;
			this.Line11Text.text = "Adds 10000 Coins";
			this.Line22Text.text = string.Empty;
			this.Line1Text.text = string.Empty;
			this.Line2Text.text = string.Empty;
		}
		if (text.Contains ("5")) {
			
			this.UnlockedText.text = string.Empty;	
			this.CategoryText.text = "medium Coins";
			
			this.DescriptionText.text = string.Empty;
			this.Line11Text.text = "Adds 50000 Coins";
			this.Line22Text.text = string.Empty;
			this.Line1Text.text = string.Empty;
			this.Line2Text.text = string.Empty;
		}
		if (text.Contains ("6")) {
			
			this.UnlockedText.text = string.Empty;	
			this.CategoryText.text = "Big Coins";
			
			this.DescriptionText.text = string.Empty;
			this.Line11Text.text = "Adds 90000 Coins";
			this.Line22Text.text = string.Empty;
			this.Line1Text.text = string.Empty;
			this.Line2Text.text = string.Empty;
		}
	}
}
