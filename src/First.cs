/*
 * Drives a three-slot save-selection menu. At start it reads the summary strings stored under
 * Save1–Save3 in PlayerPrefs and shows each slot either as "New Game" or as its summary, with its
 * delete button, capacity and money icon. Update turns mouse or simulated-cursor clicks into
 * button actions by raycasting to named objects, and acts only when press and release land on the
 * same object. Picking a slot either resets the static PlayerScript stats for an empty slot or
 * copies the slot's stored stats into them, then plays the exit animation. Delete buttons open a
 * confirmation dialog that wipes a slot, and ReSave writes the current PlayerScript state back
 * under the loaded slot's digit prefix.
 */
using UnityEngine;

public class First : MonoBehaviour
{
    /// <summary>
    /// Summary text read from PlayerPrefs key "Save1". An empty string marks an unused slot, and
    /// every branch in Start and Update tests for exactly that.
    /// </summary>
    string save1;
    string save2;
    string save3;

    /// <summary>
    /// Name of the object hit when the button went down, or empty if nothing was hit. It carries
    /// the pressed button from the press frame to the release frame.
    /// </summary>
    string rez = string.Empty;

    /// <summary>
    /// Slot waiting for deletion confirmation: 1 to 3, or 0 when none is pending.
    /// </summary>
    int whatDel;

    /// <summary>
    /// Set on the first Escape so the back animation is started only once. Nothing in this class
    /// clears it.
    /// </summary>
    bool backingUp;

    /// <summary>
    /// Shared material the pressed button had before AnimateButton swapped in a translucent copy.
    /// There is only one, so each press must be paired with its own release.
    /// </summary>
    Material save;

    /// <summary>
    /// True while the confirmation dialog is open. While it is set, only the dialog's Yes/No
    /// buttons react to clicks.
    /// </summary>
    bool confirmDelete;

    /// <summary>
    /// When true at Start, the menu begins at the end of MovLeftFirstToStart and plays it backward.
    /// This class only reads this flag and clears it in Load.
    /// </summary>
    public static bool Back = false;

