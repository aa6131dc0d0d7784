/*
 * Drives a boss that waits after spawning, then alternates straight sweeps across the screen with
 * a charge attack. Move reads the shared Goal field. While Goal holds its marker value, Move
 * either starts a new sweep from an edge and launches SpawnMinions, or, after enough sweeps,
 * starts Hurl. Hurl parks the boss just inside a side edge, aims Goal at the far side and fires
 * volleys through Bite while runAway watches damage. Once a quarter of starting life is lost,
 * runAway stops both and lets Move carry the boss off. FireWeapon fires the same three-shot flash
 * volley on a timer, and MirrorImage spawns copies that take their path and life from this
 * instance through setLots.
 */
using UnityEngine;
using System.Collections;

public class DoplerScriptHard : EnemyScript
{
    public GameObject DefPath2;
    public int currentPoint = -1;
    private GameObject weap;
    public GameObject Mee;
    private Transform StartP;
    private Transform ControlP;
    private Transform ControlP2;
    private Transform EndP;
    public ParticleSystem Poz;
    public ParticleSystem Poz2;
    public GameObject Effelat;
    public GameObject minion;
    private float StartX = 0;
    private float StartY = 0;
    private float ControlX = 0;
    private float ControlY = 0;
    private bool life90;
    private bool life60;
    private bool life30;

    private float ControlX2 = 0;
    private float ControlY2 = 0;
    public DoplerScriptHard parent;
    private float EndX = 0;
    private bool dontDuplicate = false;
    public bool isImage = false;
    private float OldSpeed;
    private float EndY = 0;
    private float CurveX = 0;
    private float CurveY = 0;
    public int imageNumber;

