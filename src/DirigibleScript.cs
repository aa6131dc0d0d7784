/*
 * Drives an enemy that teleports around the field and then alternates between spawning helper
 * waves and launching chargers. SetVariables scales its stats by level, clones its flash
 * materials, finds its effects and starts Teleporter. Teleporter is the main loop and starts
 * SpawnHelpers or FireWeapon by name. It then polls the stop flag until that coroutine clears it,
 * so stop is the handshake between them. Coroutines are started with string names so the same
 * names can be passed to StopCoroutine; ChargeSpawner and ChargeFlash loop forever until stopped
 * that way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;
using Component = UnityEngine.Component;

public class DirigibleScript : EnemyScript
{
	private GameObject weap1;

	private GameObject weap2;

	public GameObject minion;

	/// <summary>
	/// Swarmer paths: SpawnHelpers picks one of two per screen quadrant at random.
	/// </summary>
	public GameObject path1;

	public GameObject path2;

	public GameObject path3;

	public GameObject path4;

	public GameObject path5;

	public GameObject path6;

	public GameObject path7;

	public GameObject path8;

	/// <summary>
	/// Copter paths, one per screen quadrant, chosen in SpawnHelpers.
	/// </summary>
	public GameObject pathC1;

	public GameObject pathC2;

	public GameObject pathC3;

	public GameObject pathC4;

	public GameObject smallennemy;

	public GameObject biggerennemy;

	public GameObject Chargerennemy;

	/// <summary>
	/// Teleporter sets this and waits while it is true; SpawnHelpers and FireWeapon set it false
	/// when their wave ends, which lets the cycle continue.
	/// </summary>
	private bool stop;

	/// <summary>
	/// Per-enemy copies made in SetVariables, so the alpha pulses change only this enemy's flash
	/// and not the shared asset.
	/// </summary>
	private Material Flash;

	private Material Flash2;

	private Renderer SpawnerFlash;

	private Renderer GunFlash;

	/// <summary>
	/// These three particle transforms are found by name anywhere in the scene, not among this
	/// enemy's children.
	/// </summary>
	private Transform postitionParticle;

	private Transform teleportPatricle;

	private Transform disapearParticle;

	private GameObject PhazerTeleportSound;

	private float timerSpawn;

	protected override void SetVariables()
	{
		// Stats grow with the level; at level 3 this gives 550 life, 8 hit damage and 11 weapon
		// damage.
		lifePoints = 400 + LevelManager.Level * 50;
		hitDmg = 5 + LevelManager.Level;
		SpawnerFlash = myTransform.FindChild("spawn_glow").GetComponent<Renderer>();
		pointValue = 40f;
		WeaponDmg = 5 + LevelManager.Level * 2;
		weap1 = myTransform.FindChild("Cannon1").gameObject;
		weap2 = myTransform.FindChild("Cannon2").gameObject;
		startLife = lifePoints;
		textPos = Vector3.up;
		originalMat = myTransform.FindChild("phazer").GetComponent<Renderer>().sharedMaterial;
		GunFlash = myTransform.FindChild("Flash").GetComponent<Renderer>();
		Flash = new Material(GunFlash.sharedMaterial);
		Flash2 = new Material(SpawnerFlash.sharedMaterial);
		// Teleporter reads teleportPatricle and the other effects only after its first short wait,
		// so finding them after this call still works.
		StartCoroutine("Teleporter");
		Colission = true;
		teleportPatricle = GameObject.Find("Particle").transform;
		postitionParticle = GameObject.Find("Position").transform;
		disapearParticle = GameObject.Find("Disapear").transform;
		Speed = 1f;
		PhazerTeleportSound = GameObject.Find("PhazerTeleportSound");
		SpawnerFlash.enabled = false;
	}

	public override void StartCorutines()
	{
		SpawnerFlash.enabled = false;
		// Clears stop so the restarted Teleporter loop runs its cycle again instead of polling
		// forever.
		stop = false;
		StartCoroutine("Teleporter");
		Flash.color = new Color(1f, 1f, 1f, 0f);
		GunFlash.sharedMaterial = Flash;
	}

	public override void AnimateHit(float val)
	{
		// A previous hit left an instanced copy on the renderer; it is destroyed here before a new
		// one is made, so copies do not pile up.
		if (myTransform.FindChild("phazer").GetComponent<Renderer>().sharedMaterial != originalMat)
		{
			Destroy(myTransform.FindChild("phazer").GetComponent<Renderer>().sharedMaterial);
		}
		if (val != -1f)
		{
			Material material = new Material(originalMat);
			// Brighter for small values: val 0.1 gives 3, val 0.25 gives 0 (black). A val of -1
			// restores the original material instead.
			float brightness = 5f - 20f * val;
			material.SetColor("_Color", new Color(brightness, brightness, brightness, 1f));
			myTransform.FindChild("phazer").GetComponent<Renderer>().material = material;
		}
		else
		{
			myTransform.FindChild("phazer").GetComponent<Renderer>().material = originalMat;
		}
	}

	private IEnumerator SpawnHelpers()
	{
		SpawnerFlash.enabled = false;
		stop = true;
		// Angle to the point (5, 0); every quadrant branch below replaces it with the angle to
		// (-5, 0).
		float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x + 5f) * Mathf.Rad2Deg;
		GameObject pathCopter = pathC1;
		GameObject path = path1;
		// Number is in [0, 10), so each of the two paths for a quadrant has an even chance.
		float Number = Random.Range(0f, 10f);
		if (myTransform.position.x > 0f)
		{
			if (myTransform.position.y > 0f)
			{
				pathCopter = pathC2;
				if (Number < 5f)
				{
					path = path2;
				}
				else if (Number >= 5f)
				{
					path = path7;
				}
				angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg;
			}
			else
			{
				pathCopter = pathC4;
				if (Number < 5f)
				{
					path = path6;
				}
				else if (Number >= 5f)
				{
					path = path4;
				}
				angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg;
			}
		}
		else if (myTransform.position.y > 0f)
		{
			pathCopter = pathC1;
			if (Number < 5f)
			{
				path = path3;
			}
			else if (Number >= 5f)
			{
				path = path5;
			}
			angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg;
		}
		else
		{
			pathCopter = pathC3;
			if (Number < 5f)
			{
				path = path1;
			}
			else if (Number >= 5f)
			{
				path = path8;
			}
			angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg;
		}
		// Maps Atan2's (-180, 180] result to [0, 360) and then turns it back by 90 degrees,
		// wrapping around. For example, at (0, 3) the angle to (-5, 0) is about 149 degrees, which
		// becomes 59.
		if (angle < 0f)
		{
			angle = 360f + angle;
		}
		if (angle >= 90f)
		{
			angle -= 90f;
		}
		else
		{
			angle = 270f + angle;
		}
		StartCoroutine("ChargeSpawner");
		// A maximum step of 360 degrees makes RotateTowards snap straight to the target.
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0f, 0f, angle), 360f);
		yield return new WaitForSeconds(0.3f);
		// Three rounds, each with one swarmer on the chosen path and one copter on the quadrant's
		// copter path. A charger is added only while the enemy is at least 4 from the origin,
		// measured as |x| + |y|.
		int i = 0;
		while (i < 3)
		{
			GameObject swarmer = Instantiate(smallennemy);
			swarmer.transform.position = myTransform.position;
			swarmer.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
			swarmer.SendMessage("SetPath2", path);
			// The pause shrinks with the level: 0.4 s at level 5.
			yield return new WaitForSeconds(0.5f - LevelManager.Level / 50f);
			if (Mathf.Abs(myTransform.position.x) + Mathf.Abs(myTransform.position.y) >= 4f)
			{
				GameObject nov = Instantiate(Chargerennemy);
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScript>().chargerL = true;
				nov.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
				nov.transform.FindChild("Particle System2").GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(1f - LevelManager.Level / 50f);
			}
			GameObject copter = Instantiate(biggerennemy);
			copter.transform.position = myTransform.position;
			copter.SendMessage("SetPath", pathCopter);
			i++;
		}
		yield return new WaitForSeconds(1.1f - LevelManager.Level / 100f);
		// Releases Teleporter, which has been polling stop since it started this coroutine.
		stop = false;
		yield return new WaitForSeconds(1E-05f);
		// The spawner glow loop runs until this call; its last alpha stays on the shared Flash2
		// copy.
		StopCoroutine("ChargeSpawner");
		timerSpawn = Time.time;
	}

	private IEnumerator ChargeSpawner()
	{
		SpawnerFlash.enabled = true;
		Flash2.color = new Color(1f, 1f, 1f, 0.2f);
		SpawnerFlash.sharedMaterial = Flash2;
		// Steps alpha 0.3, 0.4, 0.5 every 0.05 s for a pulsing glow; it never ends on its own.
		while (true)
		{
			Flash2.color = new Color(1f, 1f, 1f, 0.3f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color(1f, 1f, 1f, 0.4f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color(1f, 1f, 1f, 0.5f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
		}
	}

	private IEnumerator Teleporter()
	{
		SpawnerFlash.enabled = false;
		SpawnerFlash.enabled = false;
		yield return new WaitForSeconds(0.0001f);
		float pox;
		float poy;
		// Redraws until |pox| > 1, giving a value in (-6, -1) or (1, 6); the loop below does the
		// same for poy with a result in (-3, -2) or (2, 3). This keeps the enemy away from the
		// centre strip.
		for (pox = 0f; (!(pox > 0f) || !(pox > 1f)) && (!(pox < 0f) || !(pox < -1f)); pox = Random.Range(-6f, 6f))
		{
		}
		for (poy = 0f; (!(poy > 0f) || !(poy > 2f)) && (!(poy < 0f) || !(poy < -2f)); poy = Random.Range(-3f, 3f))
		{
		}
		// Every teleport follows the same order: effect and sound at the old spot, 0.4 s, vanish
		// effect, 0.1 s, move, arrival effect, then 0.1 s before both effects stop.
		teleportPatricle.GetComponent<ParticleSystem>().Play();
		if (BeginScript.soundOn)
		{
			PhazerTeleportSound.GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(0.4f);
		disapearParticle.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.1f);
		myTransform.position = new Vector3(pox, poy, 0f);
		postitionParticle.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.1f);
		teleportPatricle.GetComponent<ParticleSystem>().Stop();
		postitionParticle.position = new Vector3(pox, poy, 0f);
		postitionParticle.GetComponent<ParticleSystem>().Stop();
		// Each cycle is: wait, teleport, spawn wave, blink for about 5 s, fire chargers, blink
		// again. When stop is already true at the top, the loop only idles.
		while (true)
		{
			if (!stop)
			{
				yield return new WaitForSeconds(0.9f);
				for (pox = 0f; (!(pox > 0f) || !(pox > 1f)) && (!(pox < 0f) || !(pox < -1f)); pox = Random.Range(-6f, 6f))
				{
				}
				for (poy = 0f; (!(poy > 0f) || !(poy > 2f)) && (!(poy < 0f) || !(poy < -2f)); poy = Random.Range(-3f, 3f))
				{
				}
				teleportPatricle.GetComponent<ParticleSystem>().Play();
				if (BeginScript.soundOn)
				{
					PhazerTeleportSound.GetComponent<AudioSource>().Play();
				}
				yield return new WaitForSeconds(0.4f);
				disapearParticle.GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(0.1f);
				myTransform.position = new Vector3(pox, poy, 0f);
				postitionParticle.GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(0.1f);
				teleportPatricle.GetComponent<ParticleSystem>().Stop();
				postitionParticle.position = new Vector3(pox, poy, 0f);
				postitionParticle.GetComponent<ParticleSystem>().Stop();
				timerSpawn = 0f;
				// SpawnHelpers runs up to its first wait inside this call. The rotation it sets is
				// then overwritten by the facing toward the origin computed below.
				StartCoroutine("SpawnHelpers");
				stop = true;
				float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
				if (angle < 0f)
				{
					angle = 360f + angle;
				}
				if (angle >= 90f)
				{
					angle -= 90f;
				}
				else
				{
					angle = 270f + angle;
				}
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0f, 0f, angle), 360f);
				// Blocks until SpawnHelpers sets stop back to false.
				while (stop)
				{
					yield return null;
				}
				bool blink = true;
				float timee = Time.time;
				// Hops with random pauses of 0 to 1.5 s. The 5 s limit is checked only after each
				// hop, so this phase can last longer than 5 s.
				while (blink)
				{
					for (pox = 0f; (!(pox > 0f) || !(pox > 1f)) && (!(pox < 0f) || !(pox < -1f)); pox = Random.Range(-6f, 6f))
					{
					}
					for (poy = 0f; (!(poy > 0f) || !(poy > 2f)) && (!(poy < 0f) || !(poy < -2f)); poy = Random.Range(-3f, 3f))
					{
					}
					teleportPatricle.GetComponent<ParticleSystem>().Play();
					if (BeginScript.soundOn)
					{
						PhazerTeleportSound.GetComponent<AudioSource>().Play();
					}
					yield return new WaitForSeconds(0.4f);
					disapearParticle.GetComponent<ParticleSystem>().Play();
					yield return new WaitForSeconds(0.1f);
					myTransform.position = new Vector3(pox, poy, 0f);
					postitionParticle.GetComponent<ParticleSystem>().Play();
					yield return new WaitForSeconds(0.1f);
					teleportPatricle.GetComponent<ParticleSystem>().Stop();
					postitionParticle.position = new Vector3(pox, poy, 0f);
					postitionParticle.GetComponent<ParticleSystem>().Stop();
					yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1.5f));
					if (Time.time > timee + 5f)
					{
						blink = false;
					}
				}
				angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
				if (angle < 0f)
				{
					angle = 360f + angle;
				}
				if (angle >= 90f)
				{
					angle -= 90f;
				}
				else
				{
					angle = 270f + angle;
				}
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0f, 0f, angle), 360f);
				stop = true;
				// FireWeapon sets stop again itself, then clears it when it ends; this loop waits
				// for that.
				StartCoroutine("FireWeapon");
				while (stop)
				{
					yield return null;
				}
				blink = true;
				timee = Time.time;
				while (blink)
				{
					for (pox = 0f; (!(pox > 0f) || !(pox > 1f)) && (!(pox < 0f) || !(pox < -1f)); pox = Random.Range(-6f, 6f))
					{
					}
					for (poy = 0f; (!(poy > 0f) || !(poy > 2f)) && (!(poy < 0f) || !(poy < -2f)); poy = Random.Range(-3f, 3f))
					{
					}
					teleportPatricle.GetComponent<ParticleSystem>().Play();
					if (BeginScript.soundOn)
					{
						PhazerTeleportSound.GetComponent<AudioSource>().Play();
					}
					yield return new WaitForSeconds(0.4f);
					disapearParticle.GetComponent<ParticleSystem>().Play();
					yield return new WaitForSeconds(0.1f);
					myTransform.position = new Vector3(pox, poy, 0f);
					postitionParticle.GetComponent<ParticleSystem>().Play();
					yield return new WaitForSeconds(0.1f);
					teleportPatricle.GetComponent<ParticleSystem>().Stop();
					postitionParticle.position = new Vector3(pox, poy, 0f);
					postitionParticle.GetComponent<ParticleSystem>().Stop();
					yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1.5f));
					if (Time.time > timee + 5f)
					{
						blink = false;
					}
				}
			}
			// Both short waits keep the loop from spinning within one frame while stop is held by
			// another coroutine.
			yield return new WaitForSeconds(0.0001f);
			yield return new WaitForSeconds(0.0001f);
		}
	}

	/// <summary>
	/// Does nothing; the enemy changes position only through the teleports in Teleporter.
	/// </summary>
	public override void Move()
	{
	}

	private IEnumerator ChargeFlash()
	{
		GunFlash.enabled = true;
		Flash.color = new Color(1f, 1f, 1f, 0.1f);
		GunFlash.sharedMaterial = Flash;
		// Pulses gun flash alpha 0.4, 0.5, 0.9 every 0.05 s until stopped by name.
		while (true)
		{
			Flash.color = new Color(1f, 1f, 1f, 0.4f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color = new Color(1f, 1f, 1f, 0.5f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color = new Color(1f, 1f, 1f, 0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
		}
	}

	private IEnumerator FireWeapon()
	{
		SpawnerFlash.enabled = false;
		stop = true;
		// Chargers come only when |x| + |y| is at least 4; at (1.5, 2.2) the sum is 3.7, so
		// nothing spawns and stop is cleared at once.
		if (Mathf.Abs(myTransform.position.x) + Mathf.Abs(myTransform.position.y) >= 4f)
		{
			// The upper bound falls with the level: at level 5 the wait is between 0.7 and about
			// 0.93 s.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f - LevelManager.Level / 70f));
			StopCoroutine("ChargeFlash");
			int i = 0;
			while (i < 3)
			{
				GameObject nov = Instantiate(Chargerennemy);
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScript>().chargerL = true;
				nov.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
				nov.transform.FindChild("Particle System2").GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(1f - LevelManager.Level / 50f);
				i++;
			}
		}
		// Hands control back to Teleporter, which goes on to its second blinking phase.
		stop = false;
		yield return new WaitForSeconds(0.0001f);
	}
}