    void Start()
    {
        // Stops the looping logo audio from the previous screen. GameObject.Find returns null if
        // no object of that name exists, so the scene must contain it.
        GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Stop();

        // The centres use integer division before conversion to float, so an odd pixel count
        // rounds down, for example a height of 721 gives 360.
        float screenCenterY = Screen.height / 2; float screenCenterX = Screen.width / 2;
        // Pixels per world unit for the orthographic camera. For example, a 720-pixel-high screen
        // with orthographicSize 5 gives 720 / 10 = 72.
        float aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
        // Pins the Back button at 9.5% of the width and 13% of the height from the bottom-left
        // corner, converted to world units around the centre. At 1280x720 with 72 px per unit: x =
        // (121.6 - 640) / 72 = -7.2 and y = (93.6 - 360) / 72 = -3.7.
        GameObject.Find("Back").transform.position = new Vector3((Screen.width * .095f - (screenCenterX)) / aspectRatio, (Screen.height * .13f - (screenCenterY)) / aspectRatio, 3.5f);

        if (!Back)
            GetComponent<Animation>().Play("MovLeft1");
        else
        {
            // Setting time to the clip length together with speed -1 makes the clip play in
            // reverse from its last frame.
            GetComponent<Animation>()["MovLeftFirstToStart"].time = GetComponent<Animation>()["MovLeftFirstToStart"].length;
            GetComponent<Animation>()["MovLeftFirstToStart"].speed = -1;
            GetComponent<Animation>().Play("MovLeftFirstToStart");
        }


        save1 = save2 = save3 = string.Empty;


        // PlayerPrefs.GetString returns an empty string for a key that was never written, so a
        // fresh install shows all three slots as "New Game".
        save1 = PlayerPrefs.GetString("Save1");
        save2 = PlayerPrefs.GetString("Save2");
        save3 = PlayerPrefs.GetString("Save3");
        // An empty slot hides its capacity, delete and money widgets, and disables the delete
        // collider so the raycast cannot hit it.
        if (save1 == string.Empty)
        {
            GameObject.Find("Save1Text").GetComponent<TextMesh>().text = "New Game";
            GameObject.Find("Save1Capacity").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save1Delete").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save1Delete").GetComponent<Collider>().enabled = false;
            GameObject.Find("Save1MoneyIcon").GetComponent<Renderer>().enabled = false;
        }
        else
        {
            GameObject.Find("Save1Text").GetComponent<TextMesh>().text = save1;
            GameObject.Find("Save1Capacity").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Save1Delete").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Save1Delete").GetComponent<Collider>().enabled = true;
            GameObject.Find("Save1MoneyIcon").GetComponent<Renderer>().enabled = true;
        }

        if (save3 == string.Empty)
        {
            GameObject.Find("Save3Text").GetComponent<TextMesh>().text = "New Game";
            GameObject.Find("Save3Capacity").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save3Delete").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save3Delete").GetComponent<Collider>().enabled = false;
            GameObject.Find("Save3MoneyIcon").GetComponent<Renderer>().enabled = false;
        }
        else
        {
            GameObject.Find("Save3Text").GetComponent<TextMesh>().text = save3;
            GameObject.Find("Save3Capacity").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Save3Delete").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Save3Delete").GetComponent<Collider>().enabled = true;
            GameObject.Find("Save3MoneyIcon").GetComponent<Renderer>().enabled = true;
        }

        if (save2 == string.Empty)
        {
            GameObject.Find("Save2Text").GetComponent<TextMesh>().text = "New Game";
            GameObject.Find("Save2Capacity").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save2Delete").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save2Delete").GetComponent<Collider>().enabled = false;
            GameObject.Find("Save2MoneyIcon").GetComponent<Renderer>().enabled = false;
        }
        else
        {
            GameObject.Find("Save2Text").GetComponent<TextMesh>().text = save2;
            GameObject.Find("Save2Capacity").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Save2Delete").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Save2Delete").GetComponent<Collider>().enabled = true;
            GameObject.Find("Save2MoneyIcon").GetComponent<Renderer>().enabled = true;
        }

        // In survival mode no slot can be deleted. Empty slots are also made unclickable and
        // tinted grey, so only existing saves can be chosen.
        if (BeginScript.Survival == 1)
        {
            GameObject.Find("Save3Delete").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save2Delete").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save1Delete").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Save3Delete").GetComponent<Collider>().enabled = false;
            GameObject.Find("Save2Delete").GetComponent<Collider>().enabled = false;
            GameObject.Find("Save1Delete").GetComponent<Collider>().enabled = false;

            if (save1 == string.Empty)
            {
                GameObject.Find("Save1Text").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Save1").GetComponent<Collider>().enabled = false;
                // Using .material (not sharedMaterial) gives this renderer its own material
                // instance, so the grey tint affects only this slot.
                GameObject.Find("Save1").GetComponent<Renderer>().material.color = new Color(.4f, .4f, .4f, 1);
            }
            if (save2 == string.Empty)
            {
                GameObject.Find("Save2Text").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Save2").GetComponent<Collider>().enabled = false;
                GameObject.Find("Save2").GetComponent<Renderer>().material.color = new Color(.4f, .4f, .4f, 1);
            }
            if (save3 == string.Empty)
            {
                GameObject.Find("Save3Text").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Save3").GetComponent<Collider>().enabled = false;
                GameObject.Find("Save3").GetComponent<Renderer>().material.color = new Color(.4f, .4f, .4f, 1);
            }
        }
    }

    /// <summary>
    /// Nothing in this class calls this. With Back false, it goes to StartScene only outside
    /// survival and only when both the Tutorial and Tutorial2 keys exist; every other case goes to
    /// LoadingScene. With Back true, it loads nothing. In either case Back is then cleared.
    /// </summary>
    public void Load()
    {
        if (!Back)
        {
            if (BeginScript.Survival != 1)
            {
                if (PlayerPrefs.HasKey("Tutorial"))
                {
                    if (PlayerPrefs.HasKey("Tutorial2"))
                    {
                        Application.LoadLevelAsync("StartScene");
                    }
                    else
                        Application.LoadLevelAsync("LoadingScene");
                }
                else
                    Application.LoadLevelAsync("LoadingScene");
            }
            else
                Application.LoadLevelAsync("LoadingScene");
        }

        Back = false;
    }

    /// <summary>
    /// Loads BeginScene only after a back action set BeginScript.Back. The Escape and Back-button
    /// paths in Update both set it before playing MovLeft1 in reverse.
    /// </summary>
    public void Load2()
    {
        if (BeginScript.Back)
        {
            Application.LoadLevelAsync("BeginScene");
        }
    }

    void Update()
    {
        // MogaCursorScript's simulate flags let an external cursor stand in for Escape and the
        // mouse. Each input branch checks the real input and the flag with a logical OR.
        if (Input.GetKeyUp(KeyCode.Escape) || MogaCursorScript.simulateEscapeUp)
        {
            if (!backingUp)
            {
                backingUp = true;
                BeginScript.Back = true;
                // Plays the entry animation MovLeft1 in reverse from its end, sliding the menu
                // back out.
                GetComponent<Animation>()["MovLeft1"].time = GetComponent<Animation>()["MovLeft1"].length;
                GetComponent<Animation>()["MovLeft1"].speed = -1;
                GetComponent<Animation>().Play("MovLeft1");
            }
        }

        if (Input.GetMouseButtonDown(0) || MogaCursorScript.simulateMouseButtonDown)
        {
            // The object is looked up by name at press time. Any press that hits nothing leaves
            // rez empty, and the release branch then does nothing.
            rez = RaycastFunct(Input.mousePosition);
            // While the dialog is open, clicks on anything other than its two buttons are dropped
            // by clearing rez, so the release handler ignores them.
            if (confirmDelete)
            {
                if (rez == "RateAppYes" || rez == "RateAppNo")
                {
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
                    }

                    // Dims the pressed dialog button. AnimateButton with mode 2 on release
                    // restores it.
                    AnimateButton(GameObject.Find(rez), 1);
                }
                else
                    rez = string.Empty;
            }
            else if (rez != string.Empty)
            {
                AnimateButton(GameObject.Find(rez), 1);
            }
        }

        if (Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp)
        {
            if (confirmDelete)
            {
                if (rez != string.Empty)
                {
                    // The original material is restored before checking the release target, so a
                    // drag-off still un-dims the button.
                    AnimateButton(GameObject.Find(rez), 2);
                    string nowOn = RaycastFunct(Input.mousePosition);

                    // Acts only if the release lands on the same object that was pressed. Moving
                    // off the button before release cancels the click.
                    if (rez == nowOn)
                    {
                        // "No" falls through this block, so it only closes the dialog.
                        if (rez == "RateAppYes")
                        {
                            if (whatDel == 1)
                            {
                                // Writing an empty summary makes this slot show as "New Game" here
                                // and in every later Start. The tutorial keys are removed and the
                                // static player state is reset before the UI is updated to match.
                                PlayerPrefs.SetString("Save1", string.Empty);
                                PlayerPrefs.DeleteKey("Tutorial2");
                                PlayerScript.Reset();
                                if (PlayerPrefs.HasKey("1Tutorial"))
                                    PlayerPrefs.DeleteKey("1Tutorial");
                                PlayerPrefs.Save();
                                save1 = string.Empty;
                                GameObject.Find("Save1Text").GetComponent<TextMesh>().text = "New Game";
                                GameObject.Find("Save1Capacity").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Save1Delete").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Save1Delete").GetComponent<Collider>().enabled = false;
                                GameObject.Find("Save1MoneyIcon").GetComponent<Renderer>().enabled = false;

                                // Writes the reset PlayerScript state through ReSave, which first
                                // checks PlayerScript.loadedSave.
                                ReSave();
                            }
                            if (whatDel == 2)
                            {
                                PlayerPrefs.SetString("Save2", string.Empty);
                                PlayerPrefs.DeleteKey("Tutorial2");
                                PlayerScript.Reset();
                                if (PlayerPrefs.HasKey("2Tutorial"))
                                    PlayerPrefs.DeleteKey("2Tutorial");
                                PlayerPrefs.Save();
                                save2 = string.Empty;
                                GameObject.Find("Save2Text").GetComponent<TextMesh>().text = "New Game";
                                GameObject.Find("Save2Capacity").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Save2Delete").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Save2Delete").GetComponent<Collider>().enabled = false;
                                GameObject.Find("Save2MoneyIcon").GetComponent<Renderer>().enabled = false;

                                ReSave();
                            }
                            if (whatDel == 3)
                            {
                                PlayerPrefs.SetString("Save3", string.Empty);
                                PlayerPrefs.DeleteKey("Tutorial2");
                                PlayerScript.Reset();
                                if (PlayerPrefs.HasKey("3Tutorial"))
                                    PlayerPrefs.DeleteKey("3Tutorial");
                                PlayerPrefs.Save();
                                save3 = string.Empty;
                                GameObject.Find("Save3Text").GetComponent<TextMesh>().text = "New Game";
                                GameObject.Find("Save3Capacity").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Save3Delete").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Save3Delete").GetComponent<Collider>().enabled = false;
                                GameObject.Find("Save3MoneyIcon").GetComponent<Renderer>().enabled = false;

                                ReSave();
                            }
                        }

                        // Clears the pending slot for both Yes and No before the dialog closes.
                        whatDel = 0;


                        // Plays the dialog's open clip backward at double speed from its end, to
                        // close it. Opening it plays the same clip forward from 0.
                        GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].speed = -2;
                        GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].time = GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].length;
                        GameObject.Find("AreYouSure").GetComponent<Animation>().Play("rateAppAnimation 2");
						confirmDelete = false;
                    }
                }
            }
            else if (rez != string.Empty)
            {
                AnimateButton(GameObject.Find(rez), 2);
                string nowOn = RaycastFunct(Input.mousePosition);
                if (rez == nowOn)
                {
                    // Same reverse MovLeft1 as Escape, except backingUp is not set, so Escape can
                    // still start it again.
                    if (nowOn == "Back")
                    {
                        BeginScript.Back = true;
                        GetComponent<Animation>()["MovLeft1"].time = GetComponent<Animation>()["MovLeft1"].length;
                        GetComponent<Animation>()["MovLeft1"].speed = -1;
                        GetComponent<Animation>().Play("MovLeft1");
                    }

                    if (nowOn == "Save1")
                    {
                        if (save1 == string.Empty)
                        {
                            // A new slot is marked as already migrated (see the damage rescale
                            // below), so a later load reads its damage unchanged. Reset plus
                            // ReSave then write default stats and a summary under prefix "1".
                            PlayerPrefs.SetInt("1DamageThing", 1);
                            PlayerScript.Reset();
                            PlayerScript.loadedSave = 1;
                            ReSave();
                        }
                        else
                        {
                            PlayerScript.loadedSave = 1;

                            // One-time rescale for slots without the "1DamageThing" marker. The
                            // stored damage is multiplied by 4/3 with integer division and written
                            // back, and the marker is set so this happens only once. For example,
                            // 9 gives 36 / 3 = 12, and 10 gives 40 / 3 = 13.
                            if (PlayerPrefs.HasKey("1DamageThing"))
                                PlayerScript.playerDamage = PlayerPrefs.GetInt("1PlayerDamage");
                            else
                            {
                                PlayerScript.playerDamage = (4 * PlayerPrefs.GetInt("1PlayerDamage")) / 3;
                                PlayerPrefs.SetInt("1PlayerDamage", PlayerScript.playerDamage);
                                PlayerPrefs.SetInt("1DamageThing", 1);
                            }
                            // Each stat comes from a key made of the slot digit and a stat name,
                            // the same names ReSave writes. Missing keys read as 0 or 0.0 from
                            // PlayerPrefs.
                            PlayerScript.gunNumber = PlayerPrefs.GetInt("1NumberofGuns");
                            PlayerScript.fireRate = PlayerPrefs.GetFloat("1BulletSpeed");
                            PlayerScript.playerSpeed = PlayerPrefs.GetInt("1PlayerSpeed");
                            PlayerScript.iceDmg = PlayerPrefs.GetFloat("1IceDmg");
                            PlayerScript.iceDur = PlayerPrefs.GetFloat("1IceDur");
                            PlayerScript.chargedBlast = PlayerPrefs.GetFloat("1ChargedBlast");
                            PlayerScript.cloneDmg = PlayerPrefs.GetFloat("1CloneDmg");
                            PlayerScript.cloneDuration = PlayerPrefs.GetFloat("1CloneDur");
                            PlayerScript.criticalChance = PlayerPrefs.GetFloat("1Critical");
                            PlayerScript.stunChance = PlayerPrefs.GetFloat("1Stun");
                            PlayerScript.MaxHP = PlayerPrefs.GetFloat("1MaxHP");
                            PlayerScript.ScatterLevel = PlayerPrefs.GetInt("1ScaterLevel");
                            PlayerScript.MaxMana = PlayerPrefs.GetFloat("1MaxMana");
                            PlayerScript.money = PlayerPrefs.GetInt("1Money");
                            PlayerScript.energyPoints = PlayerPrefs.GetInt("1EnergyPoints");
                            PlayerScript.scaterPercent = PlayerPrefs.GetFloat("1ScaterPercente");

                            if (BeginScript.Survival != 1)
                                LevelManager.Level = PlayerPrefs.GetInt("1Level");
                            else
                                LevelManager.Level = PlayerPrefs.GetInt("1Level");

                            // The inventory is held as a single string. It comes from
                            // PlayerScript.saveInvertory in ReSave and is parsed back here by
                            // setInvertory.
                            PlayerScript.setInvertory(PlayerPrefs.GetString("1Invertory"));
                            PlayerScript.equipped = PlayerPrefs.GetInt("1Equipped");
                        }

                        // Playing MovLeftFirstToStart forward from 0 moves off this menu. Start,
                        // with Back set, plays it backward to return here.
                        GetComponent<Animation>()["MovLeftFirstToStart"].time = 0;
                        GetComponent<Animation>()["MovLeftFirstToStart"].speed = 1;
                        GetComponent<Animation>().Play("MovLeftFirstToStart");
                    }

                    if (nowOn == "Save2")
                    {
                        if (save2 == string.Empty)
                        {
                            PlayerPrefs.SetInt("2DamageThing", 1);
                            PlayerScript.Reset();
                            PlayerScript.loadedSave = 2;
                            ReSave();
                        }
                        else
                        {
                            PlayerScript.loadedSave = 2;
                            // In this slot ScatterLevel is read before damage. The order does not
                            // matter, since each assignment reads its own key.
                            PlayerScript.ScatterLevel = PlayerPrefs.GetInt("2ScaterLevel");
                            if (PlayerPrefs.HasKey("2DamageThing"))
                                PlayerScript.playerDamage = PlayerPrefs.GetInt("2PlayerDamage");
                            else
                            {
                                PlayerScript.playerDamage = (4 * PlayerPrefs.GetInt("2PlayerDamage")) / 3;
                                PlayerPrefs.SetInt("2PlayerDamage", PlayerScript.playerDamage);
                                PlayerPrefs.SetInt("2DamageThing", 1);
                            }
                            PlayerScript.gunNumber = PlayerPrefs.GetInt("2NumberofGuns");
                            PlayerScript.fireRate = PlayerPrefs.GetFloat("2BulletSpeed");
                            PlayerScript.playerSpeed = PlayerPrefs.GetInt("2PlayerSpeed");
                            PlayerScript.iceDmg = PlayerPrefs.GetFloat("2IceDmg");
                            PlayerScript.iceDur = PlayerPrefs.GetFloat("2IceDur");
                            PlayerScript.chargedBlast = PlayerPrefs.GetFloat("2ChargedBlast");
                            PlayerScript.cloneDmg = PlayerPrefs.GetFloat("2CloneDmg");
                            PlayerScript.cloneDuration = PlayerPrefs.GetFloat("2CloneDur");
                            PlayerScript.criticalChance = PlayerPrefs.GetFloat("2Critical");
                            PlayerScript.stunChance = PlayerPrefs.GetFloat("2Stun");
                            PlayerScript.MaxHP = PlayerPrefs.GetFloat("2MaxHP");
                            PlayerScript.MaxMana = PlayerPrefs.GetFloat("2MaxMana");
                            PlayerScript.money = PlayerPrefs.GetInt("2Money");
                            PlayerScript.energyPoints = PlayerPrefs.GetInt("2EnergyPoints");
                            PlayerScript.scaterPercent = PlayerPrefs.GetFloat("2ScaterPercente");
                            if (BeginScript.Survival != 1)
                                LevelManager.Level = PlayerPrefs.GetInt("2Level");
                            else
                                LevelManager.Level = PlayerPrefs.GetInt("2Level");

                            PlayerScript.setInvertory(PlayerPrefs.GetString("2Invertory"));
                            PlayerScript.equipped = PlayerPrefs.GetInt("2Equipped");
                        }

                        GetComponent<Animation>()["MovLeftFirstToStart"].time = 0;
                        GetComponent<Animation>()["MovLeftFirstToStart"].speed = 1;
                        GetComponent<Animation>().Play("MovLeftFirstToStart");
                    }

                    if (nowOn == "Save3")
                    {
                        if (save3 == string.Empty)
                        {
                            PlayerPrefs.SetInt("3DamageThing", 1);
                            PlayerScript.Reset();
                            PlayerScript.loadedSave = 3;
                            ReSave();
                        }
                        else
                        {
                            PlayerScript.loadedSave = 3;
                            if (PlayerPrefs.HasKey("3DamageThing"))
                                PlayerScript.playerDamage = PlayerPrefs.GetInt("3PlayerDamage");
                            else
                            {
                                PlayerScript.playerDamage = (4 * PlayerPrefs.GetInt("3PlayerDamage")) / 3;
                                PlayerPrefs.SetInt("3PlayerDamage", PlayerScript.playerDamage);
                                PlayerPrefs.SetInt("3DamageThing", 1);
                            }
                            PlayerScript.gunNumber = PlayerPrefs.GetInt("3NumberofGuns");
                            PlayerScript.fireRate = PlayerPrefs.GetFloat("3BulletSpeed");
                            PlayerScript.ScatterLevel = PlayerPrefs.GetInt("3ScaterLevel");
                            PlayerScript.playerSpeed = PlayerPrefs.GetInt("3PlayerSpeed");
                            PlayerScript.iceDmg = PlayerPrefs.GetFloat("3IceDmg");
                            PlayerScript.iceDur = PlayerPrefs.GetFloat("3IceDur");
                            PlayerScript.chargedBlast = PlayerPrefs.GetFloat("3ChargedBlast");
                            PlayerScript.cloneDmg = PlayerPrefs.GetFloat("3CloneDmg");
                            PlayerScript.cloneDuration = PlayerPrefs.GetFloat("3CloneDur");
                            PlayerScript.criticalChance = PlayerPrefs.GetFloat("3Critical");
                            PlayerScript.stunChance = PlayerPrefs.GetFloat("3Stun");
                            PlayerScript.MaxHP = PlayerPrefs.GetFloat("3MaxHP");
                            PlayerScript.MaxMana = PlayerPrefs.GetFloat("3MaxMana");
                            PlayerScript.money = PlayerPrefs.GetInt("3Money");
                            PlayerScript.energyPoints = PlayerPrefs.GetInt("3EnergyPoints");
                            PlayerScript.scaterPercent = PlayerPrefs.GetFloat("3ScaterPercente");
                            if (BeginScript.Survival != 1)
                                LevelManager.Level = PlayerPrefs.GetInt("3Level");
                            else
                                LevelManager.Level = PlayerPrefs.GetInt("3Level");

                            PlayerScript.setInvertory(PlayerPrefs.GetString("3Invertory"));
                            PlayerScript.equipped = PlayerPrefs.GetInt("3Equipped");
                        }

                        GetComponent<Animation>()["MovLeftFirstToStart"].time = 0;
                        GetComponent<Animation>()["MovLeftFirstToStart"].speed = 1;
                        GetComponent<Animation>().Play("MovLeftFirstToStart");
                    }

                    // Opens the confirmation dialog by playing its clip forward from the start,
                    // and records which slot the Yes button should delete.
                    if (nowOn == "Save1Delete")
                    {
						GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].speed = 1;
						GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].time = 0;
						GameObject.Find("AreYouSure").GetComponent<Animation>().Play("rateAppAnimation 2");
                        confirmDelete = true;
                        whatDel = 1;
                    }
                    if (nowOn == "Save2Delete")
                    {
						GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].speed = 1;
						GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].time = 0;
						GameObject.Find("AreYouSure").GetComponent<Animation>().Play("rateAppAnimation 2");
                        confirmDelete = true;
                        whatDel = 2;
                    }
                    if (nowOn == "Save3Delete")
                    {
						GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].speed = 1;
						GameObject.Find("AreYouSure").GetComponent<Animation>()["rateAppAnimation 2"].time = 0;
						GameObject.Find("AreYouSure").GetComponent<Animation>().Play("rateAppAnimation 2");
                        confirmDelete = true;
                        whatDel = 3;
                    }

                    // The click sound plays for any matched release outside the dialog, even on
                    // objects that trigger no action.
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Onoff 1 (press) keeps the button's shared material in save and assigns a new copy of it with
    /// alpha 0.8. Any other value (release) destroys that copy and puts the original back. The copy
    /// keeps the shared asset itself unchanged.
    /// </summary>
    void AnimateButton(GameObject btn, int Onoff)
    {
        if (Onoff == 1)
        {
            save = btn.GetComponent<Renderer>().sharedMaterial;
            Material newMat = new Material(btn.GetComponent<Renderer>().sharedMaterial);
            newMat.color = new Color(save.color.r, save.color.g, save.color.b, .8f);
            btn.GetComponent<Renderer>().sharedMaterial = newMat;
        }
        else
        {
            // Destroys the temporary copy only when it differs from the saved original, so a
            // release without a prior dimming press destroys nothing.
            if (btn.GetComponent<Renderer>().sharedMaterial != save)
                Destroy(btn.GetComponent<Renderer>().sharedMaterial);
            btn.GetComponent<Renderer>().sharedMaterial = save;
        }
    }

    /// <summary>
    /// Returns the name of the first collider hit within 30 units, or an empty string if nothing is
    /// hit. Every button action in Update is chosen by comparing that name with fixed object names,
    /// so renaming a scene object breaks its button.
    /// </summary>
    string RaycastFunct(Vector3 tach)
    {
        if (MogaCursorScript.simulateMouseButtonUp || MogaCursorScript.simulateMouseButtonDown)
        {
            RaycastHit hit;
            // In simulated-cursor mode the ray starts at the "cursor" object and points straight
            // along +Z, ignoring tach.
            if (Physics.Raycast(GameObject.Find("cursor").transform.position, Vector3.forward, out hit, 30))
            {
                return hit.transform.name;
            }
            else return string.Empty;
        }
        else
        {
            // The screen point's z component is offset by 4.71 before ScreenPointToRay converts it
            // using the main camera.
            Ray ray = Camera.main.ScreenPointToRay(tach + 4.71f * Vector3.forward);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 30))
            {
                return hit.transform.name;
            }
            else return string.Empty;
        }
    }

    void ReSave()
    {
        // A deleted slot is left empty: its Reset leaves no slot loaded (0), and nothing is written.
        if (PlayerScript.loadedSave == 0)
            return;
        // Every key is the slot digit followed by a stat name. For example, with loadedSave 2 this
        // writes "2IceDmg", the same keys the slot-2 load branch in Update reads.
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "IceDmg", PlayerScript.iceDmg);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "IceDur", PlayerScript.iceDur);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "ChargedBlast", PlayerScript.chargedBlast);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "CloneDmg", PlayerScript.cloneDmg);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "CloneDur", PlayerScript.cloneDuration);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "Critical", PlayerScript.criticalChance);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "Stun", PlayerScript.stunChance);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "MaxHP", PlayerScript.MaxHP);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "MaxMana", PlayerScript.MaxMana);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "Money", PlayerScript.money);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "ScaterLevel", PlayerScript.ScatterLevel);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "PlayerDamage", PlayerScript.playerDamage);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "NumberofGuns", PlayerScript.gunNumber);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "BulletSpeed", PlayerScript.fireRate);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "PlayerSpeed", PlayerScript.playerSpeed);
        PlayerPrefs.SetFloat(PlayerScript.loadedSave.ToString() + "ScaterPercente", PlayerScript.scaterPercent);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "EnergyPoints", PlayerScript.energyPoints);
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "Level", LevelManager.Level);
        // Builds the slot summary that Start shows on the slot's text mesh. For example, level 5,
        // money 120 and energy 3 give "Level: 5\n\n120\n\n3", stored under "Save2" for slot 2.
        // Because it is never empty, the slot counts as used from then on.
        string text = "Level: " + LevelManager.Level.ToString() + "\n\n" + PlayerScript.money.ToString() + "\n\n" + PlayerScript.energyPoints.ToString();
        PlayerPrefs.SetString("Save" + PlayerScript.loadedSave.ToString(), text);

        PlayerPrefs.SetString(PlayerScript.loadedSave.ToString() + "Invertory", PlayerScript.saveInvertory());
        PlayerPrefs.SetInt(PlayerScript.loadedSave.ToString() + "Equipped", PlayerScript.equipped);
        // Flushes PlayerPrefs to disk right away, so the written slot survives an abrupt exit.
        PlayerPrefs.Save();
    }
}
