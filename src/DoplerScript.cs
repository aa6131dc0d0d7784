/*
 * Runs an enemy that makes straight passes across the play area and releases minions on each pass,
 * then switches to a hurl phase. In that phase it parks near a side edge and fires bursts until it
 * has lost a quarter of its health. Move is the per-frame state machine. The Goal sentinel,
 * actionRepeatCount and actionRepeatCurrent decide whether it travels, starts a new pass or starts
 * Hurl. dontMove lets Hurl and runAway take over positioning. MirrorImage instantiates copies of
 * this object and hands each copy its path, curve and health state through setLots, while the path
 * helpers read Bezier segments from child transforms of DefPath.
 */
using UnityEngine;
using System.Collections;

public class DoplerScript : EnemyScript {

    public GameObject DefPath2;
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
    private float StartX;
    private float StartY;
    private float ControlX;
    private float ControlY;
    private bool life90;
    private bool life60;
    private bool life30;
    private float ControlX2;
    private float ControlY2;
    public DoplerScript parent;
    private float EndX;
    private bool dontDuplicate;
    public bool isImage = false;
    /// <summary>
    /// Speed to return to after MirrorImage has frozen the enemy.
    /// </summary>
    private float OldSpeed;
    private float EndY;
    /// <summary>
    /// -1 means no segment has been chosen; otherwise this is the index of the next DefPath segment
    /// that GetNewPoints reads.
    /// </summary>
    public int currentPoint = -1;
    private float CurveX;
    private float CurveY;
    public int imageNumber;
    private float BezierDistance;
    private float BezierTime;
    private float OneMinus;
    private float xMov;
    public GameObject in1;
    public GameObject in2;
    public GameObject in3;
    /// <summary>
    /// Private copy of the flash material; Bite and FireWeapon animate its alpha, and GunFlash is
    /// enabled only while a burst plays.
    /// </summary>
    private Material Flash;
    private Renderer GunFlash;


    /// <summary>
    /// Number of passes to make before the next Hurl; Move adds one each time it starts Hurl, and
    /// actionRepeatCurrent counts the passes made so far.
    /// </summary>
    private int actionRepeatCount = 2;
    private int actionRepeatCurrent;


    /// <summary>
    /// (0, 0, 723) marks "no goal"; Move compares Goal against this same value.
    /// </summary>
    public Vector3 Goal = Vector3.back * -723;
    bool readyToStart = false;
    bool dontMove;
    /// <summary>
    /// dontMove is true while Hurl positions the enemy, and runAway clears it.
    /// </summary>
    bool sombool;

    /// <summary>
    /// Tints the body by building a fresh copy of originalMat with a gray level of 5 - 20*val. So
    /// val 0 gives 5 (overbright), 0.25 gives 0 (black), and larger values go negative. val -1 puts
    /// originalMat itself back.
    /// </summary>
    public override void AnimateHit(float val)
    {
        // The copy the renderer holds is destroyed before it is replaced; originalMat is kept.
        if (Effects.GetComponent<Renderer>().sharedMaterial != originalMat)
            Destroy(Effects.GetComponent<Renderer>().sharedMaterial);
        if (val != -1)
        {
            Material newmat = new Material(originalMat);
            float col = 5 - 20 * val;
            newmat.SetColor("_Color", new Color(col, col, col, 1));
            Effects.GetComponent<Renderer>().material = newmat;
        }
        else
        {
            Effects.GetComponent<Renderer>().material = originalMat;
        }
    }

    public override void StartCorutines()
    {

    }

    /// <summary>
    /// Prepares a freshly instantiated copy. It starts frozen at Speed 0 with the spawn animation
    /// and takes the source's segment index, curve state and current health, so it matches the
    /// source on screen. When asImage is false, the parent link is left as it was but everything
    /// else is still copied.
    /// </summary>
    public void setLots(int segmentIndex, bool asImage, DoplerScript source)
    {
        Poz.Stop();
        Speed = 0;
        GetComponent<Animation>().Play("DopplerSpawn");
        currentPoint = segmentIndex;
        isImage = asImage;

        if (asImage)
        {
            parent = source;
        }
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

        // Range(0, 10) returns 0 to 9, so the values 6 to 9 give this copy a 40% chance to follow
        // DefPath2 instead.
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

        // The bar width is the remaining health fraction clamped to 0..1, e.g. 350 of 700 gives
        // 0.5; the texture scale on the next line uses the same ratio without the clamp.
        myTransform.FindChild("fullHP").FindChild("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
        myTransform.FindChild("fullHP").FindChild("HealthHolder").GetChild(0)
            .transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);

        // Even with a zero delay, READI runs through Unity's invoke scheduling rather than inline,
        // so the copy becomes movable after this call returns.
        Invoke("READI", 0);
    }

