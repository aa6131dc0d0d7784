/*
 * Handles per-frame pointer and key input for a menu scene, using either the real left mouse
 * button or the simulated cursor flags. In scrolling mode (NotClickable) only the achievements
 * list can be dragged or closed. Otherwise a raycast turns the pointer into an element name each
 * frame: a press remembers a button, holding drives hover highlights and description texts, and a
 * release completes most actions only when it lands on the pressed element. A release over a tile
 * stores it in clickedOn, and later Upgrade or Equip clicks act on that selection. Upgrades charge
 * money or energy points by per-skill formulas, unlock paired skills at level three, and Back,
 * Escape and Play write every stat to PlayerPrefs first.
 */
using System;
using System.Threading;
using UnityEngine;
public partial class Win : MonoBehaviour
{
    /// <summary>
    /// Unity calls this once per frame. The top-level branch picks one mode: NotClickable gives the
    /// pointer to the achievements scroller only; otherwise the full menu logic runs unless
    /// tutorialStarted is set. While tutorialStarted is true neither branch runs, so menu input,
    /// the money labels and the loading slide at the end all stay frozen until other code clears
    /// the flag.
    /// </summary>
    void Update()
    {
        // Scrolling mode. Press, release and hold are exclusive within a frame, but the bounds and
        // inertia step after them runs on every frame even with no input, so a flicked list keeps
        // gliding after the finger lifts.
        if (NotClickable)
        {
            if (Input.GetMouseButtonDown(0) || MogaCursorScript.simulateMouseButtonDown)
            {
                moved = false;
                clicked = true;
                // The hit is kept only when the press starts on Close; any other element is
                // blanked. A drag that begins on the list can therefore never count as a Close
                // click when it is released.
                pressedOnPanel = RaycastFunct(Input.mousePosition);
                if (pressedOnPanel != "Close") pressedOnPanel = string.Empty;
                // Both anchors start at the press height, so the first hold frame measures
                // movement from this point and no delta left over from an earlier drag leaks into
                // the new one.
                StartY = EndY = Input.mousePosition.y;
            }
            else if (Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp)
            {
                // Only the drag anchors are reset on release. force is left as it is, so the list
                // keeps coasting and decays in the step below.
                StartY = EndY = 0;
                var releasedOnPanel = RaycastFunct(Input.mousePosition);
                // Close fires only when both press and release land on it. Sliding off the element
                // before lifting cancels the close.
                if (releasedOnPanel == pressedOnPanel && pressedOnPanel == "Close")
                    StartCoroutine("FlickerOff");
            }
            else if (Input.GetMouseButton(0) || MogaCursorScript.simulateMouseButton)
            {
                // clicked is cleared when the list runs past a bound, so after an overshoot
                // further holding has no effect until a new press sets it again.
                if (clicked)
                {
                    EndY = Input.mousePosition.y;
                    // The vertical delta since the last frame, divided by aspectRatio, becomes the
                    // scroll force. Example: moving from y 400 to y 380 with aspectRatio 2 gives
                    // (400 - 380) / 2 = 10, so a downward drag yields a positive force. Moving
                    // StartY to EndY makes each frame count only its own movement.
                    force = (StartY - EndY) / aspectRatio;
                    StartY = EndY;
                    // Any nonzero movement marks the gesture as a drag and restarts timeClicked. A
                    // hold without movement leaves both untouched.
                    if (force != 0)
                    {
                        timeClicked = 0;
                        moved = true;
                    }
                }
            }

            // The bounds test uses the position the holder would reach after this frame's step of
            // -force * 0.5. The step is applied only if that result lies strictly between -5.5 and
            // 4.5.
            if (achivmentHolder.transform.position.y - force * 0.5f < 4.5f)
            {
                if (achivmentHolder.transform.position.y - force * 0.5f > -5.5f)
                {
                    // The holder moves along its local y by half the force, opposite to force's
                    // sign. Multiplying force by 0.92 each frame makes the glide decay: a force of
                    // 10 falls to about 4.3 after ten frames, shrinking without ever reaching
                    // exactly zero.
                    achivmentHolder.transform.Translate(0, -force * 0.5f, 0, Space.Self);
                    force *= 0.92f;
                }
                else
                {
                    // Past the lower bound the drag is cut off and force becomes -0.1, which moves
                    // the holder up by 0.05 on this frame. On any later frame where the next step
                    // would still leave it out of range, it is nudged up another 0.05 until it is
                    // back inside.
                    clicked = false;
                    force = -0.1f;
                    achivmentHolder.transform.Translate(0, -force * 0.5f, 0, Space.Self);
                }

            }
            else
            {
                // This is the mirror case for the upper bound. force becomes 0.1, moving the
                // holder down by 0.05 on each frame where the next step would still put it at 4.5
                // or above.
                clicked = false;
                force = 0.1f;
                achivmentHolder.transform.Translate(0, -force * 0.5f, 0, Space.Self);
            }
        }
        else if (!tutorialStarted)
        {
            // Menu mode. The Escape check and the press, release and hold checks below are
            // separate ifs, so a press and a release reported in the same frame are both handled,
            // in that order. Escape uses the key-up event and only works once the Tutorial2 key
            // exists in PlayerPrefs, whatever its value.
            if (Input.GetKeyUp(KeyCode.Escape) || MogaCursorScript.simulateEscapeUp)
            {
                // backingUp latches after the first accepted Escape, so repeated key releases
                // cannot save twice or restart the exit animation. Nothing in this method sets it
                // back to false.
                if (!backingUp)
                {
                    
                    if (PlayerPrefs.HasKey("Tutorial2"))
                    {
                        backingUp = true;
                        // Each stat is written under the loaded slot prefix plus a fixed name,
                        // using SetFloat or SetInt to match the field type. The Back and Play
                        // handlers below write the same key set, so any key renamed or added here
                        // has to change in all three places for the data to stay consistent.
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
                        PlayerPrefs.SetInt(PlayerScript.loadedSave + "Level", LevelManager.Level);
                        // This is a readable summary for the slot. For example, level 4, 1200
                        // money and 300 energy points give the text Level: 4, a blank line, 1200,
                        // a blank line, 300. It is stored under Save followed by the slot prefix,
                        // which reverses the order used by the per-stat keys.
                        string data = "Level: " + LevelManager.Level + "\n\n" + PlayerScript.money + "\n\n" + PlayerScript.energyPoints;
                        PlayerPrefs.SetString("Save" + PlayerScript.loadedSave, data);
                        PlayerPrefs.SetString(PlayerScript.loadedSave + "Invertory", PlayerScript.saveInvertory());
                        PlayerPrefs.SetInt(PlayerScript.loadedSave + "Equipped", PlayerScript.equipped);
                        // PlayerPrefs.Save writes the keys to disk now rather than only when the
                        // application quits, so the data survives if the process ends during the
                        // exit.
                        PlayerPrefs.Save();
                        // First.Back is raised before the exit animation starts. MovLeft1 then
                        // plays backwards: its time is set to the clip length and its speed to -1,
                        // so it runs from its last frame to its first.
                        First.Back = true; GetComponent<Animation>()["MovLeft1"].time = GetComponent<Animation>()["MovLeft1"].length; GetComponent<Animation>()["MovLeft1"].speed = -1;
                        GetComponent<Animation>().Play("MovLeft1");
                    }
                }
            }

            

            // The money and energy labels are refreshed every frame in menu mode, so purchases and
            // upgrades further down appear on the next frame without their own label updates. F0
            // prints the whole number with no decimals.
            MoneyText.text = PlayerScript.money.ToString("F0");
            EnergyText.text = PlayerScript.energyPoints.ToString("F0");

            if (Input.GetMouseButtonDown(0) || MogaCursorScript.simulateMouseButtonDown)
            {
                // While an unlock notification is pending, a press hides it instead of reaching
                // menu elements. The hide happens only once more than one second has passed since
                // startTime, so a press made within that second is ignored.
                if (NeedToHideNotification)
                {
                    if (startTime + 1 < Time.time)
                    {
                        // HidingNotification records that the hide started on this press. The
                        // release handler clears both notification flags only when it is set, so a
                        // release made before the one-second delay leaves the notification in
                        // place.
                        HidingNotification = true;
                        // Each line looks its object up again by name with GameObject.Find. Every
                        // named object has to exist in the scene, otherwise GetComponent is called
                        // on null and throws, which aborts the rest of this frame's Update.
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationText");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextExits");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationRotateExit");
                        GameObject.Find("NotificationRotate2").GetComponent<Animation>().Play("NotificationRotateExit");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationRotateExit");
                        GameObject.Find("NotificationRotate").GetComponent<Animation>().Play("NotificationRotateExit");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationRotateExit");
                        GameObject.Find("NotificationRotate3").GetComponent<Animation>().Play("NotificationRotateExit");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationAway");
                        GameObject.Find("Notification").GetComponent<Animation>().Play("NotificationAway");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("NotificationIconAway");
                        GameObject.Find("NotificationIcon").GetComponent<Animation>().Play("NotificationIconAway");
                        GameObject.Find("NotificationText").GetComponent<Animation>().Stop("AnimBackOut");
                        GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackOut");
                        // Once the exit clips are running, the menu switches to the inventory
                        // panel through the Transition coroutine, which is started by its string
                        // name with the panel name as argument.
                        StartCoroutine("Transition", "Invertory");
                    }
                }
                else if (NeedToHideNotificationHp && NotificationTime + 1 < Time.time)
                {
                    // HP notification: the same one-second guard applies, measured from
                    // NotificationTime, which the Barrier upgrade stamps when MaxHP reaches 110.
                    // The away clip plays at three times its normal speed and HideManaHP is
                    // started. Nothing in this method clears NeedToHideNotificationHp.
                    GameObject.Find("UnlockedHP").GetComponent<Animation>()["UnlockAwayHp"].speed = 3;
                    GameObject.Find("UnlockedHP").GetComponent<Animation>().Play("UnlockAwayHp");
                    StartCoroutine("HideManaHP");
                }
                else if (NeedToHideNotificationMana && NotificationTime + 1 < Time.time)
                {
                    // The mana notification works the same way, stamped by the Capacity upgrade at
                    // MaxMana 120. It is checked only when no HP notification is pending, so the
                    // two are dismissed one per press.
                    GameObject.Find("UnlockedMana").GetComponent<Animation>()["UnlockAwayMana"].speed = 3;
                    GameObject.Find("UnlockedMana").GetComponent<Animation>().Play("UnlockAwayMana");
                    StartCoroutine("HideManaHP");
                }
                else
                {
                    // Normal press: the raycast names the element under the pointer. An empty name
                    // skips the rest of the press handling, and pressedButton keeps whatever value
                    // it had before.
                    var s = RaycastFunct(Input.mousePosition);
                    if (s != string.Empty)
                    {
                        // Tutorial filters: each active tutorial flag blanks every name except the
                        // one step it expects. Hitting the expected element clears that flag and
                        // sets tutorialStarted, which shuts the whole menu branch from the next
                        // frame on; the rest of this frame still runs.
                        if (tutorialDamage)
                        {
                            if (s != "Damage") s = string.Empty;
                            else
                            {
                                tutorialDamage = false;
                                tutorialStarted = true;
                            }
                        }
                        if (tutorialBlast)
                        {
                            if (s != "EnergyBlast") s = string.Empty;
                            else
                            {
                                tutorialBlast = false;
                                tutorialStarted = true;
                            }
                        }
                        // During the buy step only Upgrade survives, and clickedOn is forced to
                        // the skill being taught: Damage while playerDamage is below 19,
                        // EnergyBlast from 19 up. The Upgrade click therefore applies to that
                        // skill whatever was selected before.
                        if (tutorialBuy)
                        {
                            if (s != "Upgrade") s = string.Empty;
                            if (PlayerScript.playerDamage < 19) clickedOn = "Damage";
                            else
                            {
                                clickedOn = "EnergyBlast";
                            }
                        }
                        // Only the listed names are treated as buttons. They get AnimateButton
                        // with 1 here, matched by a call with 2 on release, and are remembered in
                        // pressedButton for the release check. Any other hit, such as a skill
                        // tile, clears pressedButton.
                        if (s.Contains("aItem") || s == "AchIcon" || s == "moreApps" || s == "Equip" || s == "Upgrade" || s == "Play" || s == "Back" || s == "Skills" || s == "Invertory" || s == "InApp" || s == "InAppBack")
                        {
                            AnimateButton(s, 1);
                            pressedButton = s;
                        }
                        else pressedButton = string.Empty;
                    }
                }
            }
            if (Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp)
            {
                // While an unlock notification is pending, a release does nothing except finish a
                // hide that the matching press already started.
                if (NeedToHideNotification)
                {
                    if (HidingNotification)
                        HidingNotification = NeedToHideNotification = false;
                }
                else if (!NeedToHideNotificationHp && !NeedToHideNotificationMana)
                {
                    // The hover effect on the last hovered tile is cleared by animating from
                    // clickedOnMove to an empty name, using the store variant when the InApp panel
                    // is on top.
                    if (OnTop != "InApp") AnimateHover(clickedOnMove, string.Empty);
                    else AnimateInAppHover(clickedOnMove, string.Empty);
                    // The release call with 2 is made for any remembered button before it is known
                    // where the release landed. A button that received the press call with 1
                    // therefore always gets the matching call, even when the pointer was dragged
                    // off it.
                    if (pressedButton != null)
                        if (pressedButton.Contains("aItem") || pressedButton == "AchIcon" || pressedButton == "moreApps" || pressedButton == "Play" || pressedButton == "Back" || pressedButton == "Upgrade" || pressedButton == "Equip" || pressedButton == "Skills" || pressedButton == "Invertory" || pressedButton == "InApp" || pressedButton == "InAppBack") AnimateButton(pressedButton, 2);
                    var s = RaycastFunct(Input.mousePosition);
                    // Description texts follow the release position, except during tutorial steps,
                    // where they stay pinned to the skill being taught, following the same
                    // Damage-below-19 rule the press handler uses.
                    if (tutorialDamage)
                    {
                        setTexts("Damage");
                    }
                    else if (tutorialBlast)
                    {
                        setTexts("EnergyBlast");
                    }
                    else if (tutorialBuy)
                    {
                        if (PlayerScript.playerDamage < 19)
                            setTexts("Damage");
                        else setTexts("EnergyBlast");
                    }
                    else
                    {
                        setTexts(s);
                    }
                    // Most actions complete only when the release lands on the element that was
                    // pressed. Two empty names also match, and in that case none of the branches
                    // below applies.
                    if (pressedButton == s)
                    {
                        // Store tile click: each digit from 1 to 6 in the element name is tested
                        // separately and sends its own product ID to the Buy handler on
                        // StartUpGameObject(Clone) via SendMessage. A name containing two of those
                        // digits would send two Buy messages.
                        if (s.Contains("aItem"))
                        {
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                            if (s.Contains("1")) GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Atoms1500");
                            if (s.Contains("2")) GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Atoms3500");
                            if (s.Contains("3")) GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Atoms10000");
                            if (s.Contains("4")) GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Coins5000");
                            if (s.Contains("5")) GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Coins12000");
                            if (s.Contains("6")) GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Coins50000");
                        }
                        // Achievements: the haki coroutine starts, NotClickable switches the next
                        // frames into scrolling mode, and the current Android activity is asked to
                        // run ShowAchievements. The using blocks dispose the Java references. Any
                        // exception from the Java bridge is caught and discarded, so scrolling
                        // mode stays on either way.
                        if (s == "AchIcon")
                        {
                            StartCoroutine("haki");
                            NotClickable = true;
                            try
                            {
                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    _activity.Call("ShowAchievements");
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        if (s == "moreApps")
                        {
                            // The More Apps button passes the argument Level to the CMS
                            // singleton's StartCMSAction.
                            ZenvirixCMS.Instance.StartCMSAction("Level");
                        }
                        if (s == "Close")
                        {
                            StartCoroutine("FlickerOff");
                            NotClickable = false;
                        }
                        // Play finishes the button animation and clears pressedButton, writes the
                        // same stat set as Escape and Back, flushes it with Save, and then loads
                        // LoadingScene.
                        if (s == "Play")
                        {
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "IceDmg", PlayerScript.iceDmg);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "IceDur", PlayerScript.iceDur);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "ChargedBlast", PlayerScript.chargedBlast);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "CloneDmg", PlayerScript.cloneDmg);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "CloneDur", PlayerScript.cloneDuration);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "Critical", PlayerScript.criticalChance);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "Stun", PlayerScript.stunChance);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "MaxHP", PlayerScript.MaxHP);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "ScaterLevel", PlayerScript.ScatterLevel);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "MaxMana", PlayerScript.MaxMana);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "Money", PlayerScript.money);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "PlayerDamage", PlayerScript.playerDamage);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "NumberofGuns", PlayerScript.gunNumber);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "BulletSpeed", PlayerScript.fireRate);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "PlayerSpeed", PlayerScript.playerSpeed);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "ScaterPercente", PlayerScript.scaterPercent);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "EnergyPoints", PlayerScript.energyPoints);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "Level", LevelManager.Level);
                            string data = "Level: " + LevelManager.Level + "\n\n" + PlayerScript.money + "\n\n" + PlayerScript.energyPoints;
                            PlayerPrefs.SetString("Save" + PlayerScript.loadedSave, data);
                            PlayerPrefs.SetString(PlayerScript.loadedSave + "Invertory", PlayerScript.saveInvertory());
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "Equipped", PlayerScript.equipped);
                            PlayerPrefs.Save();
                            Application.LoadLevel("LoadingScene");
                        }
                        // The Inventory and Skills buttons open their panel through the Transition
                        // coroutine with the element name, while the store button and its back
                        // button below use Transition2. After each switch the button gets its
                        // release animation and pressedButton is cleared.
                        if (s == "Invertory")
                        {
                            StartCoroutine("Transition", s);
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                        }
                        
                        if (s == "Skills")
                        {
                            StartCoroutine("Transition", s);
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                        }
                        if (s == "InApp")
                        {
                            StartCoroutine("Transition2", s);
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                        }
                        if (s == "InAppBack")
                        {
                            StartCoroutine("Transition2", s);
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                        }
                        // Back saves the full stat set and plays the reversed exit clip just like
                        // Escape. It does not check Tutorial2 or backingUp, so each completed Back
                        // click saves again and restarts the clip.
                        if (s == "Back")
                        {
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "IceDmg", PlayerScript.iceDmg);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "IceDur", PlayerScript.iceDur);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "ChargedBlast", PlayerScript.chargedBlast);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "CloneDmg", PlayerScript.cloneDmg);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "CloneDur", PlayerScript.cloneDuration);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "Critical", PlayerScript.criticalChance);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "ScaterLevel", PlayerScript.ScatterLevel);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "Stun", PlayerScript.stunChance);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "MaxHP", PlayerScript.MaxHP);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "MaxMana", PlayerScript.MaxMana);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "Money", PlayerScript.money);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "PlayerDamage", PlayerScript.playerDamage);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "NumberofGuns", PlayerScript.gunNumber);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "BulletSpeed", PlayerScript.fireRate);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "PlayerSpeed", PlayerScript.playerSpeed);
                            PlayerPrefs.SetFloat(PlayerScript.loadedSave + "ScaterPercente", PlayerScript.scaterPercent);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "EnergyPoints", PlayerScript.energyPoints);
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "Level", LevelManager.Level);
                            string data = "Level: " + LevelManager.Level + "\n\n" + PlayerScript.money + "\n\n" + PlayerScript.energyPoints;
                            PlayerPrefs.SetString("Save" + PlayerScript.loadedSave, data);
                            PlayerPrefs.SetString(PlayerScript.loadedSave + "Invertory", PlayerScript.saveInvertory());
                            PlayerPrefs.SetInt(PlayerScript.loadedSave + "Equipped", PlayerScript.equipped);
                            PlayerPrefs.Save();
                            First.Back = true; GetComponent<Animation>()["MovLeft1"].time = GetComponent<Animation>()["MovLeft1"].length; GetComponent<Animation>()["MovLeft1"].speed = -1;
                            GetComponent<Animation>().Play("MovLeft1");
                        }
                        // Upgrade acts on the tile stored in clickedOn by an earlier release. Play
                        // and Back can end up in clickedOn as well, so they are rejected along
                        // with an empty selection. Upgrades are applied only while the Skills
                        // panel is on top.
                        if (s == "Upgrade")
                        {
                            AnimateButton(pressedButton, 2);
                            pressedButton = string.Empty;
                            if (clickedOn != string.Empty && clickedOn != "Play" && clickedOn != "Back")
                            {
                                if (OnTop == "Skills")
                                {

                                    // Scatter costs 1000 money plus 500 per level and stops at
                                    // level 35. It also needs Critical and Stun both at 3 or more.
                                    // Example: level 4 costs 1000 + 2000 = 3000. The store opens
                                    // only when money is short; at level 35, or with missing
                                    // prerequisites and enough money, the click does nothing.
                                    if (clickedOn == "Scatter")
                                    {
                                        if (PlayerScript.ScatterLevel < 35 && PlayerScript.money >= 1000 + 500 * PlayerScript.ScatterLevel)
                                        {
                                            if (PlayerScript.criticalChance >= 3 && PlayerScript.stunChance >= 3)
                                            {
                                                // The price is deducted before any stat changes, so
                                                // it is always computed from the old level, and it
                                                // is recomputed from the new level afterwards for
                                                // the label.
                                                PlayerScript.money -= 1000 + 500 * PlayerScript.ScatterLevel;
                                                try
                                                {
                                                    // Each upgrade is reported to the Android activity
                                                    // through UpgradeSkill with a fixed skill name. Any
                                                    // exception from the bridge is swallowed, so the
                                                    // deduction and the stat change already made stay in
                                                    // place whether or not the report succeeds. Every
                                                    // skill below follows the same pattern.
                                                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                    using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                    {
                                                        _activity.Call("UpgradeSkill", "Scatter");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }

                                                // A gun is added when the current level is a
                                                // multiple of five (0, 5, 10 and so on) or while
                                                // there is only one gun. The left operand reads
                                                // gunNumber before the prefix increment, so
                                                // scaterPercent is rescaled by old/new gun count:
                                                // 0.6 with 1 gun becomes 0.6 * 1 / 2 = 0.3 with 2
                                                // guns.
                                                if (PlayerScript.ScatterLevel % 5 == 0 || PlayerScript.gunNumber == 1)
                                                {
                                                    PlayerScript.scaterPercent = PlayerScript.scaterPercent * PlayerScript.gunNumber / (++PlayerScript.gunNumber);
                                                    ++PlayerScript.ScatterLevel;
                                                    // The scatter bar is shown from two guns on. Its
                                                    // texture is loaded from Resources by the path
                                                    // prefix followed by gunNumber - 1, only while that
                                                    // value is below 8, so from nine guns on the last
                                                    // loaded texture stays.
                                                    if (PlayerScript.gunNumber >= 2)
                                                        GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().enabled = true;
                                                    if (PlayerScript.gunNumber - 1 < 8) GameObject.Find("ScatterBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/scatter0" + (PlayerScript.gunNumber - 1)) as Texture;
                                                }
                                                else
                                                {
                                                    // On every other level scaterPercent rises by 0.2
                                                    // divided by the current gun count, for example 0.1
                                                    // with 2 guns, and the level goes up by one without
                                                    // adding a gun.
                                                    PlayerScript.scaterPercent += 0.2f / PlayerScript.gunNumber;
                                                    ++PlayerScript.ScatterLevel;
                                                }

                                                // After the level change the cost label shows the
                                                // next price, red when the player cannot afford it
                                                // and green otherwise, or MAX once level 35 is
                                                // reached; the level text mirrors this.
                                                if (PlayerScript.ScatterLevel != 35)
                                                {
                                                    if (PlayerScript.money < 1000 + 500 * PlayerScript.ScatterLevel)
                                                        costText.color = Color.red;
                                                    else costText.color = Color.green;
                                                    costText.text = (1000 + 500 * PlayerScript.ScatterLevel).ToString("F0");
                                                }
                                                else costText.text = "MAX";
                                                GameObject.Find("upgradeMenu").transform.FindChild("Scatter").FindChild("ScatterText").GetComponent<Renderer>().enabled = true;
                                                if (PlayerScript.ScatterLevel == 35)
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = "MAX";
                                                else
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponentInChildren<TextMesh>().text = PlayerScript.ScatterLevel.ToString("F0");

                                                // The texture for the selected skill is found as the
                                                // child of upgradeMenuTextures named after
                                                // clickedOn, so the tile names and those child names
                                                // have to match exactly, otherwise FindChild returns
                                                // null and the call throws.
                                                GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            }
                                        }
                                        else if (PlayerScript.money < 1000 + 500 * PlayerScript.ScatterLevel)
                                            StartCoroutine("Transition2", "InApp");
                                    }
                                    if (clickedOn == "Barrier")
                                    {
                                        // Barrier costs energy points: 400 + 100 * (MaxHP / 10 -
                                        // 9), truncated. MaxHP 100 costs 400 + 100 * 1 = 500, and
                                        // 110 costs 600. Each purchase adds 10 MaxHP, and the
                                        // displayed level is (MaxHP - 100) / 10, for example 1 at
                                        // 110.
                                        if (PlayerScript.energyPoints >= 400 + 100 * (int)((PlayerScript.MaxHP / 10f) - 9))
                                        {
                                            PlayerScript.energyPoints -= 400 + 100 * (int)((PlayerScript.MaxHP / 10f) - 9);
                                            try
                                            {
                                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                {
                                                    _activity.Call("UpgradeSkill", "Barrier");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }

                                            PlayerScript.MaxHP += 10;
                                            // Reaching exactly 110 shows the HP unlock
                                            // notification: the clip plays at double speed, the
                                            // sound plays when sound is on, and NotificationTime
                                            // is stamped for the one-second dismiss guard on
                                            // press.
                                            if (PlayerScript.MaxHP == 110)
                                            {
                                                GameObject.Find("UnlockedHP").GetComponent<Animation>()["UnlockAppear"].speed = 2;
                                                if (BeginScript.soundOn) GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();
                                                NotificationTime = Time.time;
                                                GameObject.Find("UnlockedHP").GetComponent<Animation>().Play("UnlockAppear");
                                                NeedToHideNotificationHp = true;
                                            }
                                            if (PlayerScript.energyPoints < 400 + 100 * (int)((PlayerScript.MaxHP / 10f) - 9))
                                                costText.color = Color.red;
                                            else costText.color = Color.green;
                                            costText.text = (400 + 100 * (int)((PlayerScript.MaxHP / 10f) - 9)).ToString("F0");
                                            GameObject.Find("upgradeMenu").transform.FindChild("Barrier").FindChild("BarrierText").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("upgradeMenu").transform.FindChild("Barrier").GetComponentInChildren<TextMesh>().text = ((PlayerScript.MaxHP - 100) / 10).ToString("F0");
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            // The barrier texture index is (int)(MaxHP - 110),
                                            // then divided by 100 in integer math: MaxHP 110 to
                                            // 200 give index 0 and 210 to 300 give index 1. The
                                            // texture stops changing once the index reaches 5,
                                            // from MaxHP 610 on.
                                            if (PlayerScript.MaxHP >= 110)
                                                GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().enabled = true;
                                            if ((int)(PlayerScript.MaxHP - 110) / 100 < 5)
                                                GameObject.Find("BarrierBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/barrier" + (int)(PlayerScript.MaxHP - 110) / 100) as Texture;
                                            // Freeze unlocks when Barrier reaches exactly level 3
                                            // (MaxHP 130) while EnergyBlast is already at level 3
                                            // or more. The EnergyBlast branch checks the reverse
                                            // order, so whichever skill gets there second triggers
                                            // the unlock, once.
                                            if ((PlayerScript.iceDmg - 60) / 5 >= 3 && (PlayerScript.MaxHP - 100) / 10 == 3)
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
                                    if (clickedOn == "Capacity")
                                    {
                                        // Capacity costs 400 + 100 * (1 + level) energy points,
                                        // where level is (MaxMana - 100) / 20 truncated. MaxMana
                                        // 100 costs 500, and 120 costs 600. Each purchase adds 20
                                        // MaxMana and is reported under the name Battery.
                                        if (PlayerScript.energyPoints >= 400 + 100 * (1 + (int)((PlayerScript.MaxMana - 100) / 20)))
                                        {
                                            PlayerScript.energyPoints -= 400 + 100 * (1 + (int)((PlayerScript.MaxMana - 100) / 20));
                                            try
                                            {
                                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                {
                                                    _activity.Call("UpgradeSkill", "Battery");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }

                                            PlayerScript.MaxMana += 20;
                                            // At exactly 120, the first purchase from 100, the
                                            // mana unlock notification appears, following the same
                                            // pattern as Barrier at 110.
                                            if (PlayerScript.MaxMana == 120)
                                            {
                                                GameObject.Find("UnlockedMana").GetComponent<Animation>()["UnlockAppear"].speed = 2;
                                                if (BeginScript.soundOn) GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play();
                                                NeedToHideNotificationMana = true;
                                                GameObject.Find("UnlockedMana").GetComponent<Animation>().Play("UnlockAppear");
                                                NotificationTime = Time.time;
                                            }
                                            if (PlayerScript.energyPoints < 400 + 100 * (1 + (int)((PlayerScript.MaxMana - 100) / 20)))
                                                costText.color = Color.red;
                                            else costText.color = Color.green;
                                            costText.text = (400 + 100 * (1 + (int)((PlayerScript.MaxMana - 100) / 20))).ToString("F0");
                                            GameObject.Find("upgradeMenu").transform.FindChild("Capacity").FindChild("CapacityText").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("upgradeMenu").transform.FindChild("Capacity").GetComponentInChildren<TextMesh>().text = ((PlayerScript.MaxMana - 100) / 20).ToString("F0");
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            // The capacity bar is shown from MaxMana 110, which
                                            // means after the first purchase. Its texture index is
                                            // (int)(MaxMana - 120) divided by 200: MaxMana 120 to
                                            // 300 give index 0 and 320 gives index 1.
                                            if (PlayerScript.MaxMana >= 110)
                                                GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().enabled = true;
                                            if ((int)(PlayerScript.MaxMana - 120) / 200 < 5)
                                                GameObject.Find("CapacityBar").transform.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load("Baars/battery" + (int)(PlayerScript.MaxMana - 120) / 200) as Texture;
                                            // DualTime unlocks when Capacity reaches exactly level
                                            // 3 (MaxMana 160) while Dual is at 3 or more. The Dual
                                            // branch covers the reverse order.
                                            if (PlayerScript.cloneDmg - 99 >= 3 && (PlayerScript.MaxMana - 100) / 20 == 3)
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
                                    if (clickedOn == "Damage")
                                    {
                                        // Damage costs money: 500 + 200 * (playerDamage - 18) / 4,
                                        // in integer math with the multiplication done first.
                                        // Damage 18 costs 500 and 22 costs 700. Each purchase adds
                                        // 4 damage and ends the buy tutorial step; the displayed
                                        // level is (playerDamage - 18) / 4.
                                        if (PlayerScript.money >= 500 + 200 * (PlayerScript.playerDamage - 18) / 4)
                                        {
                                            PlayerScript.money -= 500 + 200 * (PlayerScript.playerDamage - 18) / 4;
                                            PlayerScript.playerDamage += 4;
                                            tutorialBuy = false;
                                            try
                                            {
                                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                {
                                                    _activity.Call("UpgradeSkill", "IntenseShooter");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            if (PlayerScript.money < 500 + 200 * (PlayerScript.playerDamage - 18) / 4)
                                                costText.color = Color.red;
                                            else costText.color = Color.green;
                                            costText.text = (500 + 200 * (PlayerScript.playerDamage - 18) / 4).ToString("F0");
                                            GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("upgradeMenu").transform.FindChild("Damage").GetComponentInChildren<TextMesh>().text = ((PlayerScript.playerDamage - 18) / 4).ToString("F0");
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild("Damage").GetComponent<Renderer>().enabled = true;
                                            // The bonus label shows the equipped item's Damage
                                            // divided by 4, so an item with 8 shows +2. An
                                            // equipped value of -1 means nothing is equipped and
                                            // skips the inventory lookup; a zero bonus hides the
                                            // label.
                                            if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Damage > 0)
                                            {
                                                GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<TextMesh>().text = "+" + (PlayerScript.Invertory[PlayerScript.equipped].Damage / 4);
                                                GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = true;
                                            }
                                            else GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            // Stun unlocks on reaching exactly Damage level 3,
                                            // which is playerDamage 30. Stun has no second
                                            // prerequisite.
                                            if ((PlayerScript.playerDamage - 18) / 4 == 3)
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
                                    if (clickedOn == "Dual")
                                    {
                                        // Dual costs energy points: 150 + 50 * (cloneDmg - 99),
                                        // truncated. cloneDmg 100 costs 200 and 101 costs 250.
                                        // Each purchase adds 1 cloneDmg, and the displayed level
                                        // is cloneDmg - 99.
                                        if (PlayerScript.energyPoints >= 150 + 50 * (int)(PlayerScript.cloneDmg - 99))
                                        {
                                            float add = 1.0f;
                                            PlayerScript.energyPoints -= 150 + 50 * (int)(PlayerScript.cloneDmg - 99);
                                            PlayerScript.cloneDmg += add;
                                            try
                                            {
                                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                {
                                                    _activity.Call("UpgradeSkill", "Salvo");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            if (PlayerScript.energyPoints < 150 + 50 * (int)(PlayerScript.cloneDmg - 99))
                                                costText.color = Color.red;
                                            else costText.color = Color.green;
                                            costText.text = (150 + 50 * (int)(PlayerScript.cloneDmg - 99)).ToString("F0");
                                            GameObject.Find("upgradeMenu").transform.FindChild("Dual").FindChild("DualText").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("upgradeMenu").transform.FindChild("Dual").GetComponentInChildren<TextMesh>().text = ((PlayerScript.cloneDmg - 99)).ToString("F0");
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            // DualTime unlocks when Dual reaches exactly level 3
                                            // (cloneDmg 102) while Capacity is at 3 or more.
                                            if ((int)(PlayerScript.cloneDmg - 99) == 3 && (PlayerScript.MaxMana - 100) / 20 >= 3)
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
                                    if (clickedOn == "DualTime")
                                    {
                                        // DualTime costs 500 + 100 * ((cloneDuration - 4.5) /
                                        // 0.5), truncated: 4.5 costs 500 and 5.0 costs 600. Each
                                        // purchase adds half a second. Buying also needs Dual and
                                        // Capacity at level 3 or more, but a shortage of energy
                                        // opens the store even when those prerequisites are
                                        // missing.
                                        if (PlayerScript.energyPoints >= 500 + 100 * (int)((PlayerScript.cloneDuration - 4.5f) / 0.5f))
                                        {

                                            if ((int)(PlayerScript.cloneDmg - 99) >= 3 && (PlayerScript.MaxMana - 100) / 20 >= 3)
                                            {
                                                PlayerScript.energyPoints -= 500 + 100 * (int)((PlayerScript.cloneDuration - 4.5f) / 0.5f);
                                                PlayerScript.cloneDuration += 0.5f;
                                                try
                                                {
                                                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                    using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                    {
                                                        _activity.Call("UpgradeSkill", "SalvoTime");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                if (PlayerScript.energyPoints < 500 + 100 * (int)((PlayerScript.cloneDuration - 4.5f) / 0.5f))
                                                    costText.color = Color.red;
                                                else costText.color = Color.green;
                                                costText.text = (500 + 100 * (int)((PlayerScript.cloneDuration - 4.5f) / 0.5f)).ToString("F0");
                                                GameObject.Find("upgradeMenu").transform.FindChild("DualTime").FindChild("DualTimeText").GetComponent<Renderer>().enabled = true;
                                                GameObject.Find("upgradeMenu").transform.FindChild("DualTime").GetComponentInChildren<TextMesh>().text = ((PlayerScript.cloneDuration - 4.5f) / 0.5f).ToString("F0");
                                                GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;

                                                // Mega unlocks once DualTime reaches exactly level 3
                                                // (cloneDuration 6.0) with Freeze at level 3 or
                                                // more. The Freeze branch covers the reverse order.
                                                if (PlayerScript.iceDur / 0.5f >= 3 && (PlayerScript.cloneDuration - 4.5f) / 0.5f == 3)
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
                                    if (clickedOn == "EnergyBlast")
                                    {
                                        // EnergyBlast costs 150 + 50 * ((iceDmg - 60) / 5),
                                        // truncated: iceDmg 60 costs 150 and 65 costs 200. Each
                                        // purchase adds 5 iceDmg and, like Damage, ends the buy
                                        // tutorial step.
                                        if (PlayerScript.energyPoints >= 150 + 50 * (int)((PlayerScript.iceDmg - 60) / 5))
                                        {
                                            PlayerScript.energyPoints -= 150 + 50 * (int)((PlayerScript.iceDmg - 60) / 5);
                                            PlayerScript.iceDmg += 5;
                                            tutorialBuy = false;
                                            try
                                            {
                                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                {
                                                    _activity.Call("UpgradeSkill", "EnergyBlast");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }

                                            if (PlayerScript.energyPoints < 150 + 50 * (int)((PlayerScript.iceDmg - 60) / 5))
                                                costText.color = Color.red;
                                            else costText.color = Color.green;
                                            costText.text = (150 + 50 * (int)((PlayerScript.iceDmg - 60) / 5)).ToString("F0");
                                            GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").FindChild("EnergyBlastText").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("upgradeMenu").transform.FindChild("EnergyBlast").GetComponentInChildren<TextMesh>().text = ((PlayerScript.iceDmg - 60) / 5).ToString("F0");
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            // Freeze unlocks when EnergyBlast reaches exactly
                                            // level 3 (iceDmg 75) while Barrier is already at
                                            // level 3 or more.
                                            if ((PlayerScript.iceDmg - 60) / 5 == 3 && (PlayerScript.MaxHP - 100) / 10 >= 3)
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

                                    if (clickedOn == "Freeze")
                                    {
                                        // Freeze costs 500 + 100 * (iceDur / 0.5), truncated:
                                        // iceDur 0 costs 500 and 0.5 costs 600. Each purchase adds
                                        // half a second. It needs EnergyBlast and Barrier at level
                                        // 3 or more, and a shortage opens the store only when
                                        // those prerequisites are met, so a locked tile never
                                        // leads to the store.
                                        if (PlayerScript.energyPoints >= 500 + 100 * (int)(PlayerScript.iceDur / 0.5f))
                                        {
                                            if ((PlayerScript.iceDmg - 60) / 5 >= 3 && (PlayerScript.MaxHP - 100) / 10 >= 3)
                                            {
                                                PlayerScript.energyPoints -= 500 + 100 * (int)(PlayerScript.iceDur / 0.5f);
                                                PlayerScript.iceDur += 0.5f;
                                                try
                                                {
                                                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                    using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                    {
                                                        _activity.Call("UpgradeSkill", "EMP");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                if (PlayerScript.energyPoints < 500 + 100 * (int)(PlayerScript.iceDur / 0.5f))
                                                    costText.color = Color.red;
                                                else costText.color = Color.green;
                                                costText.text = (500 + 100 * (int)(PlayerScript.iceDur / 0.5f)).ToString("F0");
                                                GameObject.Find("upgradeMenu").transform.FindChild("Freeze").FindChild("FreezeText").GetComponent<Renderer>().enabled = true;
                                                GameObject.Find("upgradeMenu").transform.FindChild("Freeze").GetComponentInChildren<TextMesh>().text = (PlayerScript.iceDur / 0.5f).ToString("F0");
                                                GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;

                                                // Mega unlocks when Freeze reaches exactly level 3
                                                // (iceDur 1.5) while DualTime is at 3 or more.
                                                if (PlayerScript.iceDur / 0.5f == 3 && (PlayerScript.cloneDuration - 4.5f) / 0.5f >= 3)
                                                {
                                                    StartCoroutine(UnlockedMenu("Mega"));
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponent<Renderer>().sharedMaterial = enabledMenu;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if ((PlayerScript.iceDmg - 60) / 5 >= 3 && (PlayerScript.MaxHP - 100) / 10 >= 3)
                                            {
                                                StartCoroutine("Transition2", "InApp");
                                            }
                                        }

                                    }
                                    if (clickedOn == "Mega")
                                    {
                                        // Mega costs 1000 + 300 * (chargedBlast * 10 - 4),
                                        // truncated: chargedBlast 0.5 costs 1300 and 0.6 costs
                                        // 1600. Each purchase adds 0.1. It needs Freeze and
                                        // DualTime at 3 or more, and the displayed level is
                                        // (chargedBlast - 0.4) * 10 rounded by F0.
                                        if (PlayerScript.energyPoints >= 1000 + 300 * (int)(PlayerScript.chargedBlast * 10 - 4))
                                        {
                                            if (PlayerScript.iceDur / 0.5f >= 3 && (PlayerScript.cloneDuration - 4.5f) / 0.5f >= 3)
                                            {
                                                PlayerScript.energyPoints -= 1000 + 300 * (int)(PlayerScript.chargedBlast * 10 - 4);
                                                PlayerScript.chargedBlast += 0.1f;
                                                try
                                                {
                                                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                    using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                    {
                                                        _activity.Call("UpgradeSkill", "Mayhem");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                if (PlayerScript.energyPoints < 1000 + 300 * (int)(PlayerScript.chargedBlast * 10 - 4))
                                                    costText.color = Color.red;
                                                else costText.color = Color.green;
                                                costText.text = (1000 + 300 * (int)(PlayerScript.chargedBlast * 10 - 4)).ToString("F0");
                                                GameObject.Find("upgradeMenu").transform.FindChild("Mega").FindChild("MegaText").GetComponent<Renderer>().enabled = true;
                                                GameObject.Find("upgradeMenu").transform.FindChild("Mega").GetComponentInChildren<TextMesh>().text = ((PlayerScript.chargedBlast - 0.4f) * 10).ToString("F0");
                                                GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            }
                                        }
                                        else
                                        {
                                            if (PlayerScript.iceDur / 0.5f >= 3 && (PlayerScript.cloneDuration - 4.5f) / 0.5f >= 3)
                                            {
                                                StartCoroutine("Transition2", "InApp");
                                            }
                                        }
                                    }
                                    if (clickedOn == "Speed")
                                    {
                                        // Speed costs money: 500 + 200 * ((fireRate - 2) / 0.2),
                                        // truncated. fireRate 2.0 costs 500, and each purchase
                                        // adds 0.2 to fireRate, raising the price by 200 per
                                        // level. The level text uses the same truncated quotient.
                                        if (PlayerScript.money >= 500 + 200 * (int)((PlayerScript.fireRate - 2) / 0.2f))
                                        {
                                            PlayerScript.money -= 500 + 200 * (int)((PlayerScript.fireRate - 2) / 0.2f);
                                            PlayerScript.fireRate += 0.2f;
                                            try
                                            {
                                                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                {
                                                    _activity.Call("UpgradeSkill", "SwiftShooter");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }

                                            if (PlayerScript.money < 500 + 200 * (int)((PlayerScript.fireRate - 2) / 0.2f))
                                                costText.color = Color.red;
                                            else costText.color = Color.green;
                                            costText.text = (500 + 200 * (int)((PlayerScript.fireRate - 2) / 0.2f)).ToString("F0");
                                            GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("upgradeMenu").transform.FindChild("Speed").GetComponentInChildren<TextMesh>().text = ((int)((PlayerScript.fireRate - 2) / 0.2f)).ToString("F0");
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild("Speed").GetComponent<Renderer>().enabled = true;
                                            // The equipped item's FireRate bonus is shown in level
                                            // steps of 0.2, so a bonus of 0.4 shows +2.
                                            if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].FireRate > 0)
                                            {
                                                GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<TextMesh>().text = "+" + (PlayerScript.Invertory[PlayerScript.equipped].FireRate / 0.2f);
                                                GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = true;
                                            }
                                            else GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                            // Critical unlocks when the Speed level falls between
                                            // 3 and 3.1. Each purchase raises the level by about
                                            // one, so only the purchase that brings it to about 3
                                            // falls in this window, and the window also allows for
                                            // fireRate sums that are not exact in floating point.
                                            if ((PlayerScript.fireRate - 2) / 0.2f >= 3 && (PlayerScript.fireRate - 2) / 0.2f <= 3.1f)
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
                                    if (clickedOn == "Critical")
                                    {
                                        // Critical costs 500 + 300 * criticalChance in money, so a
                                        // chance of 3 costs 1400. Buying needs Speed level 3 or
                                        // more and stops at 99, where the labels switch to MAX.
                                        // Once Speed is unlocked, the store opens whenever either
                                        // the price test or the cap test fails, including at the
                                        // cap.
                                        if (PlayerScript.money >= 500 + 300 * (int)(PlayerScript.criticalChance)
                                            && (int)PlayerScript.criticalChance < 99)
                                        {
                                            if ((PlayerScript.fireRate - 2) / 0.2f >= 3)
                                            {
                                                PlayerScript.money -= 500 + 300 * (int)(PlayerScript.criticalChance);

                                                PlayerScript.criticalChance++;

                                                try
                                                {
                                                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                    using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                    {
                                                        _activity.Call("UpgradeSkill", "Surgeon");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                if ((int)PlayerScript.criticalChance < 99)
                                                {
                                                    if (PlayerScript.money < 500 + 300 * (int)(PlayerScript.criticalChance))
                                                        costText.color = Color.red;
                                                    else costText.color = Color.green;
                                                    costText.text = (500 + 300 * (int)(PlayerScript.criticalChance)).ToString("F0");
                                                }
                                                else costText.text = "MAX";
                                                GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText").GetComponent<Renderer>().enabled = true;
                                                if ((int)PlayerScript.criticalChance < 99)
                                                {
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = ((int)PlayerScript.criticalChance).ToString("F0");
                                                    if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Critical > 0)
                                                    {
                                                        GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Critical;
                                                        GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = true;
                                                    }
                                                    else GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = false;
                                                }
                                                else
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").GetComponentInChildren<TextMesh>().text = "max";
                                                GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                                // Scatter unlocks when Critical reaches exactly 3
                                                // while Stun is at 3 or more. The Stun branch covers
                                                // the reverse order.
                                                if (PlayerScript.criticalChance == 3 && PlayerScript.stunChance >= 3)
                                                {
                                                    StartCoroutine(UnlockedMenu("Scatter"));
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponent<Renderer>().sharedMaterial = enabledMenu;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if ((PlayerScript.fireRate - 2) / 0.2f >= 3)
                                            {
                                                StartCoroutine("Transition2", "InApp");
                                            }
                                        }
                                    }
                                    if (clickedOn == "Stun")
                                    {
                                        // Stun follows the Critical rules: it costs 500 + 300 *
                                        // stunChance in money, stops at 99, and its prerequisite
                                        // is Damage level 3 or more. The equipped item's Stun
                                        // bonus is shown unscaled.
                                        if (PlayerScript.money >= 500 + 300 * (int)(PlayerScript.stunChance)
                                            && PlayerScript.stunChance < 99)
                                        {
                                            if ((PlayerScript.playerDamage - 18) / 4 >= 3)
                                            {
                                                PlayerScript.money -= 500 + 300 * (int)(PlayerScript.stunChance);

                                                PlayerScript.stunChance++;

                                                try
                                                {
                                                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                                    using (var _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                                    {
                                                        _activity.Call("UpgradeSkill", "Shock");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                if (PlayerScript.stunChance < 99)
                                                {
                                                    if (PlayerScript.money < 500 + 300 * (int)(PlayerScript.stunChance))
                                                        costText.color = Color.red;
                                                    else costText.color = Color.green;
                                                    costText.text = (500 + 300 * (int)(PlayerScript.stunChance)).ToString("F0");
                                                }
                                                else costText.text = "MAX";
                                                GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText").GetComponent<Renderer>().enabled = true;
                                                if (PlayerScript.stunChance < 99)
                                                {
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = PlayerScript.stunChance.ToString("F0");
                                                    if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Stun > 0)
                                                    {
                                                        GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Stun;
                                                        GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = true;
                                                    }
                                                    else GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = false;
                                                }
                                                else
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").GetComponentInChildren<TextMesh>().text = "MAX";
                                                GameObject.Find("upgradeMenuTextures").transform.FindChild(clickedOn).GetComponent<Renderer>().enabled = true;
                                                if (PlayerScript.criticalChance >= 3 && PlayerScript.stunChance == 3)
                                                {
                                                    StartCoroutine(UnlockedMenu("Scatter"));
                                                    GameObject.Find("upgradeMenu").transform.FindChild("Scatter").GetComponent<Renderer>().sharedMaterial = enabledMenu;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if ((PlayerScript.playerDamage - 18) / 4 >= 3)
                                            {
                                                StartCoroutine("Transition2", "InApp");
                                            }
                                        }
                                    }
                                    // After any upgrade attempt on the Skills panel, whether it
                                    // succeeded or not, the description texts are refreshed for
                                    // the selected skill.
                                    setTexts(clickedOn);
                                }
                            }
                        }
                    }
                    // Equip is handled on any release over the Equip button, whether or not the
                    // press started there. It finishes the button animation, clears pressedButton
                    // and acts on clickedOn according to the panel on top.
                    if (s == "Equip")
                    {
                        AnimateButton(pressedButton, 2);
                        pressedButton = string.Empty;
                        if (clickedOn != string.Empty && clickedOn != "Play" && clickedOn != "Back")
                        {
                            if (OnTop == "Invertory")
                            {
                                // In the inventory, the digits 1 to 7 in the selected name map to
                                // slots 0 to 6, and only unlocked items can be equipped. The
                                // previous item's marker, named Item, equipped + 1, Equip, is
                                // hidden before the new marker's animation plays. Digits are
                                // tested in ascending order, so a name containing several ends on
                                // the highest matching unlocked slot.
                                if (clickedOn.Contains("1"))
                                {
                                    if (PlayerScript.Invertory[0].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 0;
                                        GameObject.Find("Item1Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                if (clickedOn.Contains("2"))
                                {
                                    if (PlayerScript.Invertory[1].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 1;
                                        GameObject.Find("Item2Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                if (clickedOn.Contains("3"))
                                {
                                    if (PlayerScript.Invertory[2].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 2;
                                        GameObject.Find("Item3Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                if (clickedOn.Contains("4"))
                                {
                                    if (PlayerScript.Invertory[3].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 3;
                                        GameObject.Find("Item4Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                if (clickedOn.Contains("5"))
                                {
                                    if (PlayerScript.Invertory[4].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 4;
                                        GameObject.Find("Item5Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                if (clickedOn.Contains("6"))
                                {
                                    if (PlayerScript.Invertory[5].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 5;
                                        GameObject.Find("Item6Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                if (clickedOn.Contains("7"))
                                {
                                    if (PlayerScript.Invertory[6].Unlocked)
                                    {
                                        if (PlayerScript.equipped > -1)
                                            GameObject.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = false;
                                        PlayerScript.equipped = 6;
                                        GameObject.Find("Item7Equip").GetComponent<Animation>().Play();
                                    }
                                }
                                // After equipping, the four bonus labels are rebuilt from the
                                // equipped item: Damage divided by 4, FireRate divided by 0.2, and
                                // Stun and Critical as they are. A zero bonus, or no item
                                // equipped, hides the label.
                                if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Damage > 0)
                                {
                                    GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<TextMesh>().text = "+" + (PlayerScript.Invertory[PlayerScript.equipped].Damage / 4);
                                    GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = true;
                                }
                                else GameObject.Find("upgradeMenu").transform.FindChild("Damage").FindChild("DamageText2").GetComponent<Renderer>().enabled = false;
                                if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Stun > 0)
                                {
                                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Stun;
                                    GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = true;
                                }
                                else GameObject.Find("upgradeMenu").transform.FindChild("Stun").FindChild("StunText2").GetComponent<Renderer>().enabled = false;
                                if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].FireRate > 0)
                                {
                                    GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<TextMesh>().text = "+" + (PlayerScript.Invertory[PlayerScript.equipped].FireRate / 0.2f);
                                    GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = true;
                                }
                                else GameObject.Find("upgradeMenu").transform.FindChild("Speed").FindChild("SpeedText2").GetComponent<Renderer>().enabled = false;
                                if (PlayerScript.equipped > -1 && PlayerScript.Invertory[PlayerScript.equipped].Critical > 0)
                                {
                                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<TextMesh>().text = "+" + PlayerScript.Invertory[PlayerScript.equipped].Critical;
                                    GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = true;
                                }
                                else GameObject.Find("upgradeMenu").transform.FindChild("Critical").FindChild("CriticalText2").GetComponent<Renderer>().enabled = false;
                            }
                            else if (OnTop == "InApp")
                            {
                                // In the store, Equip buys the selected offer: the digits 1 to 6
                                // map to the same product IDs as tapping the offer tiles directly.
                                if (clickedOn.Contains("1"))
                                {
                                    GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Atoms1500");
                                }
                                if (clickedOn.Contains("2"))
                                {
                                    GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Atoms3500");
                                }
                                if (clickedOn.Contains("3"))
                                {
                                    GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Atoms10000");
                                }
                                if (clickedOn.Contains("4"))
                                {
                                    GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Coins5000");
                                }
                                if (clickedOn.Contains("5"))
                                {
                                    GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Coins12000");
                                }
                                if (clickedOn.Contains("6"))
                                {
                                    GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Coins50000");
                                }
                            }
                        }

                    }
                    else if (s != string.Empty)
                    {
                        // Any other release over a named element becomes the selection for later
                        // Upgrade or Equip clicks. Upgrade is excluded, so pressing it keeps the
                        // current selection. Button names such as Play and Back can land here too,
                        // which is why the Upgrade and Equip handlers reject them.
                        if (s != "Upgrade")
                            clickedOn = s;
                    }
                }
            }
            if (Input.GetMouseButton(0) || MogaCursorScript.simulateMouseButton)
            {
                // While the button is held and no notification is pending, the element under the
                // pointer drives hover and description texts. Tutorial flags blank unexpected
                // names as on press, and during the buy step clickedOn is forced again on every
                // frame.
                if (!NeedToHideNotification && !NeedToHideNotificationHp && !NeedToHideNotificationMana)
                {
                    var s = RaycastFunct(Input.mousePosition);
                    if (tutorialDamage)
                        if (s != "Damage") s = string.Empty;
                    if (tutorialBlast)
                        if (s != "EnergyBlast") s = string.Empty;
                    if (tutorialBuy)
                    {
                        if (s != "Upgrade") s = string.Empty;
                        if (PlayerScript.playerDamage < 19) clickedOn = "Damage";
                        else clickedOn = "EnergyBlast";
                    }
                    // Only content tiles pass this test: empty hits, store tiles, navigation and
                    // action buttons, and Info are all excluded, so hovering over a button never
                    // changes the description or the hover state.
                    if (s != string.Empty && !s.Contains("aItem") && s != "Play" && s != "Back" && s != "Skills" && s != "Invertory" && s != "InApp" && s != "InAppBack" && s != "Info" && s != "Upgrade" && s != "Equip")
                    {
                        if (OnTop == "Skills")
                        {
                            // On the Skills panel every MeshRenderer under upgradeMenuSelection is
                            // switched off except the one whose GameObject has the hovered name,
                            // which leaves a single highlight. setTexts runs once for each
                            // matching child. Inventory hovers use setInventoryTexts, and any
                            // other panel uses the store texts.
                            foreach (Renderer ren in GameObject.Find("upgradeMenuSelection").transform.GetComponentsInChildren<MeshRenderer>())
                            {
                                if (ren.gameObject.name != s) ren.enabled = false;
                                else
                                {
                                    ren.enabled = true;
                                    setTexts(s);
                                }
                            }
                        }
                        else if (OnTop == "Invertory")
                        {
                            setInventoryTexts(s);
                        }
                        else
                        {
                            setInAppTexts(s);
                        }
                        if (s != string.Empty)
                        {
                            // clickedOnMove holds the last hovered tile, so the hover animation
                            // runs from that tile to the new one, and the release handler can
                            // clear it later.
                            if (OnTop != "InApp") AnimateHover(clickedOnMove, s);
                            else AnimateInAppHover(clickedOnMove, s);
                            clickedOnMove = s;
                        }
                    }
                }
            }
            // Background slide while loading: step rises by 10 each frame until it is no longer
            // below -5. Starting from -100, this takes ten frames and ends at 0.
            if (loading && step < -5)
            {
                step += 10;
                // The GUITexture keeps its full-screen size while its inset moves vertically by
                // step pixels, so it slides into place as step approaches zero.
                bckg.transform.GetComponent<GUITexture>().pixelInset = new Rect(0, step, Screen.width, Screen.height);
            }
        }
	}
}
