/*
 * Turns a touch, mouse or MOGA cursor position into the name of the collider under it, gives press
 * and hover feedback on those named menu objects, and runs the scripted upgrade-screen tutorial.
 * Feedback works by swapping a renderer's shared material for a tinted copy and keeping the
 * original in a field (save, save2 or save3); AnimateButton and AnimateHover put that original
 * back on a later call, so each restore depends on the call that dimmed. The tutorial coroutine
 * shows and hides the Tutorail panel by playing one clip forward or backward. It passes control to
 * and from the rest of Win through the tutorialStarted, tutorialDamage, tutorialBuy and
 * tutorialBlast flags, waiting in loops until they change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

public partial class Win : MonoBehaviour
{
    #region Variables
    #endregion
    #region Input Variables
    #endregion
    #region Output Variables
    #endregion
    #region Private Variables
    #endregion
    #region Variables from other Scripts
    #endregion

    #region Functions
    #region PublicFunctions
    #endregion

    #region PrivateFunctions
    /// <summary>
    /// Returns the name of the transform hit by a physics ray, or an empty string when nothing is
    /// within 30 units; callers compare that name against button names, so it is the only link
    /// between input and the menu logic below.
    /// </summary>
    string RaycastFunct(Vector3 tach)
    {
        Ray ray;
        // While any MOGA simulated-mouse flag is set, the on-screen cursor object is used as the
        // pointer and tach is ignored.
        if (MogaCursorScript.simulateMouseButtonUp == true || MogaCursorScript.simulateMouseButtonDown == true || MogaCursorScript.simulateMouseButton == true)
        {
            RaycastHit hit;

            // The ray starts at the world position of the object named cursor and runs along world
            // +Z, so the hit depends on the cursor's placement in front of the menu colliders, not
            // on the camera.
            if (Physics.Raycast(GameObject.Find("cursor").transform.position, Vector3.forward, out hit, 30))
            {

                return hit.transform.name;

            }
            return string.Empty;
        }
        else
        {
            // Otherwise tach is treated as a screen position and cast through the main camera;
            // only a collider within 30 units of the camera is reported.
            ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
          
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 30))
            {

                return hit.transform.name;
               
            }
            return string.Empty;
        }
       

    }
    
    /// <summary>
    /// Onoff == 1 means press: the button is tinted and its original shared material stored in
    /// save. Any other value means release: the tint is undone from save. The single save field
    /// holds one button at a time, so a press must be followed by a release with the same name
    /// before another press, or the wrong material is put back.
    /// </summary>
    void AnimateButton(string buttonName, int Onoff)
    {
        GameObject Btn = GameObject.Find(buttonName);

        // A click sound plays only for the named menu buttons and for any name containing aItem,
        // and only when BeginScript.soundOn is set.
        if (Onoff == 1)
        {
            if (buttonName.Contains("aItem") || buttonName == "Skills" || buttonName == "Equip" || buttonName == "Back" || buttonName == "Play" || buttonName == "Invertory" || buttonName == "InApp" || buttonName == "InAppBack")
            {


                if (BeginScript.soundOn)
                {
                    // On the inventory screen the Equip button plays its own sound instead of the
                    // shared click.
                    if (OnTop=="Invertory")
                    {
                        if (buttonName == "Equip")
                        {
                            GameObject.Find("EquipSound").GetComponent<AudioSource>().Play();
                        }
                        else
                        {
                            GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();

                        }
                        
                    }
                    else
                    {
                        GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();

                    }
                }
            }
            // Btn is used here without a null check, so a press needs the named object to exist
            // and to have a Renderer.
            save = Btn.GetComponent<Renderer>().sharedMaterial;
            // The copy keeps the original colour but sets alpha to 0.8; a colour of (1, 1, 1, 1)
            // becomes (1, 1, 1, 0.8). Assigning a new material leaves the shared original
            // untouched for other renderers.
            Material m = new Material(Btn.GetComponent<Renderer>().sharedMaterial);

            m.color = new Color(save.color.r, save.color.g, save.color.b, 0.8f);

            Btn.GetComponent<Renderer>().sharedMaterial = m;

        }
        else
        {
            // Skipped when the button is gone or no press has been recorded, so a release without
            // a prior press does nothing to materials.
            if (Btn != null && save != null)
            {
                // The dimmed copy goes when the material it was copied from is put back.
                if (Btn.GetComponent<Renderer>().sharedMaterial != save) Destroy(Btn.GetComponent<Renderer>().sharedMaterial);
                Btn.GetComponent<Renderer>().sharedMaterial = save;
            }

            // The upgrade sound is tied to release rather than press, and it plays even when the
            // material restore above was skipped.
            if (buttonName == "Upgrade")
            {
                if (BeginScript.soundOn)
                {
                    GameObject.Find("UpgradeSound").GetComponent<AudioSource>().Play();
                }
            }

        }

    }
    /// <summary>
    /// Walks the player through two skill upgrades step by step, each step changing the panel text,
    /// showing the panel, waiting, then hiding it. Steps that need a game action set a flag and
    /// spin until that flag is cleared; this coroutine never clears tutorialDamage, tutorialBuy or
    /// tutorialBlast itself.
    /// </summary>
    IEnumerator UpgradeTutorail()
    {

        // Money is raised to at least 500 and energy points to at least 150 and never lowered;
        // with 800 money the value stays 800.
        if (PlayerScript.money<500)
        {
            PlayerScript.money=500;
        }
        if (PlayerScript.energyPoints < 150)
        {
            PlayerScript.energyPoints = 150;
        }

        // tutorialStarted is set while the panel only shows text, and cleared while a step waits
        // for a real selection or purchase.
        tutorialStarted = true;
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Here you can upgrade \nvarious skills.";

        // Setting time to 0 with speed 1 plays the clip from its start; the hide steps below use
        // speed -1 with time at the clip length to play the same clip backward.
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
       

        // DateTime.Now is wall-clock time, so these delays are not affected by Time.timeScale; the
        // check runs once per frame because of yield return null.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        // The delay comes first, so a click in the first second after the panel appears does not
        // advance the step. A real left click or a MOGA simulated press both count.
        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return null;
        }

        // Waiting on isPlaying lets the panel finish sliding out before its text changes for the
        // next step.
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        while (GameObject.Find("Tutorail").GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Let's upgrade a\ncouple of skills,just \nto get you started.";

        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");


        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return null;
        }

        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        while (GameObject.Find("Tutorail").GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }


        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Select \n\"Intense Shooter\".";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutoraildmg");
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
       

        // From here the step ends only when tutorialDamage becomes false, which requires the skill
        // selection to be handled elsewhere in Win.
        tutorialStarted = false;
        tutorialDamage = true;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }



        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return null;
        }

        // Transform.Translate is relative, so each of these -50 moves along local z adds to the
        // previous ones; nothing in this coroutine moves the hand back.
        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").transform.Translate(0,0,-50);



        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");



        // Blocks until tutorialDamage is cleared; the panel was already hidden above, so only the
        // hand hint stays visible meanwhile.
        while (tutorialDamage==true)
        {
            yield return null;
        }
        tutorialStarted = true;
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Description and \nrequiremenets for \nselected skill are \nlisted here.";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutorailb");
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
       

        // This step waits 1.7 seconds instead of 1 before accepting a click.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1.7f);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }


        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return null;
        }
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        // Here the hide is given a fixed second instead of waiting on isPlaying before the text is
        // replaced.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Price and type of \ncurrency needed to \nupgrade selected \nskill are shown on \nupgrade button.";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutorailupg2");
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");

        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }


        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return null;
        }


        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
       


        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").transform.Translate(0, 0, -50);
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        // All other step flags are cleared so only the purchase is awaited; tutorialBuy is set
        // again just below before the loop reads it.
        tutorialBuy = true;
        tutorialStarted = false;
        tutorialDamage = false;
        tutorialBlast = false;
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Click the upgrade \nbutton.";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutorailupg"); 
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");

        tutorialBuy = true;
        while (tutorialBuy == true)
        {
            yield return null;
        }

        // A 0.2 second pause after the purchase before the panel starts hiding.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(0.2f);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");



        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").transform.Translate(0,0,-50);
        // Two back-to-back one-second waits give a two-second gap before the Energy Blast step.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        // Only tutorialBlast is left set, so this step ends when the Energy Blast selection clears
        // it.
        tutorialBlast = true;
        tutorialDamage = false;
        tutorialStarted = false;
        tutorialBuy = false;

        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Now select \n\"Energy Blast\".";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutorailBlast");
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        

        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }


        while (tutorialBlast==true)
        {
            yield return null;
        }

        tutorialStarted = true;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");

        timeToShowNextElement = System.DateTime.Now.AddSeconds(.5f);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Notice that you need \ndifferent currecy to \nupgrade different \nskills.";
        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutorailupg2");
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");


        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return null;
        }

        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        // tutorialBuy is set before the panel reappears, so the second purchase can already clear
        // it while the three-second wait below runs; the loop further down then exits at once.
        tutorialBuy = true;
        tutorialStarted = false;

        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Click the upgrade \nbutton, again.";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").transform.Translate(0, 0, -50);

        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");


        timeToShowNextElement = System.DateTime.Now.AddSeconds(3);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        // The completion key is written before the second purchase is awaited, so it is stored
        // even if the player never makes that purchase.
        PlayerPrefs.SetInt("Tutorial2", 1);
        PlayerPrefs.Save();

        while (tutorialBuy==true)
        {
            yield return null;
        }

       
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");

        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }


        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Ok, you are all set. \nTo war!";

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").GetComponent<Animation>().Play("HandTutorailplay");

        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = 1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = 0f;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        // The closing message stays up for five seconds with no click needed.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(5);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }



        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorailAnim 1"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim 1");
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        // The panel itself is moved only once, at the very end, after its hide animation has had
        // two seconds.
        GameObject.Find("Tutorail").transform.Translate(0, 0, -50);

        GameObject.Find("TutorialHand").GetComponent<Animation>().Stop();
        GameObject.Find("TutorialHand").transform.Translate(0, 0, -50);
        yield return null;
    }

    /// <summary>
    /// Tints the newly hovered object; old is only compared with novv to decide whether the hover
    /// sound restarts. The original material goes into save3, and nothing in this method puts it
    /// back.
    /// </summary>
    void AnimateInAppHover(string old, string novv)
    {
        // An empty name, meaning the ray hit nothing, and the Info object are never tinted.
        if (novv != string.Empty && novv != "Info")
        {
            // Names in this list, and any name containing aItem, are found anywhere in the scene
            // by name; all other names are looked up as children of a menu object.
            if (!novv.Contains("aItem") && novv != "InAppBack" && novv != "InApp" && novv != "Play" && novv != "Back" && novv != "Skills" && novv != "Invertory" && novv != "Upgrade" && novv != "Equip")
            {


                // The hover sound restarts only when the hovered name changes, so holding over one
                // object plays it once.
                if (old != novv)
                {
                    if (BeginScript.soundOn)
                    {
                        StopCoroutine("PlayHover");
                        StartCoroutine("PlayHover");
                    }
                }
                // A name containing Item but not aItem is treated as an item slot; any other name
                // is a child of upgradeMenu.
                if (novv.Contains("Item"))
                {
                    // On the in-app screen all Sel renderers under BuyMenu are hidden and the slot
                    // gets an untinted copy, so its look does not change.
                    if (OnTop == "InApp")
                    {
                        save3 = GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;

                        foreach (Renderer rend in GameObject.Find("BuyMenu").GetComponentsInChildren<Renderer>())
                        {
                            if (rend.name.Contains("Sel"))
                            {
                                rend.enabled = false;
                            }
                        }

                        Material m = new Material(GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);

                        GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial = m;
                    }
                    else
                    {
                        save3 = GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
                        foreach (Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
                        {
                            if (rend.name.Contains("Sel"))
                            {
                                rend.enabled = false;
                            }
                        }
                        // Only one Sel highlight shows at a time: all under InvertoryMenu are
                        // hidden before the one named novv plus Sel is shown, so each item needs a
                        // sibling with that name.
                        GameObject.Find("InvertoryMenu").transform.FindChild(novv + "Sel").gameObject.GetComponent<Renderer>().enabled = true;

                        Material m = new Material(GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);

                        m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                        GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial = m;
                    }
                }
                else
                {

                    // Upgrade entries get a copy at alpha 0.6, a stronger fade than the 0.8 used
                    // for a pressed button.
                    save3 = GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
                    Material m = new Material(GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);

                    m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                    GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial = m;
                }
            }
            else
            {
                // The listed buttons skip the hover sound and are only tinted to alpha 0.6.
                save3 = GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial;
                Material m = new Material(GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial);

                m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial = m;


            }

        }

    }
    /// <summary>
    /// Moves the hover tint from old to novv using save2 and dimmed2, so each call's old should be
    /// the previous call's novv. Example: AnimateHover("", "Play") stores Play's material in save2
    /// and gives Play a copy at alpha 0.6; AnimateHover("Play", "Back") destroys that copy, puts
    /// save2 back on Play, then tints Back. Passing the same name twice restores then tints again
    /// without a sound.
    /// </summary>
    void AnimateHover(string old, string novv)
    {
            // Names containing aItem are turned into empty strings, so they are neither restored
            // nor tinted by this method.
            if (old.Contains("aItem"))
            {
                old = String.Empty;
            }
            if (novv.Contains("aItem"))
            {
                novv = String.Empty;
            }
     

        // Restoring happens before novv is tinted, because tinting overwrites save2 and dimmed2.
        if (old != string.Empty && old!="Info")
        {
            // The dimmed copy made below goes before the saved material is put back.
            if (dimmed2 != null) Destroy(dimmed2);
            if (!old.Contains("aItem") && old != "InAppBack" && old != "InApp" && old != "Play" && old != "Back" && old != "Skills" && old != "Invertory" && old != "Upgrade" && old != "Equip")
            {
                if (old.Contains("aItem"))
                {
                    GameObject.Find("BuyMenu").transform.FindChild(old).gameObject.GetComponent<Renderer>().sharedMaterial = save2;

                }
                else if (old.Contains("Item"))
                {
                    GameObject.Find("InvertoryMenu").transform.FindChild(old).gameObject.GetComponent<Renderer>().sharedMaterial = save2;

                }
                else
                {
                    GameObject.Find("upgradeMenu").transform.FindChild(old).gameObject.GetComponent<Renderer>().sharedMaterial = save2;
                }
            }
            else
            {
                // The listed buttons are found anywhere in the scene by name and get save2 back.
                GameObject.Find(old).GetComponent<Renderer>().sharedMaterial = save2;

            }

        }
       
        // Tinting follows the same lookup rules as AnimateInAppHover, but the copy is kept in
        // dimmed2 so the next call can destroy it.
        if (novv != string.Empty && novv != "Info")
        {
            if (!novv.Contains("aItem") && novv != "InAppBack" && novv != "InApp" && novv != "Play" && novv != "Back" && novv != "Skills" && novv != "Invertory" && novv != "Upgrade" && novv != "Equip")
            {


                // Only names outside the button list reach here, so only item slots and upgrade
                // entries play the hover sound.
                if (old != novv)
                {
                    if (BeginScript.soundOn)
                    {
                        StopCoroutine("PlayHover");
                        StartCoroutine("PlayHover");
                    }
                }
                if (novv.Contains("Item"))
                {
                    if (OnTop=="InApp")
                    {
                        save2 = GameObject.Find("BuyMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;

                        foreach (Renderer rend in GameObject.Find("BuyMenu").GetComponentsInChildren<Renderer>())
                        {
                            if (rend.name.Contains("Sel"))
                            {
                                rend.enabled = false;
                            }
                        }
                        // The Sel child named after novv is shown after all others under BuyMenu
                        // are hidden.
                        GameObject.Find("BuyMenu").transform.FindChild(novv +"Sel").gameObject.GetComponent<Renderer>().enabled = true;

                        Material m = new Material(GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);

                        m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                        GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial = m;
                        dimmed2 = m;
                    }
                    else
                    {
                        save2 = GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
                        foreach (Renderer rend in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
                        {
                            if (rend.name.Contains("Sel"))
                            {
                                rend.enabled = false;
                            }
                        }
                        // Only one Sel highlight under InvertoryMenu is shown, the one for the
                        // hovered slot.
                        GameObject.Find("InvertoryMenu").transform.FindChild(novv + "Sel").gameObject.GetComponent<Renderer>().enabled = true;

                        Material m = new Material(GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);

                        m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                        GameObject.Find("InvertoryMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial = m;
                        dimmed2 = m;
                    }
                }
                else
                {

                    // save2 keeps the shared original so the next call's restore step can hand it
                    // back to this upgrade entry.
                    save2 = GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial;
                    Material m = new Material(GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial);

                    m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                    GameObject.Find("upgradeMenu").transform.FindChild(novv).gameObject.GetComponent<Renderer>().sharedMaterial = m;
                    dimmed2 = m;
                }
            }
            else
            {
                
                save2 = GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial;
                Material m = new Material(GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial);

                m.color = new Color(m.color.r, m.color.g, m.color.b, 0.6f);

                GameObject.Find(novv).GetComponent<Renderer>().sharedMaterial = m;
                // dimmed2 always points at the most recent copy, so only that copy is destroyed on
                // the next restore.
                dimmed2 = m;


            }

        }

    }
    #endregion

    #endregion
}
