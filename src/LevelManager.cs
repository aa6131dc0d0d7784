/*
 * Runs a level from the "Manager" object. Static fields carry the level number and the pause
 * state to every script of the scene and on to the end screen and the save slots; the instance
 * counts the enemies still alive, which each enemy lowers as it dies. In the story level
 * SuperWeapons reports each use of Salvo, Blast and Mega through ActivatedTurret,
 * ActivatedBlastOn and ActivatedSuper, so the tutorial can move on.
 *
 * The wave: level L sends 4 + L enemies, one every SpawnGap seconds after WaveDelay, each from
 * SpawnDistance off the player at the origin (out of view) toward it. Enemy i is kind i % (1 + L),
 * at most 5 kinds, of Charger, Swarmer, Copter, ProBomber, Dirigible, so one kind joins per
 * level. Every fifth level a boss comes last: a Mothership on the tens, a Dopler on the others.
 * After level 10 every enemy is its Hard variant. In Survival each cleared wave raises L by one
 * and the next wave follows.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// Level being played, from 1; saved with the slot and raised by the end screen after a win.
    /// </summary>
    public static int Level = 1;
    /// <summary>
    /// True while the pause menu is open; enemies and super weapons stop moving.
    /// </summary>
    public static bool paused;
    /// <summary>
    /// Shared by all bombers so only one emits its trail in a given pass.
    /// </summary>
    public static bool inUse2;
    /// <summary>
    /// In the story level, true while the tutorial holds the super weapons back; SuperWeapons
    /// fires them only while it is false.
    /// </summary>
    public static bool ReadySuperWeapon;

    /// <summary>
    /// Enemies of the level still alive; each enemy that was counted lowers it when it dies.
    /// </summary>
    public int numberOfEnemys;

    /// <summary>
    /// The enemy prefabs.
    /// </summary>
    public GameObject Charger, ChargerHard, Swarmer, SwarmerHard, Copter, CopterHard, ProBomber, ProBomberHard;
    public GameObject Dirigible, DirigibleHard, Dopler, DoplerHard, Mothership, MothershipHard;
    /// <summary>
    /// Path objects (children are Bezier segments) around the player: a swarmer needs one of
    /// paths; a copter circles one of pathsC and shoots, and so does the mothership instead of
    /// ramming the player.
    /// </summary>
    public GameObject[] paths, pathsC;

    const float WaveDelay = 3f;
    const float SpawnGap = 1.5f;
    /// <summary>
    /// Out of the view (about 8.9 by 5 units each side of the origin) in every direction.
    /// </summary>
    const float SpawnDistance = 12f;
    /// <summary>
    /// Mega's mana cost, which the story level lends the ship room for.
    /// </summary>
    const float MegaMana = 110f;

    /// <summary>
    /// True once the whole wave is out, so the count reaching 0 ends it.
    /// </summary>
    bool waveSpawned;
    /// <summary>
    /// Enemies counted in this wave, for the rank.
    /// </summary>
    int waveSize;

    /// <summary>
    /// The story level's steps: SuperWeapons' reports of each weapon's use.
    /// </summary>
    bool salvoUsed, blastUsed, megaUsed;
    /// <summary>
    /// The weapon stats and mana room from before the story level, which SuperWeapons and the
    /// tutorial change for it; the tutorial puts them back.
    /// </summary>
    float cloneDmg, iceDmg, chargedBlast, maxMana;

    void Awake()
    {
        // Awake runs before SuperWeapons.Start changes them for the story level.
        cloneDmg = PlayerScript.cloneDmg;
        iceDmg = PlayerScript.iceDmg;
        chargedBlast = PlayerScript.chargedBlast;
        maxMana = PlayerScript.MaxMana;
    }

    void Start()
    {
        // A bomber destroyed while it held the flag last level would keep the trails off.
        inUse2 = false;
        if (Application.loadedLevelName == "StoryScene")
        {
            StartCoroutine("Tutorial");
        }
        else
        {
            StartCoroutine("SpawnWave");
        }
    }

    void Update()
    {
        // The pause menu waits above the view; it comes down while the game is paused, and
        // PauseScript puts it back up when the game goes on.
        if (paused)
        {
            GameObject.Find("PauseMenu").transform.position = new Vector3(0, 0, -2);
        }
        // The wave is cleared, unless its last enemy took the player's last health with it.
        if (waveSpawned && numberOfEnemys <= 0 && !PlayerScript.Gameover)
        {
            waveSpawned = false;
            if (BeginScript.Survival == 1)
            {
                Level++;
                StartCoroutine("SpawnWave");
            }
            else
            {
                EndLevel(true);
            }
        }
    }

    IEnumerator SpawnWave()
    {
        bool hard = Level > 10;
        GameObject[] kinds = hard
            ? new GameObject[] { ChargerHard, SwarmerHard, CopterHard, ProBomberHard, DirigibleHard }
            : new GameObject[] { Charger, Swarmer, Copter, ProBomber, Dirigible };
        int count = 4 + Level;
        waveSize = count;
        yield return new WaitForSeconds(WaveDelay);
        for (int i = 0; i < count; i++)
        {
            Spawn(kinds[i % Mathf.Min(1 + Level, kinds.Length)]);
            yield return new WaitForSeconds(SpawnGap);
        }
        if (Level % 5 == 0)
        {
            waveSize++;
            if (Level % 10 == 0)
            {
                Spawn(hard ? MothershipHard : Mothership);
            }
            else
            {
                Spawn(hard ? DoplerHard : Dopler);
            }
        }
        waveSpawned = true;
    }

    /// <summary>
    /// One enemy of the wave, counted, at a random bearing out of view. Chargers and bombers pick
    /// their own place out of view, a Dirigible teleports in and a Dopler starts its sweeps from a
    /// side; a path is handed over before the enemy's Start reads it.
    /// </summary>
    void Spawn(GameObject prefab)
    {
        float bearing = Random.Range(0f, 2 * Mathf.PI);
        Vector3 position = new Vector3(Mathf.Cos(bearing), Mathf.Sin(bearing), 0) * SpawnDistance;
        GameObject enemy = Instantiate(prefab, position, prefab.transform.rotation);
        if (prefab == Swarmer || prefab == SwarmerHard)
        {
            enemy.SendMessage("SetPath", paths[Random.Range(0, paths.Length)]);
        }
        if (prefab == Copter || prefab == CopterHard || prefab == Mothership || prefab == MothershipHard)
        {
            enemy.SendMessage("SetPath", pathsC[Random.Range(0, pathsC.Length)]);
        }
        enemy.GetComponent<EnemyScript>().addedNumber = true;
        numberOfEnemys++;
    }

    /// <summary>
    /// The level's end: won, its rank goes to the achievements and the end screen raises the
    /// level; lost (the player's health ran out), Gameover keeps it.
    /// </summary>
    public void EndLevel(bool won)
    {
        PlayerScript.Gameover = !won;
        if (BeginScript.achievements != null)
        {
            // Counter 1 is the highest combo multiplier; the end screen sets maxmultiplier back to 1.
            if (PlayerScript.maxmultiplier > BeginScript.achievements[1])
            {
                BeginScript.achievements[1] = PlayerScript.maxmultiplier;
            }
            if (won)
            {
                // Rank A (0) to E (4) by the longest run of kills without a hit against the wave:
                // all of it gives A, three quarters B, half C, a quarter D.
                int rank = 4 - Mathf.Clamp(4 * PlayerScript.maxenemysInaRow / waveSize, 0, 4);
                if (rank == 0)
                {
                    BeginScript.achievements[3]++;
                }
                // Counter 6 holds one decimal digit per rank gotten; 11111 is every rank.
                int digit = (int)Mathf.Pow(10, rank);
                if (BeginScript.achievements[6] / digit % 10 == 0)
                {
                    BeginScript.achievements[6] += digit;
                }
            }
            // The menu reloads the counters from PlayerPrefs, so the level's are saved as it saves them.
            PlayerPrefs.SetString("achievements", string.Join("|", BeginScript.achievements));
        }
        Application.LoadLevel("WinScene");
    }

    /// <summary>
    /// The story level: Salvo, Blast and Mega unlock in turn, each waiting for its use while
    /// ReadySuperWeapon holds back the ones already learnt; then the tutorial is marked done and
    /// the end screen's upgrade tutorial follows.
    /// </summary>
    IEnumerator Tutorial()
    {
        SuperWeapons weapons = GameObject.Find("SuperWeapons").GetComponent<SuperWeapons>();
        weapons.ActivateSalvo();
        ReadySuperWeapon = false;
        while (!salvoUsed)
        {
            yield return null;
        }
        ReadySuperWeapon = true;

        weapons.ActivateBlast();
        ReadySuperWeapon = false;
        while (!blastUsed)
        {
            yield return null;
        }
        ReadySuperWeapon = true;

        // Mega costs more mana than a new ship holds; it fills up to the cost meanwhile.
        PlayerScript.MaxMana = Mathf.Max(maxMana, MegaMana);
        weapons.ActiveSuper();
        while (!megaUsed)
        {
            yield return null;
        }
        // Mega's blast goes off a second after it reports.
        yield return new WaitForSeconds(2);

        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.Save();
        PlayerScript.cloneDmg = cloneDmg;
        PlayerScript.iceDmg = iceDmg;
        PlayerScript.chargedBlast = chargedBlast;
        PlayerScript.MaxMana = maxMana;
        Application.LoadLevel("WinScene");
    }

    /// <summary>
    /// Sent by SuperWeapons in the story level when Salvo's second gun is fired.
    /// </summary>
    public void ActivatedTurret()
    {
        salvoUsed = true;
    }

    /// <summary>
    /// Sent by SuperWeapons in the story level when Mega is fired.
    /// </summary>
    public void ActivatedSuper()
    {
        megaUsed = true;
    }

    /// <summary>
    /// Sent by SuperWeapons in the story level when Blast is fired.
    /// </summary>
    public void ActivatedBlastOn()
    {
        blastUsed = true;
    }
}
