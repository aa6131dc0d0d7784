/*
 * Runs three mana-costed special attacks from keyboard, Moga gamepad and touch input: a salvo that
 * sends SecondGun to the player, an aimed blast and a mega blast. It also keeps each HUD button's
 * mesh, collider, glow animation and ready sound in step with unlock values and mana. Awake and
 * Start look up buttons and effect objects by scene name, place the HUD from the screen size, and
 * lock or unlock each button from PlayerScript's static damage and charge values. Update reads
 * input every frame, refreshes readiness and starts Yea, FireWeaponPower or FireSuperWeapon, each
 * of which spends mana through the player's PlayerScript and later restores buttons. FadeIn and
 * FadeOut show and park the aiming cannon, and much coordination with other scripts runs through
 * statics such as PlayerScript.ActiveSupperPower, PlayerScript.DontMove, LevelManager.paused and
 * LevelManager.ReadySuperWeapon.
 */
using UnityEngine;
using System.Collections;

public class SuperWeapons : MonoBehaviour
{
    /// <summary>
    /// ActiveP marks a power as armed by a press and is what a blast release checks. ActivePMega is
    /// set only by a mega press and is required on a touch release of MegaImg. ReadyClone is set by
    /// a salvo press and is required on a touch release of CloneImg. Every path that fires clears
    /// these flags.
    /// </summary>
    bool ActivePFire = false, ActivePClone = false, ActivePMega = false, ActiveP = false, readyWeapon = false, ReadyClone = false;
    /// <summary>
    /// Set while the e key is held, and cleared by both fire coroutines and by any ended touch.
    /// </summary>
    bool Moved = false;
    public Material Mat1;
    public Material Mat2;
    /// <summary>
    /// True from the start of FadeIn until the end of FadeOut. Update starts a new FadeIn only
    /// while this is false, so holding e does not restart the fade every frame.
    /// </summary>
    bool isFading = false;
    GameObject cameraP;
    /// <summary>
    /// aspectRatioH is screen pixels per world unit vertically, that is Screen.height divided by
    /// the orthographic view height. For 1080 pixels and size 5 it is 1080 / 10 = 108. aspectRatioW
    /// is derived from it in Start.
    /// </summary>
    float aspectRatioH, aspectRatioW;
    public GameObject player;
    float cameraSize;
    /// <summary>
    /// Stamped with Time.time on a w release and set back to 0 after a blast fires.
    /// </summary>
    float charging = 0;
    /// <summary>
    /// Name of the object under the finger when a touch began. It is blanked unless it is one of
    /// the four HUD buttons, and an action runs on release only if the release hits the same name.
    /// </summary>
    string pressedOn;
    string clickedOn;
    /// <summary>
    /// Particle effect that FireSuperWeapon moves to the player and plays during the one-second
    /// charge before the mega blast lands.
    /// </summary>
    public GameObject superCharger;
    private ParticleSystem systemCharger;
    Transform myTransform;
    /// <summary>
    /// The player's PlayerScript. Readiness checks read mana through GetMana2, and each attack
    /// spends it with reduceMana: 50 for the salvo, 60 for the blast and 110 for the mega blast.
    /// </summary>
    PlayerScript Mana;
    /// <summary>
    /// Live MeshFilters of the three HUD buttons. Swapping their mesh between the full and filling
    /// meshes below is what shows a power as ready or not.
    /// </summary>
    MeshFilter salvoButton;
    MeshFilter blastButton;
    MeshFilter megaButton;
    GUITexture ClonePower, FirePower;
    float SizeofPowers;
    /// <summary>
    /// Meshes copied from the scene objects named button_*_On and button_*_Off, which serve only as
    /// mesh sources for the swaps.
    /// </summary>
    Mesh fullTextureSalvo;
    Mesh fillingTextureSalvo;
    Mesh fullTextureBlast;
    Mesh fillingTextureBlast;
    Mesh fullTextureMega;
    Mesh fillingTextureMega;
    public Texture fullBlast;
    public Texture offBlast;
    /// <summary>
    /// The pause button's material from before the last highlight. AnimateButton puts it back when
    /// the finger lifts.
    /// </summary>
    Material save;
    Moga_ControllerManager mControllerManager;

    /// <summary>
    /// Screen centre in pixels. It is integer-divided before widening to float, so an odd height of
    /// 1081 gives 540, not 540.5.
    /// </summary>
    float scrnCntrY = Screen.height / 2;
    float scrnCntrX = Screen.width / 2;
    /// <summary>
    /// 0 means the salvo cooldown is over. Any other value is the Time.time at which the salvo last
    /// fired. Starting at 1 makes Update run the cooldown branch once the salvo is unlocked, so
    /// with a cloneDuration of 10 the button first shows ready at 11 seconds of game time.
    /// </summary>
    float cloneTimer = 1f;
    /// <summary>
    /// These three flags track whether each button is currently shown as ready. The ready sound and
    /// glow in Update play only on the change from not ready to ready, not on every frame.
    /// </summary>
    bool isSalvoReady = true;
    bool isBlastReady = true;
    bool isMegaReady = true;
    /// <summary>
    /// -56 means no finger. buttonFingerId holds the finger pressing a power button, and while it
    /// is set, touches from other fingers are ignored. blastFingerId records the finger that armed
    /// the blast, and is set to 1 for the e key.
    /// </summary>
    int blastFingerId = -56;
    int buttonFingerId = -56;
    GameObject BlastSound;
    GameObject MegaBlastSound;
    GameObject DTurretSound;
    GameObject ClicksSound;
    GameObject PowerReadyBlastSound;
    GameObject PowerReadySalvoSound;
    /// <summary>
    /// Raw atan2 angle in degrees, from the screen centre to the last FadeIn aim point, before it
    /// is converted to a z rotation.
    /// </summary>
    float aimAngle;

    /// <summary>
    /// With Onoff 1, the button's shared material is saved and a copy with alpha 0.8 is swapped in.
    /// Tinting a copy avoids changing the colour of every object that shares the asset. Any other
    /// value destroys that copy, if it is still on the button, and restores the saved material.
    /// </summary>
    void AnimateButton(GameObject btn, int Onoff)
    {
        if (Onoff == 1)
        {
            save = btn.GetComponent<Renderer>().sharedMaterial;

            Material m = new Material(btn.GetComponent<Renderer>().sharedMaterial);
            m.color = new Color(save.color.r, save.color.g, save.color.b, 0.8f);
            btn.GetComponent<Renderer>().sharedMaterial = m;

        }
        else
        {
            if (btn.GetComponent<Renderer>().sharedMaterial != save)
            {
                Destroy(btn.GetComponent<Renderer>().sharedMaterial);
            }
            btn.GetComponent<Renderer>().sharedMaterial = save;
        }
    }

    /// <summary>
    /// Casts a ray of up to 30 units from the main camera through a screen point and returns the
    /// hit object's name, or an empty string for no hit. Physics raycasts skip disabled colliders,
    /// so a button whose collider is off cannot be pressed by touch.
    /// </summary>
    string RaycastFunct(Vector3 tach)
    {
        RaycastHit Hit;
        Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
        if (Physics.Raycast(ray, out Hit, 30))
        {
            return (Hit.transform.name);
        }
        return (string.Empty);
    }

