/*
 * Runs a boss enemy in three parts: a left arm, a right arm and a body, each with its own hit
 * points, while lifePoints is kept as their sum plus one. SetVariables caches child parts and
 * scene objects and scales stats by LevelManager.Level. The MotherShipStuff coroutine then loops:
 * while an arm survives it runs SpawnHelpers, which opens the arms to damage and releases five
 * waves of three enemy types, and once both arms are gone it fires the cannon through FireWeapon.
 * Move follows cubic Bezier segments from DefPath while an arm lives, and afterwards drives
 * straight passes across the screen, broken up by Hurl, Bite and runAway2. The string vurnable,
 * rewritten by these coroutines, decides in ChildCollision and ASD which part a hit can damage.
 * MirrorImage, setLots and SpeedFunk create clones of the ship that have only a body.
 */
using UnityEngine;
using System.Collections;

public class MothershipScript : EnemyScript {

/// <summary>
/// Names of the parts that can take damage right now. ChildCollision and ASD test it with Contains,
/// so the value "leftSide1rightSide1" set by SpawnHelpers opens both arms at once, and an empty
/// value opens none.
/// </summary>
string vurnable = string.Empty;
public GameObject WeaponPrefab;
GameObject BossSteamSound;
GameObject DingSound;
GameObject BossMusic;

/// <summary>
/// The Cannon child; FireWeapon and Bite shoot by emitting one particle from its ParticleEmitter.
/// </summary>
GameObject weap;
ParticleSystem SteamRight;
ParticleSystem SteamLeft;
/// <summary>
/// Separate hit points for the left arm, right arm and body. ASD, ChildCollision and setLots set a
/// part to 0 when it dies and rebuild lifePoints from the three.
/// </summary>
float lifePointsL;
float lifePointsR;
float lifePointsB;
/// <summary>
/// Routes for swarmers (path1 to path8) and copters (pathC1 to pathC4). SpawnHelpers picks one of
/// each by the quadrant the active spawner sits in.
/// </summary>
public GameObject path1;
public GameObject path2;
public GameObject path3;
public GameObject path4;
public GameObject path5;
public GameObject path6;
public GameObject path7;
public GameObject path8;
public GameObject pathC1;
public GameObject pathC2;
public GameObject pathC3;
public GameObject pathC4;
/// <summary>
/// Scene paths found by name in SetVariables. Before each charger is released, SpawnHelpers turns
/// one of them to face away from the origin and moves its first anchor onto a spawner.
/// </summary>
GameObject pathChargL;
GameObject pathChargR;
/// <summary>
/// Templates for the helpers SpawnHelpers releases each wave: smallennemy as the swarmer,
/// biggerennemy as the copter, and Chargerennemy as the charger, which SpawnMinions also uses.
/// </summary>
public GameObject smallennemy;
public GameObject biggerennemy;
/// <summary>
/// spawnL and spawnR give the spawn position and rotation. spn1 and spn2 hold the same children and
/// are the references that get destroyed when an arm dies.
/// </summary>
Transform spawnR;
Transform spawnL;
Renderer SpawnerLeft;
Renderer SpawnerRight;
/// <summary>
/// Index of the next DefPath segment for GetNewPoints. A value of -1 means the ship is still flying
/// to the first segment's start point rather than along a curve.
/// </summary>
int currentPoint = -1;
/// <summary>
/// Particle effects that MirrorImage and setLots play and stop around the creation of clones.
/// </summary>
public ParticleSystem Poz;
public ParticleSystem Poz2;
/// <summary>
/// The part struck by the latest damaging hit. AnimateHit uses it to pick which renderers flash,
/// and it is cleared when that part is destroyed.
/// </summary>
string What = string.Empty;
bool life90;
bool life60;
bool life30;
/// <summary>
/// Number of straight passes Move makes before a Hurl. It grows by one after every Hurl, so the
/// first cycle has two passes, the next has three, and so on.
/// </summary>
int actionRepeatCount = 2;
/// <summary>
/// Target of the current straight pass in Move. The value Vector3.back * -723, which is (0, 0,
/// 723), marks that no pass is under way.
/// </summary>
public Vector3 Goal = Vector3.back * -723;
/// <summary>
/// Set by MotherShipStuff before it starts FireWeapon and cleared at the end of FireWeapon;
/// MotherShipStuff waits on it so that shots don't overlap.
/// </summary>
bool firing = true;
public GameObject Chargerennemy;
public GameObject Dopler;
ParticleSystem StunedAnim2;
/// <summary>
/// Once this is set, Move places the ship off screen every frame and calls Destroyy instead of
/// moving.
/// </summary>
bool runAway;
Transform spn1;
Transform spn2;
public bool dontDuplicate;
/// <summary>
/// True on copies prepared by setLots. Such copies skip the music fades and lose their body at once
/// in ASD.
/// </summary>
public bool isImage;
/// <summary>
/// Speed saved by MirrorImage so that it can restore it after the fast spawn phase; SpeedFunk also
/// stores the clone's capped speed here.
/// </summary>
float OldSpeed;
/// <summary>
/// Shared between the swarmer and charger steps of SpawnHelpers; it keeps its previous value when a
/// spawner child is missing.
/// </summary>
float angle;
/// <summary>
/// Set while SpawnHelpers runs. Move halts Bezier movement while it is true, and MotherShipStuff
/// waits for it to clear.
/// </summary>
bool stop;
/// <summary>
/// Anchors of the current Bezier segment, taken by GetNewPoints from the four children of one
/// DefPath segment.
/// </summary>
Transform StartP, ControlP, ControlP2, EndP;
/// <summary>
/// Cached anchor coordinates plus the curve state. BezierTime runs from 0 to 1 along one segment,
/// and CurveX/CurveY hold the latest point that Move computed.
/// </summary>
float StartX, StartY, ControlX, ControlY,ControlX2, ControlY2, EndX, EndY, CurveX, CurveY, BezierDistance, BezierTime, OneMinus;
/// <summary>
/// Copy of the gun flash material made in SetVariables. The flash coroutines change its alpha and
/// assign it back to GunFlash after every change.
/// </summary>
Material Flash;
/// <summary>
/// Material whose alpha ChargeSpawn ramps up; ChargeSpawn replaces it with the glow renderer's own
/// material before using it.
/// </summary>
Material Flash2;
/// <summary>
/// originalMat2 is the assaultBot model's base material, cached in SetVariables. AnimateHit builds
/// tinted copies from it and puts it back when a flash ends.
/// </summary>
Material originalMat1, originalMat2;
// The arms' hit copy: they may start with a material of their own, so this tells the copy.
Material sideMat;
Renderer GunFlash;
public GameObject Dirigible;
/// <summary>
/// This object's own MothershipScript, fetched in SetVariables and passed to setLots as the
/// original that clones copy their state from.
/// </summary>
MothershipScript skripta;
public int imageNumber;
int actionRepeatCurrent;
/// <summary>
/// Set only by READI; Move's armless behaviour waits on it.
/// </summary>
bool readyToStart;
/// <summary>
/// Set by Hurl and cleared by runAway2. While it is true, Move neither starts nor continues a
/// straight pass.
/// </summary>
bool dontMove;
bool sombool;
/// <summary>
/// Set by Move once both arms are dead and never cleared in this class; it switches Move from path
/// following to straight passes for good.
/// </summary>
bool movingCrazy;
float stunTajmer;
/// <summary>
/// Objects whose renderers setLots hides on a clone.
/// </summary>
public GameObject in1;
public GameObject in2;
/// <summary>
/// Alternate route that setLots gives to about four in ten clones.
/// </summary>
public GameObject DefPath2;
/// <summary>
/// The ship a clone was made from, set by setLots when asImage is true.
/// </summary>
public MothershipScript parent;


