/*
 * Base of the fourteen enemy scripts. Awake caches the transform and finds the player, the
 * Manager's LevelManager, the health bar and the sounds. Start calls SetVariables, so a spawner
 * that hands over a path (SetPath, SetPath2, SettPath) right after Instantiate does so before the
 * enemy reads it. Update measures the distance to the player, runs the hit flash through
 * AnimateHit, lets freeze, stun and scramble run out, holds the enemy in place while it is frozen
 * or stunned and then calls Move; an enemy that reaches the player with its collider on hurts it
 * with hitDmg and blows up. Particle hits and the super weapons' messages apply the hit rules by
 * the tag of what hit, the same rules ProBomber's ChildCollision applies to its Driller. The
 * destruction flag lets each hit, the death and the removal happen once. Kills by the Blast,
 * Mayhem and Salvo, stuns landed by the Salvo turret's shots and critical hits count into
 * BeginScript.achievements for the end screen.
 */
using UnityEngine;
using System.Collections;

public abstract class EnemyScript : MonoBehaviour
{
	/// <summary>
	/// Seconds the hit flash lasts; the tints in AnimateHit are back to normal at val 0.2.
	/// </summary>
	private const float HitFlashTime = 0.2f;
	/// <summary>
	/// Seconds a stun lasts.
	/// </summary>
	private const float StunTime = 1f;
	/// <summary>
	/// Seconds a scramble keeps the enemy's guns quiet.
	/// </summary>
	private const float ScrambleTime = 3f;
	/// <summary>
	/// Half the width, in degrees, of the Blast's cone around the heading RegularBlast receives.
	/// </summary>
	private const float BlastHalfAngle = 45f;
	/// <summary>
	/// Distance from an enemy hit by a splash shot within which other enemies take the explosion.
	/// </summary>
	private const float SplashRadius = 2f;

	protected Transform myTransform;
	protected GameObject player;
	protected LevelManager Manager;
	/// <summary>
	/// The "fullHP" child, the whole health bar; the bosses hide and show it.
	/// </summary>
	protected Transform FullHP;
	/// <summary>
	/// The bar's "HealthHolder": its x scale and its first child's texture tiling show lifePoints
	/// / startLife.
	/// </summary>
	protected Transform enemyHealth;
	protected GameObject ExplosionSound;
	protected GameObject HittingSound;

	public GameObject expPreff;
	/// <summary>
	/// Prefab of the floating money text; a death sends it TheStart(pointValue).
	/// </summary>
	public GameObject Moneyy;
	public GameObject criticaltext;
	public GameObject stuntxt;

	/// <summary>
	/// Path object whose children are Bezier segments; null makes the enemy head for the origin.
	/// </summary>
	protected GameObject DefPath;
	/// <summary>
	/// The model child whose renderer AnimateHit tints, where a script uses one.
	/// </summary>
	protected Transform Effects;
	/// <summary>
	/// Material the hit flash starts from and AnimateHit(-1) puts back.
	/// </summary>
	protected Material originalMat;
	/// <summary>
	/// Offset from the enemy at which the critical and stun texts appear.
	/// </summary>
	protected Vector3 textPos;

	protected float lifePoints;
	protected float startLife;
	/// <summary>
	/// Health taken from the player when the enemy reaches it.
	/// </summary>
	protected float hitDmg;
	protected float Speed;
	/// <summary>
	/// Points and money the player gets for the kill.
	/// </summary>
	protected float pointValue;
	/// <summary>
	/// Damage of one shot from the enemy's cannon, for the player's side of the hit.
	/// </summary>
	public int WeaponDmg;
	/// <summary>
	/// Distance to the player in the x-y plane, measured at the start of each Update.
	/// </summary>
	protected float distance;
	/// <summary>
	/// True once the enemy has come into view; ProBomber drills only then.
	/// </summary>
	protected bool Colission;
	/// <summary>
	/// True while the enemy can still be hit, die or be removed. A hit clears it while it applies
	/// and sets it again if the enemy lives, so a death, and anything after it, happens once.
	/// </summary>
	protected bool destruction;
	/// <summary>
	/// Set by the spawner that counted this enemy in numberOfEnemys; only such an enemy lowers the
	/// count when it goes.
	/// </summary>
	public bool addedNumber;

