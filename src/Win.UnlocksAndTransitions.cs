/*
 * Drives the upgrade screen's visuals from the static PlayerScript stats: UnlockedMenu flashes one
 * newly unlocked tile, UnlockStuff derives a level for each skill and shows its icon, number and
 * bar, and Transition and Transition2 slide the skills, inventory and purchase panels in and out.
 * Every method finds scene objects by name through GameObject.Find and FindChild on each call, so
 * a renamed or missing object throws a NullReferenceException at that line. The string field OnTop
 * records which panel is in front, and both transition methods act only when it names the panel
 * being left and the PlayerPrefs key "Tutorial2" exists. HideManaHP waits out the notification
 * hide animations before clearing the flags that asked for them.
 */
using UnityEngine;
using System.Collections;

public partial class Win : MonoBehaviour
{
    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. It marks the tile named by what as
    /// enabled, plays the unlock sound if sound is on and starts the child particle system named
    /// what plus "Particle". It then fades an overlay child, which has the same name as the tile,
    /// up and back down, and finally hides that overlay.
    /// </summary>
    IEnumerator UnlockedMenu(string what)
    {
        // Assigning sharedMaterial swaps the tile to the enabledMenu material; the overlay is a
        // separate child renderer that is switched on next.
        GameObject.Find("upgradeMenu").transform.FindChild(what).GetComponent<Renderer>().sharedMaterial = enabledMenu;
        GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().enabled = true;
        // The fade colour starts as fully transparent white, so the first visible step has alpha
        // 0.1.
        Color col = new Color(1, 1, 1, 0);
        if (BeginScript.soundOn) {
            GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
        }
        GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what + "Particle").transform.GetComponent<ParticleSystem>().Play();

        // Alpha rises in 0.1 steps until it reaches at least 0.7, so the overlay never becomes
        // fully opaque.
        while (col.a < 0.7)
        {
            col.a += 0.1f;
            // Writing sharedMaterial.color changes the material asset itself, so every renderer
            // sharing that material fades along with the overlay.
            GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().sharedMaterial.color = col;

            // A wait this short still yields until a later frame, so each 0.1 step takes at least
            // one frame and the whole fade is frame-rate bound.
            yield return new WaitForSeconds(0.0001f);
        }

        // Falls back in 0.1 steps; float rounding can leave alpha a hair below zero on the last
        // write, which does not matter because the renderer is disabled right after.
        while (col.a > 0)
        {
            col.a -= 0.1f;
            GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().sharedMaterial.color = col;

            yield return new WaitForSeconds(0.0001f);
        }

        GameObject.Find("upgradeMenu").transform.FindChild(what).FindChild(what).GetComponent<Renderer>().enabled = false;