    private float BezierDistance;
    private float BezierTime;
    private float OneMinus;
    /// <summary>
    /// Random x offset in [-0.5, 0.5], added to every path point in SetPoints so instances don't
    /// share the exact same curve.
    /// </summary>
    private float xMov = 0;
    /// <summary>
    /// Sweeps to make before the next charge; it grows by one after each Hurl, so the cycle runs
    /// two sweeps, a charge, three sweeps, a charge, and so on.
    /// </summary>
    private int actionRepeatCount = 2;
    /// <summary>
    /// Sweeps made since the last charge; Move compares it with actionRepeatCount.
    /// </summary>
    private int actionRepeatCurrent = 0;
    /// <summary>
    /// Move does nothing until READI sets this: one second after SetVariables, or right after
    /// setLots for copies.
    /// </summary>
    private bool readyToStart = false;
    /// <summary>
    /// Set by Hurl to freeze Move while the boss holds its firing position; cleared by runAway.
    /// </summary>
    private bool dontMove = false;
    public GameObject in1;
    public GameObject in2;
    public GameObject in3;
    /// <summary>
    /// Vector3.back * -723 is the "no goal" marker: Move compares Goal against it to choose between
    /// travelling and picking the next action, and resets Goal to it on arrival.
    /// </summary>
    public Vector3 Goal = Vector3.back * -723;
    private Material Flash;
    private Renderer GunFlash;
    private bool sombool = false;
    /// <summary>
    /// This instance's own DoplerScriptHard, handed to copies in MirrorImage as the source of path
    /// and life values.
    /// </summary>
    private DoplerScriptHard skripta;
    /// <summary>
    /// Method used for hit colour animating 
    /// </summary>
    public override void AnimateHit(float val)
    {

        // A fresh copy of originalMat is built on each tinting call so the tint never alters
        // originalMat, which the -1 branch restores; the copy the renderer held before is
        // destroyed. Example: val 0.1 gives 5 - 2 = 3, an over-bright colour; val 0.25 gives 0,
        // black.
        if (Effects.GetComponent<Renderer>().sharedMaterial != originalMat)
            Destroy(Effects.GetComponent<Renderer>().sharedMaterial);

        if (val != -1)
        {
            Material newMat = new Material(originalMat);
            float valColor = 5 - (20 * val);
            newMat.SetColor("_Color", new Color(valColor, valColor, valColor, 1));
            Effects.GetComponent<Renderer>().material = newMat;
        }
        else
        {
            Effects.GetComponent<Renderer>().material = originalMat;
        }

    }
    public override void StartCorutines()
    {

    }
    public void setLots(int segmentIndex, bool asImage, DoplerScriptHard source)
    {
        // Speed is zeroed, so Move's MoveTowards steps are zero until something sets Speed again.
        Poz.Stop();
        Speed = 0;

        GetComponent<Animation>().Play("DopplerSpawn");

        currentPoint = segmentIndex;
        isImage = asImage;
        if (asImage == true)
        {
            parent = source;
        }
        // Path and life state are read from source whether or not asImage is true, so source must
        // be non-null; the copy's curve and health match the source at the moment of the split.
        OneMinus = source.OneMinus;
        CurveX = source.CurveX;
        CurveY = source.CurveY;
        BezierTime = source.BezierTime;
        BezierDistance = source.BezierDistance;
        StartX = source.StartX;
        StartY = source.StartY;
        StartP = source.StartP;
        EndX = source.EndX;
        EndY = source.EndY;
        EndP = source.EndP;
        lifePoints = source.lifePoints;
        startLife = source.startLife;
        // Random.Range(0, 10) returns 0-9, so only 6-9 pass, giving a 40% chance that the copy
        // follows DefPath2.
        if (Random.Range(0, 10) > 5)
        {
            DefPath = DefPath2;
            Colission = true;
        }

        myTransform.GetComponent<Collider>().enabled = true;

        in1.GetComponent<Renderer>().enabled = true;
        in2.GetComponent<Renderer>().enabled = true;
        in3.GetComponent<Renderer>().enabled = true;


        Poz2.Play();
        // The health bar width and its texture scale follow the life ratio; for example, 600 of
        // 1200 gives 0.5.
        myTransform.FindChild("fullHP").FindChild("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
        myTransform.FindChild("fullHP").FindChild("HealthHolder").GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);

        // With zero delay, readyToStart is set as soon as Invoke runs it, not after the one-second
        // wait SetVariables uses.
        Invoke("READI", 0.0f);
    }
    private void READI()
    {
        // Unlocks Move and hides the full health bar; Hurl shows the bar again during a charge.
        readyToStart = true;
        FullHP.gameObject.SetActive(false);
    }
    protected override void SetVariables()
    {
        skripta = myTransform.GetComponent<DoplerScriptHard>();
        Colission = true;
        xMov = Random.Range(-0.5f, 0.5f);
        // Damage rises with level: at level 20, hitDmg is 2.5 and WeaponDmg is 21.
        hitDmg = 2 + (LevelManager.Level / 40f);
        pointValue = Random.Range(10, 13);

        WeaponDmg = 1 + LevelManager.Level;
        weap = myTransform.FindChild("Cannon").gameObject;
        // At currentPoint -1, GetNewPoints only reads the first start point.
        GetNewPoints();
        if (Random.Range(0, 10) > 5)
        {
        }
        Effects = myTransform.FindChild("assaultBot");

        // Renderer.material returns this renderer's own instance. A second copy is assigned for
        // tinting, and originalMat, set to white, is what AnimateHit returns to.
        originalMat = Effects.GetComponent<Renderer>().material;
        Effects.GetComponent<Renderer>().material = new Material(originalMat);
        originalMat.color = Color.white;

        textPos = Vector3.up * 1.3f;

        GunFlash = myTransform.FindChild("Flash").GetComponent<Renderer>();
        // Flash is a private copy of the shared flash material, so the alpha changes made while
        // firing don't touch the asset other renderers use.
        Flash = new Material(GunFlash.sharedMaterial);

        // Only the original boss, not a mirror copy, starts firing and gets full stats; copies
        // keep what setLots gave them.
        if (isImage == false)
        {

            StartCoroutine("FireWeapon");
            Speed = 2.1f + (LevelManager.Level / 25f);

            dontDuplicate = true;
            myTransform.GetComponent<Collider>().enabled = true;
            // Speed is capped to 0-5. Level 50 gives 2.1 + 2 = 4.1; level 100 would give 6.1 and
            // is held at 5. OldSpeed keeps this value for MirrorImage.
            OldSpeed = Speed = Mathf.Clamp(Speed, 0, 5);
            // Level 10 gives 700 + 500 = 1200 life; startLife keeps the full value for the health
            // bar ratio and runAway's quarter threshold.
            lifePoints = 700 + (LevelManager.Level * 50);
            startLife = lifePoints;


            if (in1 != null)
            {
                in1.GetComponent<Renderer>().enabled = true;
            }

            if (in2 != null)
            {
                in2.GetComponent<Renderer>().enabled = true;
            }

            if (in3 != null)
            {
                in3.GetComponent<Renderer>().enabled = true;
            }
        }

        // Maps the spawn position's polar angle to 0-360. The two branches then amount to
        // subtracting 90 modulo 360, and the Euler z subtracts another 90. For example, (5, 0)
        // gives 0, then 270, then z = 180.
        float dir = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
        if (dir < 0)
        {
            dir = 360 + dir;
        }

        if (dir >= 90)
        {
            dir -= 90;

        }
        else
        {
            dir = 270 + dir;
        }

        // A 360-degree limit lets RotateTowards reach the target in one call.
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0f, 0f, dir - 90), 360f);
        Invoke("READI",1f);
    }
    private IEnumerator SpawnMinions()
    {

        // The first minion appears two seconds into a sweep; Move stops this coroutine when Goal
        // is reached, so a sweep can end before every minion is out.
        yield return new WaitForSeconds(2);

        int spawnn = 0;
        // Spawns three minions at level 0 and more as the level rises, each 1 to 3.1 seconds after
        // the previous one.
        while (spawnn < 3 + (LevelManager.Level / 20))
        {
            GameObject nov = Instantiate(minion);
            nov.transform.position = myTransform.position;
            // chargerL is set only when the prefab carries a ChargerScript; the prefab needs the
            // two named particle children for the Play calls.
            if (nov.GetComponent<ChargerScript>() != null)
            {
                nov.GetComponent<ChargerScript>().chargerL = true;
            }
            nov.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
            nov.transform.FindChild("Particle System2").GetComponent<ParticleSystem>().Play();
            spawnn++;
            yield return new WaitForSeconds(Random.Range(1f, 3.1f));
        }
    }
    private IEnumerator Hurl()
    {
        // Shows the health bar and restores full size from the 0.7 scale used during sweeps.
        FullHP.gameObject.SetActive(true);
        FullHP.transform.localPosition = new Vector3(0.0177f, 1.01f, -0.3229f);
        Effects.GetComponent<Renderer>().material.color = Color.white;
        myTransform.localScale = Vector3.one;
        dontMove = true;
        float helpY = 0;
        // Picks the left or right edge with equal odds and faces inward: 90 degrees from x = -7,
        // 270 degrees from x = 7.
        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 7;

        myTransform.position = new Vector3(helpX, helpY, 0);
        myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 90 : 270);

        // The mirrored Goal is set now so that, once runAway clears dontMove, Move carries the
        // boss across and off the other side.
        Goal = new Vector3(-helpX, helpY, 0);
        // Hurl runs synchronously up to its first yield, so Move re-enables the collider right
        // after StartCoroutine returns and the boss is hittable during the charge.
        GetComponent<Collider>().enabled = false;
        // runAway starts here, so it records life at the moment the charge begins.
        StartCoroutine("runAway");
        // Slides in from x = ±7 until within 5 of the centre, using Speed directly because
        // dontMove freezes Move.
        while (Mathf.Abs(myTransform.position.x) > 5)
        {

            myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.right * 5 * Mathf.Sign(helpX), Speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        float frames = 0;
        // Holds still for 100 frames before the volleys begin.
        while (frames < 100)
        {
            yield return new WaitForEndOfFrame();
            frames++;
        }
        StartCoroutine("Bite");
    }
    private IEnumerator Bite()
    {
        // Each loop is one volley: the flash alpha rises and falls around three Emit(1) shots from
        // the Cannon's emitter, then the flash is hidden and the loop pauses about a second. Only
        // runAway stops it.
        while (true)
        {
            GunFlash.enabled = true;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1f, 1f, 1f, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.3f);
            GunFlash.sharedMaterial = Flash;
            Flash.color = new Color(1f, 1f, 1f, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1f, 1f, 1f, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.3f);
            GunFlash.sharedMaterial = Flash;
            Flash.color = new Color(1f, 1f, 1f, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1f, 1f, 1f, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.3f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0f);
            GunFlash.sharedMaterial = Flash;
            GunFlash.enabled = false;
            yield return new WaitForEndOfFrame();

            yield return new WaitForSeconds(1f);
        }
    }
    private IEnumerator runAway()
    {
        // Life is sampled once, when the charge begins, so damage counts from here rather than
        // from full health.
        float lifeVal = lifePoints;
        // Waits until a quarter of startLife has been lost since the charge began, for example 300
        // points when startLife is 1200.
        while (lifeVal - lifePoints < startLife * 0.25f)
        {
            yield return null;
        }
        // If the boss died meanwhile, the retreat is skipped.
        if (lifePoints > 0)
        {
            myTransform.GetComponent<Collider>().enabled = false;
            FullHP.gameObject.SetActive(false);
            Effects.transform.localPosition = new Vector3(0, 0, -3);
            StopCoroutine("Hurl");
            StopCoroutine("Bite");
            // Clearing dontMove hands control back to Move, which now travels to the far-side Goal
            // that Hurl set.
            dontMove = false;
            float f = 1;
            Effects.GetComponent<Renderer>().material.color = Color.white;
            // Darkens the tint from 1 toward 0.7 in 0.03 steps, one step every two frames, while
            // scale grows as 2 - f and ends near 1.3.
            while (f > 0.7)
            {
                Effects.GetComponent<Renderer>().material.color = new Color(f, f, f, 1);
                myTransform.localScale = Vector3.one * (2f - f);
                f -= 0.03f;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
        }
    }
    public override void Move()
    {
        if (readyToStart && !dontMove)
        {
            // A real Goal means a sweep or retreat is in progress; arrival ends minion spawning
            // and resets Goal, so the next frame picks a new action.
            if (Goal != Vector3.back * -723)
            {
                if (!sombool )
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

                // Starts another sweep while fewer than actionRepeatCount have been made since the
                // last charge; otherwise it charges.
                if (actionRepeatCount != actionRepeatCurrent)
                {
                    actionRepeatCurrent++;
                Vector3 newPosition;
                    int rnd = Random.Range(0, 10);
                    myTransform.localScale = Vector3.one * 0.7f;
                    // Half the sweeps are horizontal: start at x = ±10 with y at ±2.2 to 4.2, and
                    // head to the mirrored x. For example, start (10, -3) faces 270 and travels to
                    // (-10, -3).
                    if (rnd < 5)
                    {
                        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                        float helpY = ((Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.2f, 4.2f));

                         newPosition = new Vector3(helpX, helpY, 0);
                        myTransform.position = newPosition;
                        myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 90 : 270);
                        Goal = new Vector3(-helpX, helpY, 0);
                        StartCoroutine("SpawnMinions");
                        Debug.Log("st" + Goal);
                      Debug.Log("st" + Goal);
                        // The collider stays off for the whole sweep.
                        GetComponent<Collider>().enabled = false;
                    }
                    else
                    {
                        // Vertical sweeps start at y = ±10 with x at ±2.5 to 5, face 180 when
                        // starting below and 0 when starting above, and travel to the mirrored y.
                        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                        float helpY = ((Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.5f, 5));

                        newPosition = new Vector3(helpY, helpX, 0);
                        myTransform.position = newPosition;
                        myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 180 : 0);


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
                    GetComponent<Collider>().enabled = true;
                }
            }
        }
    }

    private IEnumerator MirrorImage()
    {
        // PlayerScript.waitImMirroring stays raised through the split and clears only just before
        // firing resumes.
        PlayerScript.waitImMirroring = true;
        OldSpeed = Speed;
        Flash.color = new Color(1f, 1f, 1f, 0f);
        GunFlash.sharedMaterial = Flash;
        yield return new WaitForSeconds(1);
        // Firing stops, the collider turns off and Speed is zeroed while the animation and burst
        // play.
        StopCoroutine("FireWeapon");
        Flash.color = new Color(1f, 1f, 1f, 0f);
        myTransform.GetComponent<Collider>().enabled = false;
        GunFlash.sharedMaterial = Flash;
        Speed = 0;
        myTransform.GetComponent<Animation>().Play("crazyAnim");
        Poz.Play();
        yield return new WaitForSeconds(1);
        imageNumber = 4;
        yield return new WaitForSeconds(0.4f);
        Poz.Stop();
        // While the copies appear, Speed is OldSpeed times 47; at 3.1 that is 145.7.
        Speed = OldSpeed * 47;
        // Each copy is a clone of this object. setLots marks it as an image whose parent is this
        // instance and gives it this path segment, curve and current life. Copies appear 0.4, 0.4,
        // 0.4 and 0.2 seconds apart.
        GameObject help = Instantiate(myTransform.gameObject);
        if (help != null)
        {
            help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, skripta);
        }
        yield return new WaitForSeconds(0.4f);
        help = Instantiate(myTransform.gameObject);
        if (help != null)
        {
            help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, skripta);
        }
        yield return new WaitForSeconds(0.4f);
        help = Instantiate(myTransform.gameObject);
        if (help != null)
        {
            help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, skripta);
        }
        yield return new WaitForSeconds(0.2f);
        help = Instantiate(myTransform.gameObject);
        if (help != null)
        {
            help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, skripta);
        }
        yield return new WaitForSeconds(0.2f);
        Poz2.Play();
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play("DopplerSpawn");
        // Normal speed returns, the collider comes back 0.7 seconds later, and firing resumes
        // after a further 1-3 seconds, since the integer Random.Range(1, 4) excludes 4.
        Speed = OldSpeed;
        yield return new WaitForSeconds(0.7f);
        myTransform.GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(Random.Range(1, 4));
        PlayerScript.waitImMirroring = false;
        StartCoroutine("FireWeapon");
        yield return new WaitForSeconds(Random.Range(1, 4));
    }
    private IEnumerator FireWeapon()
    {

        while (true)
        {
            // Volleys are 4.2 to 7.2 seconds apart.
            yield return new WaitForSeconds(Random.Range(4f, 7f));
            yield return new WaitForSeconds(0.2f);
            // Each volley resets Speed to the level value, for example 3.1 at level 25, replacing
            // any value set elsewhere.
            Speed = 2.1f + (LevelManager.Level / 25f);
            if (!stunned && !freezed)
            {
                // Same three-shot flash volley as Bite, opening at alpha 0.1; the flash renderer
                // is enabled only during the volley.
                GunFlash.enabled = true;
                Flash.color = new Color(1f, 1f, 1f, 0.1f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0f);
                GunFlash.sharedMaterial = Flash;
                GunFlash.enabled = false;
            }
        }
    }
    void OnBecameVisible()
    {
        // Colission follows screen visibility, and leaving the screen also stops the FireWeapon
        // loop.
        if (Colission == false)
        {
            Colission = true;
        }
    }
    void OnBecameInvisible()
    {
        if (Colission == true)
        {
            Colission = false;
            StopCoroutine("FireWeapon");
        }
    }

    private void SetPoints()
    {
        // Loads the four points of the current cubic Bezier segment, each x shifted by xMov.
        StartX = StartP.position.x + xMov;
        StartY = StartP.position.y;
        EndX = EndP.position.x + xMov;
        EndY = EndP.position.y;
        ControlX = ControlP.position.x + xMov;
        ControlY = ControlP.position.y;
        ControlX2 = ControlP2.position.x + xMov;
        ControlY2 = ControlP2.position.y;
        calculateDistance();


    }
    private void GetNewPoints()
    {

        // Each child of DefPath is a segment whose four children are the start, first control,
        // second control and end points.
        if (DefPath != null)
        {
            if (currentPoint == -1)
            {
                StartP = DefPath.transform.GetChild(0).GetChild(0);
            }
            else
            {
                // Past the last segment the index wraps: with 3 segments, index 3 reloads segment
                // 0, so the path loops.
                if (DefPath.transform.GetChildCount() <= currentPoint)
                {
                    currentPoint = 0;
                }
                StartP = DefPath.transform.GetChild(currentPoint).GetChild(0);
                ControlP = DefPath.transform.GetChild(currentPoint).GetChild(1);
                ControlP2 = DefPath.transform.GetChild(currentPoint).GetChild(2);

                EndP = DefPath.transform.GetChild(currentPoint).GetChild(3);
                SetPoints();
                // Advances to the next segment for the following call.
                currentPoint++;
            }
        }

    }
    /// <summary>
    /// Approximates the curve's length by sampling 21 points (t = 0, 0.05, ..., 1) and summing the
    /// straight distances between neighbours. Example: x points 0, 1, 2, 3 with all y = 0 give x =
    /// 3t at every sample, so the total is 3.
    /// </summary>
    private float calculateDistance()
    {
        float t;
        int i;
        int segments = 20;

        float oldX = 0;
        float oldY = 0;
        float lenght = 0;

        float actualX = 0;
        float actualY = 0;

        for (i = 0, segments = 20; i <= segments; i++)
        {
            t = (i / (float)segments);
            // Cubic Bezier weights (1-t)^3, 3(1-t)^2 t, 3(1-t) t^2 and t^3 always sum to 1.
            actualX = (Mathf.Pow(1 - t, 3) * StartX) + (3 * Mathf.Pow(1 - t, 2) * t * ControlX) + (3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2) + (Mathf.Pow(t, 3) * EndX);


            actualY = (Mathf.Pow(1 - t, 3) * StartY) + (3 * Mathf.Pow(1 - t, 2) * t * ControlY) + (3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2) + (Mathf.Pow(t, 3) * EndY);



            // The first sample only seeds oldX and oldY; distances are added from the second
            // sample on.
            if (i > 0)
            {
                float horizontalDif = actualX - oldX;
                float verticalDif = actualY - oldY;
                lenght += Mathf.Sqrt((horizontalDif * horizontalDif) + ((verticalDif) * (verticalDif)));
            }

            oldX = actualX;
            oldY = actualY;
        }
        return lenght;
    }
    /// <summary>
    /// Replaces the path GetNewPoints reads; points already loaded stay until GetNewPoints runs
    /// again.
    /// </summary>
    private void SetPath(GameObject path)
    {
        DefPath = path;
    }
}