	/// <summary>
	/// Time of the last hit; Update flashes the model until HitFlashTime has passed, then sets 0.
	/// </summary>
	protected float hiteffect;
	/// <summary>
	/// True when the last hit struck a shield part (ProBomber), which flashes dimmer.
	/// </summary>
	protected bool hiteffectshield;
	protected bool freezed;
	/// <summary>
	/// Time the freeze began; 0 when not frozen.
	/// </summary>
	protected float startIce;
	protected bool stunned;
	protected float startStun;
	/// <summary>
	/// True while the enemy's guns are jammed.
	/// </summary>
	protected bool scrambled;
	/// <summary>
	/// Time the last Fire hit landed; 0 until the enemy first burns.
	/// </summary>
	protected float startBurn;
	/// <summary>
	/// True while a splash explosion is being dealt from or to this enemy, so it counts once.
	/// </summary>
	protected bool Splashed;

	/// <summary>
	/// Time the scramble began; Update stamps it when a script set scrambled without it.
	/// </summary>
	private float startScramble;
	/// <summary>
	/// Tag of the hit being applied, which tells a death's counters what killed the enemy.
	/// </summary>
	private string lastHit;
	/// <summary>
	/// True while Update holds the enemy still for a freeze or stun; heldSpeed is the Speed to
	/// give back when both are over.
	/// </summary>
	private bool held;
	private float heldSpeed;

	/// <summary>
	/// Sets the stats, the start position and facing and the materials; Start calls it.
	/// </summary>
	protected abstract void SetVariables();
	/// <summary>
	/// Moves the enemy for this frame; Update calls it last.
	/// </summary>
	public abstract void Move();
	/// <summary>
	/// Restarts the coroutines that Move stopped while the enemy was frozen or stunned.
	/// </summary>
	public abstract void StartCorutines();
	/// <summary>
	/// Tints the model val seconds into the hit flash; -1 puts the normal material back.
	/// </summary>
	public abstract void AnimateHit(float val);

	void Awake()
	{
		myTransform = transform;
		player = GameObject.Find("player");
		Manager = GameObject.Find("Manager").GetComponent<LevelManager>();
		FullHP = myTransform.FindChild("fullHP");
		enemyHealth = FullHP.FindChild("HealthHolder");
		ExplosionSound = GameObject.Find("ExplosionSound");
		HittingSound = GameObject.Find("HittingSound");
		destruction = true;
	}

	void Start()
	{
		SetVariables();
	}

