/*
 * Fills the upgrade detail panel and drives the achievement banner for the Win component. setTexts
 * takes an exact skill key and derives that skill's level from its stored stat in PlayerScript. It
 * then prices the next level and sets the icon, the cost colour and the current/next lines; skills
 * with unmet prerequisites show a red "Needed:" line instead. The same derived levels serve as
 * prerequisites for other skills. haki brings the banner in and FlickerOff takes it out, both by
 * stepping the alpha of five shared materials and moving the banner's parent; haki sets
 * NotClickable and FlickerOff clears the click state.
 */
using UnityEngine;
using System.Collections;
public partial class Win : MonoBehaviour {
	/// <summary>
	/// Keys are compared with ==, so only exact, case-sensitive names match, and an unknown key
	/// leaves the panel as it was. Every block picks iconMoney or iconEnergy to show which balance
	/// pays. It colours costText green only when that balance covers the price and any
	/// prerequisites are met, and prints the price with no decimals.
	/// </summary>
	private void setTexts (string text) {
		if(text == ("Scatter")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			// Scatter stops at level 36. At the cap the price text becomes "MAX" and costText
			// keeps whatever colour it already had.
			if (PlayerScript.ScatterLevel < 36) {
				// The price grows by 500 per level, so level 3 costs 1000+500*3 = 2500. Scatter
				// also needs Surgeon 3 and Shock 3, read directly from criticalChance and
				// stunChance.
				if (PlayerScript.money < 1000+500*PlayerScript.ScatterLevel||PlayerScript.criticalChance<3||PlayerScript.stunChance<3){
					costText.color = Color.red;
				} else {
					
					
					costText.color =Color.green;
					
				}
				costText.text = (1000+500*PlayerScript.ScatterLevel).ToString ("F0");
			} else {
				costText.text = "MAX";
			}
			CategoryText.text = "Scatter Shoot";
			DescriptionText.text = "Turret fires multiple shots";
			// With prerequisites unmet, the panel lists them on Line1Text and previews one extra
			// shot on Line2Text.
			if(	PlayerScript.criticalChance<3||PlayerScript.stunChance<3) {
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				Line1Text.text = "Surgeon 3, Shock 3";
				Line2Text.text = (PlayerScript.gunNumber+1) + " shots";
			} else  {
				
				// normal 	scatter
				
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				Line11Text.text = "Current:";
				
				if (PlayerScript.ScatterLevel <35) {
					// Every fifth level adds a shot, and each level in between adds 20% damage. At
					// ScatterLevel 8, (8-1)%5 = 2 gives "+ 40% dmg". A remainder of 0 shows the
					// shot count alone, in the singular for one gun.
					Line1Text.text = PlayerScript.gunNumber + ((PlayerScript.gunNumber>1)?" shots":" shot")+(((PlayerScript.ScatterLevel-1)%5>0)?" + "+(((PlayerScript.ScatterLevel-1)%5)*20)+"% dmg":"");
				} else {
					Line1Text.text = PlayerScript.gunNumber + " shots max damage!";
				}
				
				
				if (PlayerScript.ScatterLevel <36) {
					Line22Text.text = "Next:";
					
					
					// The next step is a new shot when the level is a multiple of five or only one
					// gun exists. Otherwise the preview is ScatterLevel%5 times 20 percent, so
					// level 8 previews "+ 60% dmg".
					if(PlayerScript.ScatterLevel %5 == 0||PlayerScript.gunNumber == 1){
						
						
						if (PlayerScript.ScatterLevel <36){
							Line2Text.text = (PlayerScript.gunNumber+1) + " shots ";
							
						}
						
					} else if(PlayerScript.ScatterLevel <35) {
						Line2Text.text = PlayerScript.gunNumber +" shots + " + ((PlayerScript.ScatterLevel)%5)*20 + "% dmg";
						
					} else {
						Line2Text.text = PlayerScript.gunNumber + " shots max damage!";
					}
					
				} else {
					Line22Text.text = "MAX";
					Line2Text.text = "";
				}
				
			}
		}
		// The Barrier level term MaxHP/10-9 is one more than the level Freeze uses,
		// (MaxHP-100)/10. MaxHP 100 costs 400+100*1 = 500 energy and MaxHP 130 costs 800. Each
		// purchase previews a step of 10 MaxHP.
		if(text == ("Barrier")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if (PlayerScript.energyPoints < 400+100*(int)(PlayerScript.MaxHP/10-9)){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (400+100*(int)(PlayerScript.MaxHP/10-9)).ToString ("F0");
			CategoryText.text = "Energy Barrier";
			DescriptionText.text = "Increases shield capacity";
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			Line11Text.text = "Current:";
			
			Line22Text.text = "Next:";
			Line1Text.text = PlayerScript.MaxHP.ToString("F0") ;
			Line2Text.text = (PlayerScript.MaxHP+10).ToString("F0") ;
		}
		// Battery counts 20 MaxMana per level, starting from 100. MaxMana 100 costs 400+100*(1+0)
		// = 500 and MaxMana 140 costs 700; the preview adds 20.
		if(text == ("Capacity")){
			
			
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if (PlayerScript.energyPoints < 400+100*(1+ ((int) ((PlayerScript.MaxMana-100)/20)))){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (400+100*(1+ ((int) ((PlayerScript.MaxMana-100)/20)))).ToString ("F0");

			CategoryText.text = "Energy Battery";
			DescriptionText.text = "Increases energy capacity";
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			Line11Text.text = "Current:";
			
			Line22Text.text = "Next:";
			Line1Text.text = PlayerScript.MaxMana.ToString("F0") ;
			Line2Text.text = (PlayerScript.MaxMana+20).ToString("F0") ;
		}
		// Surgeon costs 300 per whole point of criticalChance and caps at 99. It needs Swift
		// Shooter 3, which is the fire-rate level (fireRate-2)/0.2 that Speed uses. For example,
		// fireRate 2.4 gives about 2, which is below 3 and keeps the skill locked.
		if(text == ("Critical")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			if ((int)PlayerScript.criticalChance<99){
				if (PlayerScript.money < 500+300*((int)PlayerScript.criticalChance) ||(PlayerScript.fireRate-2)/0.2f<3){
					costText.color = Color.red;
				} else {
					
					
					costText.color =Color.green;
					
				}
				
				costText.text = (500+300*((int)PlayerScript.criticalChance)).ToString ("F0");
			} else  {
				costText.text = "MAX";
			}
			DescriptionText.text = "Chance for critical damage";
			CategoryText.text = "Surgeon";
			if((PlayerScript.fireRate-2)/0.2f<3) {
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				Line1Text.text = "Swift Shooter 3";
				Line2Text.text = (PlayerScript.criticalChance+1).ToString("F0") + "% chance.";
			} else {
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				Line11Text.text = "Current:";
				Line1Text.text = PlayerScript.criticalChance.ToString("F0") + "% chance.";
				
				if ((int)PlayerScript.criticalChance<99){
					
					Line22Text.text = "Next:";
					Line2Text.text = (PlayerScript.criticalChance+1).ToString("F0") + "% chance.";
				} else  {
					Line22Text.text = "MAX";
					Line2Text.text = "";
				}
			}
			
			
			
		}
		// Intense shooter counts 4 damage per level above 18, so playerDamage 22 costs 500+200*4/4
		// = 700 money.
		if(text == ("Damage")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			
			if (PlayerScript.money < 500+200*(PlayerScript.playerDamage-18)/4){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (500+200*(PlayerScript.playerDamage-18)/4).ToString ("F0");
			DescriptionText.text = "Increases damage";
			CategoryText.text = "Intense shooter";
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			Line11Text.text = "Current:";
			
			Line22Text.text = "Next:";
			Line1Text.text =  PlayerScript.playerDamage.ToString("F0") + " " ;
			Line2Text.text = (PlayerScript.playerDamage+4).ToString("F0") + " ";
		}
		
		// The Salvo level is cloneDmg-99, so cloneDmg 99 costs 150 energy and shows 0%. Each level
		// adds one percent of turret damage.
		if(text == ("Dual")){
			
			
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if (PlayerScript.energyPoints < 150+50*(int)((PlayerScript.cloneDmg-99))){
				
				
				
				
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (150+50*(int)((PlayerScript.cloneDmg-99))).ToString ("F0");
			DescriptionText.text = "Activates backup turret";
			CategoryText.text = "Salvo";
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			Line11Text.text = "Current:";
			
			Line22Text.text = "Next:";
			// Below level 1 the current line is forced to 0% instead of showing cloneDmg.
			if (PlayerScript.cloneDmg-99>=1) {
				Line1Text.text = PlayerScript.cloneDmg.ToString("F0") + "% of turret damage";
				Line2Text.text =  (PlayerScript.cloneDmg+1).ToString("F0") + "% of turret damage";
			} else {
				Line1Text.text = 0 + "% of turret damage";
				Line2Text.text =  (PlayerScript.cloneDmg+1).ToString("F0") + "% of turret damage";
			}
			
		}
		// Salvo time levels are half-second steps above 4.5 seconds, so cloneDuration 5.5 costs
		// 500+100*2 = 700 energy. It needs Salvo 3 (cloneDmg at least 102) and Battery 3 (MaxMana
		// at least 160).
		if(text == ("DualTime")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			
			
			if (PlayerScript.energyPoints < 500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f)||PlayerScript.cloneDmg-99<3||((PlayerScript.MaxMana-100)/20)<3){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (500+100*(int)((PlayerScript.cloneDuration-4.5f)/0.5f)).ToString ("F0");
			DescriptionText.text = "Increases \"Salvo\" duration.";
			CategoryText.text = "salvo time";
			if(PlayerScript.cloneDmg-99<3||((PlayerScript.MaxMana-100)/20)<3) {
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				Line1Text.text = "Salvo 3, Battery 3";
				Line2Text.text = (PlayerScript.cloneDuration+0.5f ).ToString("F1") + " seconds";
			} else  {
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				Line11Text.text = "Current:";
				Line22Text.text = "Next";
				
				// At level 0 or below, the current line shows the 4.5 second base as fixed text.
				if (((PlayerScript.cloneDuration-4.5f)/0.5f)>0) {
					Line1Text.text = (PlayerScript.cloneDuration).ToString("F1") + " seconds";
					Line2Text.text = (PlayerScript.cloneDuration+0.5f ).ToString("F1") + " seconds";
				} else {
					Line1Text.text = "4.5 seconds";
					Line2Text.text = (PlayerScript.cloneDuration+0.5f ).ToString("F1") + " seconds";
				}
				
				
			}
		}
		
		// Energy blast levels are 5 damage each above 60. iceDmg 60 costs 150 energy, and iceDmg
		// 75 costs 300 and reaches the level 3 that emp requires. At level 0 both lines show fixed
		// texts instead of iceDmg.
		if(text=="EnergyBlast"){
			
			
			
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			
			if (PlayerScript.energyPoints < 150+50*(int)((PlayerScript.iceDmg-60)/5)){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (150+50*(int)((PlayerScript.iceDmg-60)/5)).ToString ("F0");
			DescriptionText.text = "focused blast of energy";
			CategoryText.text = "Energy Blast";
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			Line11Text.text = "Current:";
			
			Line22Text.text = "Next:";
			
			if (((PlayerScript.iceDmg-60)/5)>0) {
				Line1Text.text =  (PlayerScript.iceDmg).ToString("F1") + "" ;
				Line2Text.text = (PlayerScript.iceDmg+5).ToString("F1") + " ";
			} else {
				
				Line1Text.text =  0 + " dmg";
				Line2Text.text = 	  "80 blast dmg " ;
			}
			
		}
		// emp levels are half seconds of iceDur counted from zero, so iceDur 1.0 costs 500+100*2 =
		// 700 energy. It needs energy blast 3 (iceDmg at least 75) and barrier 3 (MaxHP at least
		// 130). Both the colour test and the Needed branch check these thresholds.
		if(text=="Freeze"){
			
			
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			if (PlayerScript.energyPoints < 500+100*(int)(PlayerScript.iceDur/0.5f)||(PlayerScript.iceDmg-60)/5<3||((PlayerScript.MaxHP-100)/10)<3){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (500+100*(int)(PlayerScript.iceDur/0.5f)).ToString ("F0");
			DescriptionText.text = "Energy blast stuns enemies";
			CategoryText.text = "emp";
			
			
			
			if((PlayerScript.iceDmg-60)/5 <3||(PlayerScript.MaxHP-100)/10<3) {
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				Line1Text.text = "energy blast 3, barrier 3";
				Line2Text.text = (PlayerScript.iceDur+ 0.5f).ToString("F1") + " seconds stunned";
				
			} else  {
				
				
				
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				Line11Text.text = "Current:";
				Line22Text.text = "Next:";
				if ((PlayerScript.iceDur/0.5f)>0) {
					Line1Text.text =  (PlayerScript.iceDur).ToString("F1") + " seconds stunned";
					Line2Text.text = (PlayerScript.iceDur+ 0.5f).ToString("F1") + " seconds stunned";
				} else {
					
					Line1Text.text =  0 + " seconds stunned";
					Line2Text.text =(PlayerScript.iceDur+ 0.5f).ToString("F1") + " seconds stunned";
				}
				
			}
		}
		// mayhem levels are tenths of chargedBlast above 0.4, so chargedBlast 0.5 costs 1000+300*1
		// = 1300 energy. It needs emp 3 (iceDur at least 1.5) and salvo time 3 (cloneDuration at
		// least 6.0). The lines show chargedBlast as a percentage, so 0.5 appears as 50.0%.
		if(text == ("Mega")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconEnergy;
			
			if (PlayerScript.energyPoints < 1000+300*(int)(PlayerScript.chargedBlast*10-4)||PlayerScript.iceDur/0.5f<3||(PlayerScript.cloneDuration-4.5f)/0.5f<3){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (1000+300*(int)(PlayerScript.chargedBlast*10-4)).ToString ("F0");
			DescriptionText.text = "mayhem damages all enemies ";
			CategoryText.text = "mayhem";
			if(PlayerScript.iceDur/0.5f<3||(PlayerScript.cloneDuration-4.5f)/0.5f<3) {
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				Line1Text.text = "emp 3,salvo time 3";
				Line2Text.text =  ((PlayerScript.chargedBlast+0.1f)*100).ToString("F0") + "% of energy blast dmg" ;
				
			} else  {
				
				
				
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				Line11Text.text = "Current";
				Line22Text.text = "Next:";
				if ((PlayerScript.chargedBlast-0.4f)*10>0) {
					Line1Text.text = (PlayerScript.chargedBlast*100).ToString("F1") + "% of blast dmg";
					Line2Text.text =  ((PlayerScript.chargedBlast+0.1f)*100).ToString("F1") + "% of blast dmg" ;
				} else {
					
					Line1Text.text = 0 + "% of blast dmg";
					Line2Text.text =  			  "50% of blast dmg" ;
				}
			}
			
		}
		// Speed counts 0.2 of fireRate per level above 2, so fireRate 2.0 costs 500 money and
		// previews 2.2 bullets per second. The int cast truncates, so only whole levels count
		// toward the price.
		if(text == ("Speed")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			
			if (PlayerScript.money < 500+200*((int)((PlayerScript.fireRate-2)/0.2f))){
				costText.color = Color.red;
			} else {
				
				
				costText.color =Color.green;
				
			}
			costText.text = (500+200*((int)((PlayerScript.fireRate-2)/0.2f))).ToString ("F0");
			DescriptionText.text = "Increases fire rate";
			CategoryText.text = "Speed";
			Line11Text.color = cyanish;
			Line22Text.color = redish;
			Line11Text.text = "Current:";
			
			Line22Text.text = "Next:";
			Line1Text.text = PlayerScript.fireRate.ToString("F1") + " bullets per second" ;
			Line2Text.text = (PlayerScript.fireRate+0.2f).ToString("F1")+ " bullets per second";
		}
		// Shock mirrors Surgeon: 300 money per whole point of stunChance, capped at 99. It needs
		// intense shooter 3, which means playerDamage of at least 30.
		if(text == ("Stun")){
			UpgradeIcon.GetComponent<Renderer>().sharedMaterial = iconMoney;
			if ((int)PlayerScript.stunChance<99){
				
				
				if (PlayerScript.money < 500+300*((int)(PlayerScript.stunChance)) ||(PlayerScript.playerDamage-18)/4<3){
					costText.color = Color.red;
				} else {
					
					
					costText.color =Color.green;
					
				}
				
				costText.text = (500+300*((int)(PlayerScript.stunChance))).ToString ("F0");
			} else {
				costText.text = "MAX";
			}
			DescriptionText.text = "Chance to stun enemy";
			CategoryText.text = "Shock";
			
			if((PlayerScript.playerDamage-18)/4  <3) {
				Line11Text.color = Color.red;
				Line11Text.text = "Needed:";
				Line22Text.color = redish;
				Line22Text.text = "Next:";
				Line1Text.text = "intense shooter 3";
				Line2Text.text = (PlayerScript.stunChance+1) +  "% to stun enemy" ;
			} else  {
				
				Line11Text.color = cyanish;
				Line22Text.color = redish;
				Line11Text.text = "Current:";
				
				Line1Text.text = PlayerScript.stunChance.ToString("F0")  + "% to stun enemy";
				if ((int)PlayerScript.stunChance<99){
					
					Line22Text.text = "Next:";
					Line2Text.text = (PlayerScript.stunChance+1).ToString ("F0" ) + "% to stun enemy";
				} else {
					Line22Text.text = "MAX";
					Line2Text.text = "";
				}
			}
		}
	}
	/// <summary>
	/// Hides the achievement banner. StopCoroutine with a name only halts a haki that was started
	/// by that name; stopping it keeps its flicker from overwriting the fade-out. The click state
	/// and force are reset at once, before the first wait.
	/// </summary>
	IEnumerator FlickerOff () {
		StopCoroutine("haki");
		
		if (BeginScript.soundOn) {
			GameObject.Find ("AchivmentOffSounds").GetComponent<AudioSource>().Play();
		}
		
		NotClickable = false;
		clicked = false;
		force = 0;
		// These are shared materials, so every alpha step reaches all renderers that use them, not
		// just these two objects.
		var textMaterial = GameObject.Find("text3").GetComponent<Renderer>().sharedMaterial;
		var surfaceMaterial = GameObject.Find("polySurface27").GetComponent<Renderer>().sharedMaterial;
		NotClickable = false;
		timeClicked = 0;
		
		
		// Eight steps over about 0.26 seconds of scaled time flicker the alpha down to 0. Only
		// after the last step is the banner's parent moved away from the position haki gives it.
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.6f);
		HolderMat.color = new Color(1,1,1,0.6f);
		textMaterial.color = new Color(1,1,1,0.6f);
		surfaceMaterial.color = new Color(1,1,1,0.6f);
		Maton.color = new Color(1,1,1,0.6f);
		
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.3f);
		HolderMat.color = new Color(1,1,1,0.3f);
		textMaterial.color = new Color(1,1,1,0.3f);
		surfaceMaterial.color = new Color(1,1,1,0.3f);
		Maton.color = new Color(1,1,1,0.3f);
		
		yield return new WaitForSeconds(0.02f);
		matOff.color = new Color(1,1,1,0.5f);
		HolderMat.color = new Color(1,1,1,0.5f);
		textMaterial.color = new Color(1,1,1,0.5f);
		surfaceMaterial.color = new Color(1,1,1,0.5f);
		Maton.color = new Color(1,1,1,0.5f);
		
		yield return new WaitForSeconds(0.04f);
		matOff.color = new Color(1,1,1,0.2f);
		HolderMat.color = new Color(1,1,1,0.2f);
		textMaterial.color = new Color(1,1,1,0.2f);
		surfaceMaterial.color = new Color(1,1,1,0.2f);
		Maton.color = new Color(1,1,1,0.2f);
		
		
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.6f);
		HolderMat.color = new Color(1,1,1,0.6f);
		textMaterial.color = new Color(1,1,1,0.6f);
		Maton.color = new Color(1,1,1,0.6f);
		surfaceMaterial.color = new Color(1,1,1,0.6f);
		
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,0.8f);
		HolderMat.color = new Color(1,1,1,0.8f);
		textMaterial.color = new Color(1,1,1,0.8f);
		Maton.color = new Color(1,1,1,0.8f);
		surfaceMaterial.color = new Color(1,1,1,0.8f);
		
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,0.4f);
		HolderMat.color = new Color(1,1,1,0.4f);
		textMaterial.color = new Color(1,1,1,0.4f);
		Maton.color = new Color(1,1,1,0.4f);
		surfaceMaterial.color = new Color(1,1,1,0.4f);
		
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,0f);
		HolderMat.color = new Color(1,1,1,0f);
		textMaterial.color = new Color(1,1,1,0f);
		Maton.color = new Color(1,1,1,0f);
		surfaceMaterial.color = new Color(1,1,1,0f);
		
		achivmentHolder.transform.parent.transform.position = new Vector3(-0.5f, -41.73747f, -0.55f);
	}
	/// <summary>
	/// Shows the achievement banner. FlickerOff stops it by the name "haki", which only works if it
	/// was started with StartCoroutine("haki").
	/// </summary>
	IEnumerator haki() {
		if (BeginScript.soundOn) {
			GameObject.Find ("AchivmentOnSounds").GetComponent<AudioSource>().Play();
		}
		
		
		// NotClickable is set before the first wait. All five alphas go to 0 before the parent is
		// moved into place, so the banner does not show at full opacity when it arrives.
		NotClickable = true;
		var textMaterial = GameObject.Find("text3").GetComponent<Renderer>().sharedMaterial;
		var surfaceMaterial = GameObject.Find("polySurface27").GetComponent<Renderer>().sharedMaterial;
		matOff.color = new Color(1,1,1,0f);
		HolderMat.color = new Color(1,1,1,0f);
		textMaterial.color = new Color(1,1,1,0f);
		surfaceMaterial.color = new Color(1,1,1,0f);
		Maton.color = new Color(1,1,1,0f);
		achivmentHolder.transform.parent.transform.position = new Vector3(-0.50f,-5.275394f, -3.6f);
		
		// After a 0.15 second pause, the alpha flickers through uneven steps up to 1, holds, dips
		// to 0.6 and returns to 1. The whole run takes about 1.5 seconds of scaled time.
		yield return new WaitForSeconds(0.15f);
		
		matOff.color = new Color(1,1,1,0.4f);
		HolderMat.color = new Color(1,1,1,0.4f);
		textMaterial.color = new Color(1,1,1,0.4f);
		surfaceMaterial.color = new Color(1,1,1,0.4f);
		Maton.color = new Color(1,1,1,0.4f);
		
		
		yield return new WaitForSeconds(0.04f);
		matOff.color = new Color(1,1,1,0.2f);
		HolderMat.color = new Color(1,1,1,0.2f);
		textMaterial.color = new Color(1,1,1,0.2f);
		surfaceMaterial.color = new Color(1,1,1,0.2f);
		Maton.color = new Color(1,1,1,0.2f);
		
		
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.6f);
		HolderMat.color = new Color(1,1,1,0.6f);
		textMaterial.color = new Color(1,1,1,0.6f);
		Maton.color = new Color(1,1,1,0.6f);
		surfaceMaterial.color = new Color(1,1,1,0.6f);
		
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,0.1f);
		HolderMat.color = new Color(1,1,1,0.1f);
		textMaterial.color = new Color(1,1,1,0.1f);
		Maton.color = new Color(1,1,1,0.1f);
		surfaceMaterial.color = new Color(1,1,1,0.1f);
		