    /// <summary>
    /// Every object looked up here except the Moga manager must exist under its exact name, because
    /// GetComponent is called on each Find result without a null check.
    /// </summary>
    private void Awake()
    {

        // The gamepad manager is optional. mControllerManager stays null when no object of that
        // name exists.
        if (GameObject.Find("MogaControllerManager(Clone)") != null)
        {
            mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
        }
        ActivePFire = ActivePClone = ActivePMega = false;
        fillingTextureSalvo = GameObject.Find("button_Salvo_Off").GetComponent<MeshFilter>().mesh;
        fullTextureSalvo = GameObject.Find("button_Salvo_On").GetComponent<MeshFilter>().mesh;
        fillingTextureBlast = GameObject.Find("button_Blast_Off").GetComponent<MeshFilter>().mesh;
        fullTextureBlast = GameObject.Find("button_Blast_On").GetComponent<MeshFilter>().mesh;
        fillingTextureMega = GameObject.Find("button_Mega_Off").GetComponent<MeshFilter>().mesh;
        fullTextureMega = GameObject.Find("button_Mega_On").GetComponent<MeshFilter>().mesh;
        // Transform cached once. Start, Update and the coroutines navigate the HUD hierarchy
        // through it by child index, so reordering children changes which objects they move.
        myTransform = transform;
        salvoButton = GameObject.Find("CloneImg").GetComponent<MeshFilter>();
        blastButton = GameObject.Find("FireImg").GetComponent<MeshFilter>();
        megaButton = GameObject.Find("MegaImg").GetComponent<MeshFilter>();
    }

    void Start()
    {
        // Makes sure the blast particle renderer under the cannon starts visible. FireWeaponPower
        // hides it again after each shot.
        myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(1).transform.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;
        ReadyClone = true;
        BlastSound = GameObject.Find("BlastSound");
        MegaBlastSound = GameObject.Find("MegaBlastSound");
        DTurretSound = GameObject.Find("DTurretSound");
        ClicksSound = GameObject.Find("ClicksSound");
        PowerReadySalvoSound = GameObject.Find("PowerReadySalvoSound");
        PowerReadyBlastSound = GameObject.Find("PowerReadyBlastSound");
        // Multi-touch is switched on so Input.touches reports several fingers at once, which the
        // per-finger tracking in Update relies on.
        for (int i = 0; i < myTransform.GetChild(1).GetChildCount(); i++)
        {
            Input.multiTouchEnabled = true;
        }
        Mana = player.GetComponent<PlayerScript>();
        cameraP = GameObject.Find("Main Camera");
        readyWeapon = false;
        ActiveP = false;
        // Outside StoryScene the shared super-power flag starts cleared, and every fire or release
        // path clears it again.
        if (Application.loadedLevelName != "StoryScene")
        {
            PlayerScript.ActiveSupperPower = false;
        }
        Moved = false;
        // cameraSize is the orthographic half-height in world units. The pixel-to-world
        // conversions used throughout depend on it.
        cameraSize = cameraP.GetComponent<Camera>().orthographicSize;

        aspectRatioH = Screen.height / (cameraSize * 2);
        // Screen.width / Screen.height is integer division, so 1920 by 1080 gives 1 and
        // aspectRatioW equals aspectRatioH.
        aspectRatioW = aspectRatioH * (Screen.width / Screen.height);
        // Button size is one seventh of the screen height, again integer-divided: 1080 / 7 = 154
        // pixels.
        SizeofPowers = Screen.height / 7;
        Vector2 DePos;
        // Bottom-right anchor in pixels, inset 10 from the right edge. For 1920 by 1080 this is
        // (1756, 154).
        DePos = new Vector2(Screen.width - SizeofPowers - 10, SizeofPowers);
        systemCharger = superCharger.transform.GetComponent<ParticleSystem>();
        // Converts the anchor to world space by subtracting the screen centre and dividing by
        // pixels per unit. Y is also divided by aspectRatioW. For 1920 by 1080 at size 5: x =
        // (1756 + 77 - 960) / 108 ≈ 8.08 and y = (154 - 45 - 540) / 108 ≈ -3.99.
        myTransform.position = new Vector3(((DePos.x + SizeofPowers / 2) - scrnCntrX) / aspectRatioW, (DePos.y - (Screen.height / 24) - scrnCntrY) / aspectRatioW, 0);
        // Children 0 and 1 sit at the button centre at z -1, nudged by small fixed offsets.
        myTransform.GetChild(0).position = new Vector3(((DePos.x + SizeofPowers / 2) - scrnCntrX) / aspectRatioW, ((DePos.y + SizeofPowers / 2) - scrnCntrY) / aspectRatioW - 0.01f, -1);
        myTransform.GetChild(1).position = new Vector3(((DePos.x + SizeofPowers / 2) - scrnCntrX) / aspectRatioW - 0.013f, ((DePos.y + SizeofPowers / 2) - scrnCntrY) / aspectRatioW - 0.01f, -1);
        // This child is placed at the player's x and y but parked at z -20. FireWeaponPower later
        // sets its z to 0 when a blast fires.
        myTransform.GetChild(1).GetChild(2).transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -20);

        // Salvo and blast start out shown as ready. The unlock checks below switch them back to
        // filling when their values are too low.
        salvoButton.mesh = fullTextureSalvo;
        isSalvoReady = true;
        blastButton.mesh = fullTextureBlast;
        isBlastReady = true;

        // In StoryScene all three powers start locked, because cloneDmg 2 is below 100, iceDmg 2
        // is not above 60 and chargedBlast 0.4 is below 0.5. ActivateSalvo, ActivateBlast and
        // ActiveSuper set values past these thresholds.
        if (Application.loadedLevelName == "StoryScene")
        {
            PlayerScript.cloneDmg = 2;
        }
        if (Application.loadedLevelName == "StoryScene")
        {
            PlayerScript.iceDmg = 2;
            PlayerScript.chargedBlast = 0.4f;
        }