    /// <summary>
    /// Move does nothing until this sets readyToStart.
    /// </summary>
    void READI()
    {
        readyToStart = true;
        FullHP.gameObject.SetActive(false);
    }

    DoplerScript skripta;
    protected override void SetVariables()
    {
        // skripta is this very component; MirrorImage passes it to each copy as the source.
        skripta = myTransform.GetComponent<DoplerScript>();
        Colission = true;
        // Random sideways shift from -0.5 to 0.5; SetPoints adds it to every path x, so instances
        // on the same path are offset from each other.
        xMov = Random.Range(-0.5f, 0.5f);
        hitDmg = 2 + LevelManager.Level / 40f;
        pointValue = Random.Range(10, 13);
        WeaponDmg = 0 + LevelManager.Level / 10;
        weap = myTransform.FindChild("Cannon").gameObject;
        GetNewPoints();
        if (Random.Range(0, 10) > 5)
        {
        }
        Effects = myTransform.FindChild("assaultBot");


        // Reading .material gives this renderer its own instance, which is kept as originalMat
        // while a further copy goes on the renderer. AnimateHit can then destroy the renderer's
        // copy without touching originalMat.
        originalMat = Effects.GetComponent<Renderer>().material;
        Effects.GetComponent<Renderer>().material = new Material(originalMat);
         
        // Every hit tint is built from originalMat, so this white is its base.
        originalMat.color = Color.white;
        textPos = Vector3.up * 1.3f;

        GunFlash = myTransform.FindChild("Flash").GetComponent<Renderer>();
        Flash = new Material(GunFlash.sharedMaterial);

        // When isImage is already true, health and speed set elsewhere are kept instead of being
        // reset.
        if (!isImage)
        {
            // Level 50 gives 2.1 + 2 = 4.1; from Level 73 the formula passes 5 and the clamp below
            // caps it. Health is 700 plus 50 per level, e.g. 3200 at Level 50.
            Speed = 2.1f + (LevelManager.Level / 25f);
            dontDuplicate = true;
            myTransform.GetComponent<Collider>().enabled = true;
            OldSpeed = Speed = Mathf.Clamp(Speed, 0, 5f);
            lifePoints = 700 + (LevelManager.Level * 50);
            startLife = lifePoints;
            in1.GetComponent<Renderer>().enabled = true;
            in2.GetComponent<Renderer>().enabled = true;
            in3.GetComponent<Renderer>().enabled = true;
        }



        // Maps the position angle to 0..360 and shifts it by -90 with wrap-around, so the final z
        // rotation is the position angle minus 180. A position on the +x axis gives dir 270 and
        // rotation 180; on the +y axis, dir 0 and rotation -90. A 360-degree step lets
        // RotateTowards reach the target in one call.
        float dir = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
        if (dir < 0)
            dir = 360 + dir;
        if (dir >= 90)
            dir -= 90;
        else
            dir = 270 + dir;
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, dir - 90), 360);
        // Move stays idle for one second after setup.
        Invoke("READI", 1f);
    }


    /// <summary>
    /// After 2 seconds, releases 3 + Level/20 minions at the current position (e.g. 5 at Level 40),
    /// pausing 1 to 3.1 seconds between them. Move stops this when a pass reaches its Goal, so a
    /// pass can end before all of them appear.
    /// </summary>
    IEnumerator SpawnMinions()
    {
        yield return new WaitForSeconds(2f);

        int spawnn = 0;
        while (spawnn < 3 + LevelManager.Level / 20)
        {
            GameObject nov = Instantiate(minion);
            nov.transform.position = myTransform.position;
            nov.GetComponent<ChargerScript>().chargerL = true;
            nov.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
            nov.transform.FindChild("Particle System2").GetComponent<ParticleSystem>().Play();
            spawnn++;
            yield return new WaitForSeconds(Random.Range(1, 3.1f));
        }
    }

    /// <summary>
    /// Resets the look left by passes and shows the health bar. It places the enemy at x = ±7 on
    /// the center line facing inward, slides it to x = ±5, waits and then starts Bite. dontMove
    /// keeps Move out of the way. Goal is set to the opposite side, so Move carries the enemy
    /// across once runAway clears dontMove.
    /// </summary>
    IEnumerator Hurl()
    {
        FullHP.gameObject.SetActive(true);
        FullHP.transform.localPosition = new Vector3(0.0177f, 1.01f, -0.3229f);
        Effects.GetComponent<Renderer>().material.color = Color.white;
        myTransform.localScale = Vector3.one;

        dontMove = true;

        float helpY = 0;
        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 7;
        myTransform.position = new Vector3(helpX, helpY, 0);
        myTransform.eulerAngles = new Vector3(0, 0, (helpX < 0 ? 90 : 270));
        Goal = new Vector3(-helpX, helpY, 0);
        GetComponent<Collider>().enabled = false;
        StartCoroutine("runAway");
        // Moves Speed * deltaTime per frame and stops once within 5 units of the center.
        while (Mathf.Abs(myTransform.position.x) > 5)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.right * 5 * Mathf.Sign(helpX), Speed * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }


        float frames = 0;

        // Counts frames, not seconds, so the length of this pause depends on frame rate.
        while (frames < 100)
        {
            yield return new WaitForEndOfFrame();
            frames++;
        }

        StartCoroutine("Bite");
    }

    /// <summary>
    /// Loops a three-shot burst: the flash alpha steps up and down through the shared Flash
    /// material, and the cannon emits one particle at each peak. One burst spans 0.49 seconds of
    /// waits and is followed by about a second of rest. It runs until runAway stops it.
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
            Flash.color = new Color(1, 1, 1, 0);
            GunFlash.sharedMaterial = Flash;
            GunFlash.enabled = false;
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Records health when the hurl starts and waits until a quarter of startLife has been lost
    /// since then; with startLife 1000 and 800 at the start, the wait ends at 550 or less. If the
    /// enemy is still alive, it stops Hurl and Bite by name (both were started by name), hides the
    /// bar, hands control back to Move and plays a fade.
    /// </summary>
    IEnumerator runAway()
    {
        float lifeVal = lifePoints;
        while (lifeVal - lifePoints < startLife * 0.25f)
        {
            yield return null;
        }
        if (lifePoints > 0)
        {
            myTransform.GetComponent<Collider>().enabled = false;
            FullHP.gameObject.SetActive(false);
            Effects.transform.localPosition = new Vector3(0, 0, -3);
            StopCoroutine("Hurl");
            StopCoroutine("Bite");
            dontMove = false;

            float mod = 1;

            Effects.GetComponent<Renderer>().material.color = Color.white;

            // mod falls by 0.03 every two frames, darkening the tint from 1 to about 0.7 while the
            // scale grows from 1 to about 1.3, in roughly ten steps.
            while (mod > 0.7f)
            {

                Effects.GetComponent<Renderer>().material.color = new Color(mod, mod, mod, 1f);
                myTransform.localScale = Vector3.one * (2 - mod);
                mod -= 0.03f;


                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }

        }
    }

    /// <summary>
    /// Per-frame state machine that does nothing until READI runs or while dontMove is set. With a
    /// Goal it travels there at Speed; with none it either starts another pass or, once
    /// actionRepeatCurrent equals actionRepeatCount, starts Hurl and raises the count. The cycle is
    /// 2 passes then a hurl, 3 passes then a hurl, and so on.
    /// </summary>
    public override void Move()
    {

        if (readyToStart && !dontMove)
        {
            if (Goal != Vector3.back * -723)
            {
                if (!sombool)
                {
                    myTransform.position = Vector3.MoveTowards(myTransform.position, Goal, Speed * Time.deltaTime);
                    // The exact equality is reached because MoveTowards returns the target itself
                    // once it is within one step; arrival also stops SpawnMinions.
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
                if (actionRepeatCount != actionRepeatCurrent)
                {
                    actionRepeatCurrent++;
                    Vector3 startPos;


                    // Two pass shapes with equal odds. One is horizontal, from x = ±10 at a height
                    // 2.2 to 4.2 away from center. The other is vertical, from y = ±10 at an x 2.5
                    // to 5 away from center. Either way the goal is the mirror point on the far
                    // edge, e.g. (10, -3, 0) to (-10, -3, 0).
                    int rnd = Random.Range(0, 10);
                    if (rnd < 5)
                    {
                        myTransform.localScale = Vector3.one * 0.7f;
                        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                        float helpY = (Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.2f, 4.2f);
                        startPos = new Vector3(helpX, helpY, 0);
                        myTransform.position = startPos;
                        myTransform.eulerAngles = new Vector3(0, 0, (helpX < 0 ? 90 : 270));
                        Goal = new Vector3(-helpX, helpY, 0);
                        StartCoroutine("SpawnMinions");

                        Debug.Log("st" + Goal);
                        Debug.Log("st" + Goal);
                       // Passes are made with the collider off.
                       GetComponent<Collider>().enabled = false;
                    }
                    else
                    {

                        myTransform.localScale = Vector3.one * 0.7f;
                        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                        float helpY = (Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.5f, 5f);
                        // Here helpX is the vertical coordinate and helpY the horizontal one, e.g.
                        // helpX -10 and helpY 3 start at (3, -10) and end at (3, 10).
                        startPos = new Vector3(helpY, helpX, 0);
                        myTransform.position = startPos;
                        myTransform.eulerAngles = new Vector3(0, 0, (helpX < 0 ? 180 : 0));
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

                    // Hurl disables the collider before its first yield, which runs inside the
                    // StartCoroutine call above, so this line leaves the enemy hittable during the
                    // hurl.
                    GetComponent<Collider>().enabled = true;
                }

            }
               

        }

    }

    /// <summary>
    /// Sets PlayerScript.waitImMirroring, stops firing, freezes and plays crazyAnim. It then
    /// instantiates four copies of this object at 0.4, 0.4 and 0.2 second intervals and passes this
    /// component to each one through setLots. Afterwards it restores OldSpeed, re-enables the
    /// collider after 0.7 seconds, and after 1 to 3 more seconds clears the flag and restarts
    /// FireWeapon.
    /// </summary>
    IEnumerator MirrorImage()
    {
        PlayerScript.waitImMirroring = true;
        OldSpeed = Speed;
        Flash.color = new Color(1, 1, 1, 0.0f);
        GunFlash.sharedMaterial = Flash;
        yield return new WaitForSeconds(1f);
        StopCoroutine("FireWeapon");
        Flash.color = new Color(1, 1, 1, 0);
        myTransform.GetComponent<Collider>().enabled = false;
        GunFlash.sharedMaterial = Flash;
        Speed = 0;
        myTransform.GetComponent<Animation>().Play("crazyAnim");
        Poz.Play();
        yield return new WaitForSeconds(1f);
        imageNumber = 4;

        yield return new WaitForSeconds(0.4f);
        Poz.Stop();
        // Speed is 0 up to here; OldSpeed times 47 lasts only while the copies appear, and Speed =
        // OldSpeed below restores it.
        Speed = OldSpeed * 47;

        GameObject help = Instantiate(myTransform.gameObject);

        if (help != null)
        {
            help.GetComponent<DoplerScript>().setLots(currentPoint, true, skripta);
        }


        yield return new WaitForSeconds(0.4f);

        help = Instantiate(myTransform.gameObject);

        if (help != null)
        {
            help.GetComponent<DoplerScript>().setLots(currentPoint, true, skripta);
        }
        yield return new WaitForSeconds(0.4f);

        help = Instantiate(myTransform.gameObject);

        if (help != null)
        {
            help.GetComponent<DoplerScript>().setLots(currentPoint, true, skripta);
        }

        yield return new WaitForSeconds(0.2f);

        help = Instantiate(myTransform.gameObject);

        if (help != null)
        {
            help.GetComponent<DoplerScript>().setLots(currentPoint, true, skripta);
        }



        yield return new WaitForSeconds(0.2f);
        Poz2.Play();
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play("DopplerSpawn");
        Speed = OldSpeed;
        yield return new WaitForSeconds(0.7f);
        myTransform.GetComponent<Collider>().enabled = true;
        // The integer form Range(1, 4) gives 1, 2 or 3 seconds.
        yield return new WaitForSeconds(Random.Range(1, 4));
        PlayerScript.waitImMirroring = false;
        StartCoroutine("FireWeapon");
        yield return new WaitForSeconds(Random.Range(1, 4));
    }

    /// <summary>
    /// Every 4.2 to 7.2 seconds, recomputes Speed from the level as SetVariables does before its
    /// clamp. Unless the enemy is stunned or freezed, it then plays the same three-shot burst as
    /// Bite, starting at alpha 0.1. OnBecameInvisible and MirrorImage stop it by name.
    /// </summary>
    IEnumerator FireWeapon()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(4f, 7f));
            yield return new WaitForSeconds(0.2F);
            Speed = 2.1f + (LevelManager.Level / 25f);
            if (!stunned && !freezed)
            {
                GunFlash.enabled = true;
                Flash.color = new Color(1, 1, 1, 0.1f);
                GunFlash.sharedMaterial = Flash;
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
                Flash.color = new Color(1, 1, 1, 0);
                GunFlash.sharedMaterial = Flash;
                GunFlash.enabled = false;
            }
        }
    }

    void OnBecameVisible()
    {
        if (!Colission)
        {
            Colission = true;
        }
    }

    /// <summary>
    /// Colission follows visibility; leaving view also stops FireWeapon, while becoming visible
    /// again only restores the flag.
    /// </summary>
    void OnBecameInvisible()
    {
        if (Colission)
        {
            Colission = false;
            StopCoroutine("FireWeapon");
        }
    }


    /// <summary>
    /// Caches the current segment's four point positions as floats, shifting every x by xMov so the
    /// whole curve moves sideways together, then measures the curve.
    /// </summary>
    private void SetPoints()
    {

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

    /// <summary>
    /// currentPoint -1 reads only the start point of segment 0. Otherwise it reads start, two
    /// controls and end from children 0 to 3 of segment currentPoint, wrapping to 0 past the last
    /// segment, then advances the index. With 3 segments and currentPoint 3 it reads segment 0 and
    /// leaves currentPoint at 1.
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
                if (DefPath.transform.GetChildCount() <= currentPoint)
                {
                    currentPoint = 0;
                }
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
    /// Approximates the cubic Bezier length by sampling t from 0 to 1 in steps of 0.05 (21 points)
    /// and summing the 20 straight chords, which is never longer than the true curve. A straight
    /// segment from (0, 0) to (3, 4) with its controls on that line gives exactly 5.
    /// </summary>
    private float calculateDistance()
    {
        float t;
        int i, segments;
        float positionX;
        float lastPositionX = 0;
        float positionY;
        float lastPositionY = 0;
        float distance = 0;
        segments = 20;

        for (i = 0; i <= segments; i++)
        {
            t = (float)i / segments;
            positionX = Mathf.Pow(1 - t, 3) * StartX + 3 * Mathf.Pow((1 - t), 2) * t * ControlX + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2 + Mathf.Pow(t, 3) * EndX;
            positionY = Mathf.Pow(1 - t, 3) * StartY + 3 * Mathf.Pow((1 - t), 2) * t * ControlY + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2 + Mathf.Pow(t, 3) * EndY;
            // The first sample only seeds lastPosition.
            if (i > 0)
            {
                // determine the change in position from the previous point
                var deltaX = positionX - lastPositionX;
                var deltaY = positionY - lastPositionY;
                distance += Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);
            }
            lastPositionX = positionX;
            lastPositionY = positionY;
        }
        return distance;
    }

    /// <summary>
    /// Only swaps the path object; the cached points change when GetNewPoints next runs.
    /// </summary>
    void SetPath(GameObject path)
    {
        DefPath = path;
    }


}
