/*
 * Holds the player's progress in static fields, so the save slots, the upgrade hub, the end screen
 * and every enemy read and write one shared copy: the loaded slot, money and energy, the upgrade
 * stats, the seven-item inventory and which item is equipped, and the score of the level being
 * played. Reset puts a new game's values back, and saveInvertory/setInvertory turn the inventory
 * into one PlayerPrefs string and back. getDmg, GetCritical, GetStun and GetScater add the
 * equipped item's bonus to the bought stats for the enemies' hit code. The component on the
 * player object takes the in-play messages: Hit, AddPoints, SecondGun, and the mana that
 * SuperWeapons spends. In play the ship sits at its place and turns toward the finger (or the
 * on-screen stick's direction when BeginScript.JoyPosition is 1) unless a super weapon holds it,
 * fires a volley through its guns fireRate times a second, and refills its mana over time.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{

    /// <summary>
    /// Save slot (1 to 3) that the PlayerPrefs keys are prefixed with, as in "1Money"; 0 while no
    /// slot is chosen.
    /// </summary>
    public static int loadedSave;
    public static int money;
    public static int energyPoints;

    // The starting values below match Reset, so a scene entered without a save slot still plays.

    /// <summary>
    /// Damage of one bullet; each Damage upgrade adds 4 to the starting 18.
    /// </summary>
    public static int playerDamage = 18;
    /// <summary>
    /// Bullets per second; each Speed upgrade adds 0.2 to the starting 2.
    /// </summary>
    public static float fireRate = 2f;
    /// <summary>
    /// Number of bullets in a volley; the Scatter upgrade adds one every fifth level.
    /// </summary>
    public static int gunNumber = 1;
    /// <summary>
    /// Bought Scatter levels; each one raises scaterPercent or adds a gun.
    /// </summary>
    public static int ScatterLevel;
    /// <summary>
    /// Share of the damage each bullet of a volley deals: 1 with one gun. Adding a gun spreads the
    /// same total over more bullets, and each other Scatter level adds 0.2 / gunNumber.
    /// </summary>
    public static float scaterPercent = 1f;
    /// <summary>
    /// Saved with the slot, but no upgrade raises it.
    /// </summary>
    public static int playerSpeed;
    /// <summary>
    /// Percent chance (0 to 99) that a bullet does double damage.
    /// </summary>
    public static float criticalChance;
    /// <summary>
    /// Percent chance (0 to 99) that a bullet stuns the enemy it hits.
    /// </summary>
    public static float stunChance;
    public static float MaxHP = 100f;
    public static float MaxMana = 100f;
    /// <summary>
    /// Salvo damage in percent while the second gun fires: Salvo unlocks at 100, one point above
    /// the starting 99.
    /// </summary>
    public static float cloneDmg = 99f;
    /// <summary>
    /// Seconds the Salvo's second gun lasts; each upgrade adds 0.5 to the starting 4.5.
    /// </summary>
    public static float cloneDuration = 4.5f;
    /// <summary>
    /// Damage of the energy blast: Blast unlocks above the starting 60, 5 per upgrade.
    /// </summary>
    public static float iceDmg = 60f;
    /// <summary>
    /// Seconds the blast freezes an enemy, 0.5 per upgrade; 0 freezes nothing.
    /// </summary>
    public static float iceDur;
    /// <summary>
    /// Share of iceDmg that Mega deals: Mega unlocks at 0.5, one 0.1 step above the starting 0.4.
    /// </summary>
    public static float chargedBlast = 0.4f;
    public static float fireDmg;
    public static float ScrambleDmg;
    public static bool splashDmg;

    /// <summary>
    /// The seven items, in the order of the inventory menu: greenhorn, Stinger, Wasp, Hornet,
    /// Bullfrog, Warhog, Taurus.
    /// </summary>
    public static Upgrade[] Invertory = NewInvertory();
    /// <summary>
    /// Index into Invertory of the item whose bonuses apply.
    /// </summary>
    public static int equipped;

    /// <summary>
    /// Rate-the-app answers read from PlayerPrefs by the main menu; -1 while none is saved.
    /// </summary>
    public static int rate;
    public static int rate2;

    /// <summary>
    /// True when the level ended with the player destroyed; the end screen then keeps the level
    /// number and clears the flag.
    /// </summary>
    public static bool Gameover;
    public static float gainedPoints;
    public static float gainedenergyPoints;
    public static int multiplier = 1;
    public static int maxmultiplier = 1;
    public static int maxenemysInaRow;

    /// <summary>
    /// True while the Salvo's second gun fires; enemies then scale bullet damage by cloneDmg / 100.
    /// </summary>
    public static bool clone;
    /// <summary>
    /// Set by a mothership when it appears.
    /// </summary>
    public static bool Boss;
    /// <summary>
    /// Raised by a Dopler or mothership while it splits into images; hits and Mega are ignored
    /// meanwhile.
    /// </summary>
    public static bool waitImMirroring;
    /// <summary>
    /// Set while the energy blast is aimed, so the ship holds still.
    /// </summary>
    public static bool DontMove;
    /// <summary>
    /// True while a super weapon is being readied, so a tap aims it instead of steering.
    /// </summary>
    public static bool ActiveSupperPower;

    /// <summary>
    /// Mana refilled per second, up to MaxMana.
    /// </summary>
    private const float ManaPerSecond = 5f;
    /// <summary>
    /// Degrees between neighbouring guns of a volley, fanned out around the ship's nose.
    /// </summary>
    private const float GunSpread = 10f;

    /// <summary>
    /// Gun prefab: a particle system tagged "Player" that faces the ship's nose. Start puts one
    /// copy on the ship for each gun.
    /// </summary>
    public GameObject gun;
    /// <summary>
    /// The Salvo turret on the ship: a gun of its own, shown and firing with each volley while
    /// clone is true.
    /// </summary>
    public GameObject turret;

    private float HP;
    private float mana;
    /// <summary>
    /// Kills since the player was last hit.
    /// </summary>
    private int enemysInaRow;
    /// <summary>
    /// Time of the last kill, which keeps the combo multiplier growing while kills follow within
    /// ComboTime of each other.
    /// </summary>
    private float lastKill = -ComboTime;
    private const float ComboTime = 2f;
    private float nextShot;
    private ParticleSystem[] guns;
    private Transform myTransform;
    private Joystick stick;
    private TextMesh manaText;

    void Awake()
    {
        // Set here rather than in Start, so SuperWeapons reads full mana from its first frame.
        HP = MaxHP + Invertory[equipped].Health;
        mana = MaxMana;
        // A Salvo still out when the last level ended ends with it.
        clone = false;
    }

    void Start()
    {
        myTransform = transform;
        manaText = GameObject.Find("ManaText").GetComponent<TextMesh>();
        // The guns fan out GunSpread apart, evenly about the nose.
        int count = gunNumber + Invertory[equipped].GunNum;
        guns = new ParticleSystem[count];
        for (int i = 0; i < count; i++)
        {
            GameObject g = Instantiate(gun);
            g.transform.parent = myTransform;
            g.transform.localPosition = gun.transform.localPosition;
            g.transform.localRotation = Quaternion.Euler(0, 0, (i - (count - 1) / 2f) * GunSpread) * gun.transform.localRotation;
            guns[i] = g.GetComponent<ParticleSystem>();
        }
        turret.GetComponent<Renderer>().enabled = false;
        // The stick stands where the pause menu puts it when the joypad setting is on.
        stick = GameObject.Find("Single Joystick").GetComponent<Joystick>();
        if (BeginScript.JoyPosition == 1)
        {
            stick.EnableL(new Vector3(Screen.width * 0.15f, Screen.height * 0.15f, 1));
            GameObject.Find("joypad_Base").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.15f, Screen.height * 0.15f, 1));
            GameObject.Find("joypad_Base").transform.GetChild(0).GetComponent<Renderer>().enabled = true;
        }
        else
        {
            stick.Disable();
            GameObject.Find("joypad_Base").transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        }
    }

    void Update()
    {
        if (Gameover)
        {
            return;
        }
        // deltaTime is 0 while paused, so nothing refills or fires then.
        mana = Mathf.Clamp(mana + ManaPerSecond * Time.deltaTime, 0, MaxMana);
        manaText.text = mana.ToString("F0");
        if (!DontMove && !ActiveSupperPower)
        {
            Steer();
        }
        if (Time.time >= nextShot)
        {
            nextShot = Time.time + 1f / (fireRate + Invertory[equipped].FireRate);
            foreach (ParticleSystem g in guns)
            {
                g.Emit(1);
            }
            if (clone)
            {
                turret.GetComponent<ParticleSystem>().Emit(1);
            }
        }
    }

    /// <summary>
    /// Turns the nose toward the held finger, or along the stick with the joypad setting on; the
    /// z rotation is the aim's polar angle minus 90, as the enemies turn theirs.
    /// </summary>
    void Steer()
    {
        float x = 0;
        float y = 0;
        if (BeginScript.JoyPosition == 1)
        {
            x = stick.Direction.x;
            y = stick.Direction.y;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            x = target.x - myTransform.position.x;
            y = target.y - myTransform.position.y;
        }
        if (x != 0 || y != 0)
        {
            myTransform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(y, x) * Mathf.Rad2Deg - 90);
        }
    }

    /// <summary>
    /// An enemy cannon's shot: the enemy it belongs to says the damage.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
        for (Transform t = other.transform; t != null; t = t.parent)
        {
            EnemyScript enemy = t.GetComponent<EnemyScript>();
            if (enemy != null)
            {
                Hit(enemy.WeaponDmg);
                return;
            }
        }
    }

    /// <summary>
    /// Puts back a new game's values. loadedSave goes back to 0 too; a new game sets the slot
    /// right after this.
    /// </summary>
    public static void Reset()
    {
        loadedSave = 0;
        money = 0;
        energyPoints = 0;
        playerDamage = 18;
        fireRate = 2f;
        gunNumber = 1;
        ScatterLevel = 0;
        scaterPercent = 1f;
        playerSpeed = 0;
        criticalChance = 0f;
        stunChance = 0f;
        MaxHP = 100f;
        MaxMana = 100f;
        cloneDmg = 99f;
        cloneDuration = 4.5f;
        iceDmg = 60f;
        iceDur = 0f;
        chargedBlast = 0.4f;
        Invertory = NewInvertory();
        equipped = 0;
        LevelManager.Level = 1;
    }

    /// <summary>
    /// Bonuses follow the inventory menu's texts: one "swift shooter" step is 0.2 bullets per
    /// second, one "intense shooter" step is 4 damage, "surgeon" and "shock" are percent points.
    /// </summary>
    static Upgrade[] NewInvertory()
    {
        // Arguments: name, damage, health, stun, scater, critical, fireRate, gunNum, unlocked.
        return new Upgrade[]
        {
            new Upgrade("greenhorn", 0f, 0, 0f, 0f, 0f, 0f, 0, true),
            new Upgrade("Stinger", 0f, 0, 0f, 0f, 0f, 2 * 0.2f, 0, false),
            new Upgrade("Wasp", 0f, 0, 0f, 0f, 2f, 6 * 0.2f, 0, false),
            new Upgrade("Hornet", 0f, 0, 0f, 0f, 4f, 10 * 0.2f, 0, false),
            new Upgrade("Bullfrog", 3 * 4f, 0, 0f, 0f, 0f, 0f, 0, false),
            new Upgrade("Warhog", 8 * 4f, 0, 4f, 0f, 0f, 0f, 0, false),
            new Upgrade("Taurus", 12 * 4f, 0, 6f, 0f, 0f, 0f, 0, false)
        };
    }

    /// <summary>
    /// One line per item, each in Upgrade.toString form.
    /// </summary>
    public static string saveInvertory()
    {
        string[] lines = new string[Invertory.Length];
        for (int i = 0; i < Invertory.Length; i++)
        {
            lines[i] = Invertory[i].toString();
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Reads what saveInvertory wrote. A slot saved before items existed gives an empty string,
    /// which leaves the new game's items.
    /// </summary>
    public static void setInvertory(string saved)
    {
        Invertory = NewInvertory();
        if (string.IsNullOrEmpty(saved))
        {
            return;
        }
        string[] lines = saved.Split('\n');
        for (int i = 0; i < lines.Length && i < Invertory.Length; i++)
        {
            if (lines[i] != string.Empty)
            {
                Invertory[i].parseString(lines[i]);
            }
        }
    }

    /// <summary>
    /// Damage of one bullet: the bought damage plus the equipped item's.
    /// </summary>
    public static float getDmg()
    {
        return playerDamage + Invertory[equipped].Damage;
    }

    /// <summary>
    /// Critical chance in percent; enemies compare it with Random.Range(1, 100).
    /// </summary>
    public static float GetCritical()
    {
        return criticalChance + Invertory[equipped].Critical;
    }

    /// <summary>
    /// Stun chance in percent; enemies compare it with Random.Range(1, 100).
    /// </summary>
    public static float GetStun()
    {
        return stunChance + Invertory[equipped].Stun;
    }

    /// <summary>
    /// Damage factor of each bullet of a volley.
    /// </summary>
    public static float GetScater()
    {
        return scaterPercent + Invertory[equipped].Scater;
    }

    /// <summary>
    /// Sent by enemies that reach or shoot the player.
    /// </summary>
    public void Hit(float damage)
    {
        HP -= damage;
        enemysInaRow = 0;
        // At no health the level is lost and the end screen shows it.
        if (HP <= 0 && !Gameover)
        {
            GameObject.Find("Manager").GetComponent<LevelManager>().EndLevel(false);
        }
    }

    /// <summary>
    /// Sent by an enemy as it dies, with its point value, which is also the money it drops. A kill
    /// within ComboTime of the last raises the combo multiplier, another starts it again at 1;
    /// maxenemysInaRow keeps the longest run of kills without a hit.
    /// </summary>
    public void AddPoints(float points)
    {
        gainedPoints += points;
        gainedenergyPoints += points;
        money += (int)points;
        energyPoints += (int)points;
        multiplier = Time.time - lastKill <= ComboTime ? multiplier + 1 : 1;
        lastKill = Time.time;
        if (multiplier > maxmultiplier)
        {
            maxmultiplier = multiplier;
        }
        enemysInaRow++;
        if (enemysInaRow > maxenemysInaRow)
        {
            maxenemysInaRow = enemysInaRow;
        }
    }

    public void reduceMana(int amount)
    {
        mana -= amount;
    }

    public float GetMana2()
    {
        return mana;
    }

    /// <summary>
    /// Sent by SuperWeapons when Salvo fires: the second gun lasts cloneDuration seconds.
    /// </summary>
    public void SecondGun()
    {
        clone = true;
        turret.GetComponent<Renderer>().enabled = true;
        Invoke("EndSecondGun", cloneDuration);
    }

    void EndSecondGun()
    {
        clone = false;
        turret.GetComponent<Renderer>().enabled = false;
    }
}