        yield return new WaitForSeconds(0.001f);
    }

    /// <summary>
    /// Rebuilds the upgrade grid from PlayerScript. For each skill it converts a raw stat into a
    /// level, for example (MaxHP - 100) / 10, and at level one or more shows the tile's icon, label
    /// and level number. Several skills that are still at level zero get an else branch that only
    /// gives the tile the enabled material once its prerequisite skills each reach level 3. Apart
    /// from the "Text2" bonus labels, nothing is ever switched off here, so repeated calls only add
    /// to what is shown.
    /// </summary>
    void UnlockStuff()
    {
        // Scatter reads its level straight from ScatterLevel, with no offset or divisor.
        int numberToUnlock = PlayerScript.ScatterLevel;
        string name;
        if (numberToUnlock >= 1)
        {
            name = "Scatter";
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild(name).GetComponent<Renderer>().material = enabledMenu;
            GameObject.Find("upgradeMenu").transform.FindChild("Scatter").FindChild("ScatterText").GetComponent<Renderer>().enabled = true;

            // From level 36 the label reads "max" instead of a number.
            if (PlayerScript.ScatterLevel < 36)
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = PlayerScript.ScatterLevel.ToString("F0");
            }
            else
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = ("max");
            }
            // The bar texture is chosen from gunNumber - 1, named "Baars/scatter0" plus that
            // index; gunNumber 3 loads "Baars/scatter02", and an index of 8 or more is clamped to
            // scatter07.
            if (PlayerScript.gunNumber - 1 < 8)
            {
                GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().enabled =true;
                GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = (Resources.Load("Baars/scatter0" + (PlayerScript.gunNumber - 1))) as Texture;
            }
            else
            {
                GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().enabled = true;
                GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = (Resources.Load("Baars/scatter07")) as Texture;

            }
        }
        else if (PlayerScript.criticalChance >= 3 && PlayerScript.stunChance >= 3)
        {
            GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponent<Renderer>().material = enabledMenu;
        }



        // Each 10 max HP above 100 is one Barrier level; MaxHP 150 gives (150 - 100) / 10 = 5, and
        // the int cast truncates, so 115 gives 1.
        numberToUnlock = (int)((PlayerScript.MaxHP - 100f) / 10);
        if (numberToUnlock >= 1)
        {
            name = "Barrier";

            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Barrier").FindChild("BarrierText").GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Barrier").GetComponentInChildren<TextMesh>().text = (((PlayerScript.MaxHP - 100f) / 10)).ToString("F0");
            if (PlayerScript.MaxHP >= 110)
            {
                GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().enabled = true;
            }

            // The test uses MaxHP / 100 but the texture index uses (MaxHP - 110) / 100, both as
            // integer division after the cast. MaxHP 320 loads "Baars/barrier2"; from MaxHP 500
            // upward barrier4 is used.
            if ((int)(PlayerScript.MaxHP) / 100 < 5)
            {
                GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = (Resources.Load("Baars/barrier" + (int)(PlayerScript.MaxHP - 110f) / 100)) as Texture;
            }
            else
            {
                GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = (Resources.Load("Baars/barrier4")) as Texture;
            }
        }

        // Each 20 max mana above 100 is one Capacity level; MaxMana 160 gives 3.
        numberToUnlock = (int)((PlayerScript.MaxMana - 100f) / 20);
        if (numberToUnlock >= 1)
        {
            name = "Capacity";

            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Capacity").FindChild("CapacityText").GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Capacity").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.MaxMana - 100f) / 20)).ToString("F0");
            if (PlayerScript.MaxMana >= 120)
            {
                GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().enabled = true;
            }

            // Texture index is (MaxMana - 120) / 200 in integer division; MaxMana 560 gives 440 /
            // 200 = 2 and loads "Baars/battery2". An index of 5 or more falls back to battery4.
            if ((int)(PlayerScript.MaxMana - 120f) / 200 < 5)
            {
                GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = (Resources.Load("Baars/battery" + (int)(PlayerScript.MaxMana - 120f) / 200)) as Texture;
            }
            else
            {
                GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = (Resources.Load("Baars/battery4")) as Texture;
            }
        }

        // Critical level is criticalChance truncated to an int, with no offset.
        numberToUnlock = (int)(PlayerScript.criticalChance);

        if (numberToUnlock >= 1)
        {
            name = "Critical";
            GameObject.Find("upgradeMenu").transform.FindChild(name).GetComponent<Renderer>().material = enabledMenu;
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText").GetComponent<Renderer>().enabled = true;

            // From 99 the label reads "max", and the equipped-item bonus label is then left as it
            // was.
            if (numberToUnlock < 99)
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = ((int)PlayerScript.criticalChance).ToString("F0");
                // equipped is -1 when no item is worn; otherwise the worn item's Critical bonus is
                // shown as "+n" and the bonus label is hidden when that bonus is zero.
                if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Critical > 0)
                {
                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Critical;


                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = false;
                }
            }
            else
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = "max";
            }

        }
        else if ((PlayerScript.fireRate - 2f) / 0.2f >= 3)
        {
            GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponent<Renderer>().material = enabledMenu;
        }

        // No cast is needed, so playerDamage is an integer and this is integer division. Damage 30
        // gives (30 - 18) / 4 = 3, while values below 22 give 0 and the tile stays hidden.
        numberToUnlock = (PlayerScript.playerDamage - 18) / 4;
        if (numberToUnlock >= 1)
        {
            name = "Damage";
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText").GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Damage").GetComponentInChildren<TextMesh>().text = (((PlayerScript.playerDamage - 18) / 4)).ToString("F0");


            GameObject.Find("upgradeMenuTextures").transform.FindChild("Damage").GetComponent<Renderer>().enabled = true;
            if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Damage > 0)
            {
                // The item's raw Damage is divided by 4 to show it in skill levels; an item with
                // Damage 8 reads "+2".
                GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Damage / 4f;


                GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = true;
            }
            else
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = false;
            }

        }

        // Each half second of clone duration above 4.5 is one DualTime level; cloneDuration 6
        // gives (6 - 4.5) / 0.5 = 3.
        numberToUnlock = (int)((PlayerScript.cloneDuration - 4.5f) / 0.5);

        if (numberToUnlock >= 1)
        {
            name = "DualTime";

            GameObject.Find("upgradeMenu").transform.FindChild(name).GetComponent<Renderer>().material = enabledMenu;
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("DualTime").FindChild("DualTimeText").GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponentInChildren<TextMesh>().text = (((int)((PlayerScript.cloneDuration - 4.5f) / 0.5))).ToString("F0");

        }
        else if (PlayerScript.cloneDmg - 99 >= 3 && ((PlayerScript.MaxMana - 100f) / 20 >= 3))
        {
            GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponent<Renderer>().material = enabledMenu;
        }

        // Dual level is clone damage above 99; cloneDmg 102 gives 3.
        numberToUnlock = (int)((PlayerScript.cloneDmg) - 99);

        if (numberToUnlock >= 1)
        {
            name = "Dual";

            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("Dual").FindChild("DualText").GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Dual").GetComponentInChildren<TextMesh>().text = (((int)((PlayerScript.cloneDmg) - 99))).ToString("F0");
        }

        // Each 5 ice damage above 60 is one EnergyBlast level; iceDmg 75 gives 3.
        numberToUnlock = (int)((PlayerScript.iceDmg - 60) / 5);

        if (numberToUnlock >= 1)
        {
            name = "EnergyBlast";
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").FindChild("EnergyBlastText").GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.iceDmg - 60) / 5)).ToString("F0");

        }

        // Freeze has no base offset, so every half second of iceDur counts; iceDur 1.5 gives 3.
        numberToUnlock = (int)((PlayerScript.iceDur) / 0.5f);
        if (numberToUnlock >= 1)
        {
            name = "Freeze";

            GameObject.Find("upgradeMenu").transform.FindChild(name).GetComponent<Renderer>().material = enabledMenu;
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("Freeze").FindChild("FreezeText").GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponentInChildren<TextMesh>().text = (((int)((PlayerScript.iceDur) / 0.5f))).ToString("F0");
        }
        else if ((PlayerScript.iceDmg - 60f) / 5 >= 3 && (PlayerScript.MaxHP - 100f) / 10 >= 3)
        {
            GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponent<Renderer>().material = enabledMenu;
        }



        // Each 0.1 of chargedBlast above 0.4 is one Mega level; chargedBlast 0.5 gives 5 - 4 = 1.
        // The test is > 0, which for an int matches the >= 1 used elsewhere.
        numberToUnlock = (int)((PlayerScript.chargedBlast * 10) - 4);
        if (numberToUnlock > 0)
        {
            name = "Mega";
            GameObject.Find("upgradeMenu").transform.FindChild(name).GetComponent<Renderer>().material = enabledMenu;
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Mega").FindChild("MegaText").GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.chargedBlast * 10) - 4)).ToString("F0");
        }
        else if ((PlayerScript.iceDur) / 0.5f >= 3 && (PlayerScript.cloneDuration - 4.5f) / 0.5 >= 3)
        {
            GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponent<Renderer>().material = enabledMenu;
        }


         // Each 0.2 of fire rate above 2 counts as one Speed level, truncated by the cast.
         numberToUnlock = (int)((PlayerScript.fireRate - 2f) / 0.2f);
        if (numberToUnlock >= 1)
        {
            name = "Speed";  
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled=true;
            GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText").GetComponent<Renderer>().enabled = true;
            GameObject.Find("upgradeMenu").transform.FindChild("Speed").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.fireRate - 2f) / 0.2f)).ToString("F0");



            GameObject.Find("upgradeMenuTextures").transform.FindChild("Speed").GetComponent<Renderer>().enabled = true;
            if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].FireRate > 0)
            {
                // The item's FireRate bonus is divided by 0.2 so it is shown in Speed levels, not
                // as a raw rate.
                GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].FireRate / 0.2f;

                GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = true;
            }
            else
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = false;
            }
        }

        // Stun follows the same pattern as Critical: the truncated chance is the level, 99 or more
        // reads "max", and the worn item's Stun bonus fills the second label.
        numberToUnlock = (int)(PlayerScript.stunChance);
        if (numberToUnlock >= 1)
        {
            name = "Stun";
            GameObject.Find("upgradeMenu").transform.FindChild(name).GetComponent<Renderer>().material = enabledMenu;
            GameObject.Find("upgradeMenuTextures").transform.FindChild(name).GetComponent<Renderer>().enabled = true;

            GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText").GetComponent<Renderer>().enabled = true;
            if (numberToUnlock < 99)
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = (PlayerScript.stunChance).ToString("F0");
                if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Stun > 0)
                {
                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Stun;


                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = false;
                }
            }
            else
            {
                GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = "max";
            }
        }
        else if ((PlayerScript.playerDamage - 18) / 4 >= 3)
        {
            GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponent<Renderer>().material = enabledMenu;
        }

    }

    /// <summary>
    /// Toggles the in-app purchase panel. With what set to "InApp" it opens the panel only when the
    /// skills panel is in front. Any other what closes the panel when the purchase panel is in
    /// front, returning to skills. Opening from the inventory panel does nothing.
    /// </summary>
    private void Transition2(string what)
    {
        if (PlayerPrefs.HasKey("Tutorial2"))
        {
            if (what == "InApp")
            {
                if (OnTop == "Skills")
                {
                    // Both panel-switch buttons are hidden while the purchase panel is open; only
                    // InAppBack is left to leave it.
                    GameObject.Find("Invertory").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Invertory").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Skills").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Skills").GetComponent<Collider>().enabled = false;

                    // Rewinding time to 0 with speed 1 plays InfoMove forward from its start,
                    // whatever state it was left in.
                    GameObject.Find("Info").GetComponent<Animation>()["InfoMove"].time = 0;
                    GameObject.Find("Info").GetComponent<Animation>()["InfoMove"].speed = 1;
                    GameObject.Find("Info").GetComponent<Animation>().Play("InfoMove");

                    // Clears any highlighted skill selection so it does not show behind the
                    // purchase panel.
                    foreach (MeshRenderer R in GameObject.Find("upgradeMenuSelection").transform.GetComponentsInChildren<MeshRenderer>())
                    {
                        R.enabled = false;
                    }
                    GameObject.Find("upgradeMenu").GetComponent<Animation>().Play("GoBackBig");
                    GameObject.Find("upgradeMenuTextures").GetComponent<Animation>().Play("GoBackBig");
                    GameObject.Find("BuyMenu").GetComponent<Animation>().Play("GoFrontBig");

                    GameObject.Find("InApp").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("InApp").GetComponent<Collider>().enabled = false;
                    GameObject.Find("InAppBack").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("InAppBack").GetComponent<Collider>().enabled = true;
                    // OnTop must be updated here, or the next call would not know to close the
                    // purchase panel.
                    OnTop = "InApp";

                    // The panel has already switched before the Android call, so if the call
                    // throws, the empty catch leaves the in-game panel open with no native screen.
                    try
                    {
                        // Reaches the running Unity activity and invokes its OpenInapp method by
                        // name; on platforms without the Android bridge this throws and lands in
                        // the catch.
                        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        {
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("OpenInapp");

                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                }
            }
            else if (OnTop == "InApp")
            {
                // Closing always restores the Invertory button, since only the skills panel can
                // open the purchase panel.
                GameObject.Find("Invertory").GetComponent<Renderer>().enabled = true;
                GameObject.Find("Invertory").GetComponent<Collider>().enabled = true;
                GameObject.Find("Skills").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Skills").GetComponent<Collider>().enabled = false;
                // Setting time to the clip length with speed -1 plays InfoMove backwards, undoing
                // the opening slide.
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
    }

    /// <summary>
    /// Swaps between the skills and inventory panels when the key "Tutorial2" exists. what names
    /// the panel to bring forward, and nothing happens unless OnTop is the other one. Each branch
    /// swaps the two panel buttons, relabels the detail lines, toggles the Upgrade and Equip
    /// controls, and plays the slide animations.
    /// </summary>
    private void Transition(string what)
    {
        if (PlayerPrefs.HasKey("Tutorial2"))
        {
            if (what == "Invertory")
            {
                if (OnTop == "Skills")
                {
                    // The button for the panel now in front is hidden and the other is shown, so
                    // the visible button always leads to the opposite panel.
                    GameObject.Find("Invertory").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Invertory").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Skills").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Skills").GetComponent<Collider>().enabled = true;



                    // In the inventory the two detail lines describe item bonuses, so they take
                    // the greenish colour and bonus captions, and the value and description texts
                    // are cleared until an item is picked.
                    Line11Text.color = greenish;
                    Line22Text.color = greenish;
                    Line11Text.text = "First Bonus";
                    Line22Text.text = "Second Bonus";

                    Line1Text.text = string.Empty;
                    Line2Text.text = string.Empty;
                    DescriptionText.text = string.Empty;
                    foreach (MeshRenderer R in GameObject.Find("upgradeMenuSelection").transform.GetComponentsInChildren<MeshRenderer>())
                    {
                        R.enabled = false;
                    }

                    UpgradeIcon.GetComponent<Renderer>().enabled = false;

                    costText.text = string.Empty;
                    costText.GetComponent<Renderer>().enabled = false;

                    UnlockedText.text = string.Empty;
                    // The unlocked label is made visible but left empty, ready for later item
                    // text.
                    UnlockedText.GetComponent<Renderer>().enabled = true;

                    GameObject.Find("Upgrade").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Upgrade").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Equip").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Equip").GetComponent<Collider>().enabled = true;

                    GameObject.Find("upgradeMenu").GetComponent<Animation>().Play("GoBackBig");
                    GameObject.Find("upgradeMenuTextures").GetComponent<Animation>().Play("GoBackBig");
                    GameObject.Find("InvertoryMenu").GetComponent<Animation>().Play("GoFrontBig");
                    OnTop = "Invertory";
                    // The shared buy button's caption follows the panel: EQUIP here, UPGRADE on
                    // the skills side.
                    GameObject.Find("BuyText").transform.GetComponent<TextMesh>().text = "EQUIP";


                }

            }
            else if (what == "Skills")
            {
                // Restores the skills layout: cyan and red captions for current and next values,
                // placeholder texts until a skill is picked, the cost label shown and the Upgrade
                // control back in place of Equip.
                if (OnTop == "Invertory")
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
                    GameObject.Find("BuyText").transform.GetComponent<TextMesh>().text = "UPGRADE";

                    // The animation names mirror the inventory branch, with upgradeMenu coming
                    // forward and InvertoryMenu going back.
                    GameObject.Find("upgradeMenu").GetComponent<Animation>().Play("GoFrontBig");
                    GameObject.Find("upgradeMenuTextures").GetComponent<Animation>().Play("GoFrontBig");
                    GameObject.Find("InvertoryMenu").GetComponent<Animation>().Play("GoBackBig");
                    OnTop = "Skills";


                }
            }
        }
    }

    /// <summary>
    /// Coroutine; it must be run with StartCoroutine. For each notification whose flag is set, it
    /// polls every 0.01 seconds until that notification's hide animation stops, then clears the
    /// flag. Mana is handled fully before HP, so the HP flag stays set for as long as the mana
    /// animation plays.
    /// </summary>
    public IEnumerator HideManaHP()
    {
        if (NeedToHideNotificationMana)
        {
            // If the animation is not playing when checked, the loop is skipped and the flag is
            // cleared at once.
            while (GameObject.Find("UnlockedMana").GetComponent<Animation>().IsPlaying("UnlockAwayMana"))
            {

                
                yield return new WaitForSeconds(0.01f);
            }
            NeedToHideNotificationMana = false;
        }
        if (NeedToHideNotificationHp)
        {
            while (GameObject.Find("UnlockedHP").GetComponent<Animation>().IsPlaying("UnlockAwayHp"))
            {
    
                yield return new WaitForSeconds(0.01f);
            }
            NeedToHideNotificationHp = false;
        }
    }
}
