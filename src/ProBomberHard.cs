/*
 * Runs a tougher bomber through spawn, approach, drilling and death. SetVariables spawns it off a
 * side edge with stats that grow with the level. Move flies it to the origin, turns it inward at a
 * rate that rises with the level, and stops it to drain the player through ReduceHP. Damage
 * arrives through ChildCollision, and the destruction flag keeps the death payout and the
 * DestroyBomber explosion from both happening.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ProBomberHard : EnemyScript
{
	/// <summary>
	/// Spawn heading in degrees; Move turns the bomber toward angle - 180 when it is near the
	/// centre.
	/// </summary>
	private float angle;
	public GameObject drillingPrefab;
	
	/// <summary>
	/// Shared material of the first child of Effects, used to restore it after a tint.
	/// </summary>
	private Material originalChildMat;
	
	
	/// <summary>
	/// Amount sent to the player on each ReduceHP tick.
	/// </summary>
	private float drillDmg;
	/// <summary>
	/// Keeps the ReduceHP repeat from being started more than once.
	/// </summary>
	private bool drilling;
	/// <summary>
	/// Set to the arrival time; while it is non-zero, Move no longer moves the bomber.
	/// </summary>
	private float drillingTime;
	
	private ParticleSystem TrailEmmiter1;
	private ParticleSystem TrailEmmiter2;
	/// <summary>
	/// A val of -1 puts back the shared materials. Otherwise new copies are tinted with grey level
	/// t: for example, 5 - 20*val drops from 5 at val 0 to 1 at val 0.2, and the shield formula 2 -
	/// 5*val also meets 1 at val 0.2. The copies the last call put on are destroyed first.
	/// </summary>
	public override void AnimateHit(float val)
	{
		if(Effects.GetComponent<Renderer>().sharedMaterial != originalMat)
			Destroy(Effects.GetComponent<Renderer>().sharedMaterial);
		if(Effects.GetChild (0).GetComponent<Renderer>().sharedMaterial != originalChildMat)
			Destroy(Effects.GetChild (0).GetComponent<Renderer>().sharedMaterial);
		if(val != -1)
		{
			Material newMat = new Material(originalMat);
			Material newMat2 = new Material(originalChildMat);
			float t;
			if(!hiteffectshield)
			{
				t = 5 - 20*val;
			}
			else
			{
				t = 2 - 5*val;
			}
			
			newMat.SetColor("_Color",new Color(t,t,t,1));
			newMat2.SetColor("_Color",new Color(t,t,t,1));
			Effects.GetComponent<Renderer>().material=newMat;
			Effects.GetChild (0).GetComponent<Renderer>().material = newMat2;
		}
		else
		{
			Effects.GetComponent<Renderer>().material = originalMat;
			Effects.GetChild (0).GetComponent<Renderer>().material = originalChildMat;

		}
	}
	public override void StartCorutines()
	{
	}

	protected override void SetVariables()
	{
		float x = Random.Range(11f, 16f);
		// The roll is 0 to 9; results of 5 to 9 negate x, so the bomber spawns 11 to 16 units left
		// of the centre about half the time.
		if(Random.Range(0, 10) > 4)			
			x = -x;
		float y = Random.Range(-11f, 11f);
		myTransform.position = new Vector3(x,y,0);
		// Gives 15 to 19, because the int overload excludes the upper bound.
		pointValue = Random.Range(15, 20);
		WeaponDmg = 0;
		drillingTime = 0f;
		// This gives 150 at level 1 and adds 80 per step of the level term. Speed starts at 0.6
		// and is clamped to 5, which is reached at level 220.
		lifePoints = 150 + ((LevelManager.Level-1)/5)*(80);
		hitDmg = 10f + LevelManager.Level/30f;
		drillDmg = 1f + LevelManager.Level/20f;
		Speed = 0.6f + LevelManager.Level/50f;
		Speed = Mathf.Clamp(Speed, 0, 5);
		// The spawn direction becomes a z rotation of polar angle minus 90, leaving local up
		// pointing outward. For example, (-12, 5) gives 157.4, which becomes 67.4; (12, -5) gives
		// -22.6, which becomes 337.4 and then 247.4.
		angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x)*Mathf.Rad2Deg;
		if(angle < 0)
			angle = 360 + angle;
		if(angle >= 90)
			angle -= 90;
		else
			angle = 270 + angle;
		// Turning by up to 360 degrees lands on the target heading in one call.
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
		Effects = myTransform.FindChild("bomberBot");
		startLife = lifePoints;
		// Stored before any tint so that AnimateHit can swap the shared materials back.
		originalMat=Effects.GetComponent<Renderer>().sharedMaterial;
		originalChildMat = Effects.GetChild (0).GetComponent<Renderer> ().sharedMaterial;
		textPos = Vector3.up*1f;
	}

	/// <summary>
	/// Repeated every second from Move; each call drains drillDmg from the player while this bomber
	/// is alive, for example 2.5 at level 30.
	/// </summary>
	void ReduceHP()
	{
		if(lifePoints > 0)
		{
			player.transform.SendMessage("Hit", drillDmg);
		}
	}
	/// <summary>
	/// While alive, places the emitters at children 2 and 3 and emits one particle from each. The
	/// emitting bomber holds the shared LevelManager.inUse2 flag for that pass, so the others skip.
	/// </summary>
	IEnumerator Trail()
	{
		while(true)
		{
			if(lifePoints > 0)
			{
				if(!LevelManager.inUse2)
				{
					LevelManager.inUse2 = true;
					TrailEmmiter1.transform.position = myTransform.GetChild(2).position;
					TrailEmmiter2.transform.position = myTransform.GetChild(3).position;
					TrailEmmiter1.Emit(1);
					TrailEmmiter2.Emit(1);
					yield return new WaitForSeconds(0.000000000000001f);
					LevelManager.inUse2 = false;
				}
			}
			yield return new WaitForSeconds(0.00000000000000001f);
		}
	}
	
	public override void Move()
	{
		if(!LevelManager.paused)
		{
			Effects.GetChild(0).GetChild(0).Rotate(0, 300*Time.deltaTime, 0);
			if(Colission)
			{
				if(distance < 4)
				{
					// Inside distance 4 the turn step grows with the level; for example, level 30
					// gives 4 degrees per frame toward facing the origin.
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle - 180), 2+LevelManager.Level/15f);
				}
				// Once drillingTime is set it never returns to 0, so movement ends for good on
				// arrival.
				if(distance != 0 && drillingTime == 0)
				{
					// The bomber halts 0.5 units outside the player's vertical scale, for example
					// at 1.5 units for a scale of 1.
					if(distance > player.transform.localScale.y + 0.5f)
					{
						myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed*Time.deltaTime);
					}
					else
					{
						drillingTime = Time.time;
						if(!drilling)
						{
							drilling = true;
							// ReduceHP starts after 0.5 seconds and repeats every second.
							InvokeRepeating("ReduceHP", 0.5f, 1f);
							StopCoroutine("Trail");
						}
					}
				}
			}
			else
			{
				// Without Colission the bomber moves straight to the origin and never starts
				// drilling.
				myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed*Time.deltaTime);
			}
		}
	}


	void StopParticle()
	{
		myTransform.FindChild("ParticleSystem1").transform.transform.GetComponent<ParticleSystem>().Stop();

	}

	/// <summary>
	/// Hides the renderers. The explosion, player damage and count decrease happen only while
	/// destruction is still true, so a bomber already killed by hits is not counted twice.
	/// </summary>
	public void DestroyBomber()
	{
		myTransform.FindChild("bomberBot").GetComponent<Renderer>().material = originalMat;
		myTransform.FindChild("bomberBot").GetChild(0).GetComponent<Renderer>().material = originalChildMat;
		
		myTransform.FindChild("bomberBot").GetComponent<Renderer>().enabled=false;
		myTransform.FindChild("bomberBot").GetChild(0).GetComponent<Renderer>().enabled=false;
		
		myTransform.FindChild("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled=false;


		
		if(destruction)
		{
			if(BeginScript.soundOn)
				ExplosionSound.GetComponent<AudioSource>().Play();
			destruction = false;
			if(addedNumber)
				Manager.numberOfEnemys--;
			expPreff.transform.position = myTransform.position;
			Destroy(Instantiate(expPreff), 5);
			// Damages the player by hitDmg and destroys the object after 2 seconds.
			player.transform.SendMessage("Hit", hitDmg);
			Destroy(myTransform.FindChild("fullHP").gameObject);
			Destroy(myTransform.gameObject, 2);
			// The drilling stops with the explosion.
			CancelInvoke("ReduceHP");
			LevelManager.inUse2= false;

		}
	}
	/// <summary>
	/// who[0] is the name of the child that was hit and who[1] is the tag of the source. The
	/// Driller child takes full damage, with crit and stun rolls; other children take a third.
	/// destruction stays false while a hit is applied and comes back only if the bomber lives.
	/// </summary>
	void ChildCollision(string[] who)
	{
		hiteffect=Time.time;
		
		
		if(who[0] == "Driller")
		{
			hiteffectshield = false;
			if(destruction)
			{
				destruction = false;
				// Clone hits scale by cloneDmg / 100; for example, 80 gives 0.8.
				float times = 1;
				if(PlayerScript.clone)
					times = PlayerScript.cloneDmg/100f;
				destruction = false;
				if(who[1] == "Player")
				{
					
					
					// The roll is 1 to 99; for example, a GetCritical of 10 crits on 10 of the 99
					// values and doubles getDmg.
					int i = Random.Range(1, 100);
					if(PlayerScript.GetCritical() >= i)
					{
						lifePoints -= (PlayerScript.getDmg()*2)*times*PlayerScript.GetScater();
						criticaltext.transform.position = myTransform.position;
						Instantiate(criticaltext);
					}
					else
					{
						lifePoints -= (PlayerScript.getDmg())*times*PlayerScript.GetScater();
					}
					
					
					
					// Stun takes a fresh roll against GetStun.
					i = Random.Range(1, 100);
					if(PlayerScript.GetStun() >= i)
					{
						stunned = true;
						startStun = Time.time;
						stuntxt.transform.position = myTransform.position;
						Instantiate(stuntxt);
					}
					
				}
				else if(who[1] == "Ice")
				{
					if(!freezed)
					{
						lifePoints -= PlayerScript.iceDmg;
						if(PlayerScript.iceDur/0.5f > 0)
						{
							freezed = true;
						}
						startIce = Time.time;
					}
				}
				// A kill drops money, awards points and lowers numberOfEnemys when addedNumber is
				// set.
				if(lifePoints <= 0)
				{
					expPreff.transform.position = myTransform.position;
					GameObject g = Instantiate(Moneyy, transform.position, Quaternion.identity);
					g.SendMessage("TheStart", pointValue);
					Destroy(g, 2);
					Destroy(Instantiate(expPreff), 5);
					
					
					Destroy(gameObject);
					player.SendMessage("AddPoints", pointValue);
					if(addedNumber)
						Manager.numberOfEnemys -= 1;
				}
				else
				{
					destruction = true;
				}
			}
		}
		else
		{
			if(destruction)
			{
				destruction = false;
				if(who[1] == "Player")
				{
					hiteffectshield = true;
					lifePoints -=(PlayerScript.getDmg()/3);
					if(PlayerScript.splashDmg)
					{
						Splashed = true;
						StartCoroutine("ExplosionDmg");
					}
					
				}
				else if(who[1] == "Fire")
				{
					if(startBurn != 0)
					{
						lifePoints-=(PlayerScript.fireDmg/3f);
						startBurn = Time.time;
					}
				}
				else if(who[1] == "Ice")
				{
					if(startIce != 0)
					{
						lifePoints-=(PlayerScript.iceDmg/3f);
						startIce = Time.time;
					}
				}
				else if(who[1] == "SuperIce")
				{
					if(!freezed)
					{
						lifePoints -= (PlayerScript.iceDmg*PlayerScript.chargedBlast)/3f;
						if(PlayerScript.iceDur/0.5f > 0)
						{
							freezed = true;
						}
						startIce = Time.time;
					}
				}
				else if(who[1] == "Scramble")
				{
					if(!scrambled)
					{
						scrambled = true;
						lifePoints -=(PlayerScript.ScrambleDmg/3f);
					}
				}
				else if(who[1] == "Explosive")
				{
					if(!Splashed)
					{
						Splashed = true;
						StartCoroutine("ExplosionHit");
					}
				}
				if(lifePoints <= 0)
				{
					expPreff.transform.position = myTransform.position;
					GameObject g = Instantiate(Moneyy, transform.position, Quaternion.identity);
					g.SendMessage("TheStart", pointValue);
					Destroy(g, 2);
					Destroy(Instantiate(expPreff), 5);
					
					
					Destroy(gameObject);
					player.SendMessage("AddPoints", pointValue);
					if(addedNumber)
						Manager.numberOfEnemys -= 1;
				}
				else
				{
					destruction = true;
				}
				
			}
		}
		
		// The bar width is the clamped life ratio; for example, 50 of 200 gives 0.25. The texture
		// tiling uses the same ratio.
		enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints/startLife), 1, 1);
		enemyHealth.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints/startLife, 1);
	}
}