	void Update()
	{
		distance = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - player.transform.position.x, 2) + Mathf.Pow(myTransform.position.y - player.transform.position.y, 2));
		// Reaching means the centre is inside the player's bounds, half its scale, with the enemy's
		// collider on: a Dopler flying off over the ship has it off. ProBomber stops half a unit
		// outside the player's full scale, so it drills instead.
		if(destruction && distance <= player.transform.localScale.y/2f && GetComponent<Collider>().enabled)
		{
			ReachPlayer();
			return;
		}

		if(hiteffect != 0)
		{
			float elapsed = Time.time - hiteffect;
			if(elapsed < HitFlashTime)
			{
				AnimateHit(elapsed);
			}
			else
			{
				AnimateHit(-1);
				hiteffect = 0;
			}
		}

		if((freezed || startIce != 0) && Time.time - startIce >= PlayerScript.iceDur)
		{
			freezed = false;
			startIce = 0;
		}
		if(stunned && Time.time - startStun >= StunTime)
		{
			stunned = false;
			startStun = 0;
		}
		if(scrambled)
		{
			if(startScramble == 0)
			{
				startScramble = Time.time;
			}
			else if(Time.time - startScramble >= ScrambleTime)
			{
				scrambled = false;
				startScramble = 0;
			}
		}
		// Scripts stop their firing coroutines in Move while frozen or stunned; once both are over
		// the speed comes back and StartCorutines starts them again. A scramble leaves them
		// running, so its end restarts nothing.
		if(held && !freezed && !stunned)
		{
			held = false;
			Speed = heldSpeed;
			StartCorutines();
		}
		if(freezed || stunned)
		{
			if(!held)
			{
				held = true;
				heldSpeed = Speed;
			}
			// Set every frame, since some scripts write Speed from their coroutines.
			Speed = 0;
		}

		Move();
	}

	void OnBecameVisible()
	{
		Colission = true;
	}

	void OnParticleCollision(GameObject other)
	{
		TakeHit(other.tag, other);
	}

	/// <summary>
	/// Mayhem (Mega): SuperWeapons broadcasts it to every enemy.
	/// </summary>
	public void SuperIce()
	{
		TakeHit("SuperIce", null);
	}

	/// <summary>
	/// Blast: SuperWeapons broadcasts it to every enemy with the player's z rotation. An enemy
	/// whose bearing from the player, mapped the way the scripts map headings (polar angle minus
	/// 90), lies within BlastHalfAngle of it takes an Ice hit. For example, a heading of 0 aims
	/// up, and an enemy at (0.5, 5) is 5.7 degrees off it.
	/// </summary>
	public void RegularBlast(float angle)
	{
		float bearing = Mathf.Atan2(myTransform.position.y - player.transform.position.y, myTransform.position.x - player.transform.position.x)*Mathf.Rad2Deg;
		if(bearing < 0)
			bearing = 360 + bearing;
		if(bearing >= 90)
			bearing -= 90;
		else
			bearing = 270 + bearing;
		float off = Mathf.Abs(bearing - angle)%360;
		if(off > 180)
			off = 360 - off;
		if(off <= BlastHalfAngle)
		{
			TakeHit("Ice", null);
		}
	}

	/// <summary>
	/// Applies one hit by the tag of what struck: "Player" is a shot (clone scaling, critical and
	/// stun rolls, splash), "Ice" the Blast and "SuperIce" Mayhem (damage and freeze unless already
	/// frozen), "Fire" a burn, "Scramble" jams the guns once, "Explosive" a splash from elsewhere.
	/// by is the emitter whose particle struck, null for the super weapons' messages. Kills the
	/// enemy when its life runs out.
	/// </summary>
	void TakeHit(string tag, GameObject by)
	{
		if(!destruction)
		{
			return;
		}
		destruction = false;
		hiteffect = Time.time;
		hiteffectshield = false;
		lastHit = tag;
		if(tag == "Player")
		{
			if(BeginScript.soundOn)
				HittingSound.GetComponent<AudioSource>().Play();
			// While the Salvo clone is out every shot is scaled by cloneDmg / 100.
			float times = 1;
			if(PlayerScript.clone)
				times = PlayerScript.cloneDmg/100f;
			// Random.Range(1, 100) yields 1 to 99, so a GetCritical of 25 crits on 25 of them.
			int i = Random.Range(1, 100);
			if(PlayerScript.GetCritical() >= i)
			{
				lifePoints -= PlayerScript.getDmg()*2*times*PlayerScript.GetScater();
				criticaltext.transform.position = myTransform.position + textPos;
				Instantiate(criticaltext);
				Count(7);
			}
			else
			{
				lifePoints -= PlayerScript.getDmg()*times*PlayerScript.GetScater();
			}
			i = Random.Range(1, 100);
			if(PlayerScript.GetStun() >= i)
			{
				stunned = true;
				startStun = Time.time;
				stuntxt.transform.position = myTransform.position + textPos;
				Instantiate(stuntxt);
				if(by == player.GetComponent<PlayerScript>().turret)
					Count(2);
			}
			if(PlayerScript.splashDmg && !Splashed)
			{
				Splashed = true;
				StartCoroutine("ExplosionDmg");
			}
		}
		else if(tag == "Ice" || tag == "SuperIce")
		{
			if(!freezed)
			{
				if(tag == "Ice")
					lifePoints -= PlayerScript.iceDmg;
				else
					lifePoints -= PlayerScript.iceDmg*PlayerScript.chargedBlast;
				if(PlayerScript.iceDur > 0)
				{
					freezed = true;
				}
				startIce = Time.time;
			}
		}
		else if(tag == "Fire")
		{
			lifePoints -= PlayerScript.fireDmg;
			startBurn = Time.time;
		}
		else if(tag == "Scramble")
		{
			if(!scrambled)
			{
				scrambled = true;
				startScramble = Time.time;
				lifePoints -= PlayerScript.ScrambleDmg;
			}
		}
		else if(tag == "Explosive")
		{
			if(!Splashed)
			{
				Splashed = true;
				StartCoroutine("ExplosionHit");
			}
		}
		UpdateHealthBar();
		if(lifePoints <= 0)
		{
			Death();
		}
		else
		{
			destruction = true;
		}
	}

	/// <summary>
	/// A splash shot hit this enemy: every other enemy within SplashRadius takes the explosion
	/// through ExplosionHit.
	/// </summary>
	IEnumerator ExplosionDmg()
	{
		foreach(GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			EnemyScript other = e.GetComponent<EnemyScript>();
			if(other != null && other != this && !other.Splashed)
			{
				float dx = e.transform.position.x - myTransform.position.x;
				float dy = e.transform.position.y - myTransform.position.y;
				if(Mathf.Sqrt(dx*dx + dy*dy) <= SplashRadius)
				{
					other.Splashed = true;
					other.StartCoroutine("ExplosionHit");
				}
			}
		}
		yield return null;
		Splashed = false;
	}

	/// <summary>
	/// Takes one splash explosion: the player's shot damage, a frame after it was started so the
	/// hit that started it has finished.
	/// </summary>
	IEnumerator ExplosionHit()
	{
		yield return null;
		if(destruction)
		{
			destruction = false;
			hiteffect = Time.time;
			hiteffectshield = false;
			lastHit = "Explosive";
			lifePoints -= PlayerScript.getDmg();
			UpdateHealthBar();
			if(lifePoints <= 0)
			{
				Death();
			}
			else
			{
				destruction = true;
			}
		}
		Splashed = false;
	}

	/// <summary>
	/// Bar width and texture tiling follow lifePoints / startLife; for example, 30 of 60 gives 0.5.
	/// </summary>
	void UpdateHealthBar()
	{
		if(startLife == 0)
		{
			return;
		}
		enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints/startLife), 1, 1);
		enemyHealth.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints/startLife, 1);
	}

	/// <summary>
	/// The kill, once (destruction is already clear): explosion, money text, points to the
	/// player, one enemy fewer and the kill counters by what landed the last hit.
	/// </summary>
	void Death()
	{
		destruction = false;
		if(BeginScript.soundOn)
			ExplosionSound.GetComponent<AudioSource>().Play();
		expPreff.transform.position = myTransform.position;
		Destroy(Instantiate(expPreff), 5);
		GameObject g = Instantiate(Moneyy, myTransform.position, Quaternion.identity);
		g.SendMessage("TheStart", pointValue);
		Destroy(g, 2);
		player.SendMessage("AddPoints", pointValue);
		if(addedNumber)
			Manager.numberOfEnemys -= 1;
		if(lastHit == "Ice")
			Count(0);
		else if(lastHit == "SuperIce")
			Count(4);
		else if(lastHit == "Player" && PlayerScript.clone)
			Count(5);
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes the enemy without a kill, once: no explosion, no points, one enemy fewer. The
	/// mothership leaves this way when it flies off or turns into dirigibles.
	/// </summary>
	protected void Destroyy()
	{
		if(!destruction)
		{
			return;
		}
		destruction = false;
		if(addedNumber)
			Manager.numberOfEnemys -= 1;
		Destroy(gameObject);
	}

	/// <summary>
	/// The enemy got to the player: it explodes, takes hitDmg from the player and goes.
	/// </summary>
	void ReachPlayer()
	{
		if(BeginScript.soundOn)
			ExplosionSound.GetComponent<AudioSource>().Play();
		expPreff.transform.position = myTransform.position;
		Destroy(Instantiate(expPreff), 5);
		player.SendMessage("Hit", hitDmg);
		Destroyy();
	}

	/// <summary>
	/// Adds one to an end-screen counter: 0 Blast kills, 2 stuns by the Salvo turret's shots, 4
	/// Mayhem kills, 5 Salvo kills, 7 critical strikes (see Win.Start.cs).
	/// </summary>
	static void Count(int index)
	{
		if(BeginScript.achievements != null)
			BeginScript.achievements[index]++;
	}
}