        // The mega blast unlocks at chargedBlast 0.5 or more. A locked button gets a disabled
        // collider, the filling mesh and a stopped, hidden glow.
        if (PlayerScript.chargedBlast < 0.5f)
        {
            megaButton.transform.GetComponent<Collider>().enabled = false;
            megaButton.mesh = fillingTextureMega;
            megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
            megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
            isMegaReady = true;
        }
        else
        {
            megaButton.mesh = fullTextureMega;
            megaButton.transform.GetComponent<Collider>().enabled = true;
        }
        // Counts how many of salvo and blast are unlocked. The mana text and energy bar are shown
        // only if at least one is, and the mega blast does not count here.
        int noOfItems = 2;
        // The salvo unlocks at cloneDmg 100 or more, and the blast at iceDmg above 60. These are
        // the same thresholds Update uses.
        if (PlayerScript.cloneDmg < 100)
        {
            noOfItems--;
            salvoButton.transform.GetComponent<Collider>().enabled = false;
            salvoButton.mesh = fillingTextureSalvo;
            salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
            salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        }
        else
        {
            salvoButton.transform.GetComponent<Collider>().enabled = true;
        }
        if (PlayerScript.iceDmg <= 60)
        {
            noOfItems--;
            blastButton.transform.GetComponent<Collider>().enabled = false;
            blastButton.mesh = fillingTextureBlast;
            blastButton.transform.GetChild(0).GetComponent<Animation>().Stop();
            blastButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        }
        else
        {
            blastButton.transform.GetComponent<Collider>().enabled = true;
        }
        if (noOfItems > 0)
        {
            GameObject.Find("ManaText").GetComponent<Renderer>().enabled = true;
            GameObject.Find("EnergyHolder").transform.GetChild(0).GetComponent<Renderer>().enabled = true;
        }



    }

    /// <summary>
    /// Unlocks the mega blast by raising chargedBlast to 1 and shows its button as ready, whatever
    /// the mana. Update then switches it back to filling on any frame where mana is below 110.
    /// </summary>
    public void ActiveSuper()
    {
        isMegaReady = true;
        PlayerScript.chargedBlast = 1f;
        isMegaReady = true;
        megaButton.gameObject.GetComponent<Collider>().enabled = true;
        megaButton.transform.GetChild(0).GetComponent<Animation>().Play();
        megaButton.mesh = fullTextureMega;
        megaButton.gameObject.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Fires the salvo. In StoryScene it first tells the LevelManager, then waits at least one
    /// frame, plays the turret sound, sends SecondGun to the player and spends 50 mana. Callers set
    /// the cooldown stamp and button state before starting it.
    /// </summary>
    IEnumerator Yea()
    {
        if (Application.loadedLevelName == "StoryScene")
        {
            GameObject.Find("Manager").GetComponent<LevelManager>().SendMessage("ActivatedTurret");
        }
        yield return new WaitForSeconds(0.001f);
        if (BeginScript.soundOn)
        {
            DTurretSound.GetComponent<AudioSource>().Play();
        }
        player.SendMessage("SecondGun");
        Mana.reduceMana(50);
    }

    /// <summary>
    /// Converts a screen position to world offsets from the centre and tests whether it lies
    /// strictly inside a square of half-width tolerance around pos2's x and y. With pos2 at (8, -4)
    /// and tolerance 0.5, posX must fall between 7.5 and 8.5.
    /// </summary>
    bool isInside(Vector3 pos, Vector3 pos2, float tolerance)
    {
        pos = new Vector2(pos.x - scrnCntrX, pos.y - scrnCntrY);
        float posX = pos.x / aspectRatioW;
        float posY = pos.y / aspectRatioH;
        if ((pos2.x - tolerance < posX) && (posX < pos2.x + tolerance) && (pos2.y + tolerance > posY) && (posY > pos2.y - tolerance))
            return (true);
        return (false);
    }

    /// <summary>
    /// Does nothing while LevelManager.ReadySuperWeapon is set. Otherwise it aims the cannon at the
    /// given screen point, waits 0.1 seconds, then fades the cannon's material in from transparent.
    /// </summary>
    IEnumerator FadeIn(Vector2 Newposition)
    {
        if (!LevelManager.ReadySuperWeapon)
        {
            isFading = true;
            myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().enabled = true;
            Vector2 mouseP = Newposition;
            Vector2 pos = new Vector2(mouseP.x - scrnCntrX, mouseP.y - scrnCntrY);
            float posX = pos.x / aspectRatioW;
            float posY = pos.y / aspectRatioH;
            // The camera's y is added before atan2, so the angle is taken relative to the camera
            // position rather than the screen centre.
            float angle = Mathf.Atan2(posY + cameraP.transform.position.y, posX) * Mathf.Rad2Deg;
            aimAngle = angle;
            // Maps atan2 degrees, where 0 points right and 90 points up, to a z rotation where 0
            // points up. Up (90) becomes 0, right (0) becomes 270, and left (180) becomes 90.
            if (angle < 0) angle = 360 + angle;
            if (angle >= 90)
            {
                angle = angle - 90;
            }
            else
                angle = 270 + angle;
            // RotateTowards with a 360-degree step always reaches the target, because two
            // rotations are never more than 180 degrees apart, so this just sets the rotation.
            myTransform.GetChild(1).GetChild(3).rotation = Quaternion.RotateTowards(transform.GetChild(1).GetChild(3).transform.rotation, Quaternion.Euler(0, 0, angle), 360);

            // Rewinds the cannon clip to its start at forward speed, so it replays from the
            // beginning even if a reversed play was left part-way.
            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].time = 0;

            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].speed = 1;
            StartCoroutine(AnimationExtensions.Play(myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>(), "CannonAnim", false, childContext => { }));


            var timeToShowNextElement = Time.time + 0.1f;
            while (Time.time < timeToShowNextElement)
            {
                yield return null;
            }
            // The renderer's own material instance is copied with alpha 0 and swapped in, and the
            // old instance is destroyed so one instance is not leaked per fade.
            Material star = myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().material;
            Material nov = new Material(star);
            nov.color = new Color(nov.color.r, nov.color.g, nov.color.b, 0);
            myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().material = nov;
            Destroy(star);
            // Brings the cannon holder forward from the z -20 where FadeOut parks it.
            myTransform.GetChild(1).GetChild(3).transform.position = new Vector3(0, 0, -0.2f);
            // Alpha rises by 0.025 per step, and each step waits at least one frame because 0.003
            // seconds is shorter than a frame. That makes about 40 frames, roughly two-thirds of a
            // second at 60 fps.
            while (nov.color.a < 1)
            {
                nov.color = new Color(nov.color.r, nov.color.g, nov.color.b, nov.color.a + 0.025f);
                myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().sharedMaterial = nov;
                timeToShowNextElement = Time.time + 0.003f;
                while (Time.time < timeToShowNextElement)
                {
                    yield return null;
                }
            }
            timeToShowNextElement = Time.time + 0.02f;
            while (Time.time < timeToShowNextElement)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Hides the aiming cannon. After 0.1 seconds it stops a running FadeIn, which works because
    /// Update starts FadeIn by its string name. It then swaps in a transparent copy of the material
    /// and hides the renderer. After 0.8 seconds it parks the holder at z -20, and after 0.02
    /// seconds more it clears isFading so aiming can fade in again.
    /// </summary>
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(0.1f);
        StopCoroutine("FadeIn");
        Material star = myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().material;
        Material nov = new Material(star);
        nov.color = new Color(nov.color.r, nov.color.g, nov.color.b, 0);
        myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().enabled = false;
        myTransform.GetChild(1).GetChild(3).GetChild(0).transform.GetComponent<Renderer>().material = nov;
        Destroy(star);
        yield return new WaitForSeconds(0.8f);
        myTransform.GetChild(1).GetChild(3).transform.position = new Vector3(0, 0, -20);
        yield return new WaitForSeconds(0.02f);
        isFading = false;

    }

    void Update()
    {
        // Keyboard salvo: fires on key release with no unlock or mana condition and starts the
        // cooldown from now.
        if (Input.GetKeyUp("q"))
        {
            ReadyClone = false;
            if (Application.loadedLevelName != "StoryScene")
            {
                PlayerScript.ActiveSupperPower = false;
            }
            cloneTimer = Time.time;
            salvoButton.mesh = fillingTextureSalvo;
            isSalvoReady = false;
            salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
            salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;

            StartCoroutine("Yea");
        }
        // Keyboard mega blast: FireSuperWeapon is started directly on w release, with no unlock or
        // mana condition.
        if (Input.GetKeyUp("w"))
        {
            ActivePFire = true;
            charging = Time.time;
            ActiveP = false;
            ReadyClone = false;
            StartCoroutine(FireSuperWeapon(2));
        }
        // Pressing e arms the blast the way a touch on FireImg does, with blastFingerId set to 1.
        if (Input.GetKeyDown("e"))
        {
            readyWeapon = true;
            blastFingerId = 1;

        }
        // While e is held, the cannon follows the mouse each frame. The mega-blast marker and
        // sound are stopped, and the player is held still.
        if (Input.GetKey("e"))
        {
            Moved = true;
            Vector2 mouseP = Input.mousePosition;
            if (!isFading)
            {

                StartCoroutine("FadeIn", (Vector2)Input.mousePosition);
            }
            GameObject.Find("BlastMarker").GetComponent<Animation>().Stop(); if (BeginScript.soundOn)
            {
                MegaBlastSound.GetComponent<AudioSource>().Stop();
            }
            GameObject.Find("BlastMarker").GetComponent<Renderer>().enabled = false;
            Vector2 pos = new Vector2(mouseP.x - scrnCntrX, mouseP.y - scrnCntrY);
            float posX = pos.x / aspectRatioW;
            float posY = pos.y / aspectRatioH;
            // Same angle mapping as in FadeIn: atan2 relative to the camera's y, turned into a z
            // rotation where 0 points up.
            float angle = Mathf.Atan2(posY + cameraP.transform.position.y, posX) * Mathf.Rad2Deg;
            if (angle < 0) angle = 360 + angle;
            if (angle >= 90)
            {
                angle = angle - 90;
            }
            else
                angle = 270 + angle; PlayerScript.DontMove = true;
            myTransform.GetChild(1).GetChild(3).rotation = Quaternion.RotateTowards(transform.GetChild(1).GetChild(3).transform.rotation, Quaternion.Euler(0, 0, angle), 360);
        }
        // Releasing e fires the blast at the mouse position. ActiveP is set true first because
        // FireWeaponPower checks it before its first yield, and that check runs inside
        // StartCoroutine, before ActiveP is cleared again below.
        if (Input.GetKeyUp("e"))
        {
            ActiveP = true;
            ReadyClone = false;
            if (Application.loadedLevelName != "StoryScene")
            {
                PlayerScript.ActiveSupperPower = false;
            }
            // Translate moves this child 20 units along its own z axis.
            myTransform.GetChild(1).GetChild(1).Translate(0, 0, -20);
            if (Application.loadedLevelName == "StoryScene")
            {
                if (!LevelManager.ReadySuperWeapon)
                {
                    StartCoroutine(FireWeaponPower(Input.mousePosition));
                }
            }
            else
            {
                StartCoroutine(FireWeaponPower(Input.mousePosition));
            }

            charging = 0;
            if (Application.loadedLevelName != "StoryScene")
            {
                PlayerScript.ActiveSupperPower = false;
            }
            ActiveP = false;

        }






        // Salvo readiness for the current mana. With at least 50 mana and the cooldown over, it
        // turns ready once, with glow and sound. Below 50 it shows filling and stays not ready.
        if (PlayerScript.cloneDmg >= 100)
        {
            if (Mana.GetMana2() >= 50)
            {
                if (cloneTimer == 0 && !isSalvoReady)
                {
                    isSalvoReady = true;
                    salvoButton.gameObject.GetComponent<Collider>().enabled = true;
                    salvoButton.transform.GetChild(0).GetComponent<Animation>().Play();
                    salvoButton.mesh = fullTextureSalvo;
                    salvoButton.gameObject.GetComponent<Collider>().enabled = true;
                    if (BeginScript.soundOn)
                    {
                        PowerReadySalvoSound.GetComponent<AudioSource>().Play();
                    }
                }
            }
            else
            {
                salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                salvoButton.mesh = fillingTextureSalvo;
                isSalvoReady = false;
            }
        }



        // Blast readiness works the same way at 60 mana: ready with glow and sound when crossing
        // up, filling when below.
        if (PlayerScript.iceDmg > 60)
        {
            if (Mana.GetMana2() >= 60)
            {
                if (!isBlastReady)
                {
                    isBlastReady = true;
                    blastButton.mesh = fullTextureBlast;
                    blastButton.gameObject.GetComponent<Collider>().enabled = true;
                    blastButton.transform.GetChild(0).GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        PowerReadyBlastSound.GetComponent<AudioSource>().Play();
                    }
                }
            }
            else
            {
                blastButton.mesh = fillingTextureBlast;
                isBlastReady = false;
                blastButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                blastButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
            }
        }

        // Mega readiness works the same way at 110 mana. It reuses the salvo ready sound.
        if (PlayerScript.chargedBlast >= (0.5f))
        {
            if (Mana.GetMana2() >= 110)
            {
                if (!isMegaReady)
                {
                    isMegaReady = true;
                    megaButton.gameObject.GetComponent<Collider>().enabled = true;
                    megaButton.transform.GetChild(0).GetComponent<Animation>().Play();
                    megaButton.mesh = fullTextureMega;
                    megaButton.gameObject.GetComponent<Collider>().enabled = true;
                    if (BeginScript.soundOn)
                    {
                        PowerReadySalvoSound.GetComponent<AudioSource>().Play();
                    }
                }
            }
            else
            {
                megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                megaButton.mesh = fillingTextureMega;
                isMegaReady = false;
            }
        }




        // Input and cooldown handling below runs only while not paused. Pausing sets
        // Time.timeScale to 0, which also stops Time.time, so the coroutines' timed waits hold
        // still until play resumes.
        if (!LevelManager.paused)
        {
            if (PlayerScript.cloneDmg >= 100)
            {
                // Salvo cooldown. Once cloneDuration seconds have passed since the stamp, the
                // button turns ready and the stamp resets to 0. Before that it is forced to
                // filling. For example, fired at 30 seconds with a duration of 8, it stays filling
                // until 38 seconds.
                if (cloneTimer != 0)
                {
                    if ((Time.time - cloneTimer) >= PlayerScript.cloneDuration)
                    {
                        if (!isSalvoReady)
                        {
                            isSalvoReady = true;
                            salvoButton.mesh = fullTextureSalvo;
                            salvoButton.transform.GetChild(0).GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                            {
                                PowerReadySalvoSound.GetComponent<AudioSource>().Play();
                            }
                        }
                        cloneTimer = 0;
                    }
                    else
                    {
                        salvoButton.mesh = fillingTextureSalvo;
                        isSalvoReady = false;
                        salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                        salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                    }
                }
            }


            // Escape pauses the game everywhere except StoryScene.
            if (Input.GetKeyUp(KeyCode.Escape) && Application.loadedLevelName != "StoryScene")
            {
                if (BeginScript.soundOn)
                {
                    ClicksSound.GetComponent<AudioSource>().Play();
                }
                Time.timeScale = 0;
                LevelManager.paused = true;
            }

            // Pressing a arms the salvo when it is unlocked, mana is at least 50 and its collider
            // is enabled. That collider is off after a salvo until readiness is restored.
            if (PlayerScript.cloneDmg >= 100 && Input.GetKeyDown("a"))
            {
                Debug.Log(Mana.GetMana2());
                if (Mana.GetMana2() >= 50 && salvoButton.gameObject.GetComponent<Collider>().enabled)
                {
                    ActiveP = true;
                    cloneTimer = 0;
                    ReadyClone = true;
                    PlayerScript.ActiveSupperPower = ReadyClone;
                }
            }
            // The inner if is the whole body of this statement, so a release fires the salvo only
            // with at least 50 mana and an enabled salvo collider. In StoryScene, ReadySuperWeapon
            // must also be clear.
            if (Input.GetKeyUp("a"))
                if (Mana.GetMana2() >= 50 && salvoButton.gameObject.GetComponent<Collider>().enabled)
            {
                if (Application.loadedLevelName == "StoryScene")
                {
                    if (!LevelManager.ReadySuperWeapon)
                    {
                        ReadyClone = false;
                        if (Application.loadedLevelName != "StoryScene")
                        {
                            PlayerScript.ActiveSupperPower = false;
                        }
                        cloneTimer = Time.time;
                        salvoButton.mesh = fillingTextureSalvo;
                        isSalvoReady = false;
                        salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                        salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                        StartCoroutine("Yea");
                    }
                }
                else
                {
                    ReadyClone = false;
                    if (Application.loadedLevelName != "StoryScene")
                    {
                        PlayerScript.ActiveSupperPower = false;
                    }
                    cloneTimer = Time.time;
                    salvoButton.mesh = fillingTextureSalvo;
                    isSalvoReady = false;
                    salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                    salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                    StartCoroutine("Yea");
                }
            }


            // Gamepad input mirrors the touch buttons: Y for the mega blast, B for the blast and X
            // for the salvo. Each arms on press and fires on release under the same unlock, mana
            // and collider conditions.
            if (Moga_Input.isConnected)
            {
                //Pause Button
                if (Moga_Input.GetKeyUp(mControllerManager.p1ButtonStart) || Moga_Input.GetKeyUp(mControllerManager.p1ButtonSelect))
                {
                    Debug.Log("GGGAAAUGGAAA");
                    // Resets the object named cursor to a fixed local position before pausing.
                    GameObject.Find("cursor").transform.localPosition = new Vector3(0, 0, -0.004477978f);
                    if (BeginScript.soundOn)
                    {
                        ClicksSound.GetComponent<AudioSource>().Play();
                    }
                    Time.timeScale = 0;
                    LevelManager.paused = true;
                }

                //Mega Blast Button
                if (PlayerScript.chargedBlast >= (0.5f) && Moga_Input.GetKeyDown(mControllerManager.p1ButtonY) && Mana.GetMana2() >= 110 && megaButton.gameObject.GetComponent<Collider>().enabled)
                {
                    ActivePMega = true;
                    ActiveP = true;
                    PlayerScript.ActiveSupperPower = ActiveP;
                }

                //Blast Button
                if (PlayerScript.iceDmg > 60 && Moga_Input.GetKeyDown(mControllerManager.p1ButtonB) && Mana.GetMana2() >= 60 && blastButton.gameObject.GetComponent<Collider>().enabled)
                {
                    ActiveP = false;
                    ActiveP = true;
                    readyWeapon = true;
                    PlayerScript.ActiveSupperPower = ActiveP;
                    readyWeapon = true;
                }

                //Salvo Button
                if (PlayerScript.cloneDmg >= 100 && Moga_Input.GetKeyDown(mControllerManager.p1ButtonX) && Mana.GetMana2() >= 50 && cloneTimer == 0 && salvoButton.gameObject.GetComponent<Collider>().enabled)
                {
                    ActiveP = true;
                    cloneTimer = 0;
                    ReadyClone = true;
                    PlayerScript.ActiveSupperPower = ReadyClone;
                }

                //Blast Release
                if (PlayerScript.iceDmg > 60 && Moga_Input.GetKeyUp(mControllerManager.p1ButtonB) && Mana.GetMana2() >= 60 && blastButton.gameObject.GetComponent<Collider>().enabled)
                {
                    ReadyClone = false;
                    if (Application.loadedLevelName != "StoryScene")
                    {
                        PlayerScript.ActiveSupperPower = false;
                    }
                    myTransform.GetChild(1).GetChild(1).Translate(0, 0, -20);
                    if (Application.loadedLevelName == "StoryScene")
                    {
                        if (!LevelManager.ReadySuperWeapon)
                        {
                            StartCoroutine(FireWeaponPower(Input.mousePosition));
                        }
                    }
                    else
                    {
                        StartCoroutine(FireWeaponPower(Input.mousePosition));
                    }

                    charging = 0;
                    if (Application.loadedLevelName != "StoryScene")
                    {
                        PlayerScript.ActiveSupperPower = false;
                    }
                    ActiveP = false;
                }

                //Mega Blast Release
                if (PlayerScript.chargedBlast >= (0.5f) && Moga_Input.GetKeyUp(mControllerManager.p1ButtonY) && Mana.GetMana2() >= 110 && megaButton.gameObject.GetComponent<Collider>().enabled)
                {
                    if (Application.loadedLevelName == "StoryScene")
                    {
                        if (Application.loadedLevelName != "StoryScene")
                        {
                            PlayerScript.ActiveSupperPower = false;
                        }
                        megaButton.mesh = fillingTextureMega;
                        megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                        megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                        StartCoroutine("FireSuperWeapon", 1);
                    }
                    else
                    {
                        ReadyClone = false;
                        if (Application.loadedLevelName != "StoryScene")
                        {
                            PlayerScript.ActiveSupperPower = false;
                        }
                        megaButton.mesh = fillingTextureMega;
                        megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                        megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                        StartCoroutine("FireSuperWeapon", 1);
                    }
                }

                //Salvo Release
                if (PlayerScript.cloneDmg >= 100 && Moga_Input.GetKeyUp(mControllerManager.p1ButtonX) && Mana.GetMana2() >= 50 && cloneTimer == 0 && salvoButton.gameObject.GetComponent<Collider>().enabled)
                {
                    if (Application.loadedLevelName == "StoryScene")
                    {
                        if (!LevelManager.ReadySuperWeapon)
                        {
                            ReadyClone = false;
                            if (Application.loadedLevelName != "StoryScene")
                            {
                                PlayerScript.ActiveSupperPower = false;
                            }
                            cloneTimer = Time.time;
                            salvoButton.mesh = fillingTextureSalvo;
                            isSalvoReady = false;
                            salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                            salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                            StartCoroutine("Yea");
                        }
                    }
                    else
                    {
                        ReadyClone = false;
                        if (Application.loadedLevelName != "StoryScene")
                        {
                            PlayerScript.ActiveSupperPower = false;
                        }
                        cloneTimer = Time.time;
                        salvoButton.mesh = fillingTextureSalvo;
                        isSalvoReady = false;
                        salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                        salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                        StartCoroutine("Yea");
                    }
                }
            }

            // Touch handling: a press on a HUD button arms its power and claims that finger, and a
            // release over the same button fires it. Any ended touch then clears the arming flags
            // and the claimed finger.
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    // While a finger holds a power button (buttonFingerId), the other fingers leave its state alone.
                    if (buttonFingerId != -56 && touch.fingerId != buttonFingerId)
                    {
                        continue;
                    }
                    if (touch.phase == TouchPhase.Began)
                    {
                        // pressedOn and clickedOn both start as the name hit on press. Only the
                        // four HUD names are kept in pressedOn, so a press on anything else can
                        // never trigger an action on release.
                        clickedOn = pressedOn = RaycastFunct(touch.position);
                        if (pressedOn == "ButtonPause")
                        {
                            AnimateButton(GameObject.Find(pressedOn), 1);
                        }

                        if (pressedOn != "MegaImg" && pressedOn != "FireImg" && pressedOn != "CloneImg" && pressedOn != "ButtonPause")
                        {
                            pressedOn = string.Empty;
                        }
                        // Each arm check repeats its unlock level and mana cost. A press on a
                        // button whose conditions fail arms nothing, and its release finds
                        // ActiveP, ActivePMega or ReadyClone false.
                        if (PlayerScript.chargedBlast >= (0.5f) && pressedOn == "MegaImg" && Mana.GetMana2() >= 110)
                        {
                            ActivePMega = true;
                            buttonFingerId = touch.fingerId;
                            ActiveP = true;
                            PlayerScript.ActiveSupperPower = ActiveP;
                        }
                        if (PlayerScript.iceDmg > 60 && pressedOn == "FireImg" && Mana.GetMana2() >= 60)
                        {
                            ActiveP = false;
                            buttonFingerId = touch.fingerId;
                            ActiveP = true;
                            readyWeapon = true;
                            PlayerScript.ActiveSupperPower = ActiveP;
                            readyWeapon = true;
                            blastFingerId = touch.fingerId;
                        }
                        if (PlayerScript.cloneDmg >= 100 && pressedOn == "CloneImg" && cloneTimer == 0 && Mana.GetMana2() >= 50)
                        {
                            ActiveP = true;
                            buttonFingerId = touch.fingerId;
                            cloneTimer = 0;
                            ReadyClone = true;
                            PlayerScript.ActiveSupperPower = ReadyClone;
                        }
                    }

                    if (touch.phase == TouchPhase.Ended)
                    {
                        // Fire and clone flags clear on every ended touch, before checking whether
                        // the release landed on the pressed button.
                        ActivePFire = ActivePClone = false;
                        clickedOn = RaycastFunct(touch.position);
                        // An action runs only if the finger lifts over the object it pressed.
                        // Pressing FireImg and lifting over empty space gives an empty clickedOn,
                        // so no blast fires, and the flags below still drop the armed state.
                        if (pressedOn == clickedOn)
                        {
                            if (pressedOn == "ButtonPause")
                            {
                                AnimateButton(GameObject.Find(pressedOn), 2);
                                if (BeginScript.soundOn)
                                {
                                    ClicksSound.GetComponent<AudioSource>().Play();
                                }
                                Time.timeScale = 0;
                                LevelManager.paused = true;
                            }

                            // Fires the blast from the touch point. ActiveP must still be set from
                            // the press, and FireWeaponPower reads it before its first yield.
                            if (clickedOn == "FireImg" && ActiveP)
                            {
                                ReadyClone = false;
                                if (Application.loadedLevelName != "StoryScene")
                                {
                                    PlayerScript.ActiveSupperPower = false;
                                }
                                myTransform.GetChild(1).GetChild(1).Translate(0, 0, -20);
                                if (Application.loadedLevelName == "StoryScene")
                                {
                                    if (!LevelManager.ReadySuperWeapon)
                                    {
                                        StartCoroutine(FireWeaponPower(touch.position));
                                    }
                                }
                                else
                                {
                                    StartCoroutine(FireWeaponPower(touch.position));
                                }

                                charging = 0;
                                if (Application.loadedLevelName != "StoryScene")
                                {
                                    PlayerScript.ActiveSupperPower = false;
                                }
                                ActiveP = false;
                            }

                            // A mega release needs ActivePMega from the press. The button shows
                            // filling at once, and FireSuperWeapon disables its collider after its
                            // 0.5-second wind-up.
                            if (clickedOn == "MegaImg" && ActivePMega)
                            {
                                if (Application.loadedLevelName == "StoryScene")
                                {
                                    if (Application.loadedLevelName != "StoryScene")
                                    {
                                        PlayerScript.ActiveSupperPower = false;
                                    }
                                    megaButton.mesh = fillingTextureMega;
                                    megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                                    megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                                    StartCoroutine("FireSuperWeapon", 1);
                                }
                                else
                                {
                                    ReadyClone = false;
                                    if (Application.loadedLevelName != "StoryScene")
                                    {
                                        PlayerScript.ActiveSupperPower = false;
                                    }
                                    megaButton.mesh = fillingTextureMega;
                                    megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                                    megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                                    StartCoroutine("FireSuperWeapon", 1);
                                }
                            }

                            // A salvo release rechecks the cooldown, the 50 mana and ReadyClone
                            // from the press, then stamps the cooldown with the current time and
                            // starts Yea.
                            if (clickedOn == "CloneImg" && cloneTimer == 0 && Mana.GetMana2() >= 50 && ReadyClone)
                            {
                                if (Application.loadedLevelName == "StoryScene")
                                {
                                    if (!LevelManager.ReadySuperWeapon)
                                    {
                                        ReadyClone = false;
                                        if (Application.loadedLevelName != "StoryScene")
                                        {
                                            PlayerScript.ActiveSupperPower = false;
                                        }
                                        cloneTimer = Time.time;
                                        salvoButton.mesh = fillingTextureSalvo;
                                        isSalvoReady = false;
                                        salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                                        salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                                        StartCoroutine("Yea");
                                    }
                                }
                                else
                                {
                                    ReadyClone = false;
                                    if (Application.loadedLevelName != "StoryScene")
                                    {
                                        PlayerScript.ActiveSupperPower = false;
                                    }
                                    cloneTimer = Time.time;
                                    salvoButton.mesh = fillingTextureSalvo;
                                    isSalvoReady = false;
                                    salvoButton.transform.GetChild(0).GetComponent<Animation>().Stop();
                                    salvoButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
                                    StartCoroutine("Yea");
                                }
                            }
                        }
                        else if (pressedOn == "ButtonPause")
                        {
                            AnimateButton(GameObject.Find(pressedOn), 2);
                        }
                        // Releases the claimed finger so any finger can press a button again, and
                        // clears every arming flag for the next touch.
                        blastFingerId = -7564;
                        buttonFingerId = -56;
                        if (Application.loadedLevelName != "StoryScene")
                        {
                            PlayerScript.ActiveSupperPower = false;
                        }
                        if (Application.loadedLevelName == "StoryScene")
                        {
                            PlayerScript.ActiveSupperPower = false;
                        }
                        ActiveP = readyWeapon = ReadyClone = Moved = ActivePClone = ActivePFire = false;
                    }
                }
            }
            else
            {
                // With no touches at all, the claimed finger is released, so a touch that left
                // without an Ended phase cannot keep other fingers locked out.
                buttonFingerId = -56;
            }
        }
    }

    /// <summary>
    /// Unlocks the salvo by raising cloneDmg to 120, past the 100 threshold, and shows its button
    /// ready. Update switches it back to filling on any frame where mana is below 50.
    /// </summary>
    public void ActivateSalvo()
    {
        PlayerScript.cloneDmg = 120;
        isSalvoReady = true;
        salvoButton.gameObject.GetComponent<Collider>().enabled = true;
        salvoButton.transform.GetChild(0).GetComponent<Animation>().Play();
        salvoButton.mesh = fullTextureSalvo;
        salvoButton.gameObject.GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Clears PlayerScript's static clone flag. No code shown here calls it.
    /// </summary>
    void DestroyClone()
    {
        PlayerScript.clone = false;
    }
    /// <summary>
    /// Unlocks the blast by raising iceDmg to 120, past the 60 threshold, and shows its button
    /// ready. Update switches it back to filling on any frame where mana is below 60.
    /// </summary>
    public void ActivateBlast()
    {
        PlayerScript.iceDmg = 120;
        isBlastReady = true;
        blastButton.mesh = fullTextureBlast;
        blastButton.gameObject.GetComponent<Collider>().enabled = true;
        blastButton.transform.GetChild(0).GetComponent<Animation>().Play();

    }
    //Super
    IEnumerator FireSuperWeapon(int what)
    {
        Moved = false;
        var timeToShowNextElement = Time.time + 0.5f;
        while (Time.time < timeToShowNextElement)
        {
            yield return null;
        }
        ActivePFire = ActiveP = false;
        megaButton.transform.GetChild(0).GetComponent<Animation>().Stop();
        megaButton.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        megaButton.gameObject.GetComponent<Collider>().enabled = false;
        // Each gun's CannonAnim is rewound to time 0 at forward speed, so it plays from the start
        // even after the reversed play at the end of the previous blast.
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>()["CannonAnim"].time = 0;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>()["CannonAnim"].speed = 1;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>()["CannonAnim"].time = 0;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>()["CannonAnim"].speed = 1;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>()["CannonAnim"].time = 0;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>()["CannonAnim"].speed = 1;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>()["CannonAnim"].time = 0;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>()["CannonAnim"].speed = 1;


        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>().Play("CannonAnim");
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>().Play("CannonAnim");
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>().Play("CannonAnim");
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>().Play("CannonAnim");
        StartCoroutine(AnimationExtensions.Play(GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>(), "CannonAnim", false, childContext => { }));
        StartCoroutine(AnimationExtensions.Play(GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>(), "CannonAnim", false, childContext => { }));
        StartCoroutine(AnimationExtensions.Play(GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>(), "CannonAnim", false, childContext => { }));
        StartCoroutine(AnimationExtensions.Play(GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>(), "CannonAnim", false, childContext => { }));
        megaButton.mesh = fillingTextureMega;
        megaButton.gameObject.GetComponent<Collider>().enabled = false;
        // The mega sound starts 0.7 seconds into its clip.
        MegaBlastSound.GetComponent<AudioSource>().time = 0.7f;
        if (Application.loadedLevelName == "StoryScene")
        {
            GameObject.Find("Manager").GetComponent<LevelManager>().SendMessage("ActivatedSuper");
        }
        if (BeginScript.soundOn)
        {
            MegaBlastSound.GetComponent<AudioSource>().Play();
        }
        // Started by name, so FadeOut can stop a FadeIn begun from held e.
        StartCoroutine("FadeOut");
        ReadyClone = false;
        GameObject.Find("BlastMarker").GetComponent<Animation>().Play("Charged");
        systemCharger.transform.position = player.transform.position;
        systemCharger.Play();
        timeToShowNextElement = Time.time + 1;
        while (Time.time < timeToShowNextElement)
        {
            yield return null;
        }
        Camera.main.GetComponent<Animation>().Play("SuperBlast");
        systemCharger.Stop();
        ActiveP = false;
        if (Application.loadedLevelName != "StoryScene")
        {
            PlayerScript.ActiveSupperPower = false;
        }
        readyWeapon = false;
        Moved = false;
        ActivePMega = ActivePFire = ActivePClone = false;
        PlayerScript.DontMove = false;
        // Every Enemy-tagged object except those named Cannon gets SuperIce. Names containing
        // other or DoplerPrefab are skipped while PlayerScript.waitImMirroring is set.
        // DontRequireReceiver lets objects without a handler ignore it.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy.name != "Cannon")
                if (enemy.name.Contains("other") || enemy.name.Contains("DoplerPrefab"))
                {
                    if (!PlayerScript.waitImMirroring)
                    {
                        enemy.BroadcastMessage("SuperIce", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    enemy.BroadcastMessage("SuperIce", SendMessageOptions.DontRequireReceiver);
                }
        }
        GameObject.Find("BlastMarker").GetComponent<Animation>().Play("Out");
        isMegaReady = false;
        // For 0.3 seconds this child carries the SuperIce tag, then goes back to Ice. Anything
        // that checks its tag during that window sees the mega version.
        transform.GetChild(1).GetChild(1).gameObject.tag = "SuperIce";
        // Mana is spent 1.5 seconds after the sequence starts, so Update's readiness checks before
        // then still see the old amount.
        Mana.reduceMana(110);
        transform.GetChild(1).GetChild(0).transform.position = player.transform.position;
        transform.GetChild(1).GetChild(0).transform.GetComponent<ParticleSystem>().Play();
        timeToShowNextElement = Time.time + 0.3f;
        while (Time.time < timeToShowNextElement)
        {
            yield return null;
        }
        transform.GetChild(1).GetChild(1).gameObject.tag = "Ice";
        timeToShowNextElement = Time.time + 0.00001f;
        while (Time.time < timeToShowNextElement)
        {
            yield return null;
        }

        // Sets each gun clip to its end and to speed -1, so Play runs it backwards to the rest
        // pose.
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>()["CannonAnim"].time = GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>()["CannonAnim"].length;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>()["CannonAnim"].speed = -1;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>()["CannonAnim"].time = GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>()["CannonAnim"].length;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>()["CannonAnim"].speed = -1;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>()["CannonAnim"].time = GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>()["CannonAnim"].length;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>()["CannonAnim"].speed = -1;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>()["CannonAnim"].time = GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>()["CannonAnim"].length;
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>()["CannonAnim"].speed = -1;

        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(0).GetComponent<Animation>().Play("CannonAnim");
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(1).GetComponent<Animation>().Play("CannonAnim");
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(2).GetComponent<Animation>().Play("CannonAnim");
        GameObject.Find("SuperWeaponGunsHolder").transform.GetChild(3).GetComponent<Animation>().Play("CannonAnim");
        if (Application.loadedLevelName != "StoryScene")
        {
            PlayerScript.ActiveSupperPower = false;
        }
        timeToShowNextElement = Time.time + 1;
        while (Time.time < timeToShowNextElement)
        {
            yield return null;
        }
        timeToShowNextElement = Time.time + 1;
        while (Time.time < timeToShowNextElement)
        {
            yield return null;
        }
        // Restores each button only if its unlock and mana conditions hold after the 110 spent.
        // The salvo also needs its cooldown over. Update handles any later changes.
        if (PlayerScript.iceDmg > 60 && Mana.GetMana2() >= 60)
        {
            blastButton.mesh = fullTextureBlast;
            blastButton.gameObject.GetComponent<Collider>().enabled = true;
            blastButton.transform.GetChild(0).GetComponent<Animation>().Play();
            blastButton.gameObject.GetComponent<Collider>().enabled = true;
        }

        if (Mana.GetMana2() >= 110)
        {
            megaButton.mesh = fullTextureMega;
            megaButton.gameObject.GetComponent<Collider>().enabled = true;
            megaButton.transform.GetChild(0).GetComponent<Animation>().Play();
            megaButton.gameObject.GetComponent<Collider>().enabled = true;
        }
        if (PlayerScript.cloneDmg >= 100 && Mana.GetMana2() >= 50 && cloneTimer == 0)
        {
            salvoButton.mesh = fullTextureSalvo;
            salvoButton.transform.GetChild(0).GetComponent<Animation>().Play();
            salvoButton.gameObject.GetComponent<Collider>().enabled = true;
        }
    }

    //SemiBlast
    IEnumerator FireWeaponPower(Vector2 tpos)
    {
        blastButton.transform.GetChild(0).GetComponent<Animation>().Stop();
        blastButton.mesh = fillingTextureBlast;
        blastButton.gameObject.GetComponent<Collider>().enabled = false;
        PlayerScript.DontMove = false;
        ActivePFire = ActivePClone = false;
        GameObject.Find("BlastMarker").GetComponent<Animation>().Stop();
        if (BeginScript.soundOn)
        {
            MegaBlastSound.GetComponent<AudioSource>().Stop();
        }
        GameObject.Find("BlastMarker").GetComponent<Renderer>().enabled = false;
        // Starts the cannon fade-out together with the shot, and it is stopped only by its own
        // timing.
        StartCoroutine("FadeOut");


        readyWeapon = false;
        if (Application.loadedLevelName == "StoryScene")
        {
            GameObject.Find("Manager").GetComponent<LevelManager>().SendMessage("ActivatedBlastOn");
        }
        Mana.reduceMana(60);
        Moved = false;
        myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].time = 0;
        myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].speed = 1;
        StartCoroutine(AnimationExtensions.Play(myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>(), "CannonAnim", false, childContext => { }));
        // True on every shown call, because each caller starts this with ActiveP set. The check
        // runs before the caller clears ActiveP, since StartCoroutine runs this body up to its
        // first yield immediately.
        if (ActiveP)
        {
            yield return new WaitForSeconds(0.35f);
            ActiveP = false;
            if (Application.loadedLevelName != "StoryScene")
            {
                PlayerScript.ActiveSupperPower = false;
            }
            Vector2 pos = new Vector2(tpos.x - scrnCntrX, tpos.y - scrnCntrY);
            float posX = pos.x / aspectRatioW;
            float posY = pos.y / aspectRatioH;
            float angle = Mathf.Atan2(posY + cameraP.transform.position.y, posX) * Mathf.Rad2Deg;
            if (angle < 0) angle = 360 + angle;
            if (angle >= 90)
            {
                angle = angle - 90;
            }
            else
                angle = 270 + angle;
            // From here on, the angle is the player's own z rotation, which replaces the value
            // computed from tpos. That is the rotation given to the cannon and the angle sent to
            // the enemies.
            angle = player.transform.eulerAngles.z;
            // Particle start rotation in radians, offset by -45 degrees from the negated angle. A
            // player rotation of 90 gives -135 degrees, about -2.356 radians.
            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(1).transform.GetComponent<ParticleSystem>().startRotation = (-angle + 45 - 90) * Mathf.Deg2Rad;
            // Stops any running FadeIn before moving the cannon holder to z 0, so the fade cannot
            // move it back to -0.2.
            StopCoroutine("FadeIn");
            myTransform.GetChild(1).GetChild(3).transform.position = new Vector3(0, 0, 0);
            myTransform.GetChild(1).GetChild(3).rotation = Quaternion.Euler(0, 0, angle);
            Quaternion.RotateTowards(transform.GetChild(1).GetChild(3).transform.rotation, Quaternion.Euler(0, 0, angle), 360);

            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(1).transform.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;
            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(1).transform.GetComponent<ParticleSystem>().Play();

            // Sets the cannon clip to its end at speed -1, so it plays back to the start after
            // firing.
            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].time = myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].length;
            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>()["CannonAnim"].speed = -1;
            myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetComponent<Animation>().Play("CannonAnim");

            if (BeginScript.soundOn)
            {
                BlastSound.GetComponent<AudioSource>().Play();
            }
            // Brings this child from its parked z of -20 to 0, keeping its x and y.
            myTransform.GetChild(1).GetChild(2).transform.position = new Vector3(myTransform.GetChild(1).GetChild(2).transform.position.x, myTransform.GetChild(1).GetChild(2).transform.position.y, 0);
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            {

                enemy.BroadcastMessage("RegularBlast", angle, SendMessageOptions.DontRequireReceiver);
            }
            yield return new WaitForSeconds(0.00001f);
        }

        yield return new WaitForSeconds(0.71f);

        myTransform.GetChild(1).GetChild(3).GetChild(0).GetChild(1).transform.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;

        yield return new WaitForSeconds(1f);
        // Restores the blast button only if at least 60 mana remain, the cost of the next blast.
        // Otherwise Update restores it once mana reaches 60.
        if (Mana.GetMana2() >= 60)
        {
            blastButton.mesh = fullTextureBlast;
            blastButton.transform.GetChild(0).GetComponent<Animation>().Play();
            blastButton.gameObject.GetComponent<Collider>().enabled = true;
        }
    }
}