		yield return new WaitForSeconds(0.013f);
		matOff.color = new Color(1,1,1,0.3f);
		HolderMat.color = new Color(1,1,1,0.3f);
		textMaterial.color = new Color(1,1,1,0.3f);
		Maton.color = new Color(1,1,1,0.3f);
		surfaceMaterial.color = new Color(1,1,1,0.3f);
		
		yield return new WaitForSeconds(0.02f);
		matOff.color = new Color(1,1,1,0.1f);
		HolderMat.color = new Color(1,1,1,0.1f);
		textMaterial.color = new Color(1,1,1,0.1f);
		Maton.color = new Color(1,1,1,0.1f);
		surfaceMaterial.color = new Color(1,1,1,0.1f);
		
		yield return new WaitForSeconds(0.04f);
		matOff.color = new Color(1,1,1,0.6f);
		HolderMat.color = new Color(1,1,1,0.6f);
		textMaterial.color = new Color(1,1,1,0.6f);
		Maton.color = new Color(1,1,1,0.6f);
		surfaceMaterial.color = new Color(1,1,1,0.6f);
		
		
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.3f);
		HolderMat.color = new Color(1,1,1,0.3f);
		textMaterial.color = new Color(1,1,1,0.3f);
		surfaceMaterial.color = new Color(1,1,1,0.3f);
		Maton.color = new Color(1,1,1,0.3f);
		
		yield return new WaitForSeconds(0.02f);
		matOff.color = new Color(1,1,1,0.5f);
		HolderMat.color = new Color(1,1,1,0.5f);
		textMaterial.color = new Color(1,1,1,0.5f);
		Maton.color = new Color(1,1,1,0.5f);
		surfaceMaterial.color = new Color(1,1,1,0.5f);
		
		yield return new WaitForSeconds(0.04f);
		matOff.color = new Color(1,1,1,0.2f);
		HolderMat.color = new Color(1,1,1,0.2f);
		textMaterial.color = new Color(1,1,1,0.2f);
		Maton.color = new Color(1,1,1,0.2f);
		surfaceMaterial.color = new Color(1,1,1,0.2f);
		
		
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.6f);
		HolderMat.color = new Color(1,1,1,0.6f);
		textMaterial.color = new Color(1,1,1,0.6f);
		Maton.color = new Color(1,1,1,0.6f);
		surfaceMaterial.color = new Color(1,1,1,0.6f);
		
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,0.8f);
		HolderMat.color = new Color(1,1,1,0.8f);
		textMaterial.color = new Color(1,1,1,0.8f);
		Maton.color = new Color(1,1,1,0.8f);
		surfaceMaterial.color = new Color(1,1,1,0.8f);
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,1f);
		HolderMat.color = new Color(1,1,1,1f);
		textMaterial.color = new Color(1,1,1,1f);
		Maton.color = new Color(1,1,1,1f);
		surfaceMaterial.color = new Color(1,1,1,1f);
		// These two waits back to back make a single hold of 0.936 seconds at full opacity.
		yield return new WaitForSeconds(0.9f);
		yield return new WaitForSeconds(0.036f);
		matOff.color = new Color(1,1,1,0.6f);
		HolderMat.color = new Color(1,1,1,0.6f);
		textMaterial.color = new Color(1,1,1,0.6f);
		Maton.color = new Color(1,1,1,0.6f);
		surfaceMaterial.color = new Color(1,1,1,0.6f);
		
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,0.8f);
		HolderMat.color = new Color(1,1,1,0.8f);
		textMaterial.color = new Color(1,1,1,0.8f);
		Maton.color = new Color(1,1,1,0.8f);
		surfaceMaterial.color = new Color(1,1,1,0.8f);
		yield return new WaitForSeconds(0.03f);
		matOff.color = new Color(1,1,1,1f);
		HolderMat.color = new Color(1,1,1,1f);
		textMaterial.color = new Color(1,1,1,1f);
		Maton.color = new Color(1,1,1,1f);
		surfaceMaterial.color = new Color(1,1,1,1f);
		// The coroutine ends with the banner opaque and NotClickable true. The banner stays in
		// place until FlickerOff runs and resets the click state.
		NotClickable = true;
		
	}
}