    /// <summary>
    /// Tints the last hit part for a hit flash. A val of -1 puts the base material back; any other
    /// val builds a copy with colour 5 - 20 * val per channel, so val 0 gives 5, 0.1 gives 3 and
    /// 0.25 gives 0. What selects which arm is tinted. An empty What does nothing, and any other
    /// value, such as "BodyHead", tints the assaultBot model.
    /// </summary>
    public override void AnimateHit(float val)
    {
        if (What == string.Empty) { } else
            if (What == "leftSide1")
            {
                // The previous tinted copy is destroyed before a new one is made, but only while
                // the arm still wears it, so copies don't pile up over repeated calls.
                if (myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodyBackLeft").GetComponent<Renderer>().sharedMaterial == sideMat)
                {
                    Destroy(sideMat);
                }
                if (val != -1)
                {
                    Material hitMat = new Material(originalMat);
                    sideMat = hitMat;
                    float brightness = 5f - 20 * val;
                    hitMat.SetColor("_Color", new Color(brightness, brightness, brightness, 1f));
                    myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodyBackLeft").GetComponent<Renderer>().material = hitMat;
                    myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodySideLeft").GetComponent<Renderer>().material = hitMat;
                }
                else
                {
                    // Both arm pieces go back to originalMat, the body's base material, and not to
                    // a material of their own.
                    myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodyBackLeft").GetComponent<Renderer>().material = originalMat;
                    myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodySideLeft").GetComponent<Renderer>().material = originalMat;
                }
            }
            else
                if (What == "rightSide1")
                {
                    if (myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodyBackRight").GetComponent<Renderer>().sharedMaterial == sideMat)
                    {
                        Destroy(sideMat);
                    }
                    if (val != -1)
                    {
                        Material hitMat = new Material(originalMat);
                        sideMat = hitMat;
                        float brightness = 5f - (20) * val;
                        hitMat.SetColor("_Color", new Color(brightness, brightness, brightness, 1f));
                        myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodyBackRight").GetComponent<Renderer>().material = hitMat;
                        myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodySideRight").GetComponent<Renderer>().material = hitMat;
                    }
                    else
                    {
                        myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodyBackRight").GetComponent<Renderer>().material = originalMat;
                        myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodySideRight").GetComponent<Renderer>().material = originalMat;
                    }
                }
                else
                {
                    // Any material on assaultBot other than its cached base is a tinted copy from
                    // an earlier call, so it is destroyed before being replaced.
                    if (myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().sharedMaterial != originalMat2)
                    {
                        Destroy(myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().sharedMaterial);
                    }
                    if (val != -1)
                    {
                        Material hitMat = new Material(originalMat2);
                        float brightness = 5f - (20) * val;
                        hitMat.SetColor("_Color", new Color(brightness, brightness, brightness, 1f));
                        myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().material = hitMat;
                    }
                    else
                    {
                        myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().material = originalMat2;
                    }
                }
    }


    //-------------------------
    public  void SuperIceM()
    {
        // Delays the ice damage in ASD by one second. The hit lands on whatever parts are open
        // when the delay ends, not on those open when the blast was fired.
        Invoke("ASD", 1f);
    }

    /// <summary>
    /// Applies the ice blast. A real ship takes iceDmg * chargedBlast on every open part listed in
    /// vurnable, so during SpawnHelpers both arms take the full amount. A clone loses its body
    /// outright.
    /// </summary>
    void ASD()
    {
        if (!isImage)
        {
            SpawnerLeft.enabled = false;
            SpawnerRight.enabled = false;
            if (vurnable != string.Empty)
            {
                // For example, iceDmg 40 with chargedBlast 2.5 deals 100 damage to each open part.
                float ispravanDMG = 1f * PlayerScript.iceDmg * PlayerScript.chargedBlast;

                // The lifePointsL > 0 test skips an arm that is already gone. The FindChild check
                // makes sure SpawnL still exists before its position is read.
                if (vurnable.Contains("leftSide1") && lifePointsL > 0)
                {
                    lifePointsL -= ispravanDMG;
                    if (lifePointsL <= 0 && myTransform.FindChild("SpawnL") != null) {
                        // When this kill leaves both arms dead, the ship's speed is set to 2 and
                        // Transformation starts.
                        if (lifePointsR <= 0)
                        {
                            Speed = 2f;
                            StartCoroutine("Transformation");
                        }
                        lifePointsL = 0f;
                        expPreff.transform.position = myTransform.FindChild("SpawnL").position;
                        if (vurnable.Contains("leftSide1"))
                        {
                            What = string.Empty;
                        }
                        SpawnerLeft.enabled = false;
                        SpawnerRight.enabled = false;
                        // Removing SpawnL along with the arm is what the FindChild("SpawnL")
                        // checks here and in SpawnHelpers detect.
                        Destroy(spn1.gameObject);
                        Destroy(myTransform.FindChild("BAM1_group").FindChild("leftSide1").gameObject);
                        Destroy(Instantiate(expPreff), 5);
                    }
                }

                if (vurnable.Contains("rightSide1") && lifePointsR > 0)
                {
                    lifePointsR -= ispravanDMG;
                    if (lifePointsR <= 0 && myTransform.FindChild("SpawnR") != null) {
                        if (lifePointsL <= 0)
                        {
                            Speed = 2f;
                            StartCoroutine("Transformation");
                        }
                        lifePointsR = 0f;
                        expPreff.transform.position = myTransform.FindChild("SpawnR").position;
                        if (vurnable.Contains("rightSide1"))
                        {
                            What = string.Empty;
                        }
                        SpawnerLeft.enabled = false;
                        SpawnerRight.enabled = false;
                        Destroy(spn2.gameObject);
                        Destroy(myTransform.FindChild("BAM1_group").FindChild("rightSide1").gameObject);
                        Destroy(Instantiate(expPreff), 5);
                    }
                }

                if (vurnable.Contains("BodyHead"))
                {
                    lifePointsB -= ispravanDMG;
                    // A dead body hides the assaultBot model and removes BodyHead from BAM1_group,
                    // which counts toward Move's check for an empty group.
                    if (lifePointsB <= 0)
                    {
                        SpawnerLeft.enabled = false;
                        SpawnerRight.enabled = false;
                        myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
                        lifePointsB = 0f;
                        expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
                        if (vurnable.Contains("BodyHead"))
                        {
                            What = string.Empty;
                        }
                        Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject);
                        Destroy(Instantiate(expPreff), 5);


                    }
                }
                // The total is the three parts plus one, so it stays at 1 or more even with every
                // part at zero; for example, L 0, R 0 and B 250 give 251.
                lifePoints = (lifePointsL + lifePointsR + lifePointsB + 1);
            }
        }
        else
        {
            // A clone loses its whole body to one ice blast, whatever the damage.
            lifePoints -= lifePoints;
            lifePointsB = 0f;
            myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
            expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
            if (What == "BodyHead")
            {
                What = string.Empty;
            }
            StopCoroutine("ChargeSpawn");
            Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject);
            if (BeginScript.soundOn) {ExplosionSound.GetComponent<AudioSource>().Play();}
            Destroy(Instantiate(expPreff), 5);
            // setLots zeroed the clone's arms and the body is now 0, so the total becomes 1 and
            // the bar shrinks to 1 / startLife of its width.
            lifePoints = (lifePointsL + lifePointsR + lifePointsB + 1);
            if (enemyHealth != null && startLife != 0 && enemyHealth.GetChild(0) != null)
            {
                // Clamp01 keeps the bar's scale within 0 to 1, while the texture scale gets the
                // raw ratio.
                enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
            }

        }
    }
    //-------------------------

    public override void StartCorutines()
    {
        // Restarts the main loop, then plays each arm animation backwards from its end and holds
        // it there. idle0 is skipped when vurnable is exactly "leftSide1" and idle1 when it is
        // exactly "rightSide1"; with the combined "leftSide1rightSide1" both are reversed.
        StartCoroutine("MotherShipStuff");
        if (vurnable != "leftSide1")
        {
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].speed = -1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].length;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle0");
        }
        if (vurnable != "rightSide1")
        {
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].speed = -1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].length;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle1");
        }
        // An open body stays open, while any arm vulnerability is closed.
        if (vurnable != "BodyHead")
        {
            vurnable = string.Empty;
        }

    }

    /// <summary>
    /// Blinks the gun flash through alpha 0.4, 0.5 and 0.9, one step every 0.05 s, and never ends
    /// by itself; FireWeapon stops it by name after the charge time.
    /// </summary>
    IEnumerator ChargeFlash()
    {
        GunFlash.enabled = true;
        Flash.color = new Color(1, 1, 1, 0.1f);
        GunFlash.sharedMaterial = Flash;
        while (true)
        {
            Flash.color = new Color(1, 1, 1, 0.4f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.5f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Turns on the collider of BAM1_group's first child. Only if the glow is off does it also
    /// enable the glow and fade its alpha up to 1 in five 0.05 s steps. SpawnHelpers starts one of
    /// these per wave, so later calls find the glow lit and only touch the collider.
    /// </summary>
    IEnumerator ChargeSpawn(Renderer glow)
    {
        myTransform.FindChild("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;
        if (!glow.GetComponent<Renderer>().enabled) { 
            glow.enabled = true;
            // Renderer.material gives this glow its own material instance, so the ramp doesn't
            // change the shared asset.
            Flash2 = glow.material;
            Flash2.color = new Color(1, 1, 1, 0.1f);
            glow.sharedMaterial = Flash2;
            Flash2.color = new Color(1, 1, 1, 0.2f);
            glow.sharedMaterial = Flash2;
            yield return new WaitForSeconds(0.05f);
            Flash2.color = new Color(1, 1, 1, 0.4f);
            glow.sharedMaterial = Flash2;
            yield return new WaitForSeconds(0.05f);
            Flash2.color = new Color(1, 1, 1, 0.6f);
            glow.sharedMaterial = Flash2;
            yield return new WaitForSeconds(0.05f);
            Flash2.color = new Color(1, 1, 1, 0.8f);
            glow.sharedMaterial = Flash2;
            yield return new WaitForSeconds(0.05f);
            Flash2.color = new Color(1, 1, 1, 1f);
            glow.sharedMaterial = Flash2;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Cross-fades to the boss music. MusicRegular drops by 0.5 per second until its volume reads
    /// exactly 0, then MusicBoss rises by 0.25 per second to 1; from full and silent that takes
    /// about 2 s and then 4 s. Both objects are looked up by name at every step.
    /// </summary>
    IEnumerator FadeInOut()
    {
        while (GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume != 0)
        {
            GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume -= 0.5f* Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        while (GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume < 1)
        {
            GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume += 0.25f * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Reverse cross-fade at the same rates: MusicBoss goes down first, then MusicRegular comes up.
    /// </summary>
    IEnumerator FadeInOut2()
    {
        while (GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume != 0)
        {
            GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume -= 0.5f * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        while (GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume < 1)
        {
            GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume += 0.25f * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Caches child parts and scene objects and sets stats from LevelManager.Level. When isImage is
    /// already true, hit points, the music fade and the collider setup are skipped.
    /// </summary>
    protected override void SetVariables() {
        skripta = (MothershipScript)myTransform.GetComponent("MothershipScript");
        StunedAnim2 = myTransform.FindChild("Stuned2").transform.GetComponent<ParticleSystem>();
        SpawnerLeft = myTransform.FindChild("spawn_glowL").GetComponent<Renderer>();
        SpawnerRight = myTransform.FindChild("spawn_glowR").GetComponent<Renderer>();
        PlayerScript.Boss = true;
        if (!isImage)
        {
            StartCoroutine("FadeInOut");
        }
        pathChargL = GameObject.Find("PathMotherL");
        pathChargR = GameObject.Find("PathMotherR");
        spawnL = myTransform.FindChild("SpawnL");
        spawnR = myTransform.FindChild("SpawnR");
        SteamRight = myTransform.FindChild("SteamRight").transform.GetComponent<ParticleSystem>();
        SteamLeft = myTransform.FindChild("SteamLeft").transform.GetComponent<ParticleSystem>();
        BossMusic = GameObject.Find("MusicBoss");
        BossSteamSound = GameObject.Find("BossSteamSound");
        DingSound = GameObject.Find("DingSound");
        GunFlash = myTransform.FindChild("Flash").GetComponent<Renderer>();
        // Flash is a copy, so the alpha changes made by the flash coroutines stay on this ship.
        Flash = new Material(GunFlash.sharedMaterial);
        Flash2 = new Material(SpawnerRight.sharedMaterial);
        pointValue = 100;
        WeaponDmg = 00 + LevelManager.Level;
        // Level 20 gives a Speed of 1.3. The same division by 40 sets the faster armless speed of
        // 2 + Level / 40 in MotherShipStuff.
        Speed = 0.8f + (LevelManager.Level / 40f);
        if (!isImage)
        {
            // Level 10 gives 1001 per arm and 2500 for the body, so startLife is 4502; runAway2
            // and the health bar measure against this value.
            lifePointsL = 1 + LevelManager.Level * 100;
            lifePointsR = 1 + LevelManager.Level * 100;
            lifePointsB = 1500 + LevelManager.Level * 100;
            lifePoints = lifePointsB + lifePointsL + lifePointsR;
            startLife = lifePoints;
            hitDmg = 2;
            myTransform.GetComponent<Collider>().enabled = true;
        }



        // With currentPoint still at -1, this only picks the first segment's start point, the spot
        // Move flies to before any curve begins.
        GetNewPoints();
        // Base materials are read here, before any hit flash can replace them.
        originalMat = myTransform.FindChild("BAM1_group").FindChild("BodyHead").GetComponent<Renderer>().sharedMaterial;
        originalMat2 = myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().sharedMaterial;
        spn1 = myTransform.Find("SpawnL");
        spn2 = myTransform.Find("SpawnR");
        StartCoroutine("MotherShipStuff");
        weap = this.myTransform.FindChild("Cannon").gameObject;
        textPos = new Vector3(0.6f, 3.82f, -5.251973f);
        if (!isImage)
        {
            this.myTransform.GetComponent<Collider>().enabled = true;
            this.myTransform.FindChild("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;

        }
    }

    /// <summary>
    /// Lets Move begin the armless passes and hides the FullHP bar.
    /// </summary>
    void READI()
    {
        readyToStart = true;
        FullHP.gameObject.SetActive(false);
    }


    /// <summary>
    /// After 2 s, releases 3 + Level / 20 chargers from the ship's position, spaced 1 to 3.1 s
    /// apart. The division is integer, so level 45 gives 5. Move stops this coroutine when a pass
    /// reaches its Goal, so a short pass can cut the count.
    /// </summary>
    IEnumerator SpawnMinions()
    {
        yield return new WaitForSeconds(2);
        int spawned = 0;
        while (spawned < (3 + (LevelManager.Level / 20)))
        {
            GameObject nov = Instantiate(Chargerennemy);
            nov.transform.position = myTransform.position;
            nov.GetComponent<ChargerScript>().chargerL = true;
            nov.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
            nov.transform.FindChild("Particle System2").GetComponent<ParticleSystem>().Play();


            spawned++;
            yield return new WaitForSeconds(Random.Range(1f, 3.1f));
        }

    }

    /// <summary>
    /// A stand-off attack. The ship appears at x = ±7 on the centre line, rotated 90° on the left
    /// and 270° on the right, slides to x = ±5 at Speed, waits 100 frames and then starts Bite.
    /// dontMove keeps Move from steering it meanwhile, and runAway2, started here, is what ends the
    /// attack.
    /// </summary>
    IEnumerator Hurl()
    {
        // The FullHP bar and the restored colour and scale undo what an earlier runAway2 left
        // behind.
        FullHP.gameObject.SetActive(true);
        FullHP.transform.localPosition = new Vector3(0.0177f, 1.01f, -0.3229f);
        Effects.GetComponent<Renderer>().material.color = Color.white;
        myTransform.localScale = Vector3.one;
        dontMove = true;
        float helpY = 0;
        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 7;
        Vector3 newPosition = new Vector3(helpX, helpY, 0);
        myTransform.position = newPosition;
        
        myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 90 : 270);
        
        // Goal is set to the far side while dontMove holds. Once runAway2 clears dontMove, Move
        // carries the ship there as an ordinary pass.
        Goal = new Vector3(-helpX, helpY, 0);
        GetComponent<Collider>().enabled = false;
        StartCoroutine("runAway2");
        // The loop ends once |x| is 5 or less; starting from 7 at Speed 2, that takes about one
        // second.
        while (Mathf.Abs(myTransform.position.x) > 5)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, (Vector3.right * 5 * Mathf.Sign(helpX)), Speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        float x = 0;
        while (x < 100)
        {
            yield return new WaitForEndOfFrame();
            x++;
        }
        StartCoroutine("Bite");
    }
    /// <summary>
    /// Fires three shots per cycle, each a cannon particle emitted at the flash peak. A cycle
    /// spends about 0.49 s in waits and then pauses a frame plus 1 s. It loops until runAway2 stops
    /// it by name.
    /// </summary>
    IEnumerator Bite()
    {
        while (true)
        {
            GunFlash.enabled = true;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.3f);
            GunFlash.sharedMaterial = Flash;
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.3f);
            GunFlash.sharedMaterial = Flash;
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.3f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0f);
            GunFlash.sharedMaterial = Flash;
            GunFlash.enabled = false;

            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Waits until the ship has lost a quarter of startLife since Hurl began, for example 1125.5 of
    /// 4502. If the ship is still alive, it ends Hurl and Bite, frees Move, and shrinks the ship
    /// and darkens Effects by 0.03 every two frames to about 0.7.
    /// </summary>
    IEnumerator runAway2()
    {
        // lifeVal is a snapshot, so damage taken before Hurl does not count toward the quarter.
        float lifeVal = lifePoints;
        while ((lifeVal - lifePoints) < startLife * (1f/4f))
        {
            yield return null;
        }
        if (lifePoints > 0)
        {
            myTransform.GetComponent<Collider>().enabled = false;
            FullHP.gameObject.SetActive(false);
            StopCoroutine("Hurl");
            StopCoroutine("Bite");
            dontMove = false;
            float fade = 1f;
            Effects.GetComponent<Renderer>().material.color = Color.white;
            while (fade > 0.7f)
            {
                Effects.GetComponent<Renderer>().material.color = new Color(fade, fade, fade, 1f);
                myTransform.localScale = Vector3.one * fade;
                fade -= 0.03f;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Per-frame steering. With both arms dead it runs the cycle of passes and Hurls. Otherwise it
    /// follows DefPath, either flying to the first start point or stepping along the current Bezier
    /// segment. The ship's end is detected here, when BAM1_group runs out of children.
    /// </summary>
    public override void Move()
    {

        if (lifePointsL <= 0 && lifePointsR <= 0)
        {
            movingCrazy = true;
            if (readyToStart)
            {
                if (!dontMove)
                {
                    // A Goal other than (0, 0, 723) means a pass is in progress. MoveTowards lands
                    // exactly on Goal when it is within one step, which ends the pass, stops
                    // SpawnMinions and resets Goal.
                    if (Goal != (Vector3.back * -723))
                    {
                        if (!sombool)
                        {
                            myTransform.position = Vector3.MoveTowards(myTransform.position, Goal, Speed * Time.deltaTime);
                            if (myTransform.position == Goal)
                            {
                                Debug.Log("End" + Goal);
                                StopCoroutine("SpawnMinions");
                                Goal = Vector3.back * -723;
                            }
                        }

                    }
                    else
                    {
                        // actionRepeatCurrent counts passes. When it reaches actionRepeatCount, a
                        // Hurl replaces the next pass and the limit grows, giving 2 passes, a
                        // Hurl, 3 passes, a Hurl, and so on.
                        if (actionRepeatCount != actionRepeatCurrent)
                        {
                            actionRepeatCurrent++;


                            Vector3 newPosition;

                            // A roll of 0 to 4, half of the cases, gives a horizontal pass; 5 to 9
                            // gives a vertical one.
                            int roll = Random.Range(0, 10);
                            if (roll < 5)
                            {
                                // Horizontal pass: it starts at x = ±10 with y = ±2.2 to 4.2 and
                                // runs to the mirrored x, for example from (10, -3, 0) to (-10,
                                // -3, 0), with the collider off for the whole pass.
                                float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                                float helpY = (Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.2f, 4.2f);
                                newPosition = new Vector3(helpX, helpY, 0);
                                myTransform.position = newPosition;
                                myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 90 : 270);
                                Goal = new Vector3(-helpX, helpY, 0);
                                StartCoroutine("SpawnMinions");
                                Debug.Log("st" + Goal);
                                Debug.Log("st" + Goal);
                                GetComponent<Collider>().enabled = false;

                            }
                            else
                            {
                                // Vertical pass: the same random values are used with their roles
                                // swapped. The ship starts at y = ±10 with x = ±2.5 to 5 and runs
                                // to the mirrored y, rotated 180° when it starts below the centre.
                                float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                                float helpY = (Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.5f, 5f);
                                newPosition = new Vector3(helpY, helpX, 0);
                                myTransform.position = newPosition;
                                myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 180 : 00);
                                Goal = new Vector3(helpY, -helpX, 0);
                                StartCoroutine("SpawnMinions");
                                Debug.Log("st" + Goal);
                                GetComponent<Collider>().enabled = false;
                            }
                        }
                        else
                        {
                            Debug.Log("hurrrl");
                            actionRepeatCount++;
                            actionRepeatCurrent = 0;
                            StartCoroutine("Hurl");
                            // StartCoroutine runs Hurl up to its first yield before returning, so
                            // Hurl's collider disable happens first and this line leaves the
                            // collider enabled.
                            GetComponent<Collider>().enabled = true;
                        }
                    }
                }
            }




        }
        // Once BAM1_group has no children left, the ship leaves: all coroutines stop, and a
        // non-clone fades the music back.
        if (myTransform.FindChild("BAM1_group").GetChildCount() <= 0)
        {
            runAway = true;
            StopAllCoroutines();
            if (!isImage)
            {
                StartCoroutine("FadeInOut2");
            }
        }
        if (runAway)
        {
            GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume = 0;
            GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume = 1;
            // The ship is moved to (0, 9, 20), so the y test that follows passes at once and
            // Destroyy is called in the same frame.
            myTransform.position = new Vector3(0, 9, 20);
            if (myTransform.position.y == 9)
            {
                Destroyy();
            };
            StopCoroutine("MotherShipStuff");
        }
        else
            if (!movingCrazy)
            {

                if (freezed)
                {
                    StopCoroutine("MotherShipStuff");
                }

                if (!LevelManager.paused)
                {
                    // Without a path, the ship creeps toward the origin.
                    if (DefPath == null)
                    {
                        myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed * Time.deltaTime);
                        // Takes the polar angle of the position, puts it in the range 0 to 360 and
                        // turns it by -90°: (0, 5) gives 0°, (5, 0) gives 270° and (-5, 0) gives
                        // 90°. This points the ship's local up axis away from the origin.
                        // RotateTowards with a 360° limit sets the rotation outright.
                        float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                        if (angle < 0) { angle = 360 + angle; } if (angle >= 90) { angle = angle - 90; } else { angle = 270 + angle; }
                        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
                    }
                    else
                        if (currentPoint == -1)
                        {
                            // Flies straight to the first start point. On arrival, currentPoint
                            // becomes 0 and GetNewPoints loads segment 0, after which the Bezier
                            // branch takes over.
                            myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed * Time.deltaTime);
                            if (myTransform.position == StartP.position)
                            {
                                currentPoint = 0;
                                GetNewPoints();
                            }
                            float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                            if (angle < 0) { angle = 360 + angle; } if (angle >= 90) { angle = angle - 90; } else { angle = 270 + angle; }
                            myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
                        }
                        else
                            if (!stop)
                            {


                                // Advances along the curve in small steps of deltaTime² × Speed
                                // until the new point is at least Speed × deltaTime - 0.005 from
                                // the ship, so the ship covers about one frame's distance whatever
                                // the curve's parameter speed. At Speed 1 and deltaTime 0.02, each
                                // step adds 0.0004 to BezierTime and the target distance is 0.015.
                                // When that target is 0 or below, as with Speed 0 during
                                // MirrorImage, the loop runs once.
                                bool tooClose = true;
                                while (tooClose)
                                {
                                    BezierTime = BezierTime + Time.deltaTime * Speed * Time.deltaTime;
                                    // Passing 1 restarts BezierTime at 0 on the next segment from
                                    // GetNewPoints, which wraps back to the first segment after
                                    // the last.
                                    if (BezierTime >= 1)
                                    {
                                        BezierTime = 0;
                                        GetNewPoints();
                                    }
                                    OneMinus = 1 - BezierTime;
                                    // Cubic Bezier: (1-t)³·P0 + 3(1-t)²t·P1 + 3(1-t)t²·P2 + t³·P3,
                                    // the same formula calculateDistance samples.
                                    CurveX = (Mathf.Pow(OneMinus, 3) * StartX) + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlX2 + Mathf.Pow(BezierTime, 3) * EndX;
                                    CurveY = (Mathf.Pow(OneMinus, 3) * StartY) + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlY2 + Mathf.Pow(BezierTime, 3) * EndY;
                                    float curvedDistance = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));
                                    if (curvedDistance < Speed * Time.deltaTime - 0.005f) { tooClose = true; }
                                    else { tooClose = false; }
                                }

                                // The heading is worked out from the position before this frame's
                                // move.
                                float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                                if (angle < 0) { angle = 360 + angle; } if (angle >= 90) { angle = angle - 90; } else { angle = 270 + angle; }

                                myTransform.position = new Vector3(CurveX, CurveY, 0);
                                myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
                                
                            
                            }
                }
                else
                {
                    StopCoroutine("FireWeapon");
                }
            }
    }



    /// <summary>
    /// Creates four clones. With hits ignored and colliders off, the ship stands still playing
    /// crazyAnim for about 1.4 s. It then runs at 47 times its speed while it instantiates copies
    /// of itself 0.4, 0.4 and 0.2 s apart and hands each one to setLots. After DopplerSpawn
    /// finishes, it restores its speed and colliders, and 1 to 3 s later it fires and opens its
    /// body again.
    /// </summary>
    IEnumerator MirrorImage()
    {
        // ChildCollision ignores all hits while waitImMirroring is set.
        PlayerScript.waitImMirroring = true;
        vurnable = string.Empty;
        OldSpeed = Speed;
        Flash.color = new Color(1, 1, 1, 0.0f);
        GunFlash.sharedMaterial = Flash;
        yield return new WaitForSeconds(1f);
        StopCoroutine("FireWeapon");
        Flash.color = new Color(1, 1, 1, 0.0f);
        myTransform.GetComponent<Collider>().enabled = false;
        myTransform.FindChild("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = false;
        GunFlash.sharedMaterial = Flash;
        Speed = 0;
        myTransform.FindChild("Holder").GetComponent<Animation>().Play("crazyAnim");
        Poz.Play();
        yield return new WaitForSeconds(1f);
        imageNumber = 4;
        yield return new WaitForSeconds(0.4f);
        Poz.Stop();
        // Between copies the original runs at 47 times its old speed, and each copy takes the
        // curve state and currentPoint the original has at that moment.
        Speed = OldSpeed*47;
        
        GameObject image = Instantiate(myTransform.gameObject);
        // setLots receives skripta, this ship's own component, as the original to copy from.
        image.GetComponent<MothershipScript>().setLots(currentPoint, true, skripta);
        yield return new WaitForSeconds(0.4f);
        image = Instantiate(myTransform.gameObject);
        image.GetComponent<MothershipScript>().setLots(currentPoint, true, skripta);
        yield return new WaitForSeconds(0.4f);
        image = Instantiate(myTransform.gameObject);
        image.GetComponent<MothershipScript>().setLots(currentPoint, true, skripta);
        yield return new WaitForSeconds(0.2f);
        image = Instantiate(myTransform.gameObject);
        image.GetComponent<MothershipScript>().setLots(currentPoint, true, skripta);
        yield return new WaitForSeconds(0.2f);
        Poz2.Play();
        myTransform.FindChild("Holder").GetComponent<Animation>().Stop();
        myTransform.FindChild("Holder").GetComponent<Animation>().Play("DopplerSpawn");
        Speed = OldSpeed;
        // Both yields wait at least a frame, so the check runs about every 0.01 s or more slowly.
        while (myTransform.FindChild("Holder").GetComponent<Animation>().IsPlaying("DopplerSpawn"))
        {
            yield return null;
            yield return new WaitForSeconds(0.01f);
        }
        myTransform.GetComponent<Collider>().enabled = true;
        myTransform.FindChild("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;
        // Random.Range with int bounds excludes the upper one, so this waits 1, 2 or 3 s.
        yield return new WaitForSeconds(Random.Range(1, 4));
        StartCoroutine("FireWeapon");
        vurnable = "BodyHead";
        PlayerScript.waitImMirroring = false;
        yield return new WaitForSeconds(Random.Range(1, 4));
        vurnable = "BodyHead";
    }


    /// <summary>
    /// Main loop. After a 4 s start, each cycle waits 2 to 3 s and then, unless the ship is frozen
    /// or stunned, runs SpawnHelpers while any arm lives, or the cannon once both are gone. It then
    /// closes all parts and rests for 7 s.
    /// </summary>
    IEnumerator MotherShipStuff()
    {
        yield return new WaitForSeconds(4);

        while (true)
        {
            yield return new WaitForSeconds(Random.Range(2, 3f));

            if (!freezed && !stunned)
            {
                // With both arms gone, the body opens and speed rises to 2 + Level / 40, for
                // example 2.5 at level 20.
                if (lifePointsR <= 0 && lifePointsL <= 0) {
                    vurnable = "BodyHead";
                    Speed = 2f + (LevelManager.Level / 40f);
                }

                if (lifePointsR > 0 || lifePointsL > 0) {
                    // SpawnHelpers sets stop before its first yield, so the wait below sees it
                    // already true. The wait lasts until SpawnHelpers or FireWeapon clears it.
                    StartCoroutine("SpawnHelpers");
                    while (stop)
                    {
                        yield return null;
                        yield return new WaitForSeconds(0.01f);
                    }
                    // Int bounds, so this waits 3, 4 or 5 s.
                    yield return new WaitForSeconds(Random.Range(3, 6));
                }
                else
                {
                    // firing is cleared at the end of FireWeapon, so this loop waits through the
                    // whole charge, the shot and the 1 s recovery.
                    firing = true;
                    StartCoroutine("FireWeapon");
                    while (firing)
                    {
                        yield return new WaitForSeconds(0.01f);
                        yield return null;
                    }
                }
            }
            // Whatever part was open is closed here, including when the cycle was skipped because
            // of freeze or stun.
            vurnable = string.Empty;
            yield return new WaitForSeconds(7);
            yield return new WaitForSeconds(0.00001f);
        }
    }

    /// <summary>
    /// Charges for 1 to 2.5 s with the blinking flash, hides the flash, and shoots one cannon
    /// particle unless the ship is scrambled. After 1 s it clears stop and then firing. A scrambled
    /// ship still goes through the charge and the waits, but doesn't shoot.
    /// </summary>
    IEnumerator FireWeapon()
    {
        StartCoroutine("ChargeFlash");
        yield return new WaitForSeconds(Random.Range(1, 2.5f));
        StopCoroutine("ChargeFlash");
        Flash.color = new Color(1, 1, 1, 0);
        GunFlash.sharedMaterial = Flash;
        if (!scrambled)
        {
            weap.GetComponent<ParticleEmitter>().Emit(1);
        }
        
        yield return new WaitForSeconds(1);
        stop = false;
        yield return new WaitForSeconds(0.0001f);
        firing = false;
    }

    /// <summary>
    /// Clears both freeze and stun after forlong seconds.
    /// </summary>
    IEnumerator StunCo(int forlong)
    {
        yield return new WaitForSeconds(forlong);
        freezed = stunned = false;
    }





    /// <summary>
    /// Receives a hit on a child part. who[0] is the part's name and who[1] the source: "Player"
    /// scales damage by the player's stats, and any other source deals 1. Open parts take damage,
    /// and a hit on the body after both arms are gone opens it and counts. Any other hit only plays
    /// the ding.
    /// </summary>
    void ChildCollision(string[] who)
    {
        if (!PlayerScript.waitImMirroring)
        {
            // Contains lets the combined value "leftSide1rightSide1" match either arm.
            if (vurnable.Contains(who[0]))
            {
                hiteffect = Time.time;
                What = who[0];
            
                float dmg = 1f;
                if (who[1] == "Player")
                {
                    float cloneFactor = 1f;
                    if (BeginScript.soundOn) { HittingSound.GetComponent<AudioSource>().Play();}
                    if (PlayerScript.clone)
                    {
                        // A player clone deals cloneDmg percent; for example, 50 gives a factor of
                        // 0.5.
                        cloneFactor = PlayerScript.cloneDmg / 100f;
                    }
                    // Random.Range(1, 100) yields 1 to 99, so a GetCritical() of 25 gives a
                    // critical on 25 of 99 rolls. A critical doubles the damage: getDmg 10, factor
                    // 0.5 and scatter 1 give 5 normally and 10 on a critical.
                    int roll = Random.Range(1, 100);
                    if (PlayerScript.GetCritical() >= roll)
                    {
                        dmg = (PlayerScript.getDmg()) * 2 * cloneFactor * PlayerScript.GetScater();
                        criticaltext.transform.position = transform.position;
                        Instantiate(criticaltext);
                    }
                    else
                    {			
                        dmg = PlayerScript.getDmg() * cloneFactor * PlayerScript.GetScater();
                    }
                    roll = Random.Range(1, 100);
                   
                   
                }

                hiteffectshield = false;
                if (What == "leftSide1")
                {
                    // An arm death here also turns off that side's glow and stops ChargeSpawn. If
                    // the other arm is already at 0, Speed becomes 2 and Transformation starts.
                    lifePointsL -= dmg;
                    if (lifePointsL <= 0)
                    {
         
                        if (lifePointsR <= 0)
                        {
                            Speed = 2f;
                            StartCoroutine("Transformation");
                        }
                        lifePointsL = 0f;
                        expPreff.transform.position = myTransform.FindChild("SpawnL").position;
                        // With What cleared after the part is destroyed, AnimateHit no longer
                        // looks for the destroyed arm's renderers.
                        if (What == "leftSide1")
                        {
                            What = string.Empty;
                        }
                        Destroy(spn1.gameObject);
                        StopCoroutine("ChargeSpawn");
                        SpawnerLeft.enabled = false;
                        Destroy(myTransform.FindChild("BAM1_group").FindChild("leftSide1").gameObject);
                        if (BeginScript.soundOn) {ExplosionSound.GetComponent<AudioSource>().Play();}
                        Destroy(Instantiate(expPreff), 5);
                        SpawnerLeft.GetComponent<Renderer>().enabled = false;
           
                    }
                }

                if (What == "rightSide1")
                {
                    lifePointsR -= dmg;
                    if (lifePointsR <= 0)
                    {
                        if (lifePointsL <= 0)
                        {
                            Speed = 2f;
                            StartCoroutine("Transformation");
                        }
                        lifePointsR = 0f;
                        expPreff.transform.position = myTransform.FindChild("SpawnR").position;
                        if (What == "rightSide1")
                        {
                            What = string.Empty;
                        }
                        Destroy(spn2.gameObject);
                        StopCoroutine("ChargeSpawn");
                        SpawnerRight.enabled = false;
                        Destroy(myTransform.FindChild("BAM1_group").FindChild("rightSide1").gameObject);
                        if (BeginScript.soundOn) {ExplosionSound.GetComponent<AudioSource>().Play();}
                        Destroy(Instantiate(expPreff), 5);
                        SpawnerRight.GetComponent<Renderer>().enabled = false;
         
                    }
                }

                if (What == "BodyHead")
                {
                    lifePointsB -= dmg;
                    if (lifePointsB <= 0)
                    {
               
                        lifePointsB = 0f;
                        myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
                        expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
                        if (What == "BodyHead")
                        {
                            What = string.Empty;
                        }
                        StopCoroutine("ChargeSpawn");
                        Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject);
                        if (BeginScript.soundOn) {ExplosionSound.GetComponent<AudioSource>().Play();}
                        Destroy(Instantiate(expPreff), 5);
                 
                    }
                }
                // The total is rebuilt from the parts plus one after every hit. For example, 0 + 0
                // + 800 + 1 = 801 of a 4502 start shows the bar at about 0.18.
                lifePoints = (lifePointsL + lifePointsR + lifePointsB + 1);
                if (enemyHealth != null && startLife != 0 && enemyHealth.GetChild(0) != null)
                {
                    enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                    enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
                }
            }
            else
                if (lifePointsL <= 0 && lifePointsR <= 0 && who[0] == "BodyHead")
                {
                    vurnable = "BodyHead";
                    Speed = 2f + (LevelManager.Level / 40f);

                    hiteffect = Time.time;
                    What = who[0];
	 
                    float dmg = 1f;
                    if (who[1] == "Player")
                    {
                        float cloneFactor = 1f;
                        if (BeginScript.soundOn) { HittingSound.GetComponent<AudioSource>().Play(); }
                        if (PlayerScript.clone) { cloneFactor = PlayerScript.cloneDmg / 100f; }
                        int roll = Random.Range(1, 100);
                        if (PlayerScript.GetCritical() >= roll)
                        {
                            dmg = (PlayerScript.getDmg()) * 2 * cloneFactor * PlayerScript.GetScater();
                            criticaltext.transform.position = transform.position;
                            Instantiate(criticaltext);
                        }
                        else
                        {
                            dmg = PlayerScript.getDmg() * cloneFactor * PlayerScript.GetScater();
                        }
                        roll = Random.Range(1, 100);
                    }



                    hiteffectshield = false;
                    if (What == "leftSide1")
                    {
                        lifePointsL -= dmg;
                        if (lifePointsL <= 0)
                        {
                            if (lifePointsR <= 0 && lifePointsL <= 0) {
                                Debug.Log(11111);
                                GameObject.Find("TransformBamToDoppler").GetComponent<Animation>().Play();
                            }
                            
                            lifePointsL = 0f;
                            expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("leftSide1").position;
                            Destroy(spn1.gameObject);
                            Destroy(myTransform.FindChild("BAM1_group").FindChild("leftSide1").gameObject);
                            Destroy(Instantiate(expPreff), 5);
                        }
                    }
                    if (What == "rightSide1")
                    {
                        lifePointsR -= dmg;
                        if (lifePointsR <= 0)
                        {
                            if (lifePointsR <= 0 && lifePointsL <= 0)
                            {
                                Debug.Log(11111);
                                GameObject.Find("TransformBamToDoppler").GetComponent<Animation>().Play();
                            }
                           
                            lifePointsR = 0f;
                            expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("rightSide1").position;
                            Destroy(spn2.gameObject);
                            Destroy(myTransform.FindChild("BAM1_group").FindChild("rightSide1").gameObject);
                            Destroy(Instantiate(expPreff), 5);

                        }
                    }
                    if (What == "BodyHead")
                    {
                        lifePointsB -= dmg;
                        if (lifePointsB <= 0)
                        {
                            lifePointsB = 0f;
                            myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
                            expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
                            Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject);
                            Destroy(Instantiate(expPreff), 5);
                        }
                    }
                    lifePoints = (lifePointsL + lifePointsR + lifePointsB + 1);
                    if (enemyHealth != null && startLife != 0 && enemyHealth.GetChild(0) != null)
                    {
                        enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                        enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
                    }
                }
                else if(BeginScript.soundOn){DingSound.GetComponent<AudioSource>().Play();}
        }
    }



    /// <summary>
    /// Turns a freshly instantiated copy into a clone. It sets speed to 0 until SpeedFunk runs,
    /// plays DopplerSpawn, hides the renderers of in1, in2 and BodyHead, opens only the body, and
    /// copies the original's curve position, start and end anchors, and hit points. Arm hit points
    /// are zeroed, so Move and MotherShipStuff treat the clone as armless from the start.
    /// </summary>
    public void setLots(int point, bool asImage, MothershipScript original)
    {

        Poz.Stop();
        Speed = 0;
        myTransform.FindChild("Holder").GetComponent<Animation>().Play("DopplerSpawn");
        in1.GetComponent<Renderer>().enabled = false;
        in2.GetComponent<Renderer>().enabled = false;
        myTransform.FindChild("BAM1_group").FindChild("BodyHead").GetComponent<Renderer>().enabled = false;
        vurnable = "BodyHead";
        currentPoint = point;
        isImage = asImage;

        if (asImage)
        {
            parent = original;
        }

        OneMinus = original.OneMinus;
        CurveX = original.CurveX;
        CurveY = original.CurveY;
        BezierTime = original.BezierTime;
        BezierDistance = original.BezierDistance;
        StartX = original.StartX;
        StartY = original.StartY;
        StartP = original.StartP;
        EndX = original.EndX;
        EndY = original.EndY;
        EndP = original.EndP;


        lifePoints = original.lifePoints;
        startLife = original.startLife;

        lifePointsL = lifePointsR = 0;
        // Range(0, 10) > 5 holds for 6 to 9, so 4 clones in 10 switch to DefPath2 and set
        // Colission.
        if (Random.Range(0, 10) > 5)
        {
            DefPath = DefPath2;
            Colission = true;
        }



        myTransform.GetComponent<Collider>().enabled = true;
        Poz2.Play();
        // The clone's own bar starts at the original's ratio; for example, 2000 of 4502 gives
        // about 0.44.
        myTransform.FindChild("fullHP").FindChild("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
        myTransform.FindChild("fullHP").FindChild("HealthHolder").GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
        StartCoroutine("SpeedFunk");
        myTransform.GetComponent<Collider>().enabled = true;
        myTransform.FindChild("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;


    }

    /// <summary>
    /// After DopplerSpawn ends, sets the clone's speed to 2.1 + Level / 25, capped at 5: level 50
    /// gives 4.1, and level 80 would give 5.3 and is capped. It keeps that value in OldSpeed and
    /// starts firing.
    /// </summary>
    IEnumerator SpeedFunk()
    {
        while (myTransform.FindChild("Holder").GetComponent<Animation>().IsPlaying("DopplerSpawn"))
        {
            yield return null;
            yield return new WaitForSeconds(0.01f);
        }
        Speed = 2.1f + (LevelManager.Level / 25f);
        OldSpeed = Speed = Mathf.Clamp(Speed, 0, 5);
        StartCoroutine("FireWeapon");
    }

    /// <summary>
    /// Calls Destroyy and drops two copies of Dirigible at (0, 7, 0).
    /// </summary>
    IEnumerator Transformation()
    {
        Destroyy();
        GameObject tempObj = Instantiate(Dirigible);
        tempObj.transform.position = Vector3.up * 7;
        tempObj = Instantiate(Dirigible);
        tempObj.transform.position = Vector3.up * 7;
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// On any particle hit, checks whether the ship has no children left. Unlike the check in Move,
    /// this counts the ship's direct children, not BAM1_group's.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
         if (myTransform.childCount == 0)
        {
            runAway = true;
            if (!isImage)
            {
                StartCoroutine("FadeInOut2");
            }
        }
    }

    /// <summary>
    /// Copies the x and y of the four anchors into floats, which Move's curve formula reads at
    /// every step, then measures the segment.
    /// </summary>
    void SetPoints()
    {
        StartX = StartP.position.x; StartY = StartP.position.y;
        EndX = EndP.position.x; EndY = EndP.position.y;
        ControlX = ControlP.position.x; ControlY = ControlP.position.y;
        ControlX2 = ControlP2.position.x; ControlY2 = ControlP2.position.y;
        calculateDistance();

    }

    /// <summary>
    /// Loads the next path segment. Each child of DefPath is one segment, whose children 0 to 3 are
    /// the start, first control, second control and end. With currentPoint at -1 only the start of
    /// segment 0 is taken; otherwise segment currentPoint is loaded and the index advances, so with
    /// 3 segments the order is 0, 1, 2, 0 and so on.
    /// </summary>
    void GetNewPoints()
    {
        if (DefPath != null)
        {
            if (currentPoint == -1)
            {
                StartP = DefPath.transform.GetChild(0).GetChild(0);
            }
            else
            {

                // An index at or past the last segment wraps to 0, which also covers a path that
                // has fewer segments than before.
                if (DefPath.transform.childCount <= currentPoint) { currentPoint = 0; }
                StartP = DefPath.transform.GetChild(currentPoint).GetChild(0);
                ControlP = DefPath.transform.GetChild(currentPoint).GetChild(1);
                ControlP2 = DefPath.transform.GetChild(currentPoint).GetChild(2);
                EndP = DefPath.transform.GetChild(currentPoint).GetChild(3);
                SetPoints();
                currentPoint++;

            }
        }
    }

    /// <summary>
    /// Approximates the current segment's length by summing 20 straight chords between 21 evenly
    /// spaced curve points. For a start of (0,0), controls at (2,0) and (8,0) and an end of (10,0),
    /// the curve runs straight and the sum is 10.
    /// </summary>
    float calculateDistance()
    {
        float t;
        int i, n;
        float x1, y1, x2, y2;
        float dist = 0, partdist, dx, dy;
        x1 = y1 = 0;        // unnecessary but just to tell compiler these are initialized
        n = 20;         // number of line segments for Bezier curve
        for (i = 0; i <= n; i++)
        {
            t = (float)i / (float)n;    // t for the bezier spline: 0 <= t <= 1
            x2 = Mathf.Pow(1 - t, 3) * StartX + 3 * Mathf.Pow(1 - t, 2) * t * ControlX
                + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2 + Mathf.Pow(t, 3) * EndX;
            y2 = Mathf.Pow(1 - t, 3) * StartY + 3 * Mathf.Pow(1 - t, 2) * t * ControlY
                + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2 + Mathf.Pow(t, 3) * EndY;
            if (i > 0)
            {
                dx = x2 - x1; dy = y2 - y1; dist += Mathf.Sqrt(dx * dx + dy * dy);
            }
            x1 = x2; y1 = y2;           // save present x and y for next loop
        }
        return (dist);
    }

    /// <summary>
    /// Sets DefPath; it matches the "SetPath" message name that SpawnHelpers sends to the enemies
    /// it spawns.
    /// </summary>
    void SetPath(GameObject path)
    {
        DefPath = path;
    }

    /// <summary>
    /// Runs one spawning phase. It sets stop at once, waits 1 s, plays the forward animation and
    /// steam for each living arm, then releases five waves about 1.2 s apart, each a swarmer, a
    /// charger and a copter from one spawner. After 7 to 10 s it reverses the arm animations,
    /// closes all parts, clears stop and turns both glows off.
    /// </summary>
    IEnumerator SpawnHelpers()
    {
        // Set before the first yield, so MotherShipStuff's wait and Move's halt take effect
        // immediately.
        stop = true;
        GameObject pathCopter = pathC1;
        GameObject path = path1;
        float Number = Random.Range(0f, 10f);
        yield return new WaitForSeconds(1);


        if (lifePointsR > 0)
        {

            // idle0 and SteamRight go with the right arm, idle1 and SteamLeft with the left. They
            // play on separate layers so that both animations can run at once.
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].speed = 1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].time = 0;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].layer = 1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle0");
            SteamRight.Play();

        }



        if (lifePointsL > 0)
        {
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].speed = 1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].time = 0;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].layer = 2;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle1");
            SteamLeft.Play();
        }
        if (BeginScript.soundOn) { BossSteamSound.GetComponent<AudioSource>().Play(); }
        int i = 0;
        while (i < 5)
        {
            // Waves pause while the ship is stunned or frozen.
            while (stunned || freezed)
            {
                yield return null;
            }
            // Number picks the side, with values above 5 meaning the right spawner. A dead left
            // arm forces 6 to 10 and a dead right arm forces 0 to 4, so only the living side
            // spawns. If both were dead, the right-arm check, coming last, would decide.
            Number = Random.Range(0f, 10f);


            if (lifePointsL <= 0)
            {
                Number = Random.Range(6f, 10f);
            }
            if (lifePointsR <= 0)
            {
                Number = Random.Range(0f, 4f);
            }


            Vector3 spawnPosition = myTransform.position;
            Quaternion spawnRotation = myTransform.rotation;
            if (Number > 5)
            {
                if (vurnable == string.Empty)
                {
                    if (BeginScript.soundOn) { BossSteamSound.GetComponent<AudioSource>().Play();}
                }
                // Both arms are open during every wave, whichever side spawns.
                vurnable = "leftSide1rightSide1";
                StartCoroutine("ChargeSpawn", SpawnerRight);
                SpawnerLeft.enabled = false;
                // The path pair depends on the quadrant of SpawnR's world position: x > 0 and y >
                // 0 gives pathC4 and path2; other x > 0 gives pathC3 and path4; x ≤ 0 with y > 0
                // gives pathC2 and path3; anything else gives pathC1 and path1. If SpawnR is gone,
                // the ship's own position and the previous choice are used.
                if (myTransform.FindChild("SpawnR") != null)
                {
                    spawnPosition = spawnR.position;
                    spawnRotation = spawnR.rotation;
                    angle = Mathf.Atan2(myTransform.FindChild("SpawnR").position.y, myTransform.FindChild("SpawnR").position.x) * Mathf.Rad2Deg;
                    if (myTransform.FindChild("SpawnR").position.x > 0)
                    {
                        if (myTransform.FindChild("SpawnR").position.y > 0)
                        {
                            pathCopter = pathC4;
                            path = path2;
                        }
                        else {
                            pathCopter = pathC3;
                            path = path4;
                        }
                    }
                    else
                    {
                        if (myTransform.FindChild("SpawnR").position.y > 0)
                        {
                            pathCopter = pathC2;
                            path = path3;
                        }
                        else
                        {
                            pathCopter = pathC1;
                            path = path1;
                        }
                    }
                }
            }
            else
            {
                vurnable = "leftSide1rightSide1";
                stunTajmer = Time.time;
                StartCoroutine("ChargeSpawn", SpawnerLeft);
                SpawnerRight.enabled = false;
                if (myTransform.FindChild("SpawnL") != null)
                {
                    angle = Mathf.Atan2(myTransform.FindChild("SpawnL").position.y, myTransform.FindChild("SpawnL").position.x) * Mathf.Rad2Deg;
                    spawnPosition = spawnL.position;
                    spawnRotation = spawnL.rotation;
                    // Left spawner quadrants: x > 0 and y > 0 gives pathC1 and path7; other x > 0
                    // gives pathC2 and path6; x ≤ 0 with y > 0 gives pathC3 and path5; anything
                    // else gives pathC4 and path8.
                    if (myTransform.FindChild("SpawnL").position.x > 0)
                    {
                        if (myTransform.FindChild("SpawnL").position.y > 0)
                        {
                            pathCopter = pathC1;
                            path = path7;
                        }
                        else
                        {
                            pathCopter = pathC2;
                            path = path6;
                        }
                    }
                    else
                    {
                        if (myTransform.FindChild("SpawnL").position.y > 0)
                        {
                            pathCopter = pathC3;
                            path = path5;
                        }
                        else
                        {
                            pathCopter = pathC4;
                            path = path8;
                        }
                    }
                }
            }
            GameObject swarmer = Instantiate(smallennemy);
            swarmer.transform.position = spawnPosition;
            if (angle < 0) { angle = 360 + angle; }
            if (angle >= 90) { angle = angle - 90; } else { angle = 270 + angle; }
            // Moving the path's first anchor onto the spawn point makes the swarmer's route start
            // where it appears. The path object is shared, so every wave moves it again.
            path.transform.GetChild(0).GetChild(0).position = spawnPosition;
            swarmer.SendMessage("SetPath", path);

            yield return new WaitForSeconds(0.01f);




            // Instantiate copies the template's position, so the charger clone starts at the spawn
            // point.
            Chargerennemy.transform.position = spawnPosition;
            GameObject pathtoBe = myTransform.gameObject;
            if (Number > 5)
            {
                if (myTransform.FindChild("SpawnR") != null)
                {
                    // The charge path is turned by the same away-from-origin angle rule that Move
                    // uses, and its first anchor is placed on the spawner.
                    angle = Mathf.Atan2(myTransform.FindChild("SpawnR").position.y, myTransform.FindChild("SpawnR").position.x) * Mathf.Rad2Deg;
                    if (angle < 0) { angle = 360 + angle; }
                    if (angle >= 90) { angle = angle - 90; } else { angle = 270 + angle; }
                    pathChargR.transform.rotation = Quaternion.RotateTowards(pathChargR.transform.rotation, Quaternion.Euler(0, 0, angle), 360);
                    pathChargR.transform.GetChild(0).GetChild(0).position = myTransform.FindChild("SpawnR").position;
                }
                pathtoBe = pathChargR;
            }
            else
            {
                if (myTransform.FindChild("SpawnL") != null)
                {
                    angle = Mathf.Atan2(myTransform.FindChild("SpawnL").position.y, myTransform.FindChild("SpawnL").position.x) * Mathf.Rad2Deg;
                    if (angle < 0) { angle = 360 + angle; }
                    if (angle >= 90) { angle = angle - 90; } else { angle = 270 + angle; }
                    pathChargL.transform.rotation = Quaternion.RotateTowards(pathChargL.transform.rotation, Quaternion.Euler(0, 0, angle), 360);
                    pathChargL.transform.GetChild(0).GetChild(0).position = myTransform.FindChild("SpawnL").position;
                }

                pathtoBe = pathChargL;
            }
            GameObject nov = Instantiate(Chargerennemy);
            // SettPath receives the chosen path and the spawner's rotation.
            nov.GetComponent<ChargerScript>().SettPath(pathtoBe, spawnRotation);
            yield return new WaitForSeconds(0.01f);


            GameObject copter = Instantiate(biggerennemy);
            copter.transform.position = spawnPosition;
            copter.SendMessage("SetPath", pathCopter);



            // Each wave takes 1.2 s plus two short waits, so the five waves last a little over 6
            // s.
            yield return new WaitForSeconds(1.2f);
            i++;

        }
        // The arms stay open for 7 to 10 s after the last wave.
        yield return new WaitForSeconds(Random.Range(7f, 10f));
        if (lifePointsR > 0)
        {


            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].speed = -1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].length;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].layer = 1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle0");
        }

        if (lifePointsL > 0)
        {
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].speed = -1;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].length;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].layer = 2;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
            myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle1");
        }
        // Closing all parts and clearing stop lets MotherShipStuff continue and Move resume the
        // path.
        vurnable = string.Empty;
        stop = false;
        yield return new WaitForSeconds(0.00001f);
        SpawnerLeft.enabled = false;
        SpawnerRight.enabled = false;
    }
}
