/*
 * Drives one bomber enemy from spawn to death. SetVariables places it at a random point off the
 * left or right edge, scales its stats with the level and turns it to face away from the centre.
 * Move then flies it to the origin and turns it inward inside distance 4. Once it is within reach
 * of the player, Move freezes it and starts ReduceHP on a one-second repeat. Hits arrive through
 * ChildCollision, and the shared destruction flag makes sure that a kill by hits and DestroyBomber
 * each pay out or explode only once.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ProBomber : EnemyScript
{
	/// <summary>
	/// Spawn heading in degrees, set by SetVariables; Move turns the bomber toward angle - 180 when
	/// it is close.
	/// </summary>
	private float angle;
	public GameObject drillingPrefab;
	
	/// <summary>
	/// Shared material of the first child of Effects, kept so tinted copies can be swapped back
	/// out.
	/// </summary>
	private Material originalChildMat;
	
	
	/// <summary>
	/// Health taken from the player on each ReduceHP call.
	/// </summary>
	private float drillDmg;
	/// <summary>
	/// Guards InvokeRepeating so the repeat is started once.
	/// </summary>
	private bool drilling;
	/// <summary>
	/// Set to the arrival time; any non-zero value stops all further movement in Move.
	/// </summary>
	private float drillingTime;
	
	private ParticleSystem TrailEmmiter1;
	private ParticleSystem TrailEmmiter2;
	/// <summary>
	/// A val of -1 restores the shared materials; any other val tints fresh material copies with
	/// grey level t. For example, 5 - 20*val gives 5 at val 0 and 1 at val 0.2, and the shield
	/// formula 2 - 5*val also reaches 1 at val 0.2, so colour channels above 1 brighten the model.
	/// The copies the last call put on are destroyed first.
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
		// Random.Range(0, 10) returns 0 to 9, so rolls of 5 to 9 move the spawn to the left side
		// about half the time, 11 to 16 units out.
		float x = Random.Range(11f, 16f);
		if(Random.Range(0, 10) > 4)			
			x = -x;
		float y = Random.Range(-11f, 11f);
		myTransform.position = new Vector3(x,y,0);
		// The int overload excludes the upper bound, so this gives 15 to 19.
		pointValue = Random.Range(15, 20);
		WeaponDmg = 0;
		drillingTime = 0f;
		// At level 1 this gives 150. The clamp below caps Speed at 5, which is reached at level
		// 230 (0.4 + 230/50).
		lifePoints = 150 + ((LevelManager.Level-1)/5)*(27);
		hitDmg = 10f + LevelManager.Level/30f;
		drillDmg = 1f + LevelManager.Level/20f;
		Speed = 0.4f + LevelManager.Level/50f;
		Speed = Mathf.Clamp(Speed, 0, 5);
		// Maps the polar angle of the spawn point to a z rotation of polar minus 90, so local up
		// points away from the origin. For example, (12, 5) gives about 22.6, which becomes 292.6;
		// (-12, 5) gives 157.4, which becomes 67.4.
		angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x)*Mathf.Rad2Deg;
		if(angle < 0)
			angle = 360 + angle;
		if(angle >= 90)
			angle -= 90;
		else
			angle = 270 + angle;
		// A maximum step of 360 degrees reaches the target rotation at once.
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
		Effects = myTransform.FindChild("bomberBot");
		startLife = lifePoints;
		// The shared materials are stored before any tint so that AnimateHit can restore them.
		originalMat=Effects.GetComponent<Renderer>().sharedMaterial;
		originalChildMat = Effects.GetChild (0).GetComponent<Renderer> ().sharedMaterial;
		textPos = Vector3.up*1f;
	}

	/// <summary>
	/// Called by the InvokeRepeating in Move; while life remains, each call takes drillDmg from the
	/// player, for example 2 per second at level 20.
	/// </summary>
	void ReduceHP()
	{
		if(lifePoints > 0)
		{
			player.transform.SendMessage("Hit", drillDmg);
		}
	}
	/// <summary>
	/// While alive, moves the two emitters to children 2 and 3 and emits one particle from each.
	/// LevelManager.inUse2 is shared by all bombers, so only the one holding the flag emits in a
	/// given pass.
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
				// Inside distance 4 the heading turns at most 2 degrees per frame toward angle -
				// 180, which points local up at the origin.
				if(distance < 4)
				{
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle - 180), 2);
				}
				// Once drillingTime is set it stays non-zero, so the bomber never moves again
				// after reaching the player.
				if(distance != 0 && drillingTime == 0)
				{
					// The bomber stops half a unit beyond the player's vertical scale, for example
					// at 2.5 units for a scale of 2.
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
							// ReduceHP first runs after 0.5 seconds and then every second.
							InvokeRepeating("ReduceHP", 0.5f, 1f);
							StopCoroutine("Trail");
						}
					}
				}
			}
			else
			{
				// Without Colission the bomber keeps moving to the origin, with no stop and no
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
	/// Hides all three renderers first. The payout below runs only while destruction is still true,
	/// so a bomber already killed by hits does not explode, lower numberOfEnemys or damage the
	/// player a second time.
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
			// Deals hitDmg to the player and removes the object after 2 seconds.
			player.transform.SendMessage("Hit", hitDmg);
			Destroy(myTransform.FindChild("fullHP").gameObject);
			Destroy(myTransform.gameObject, 2);
			// The drilling stops with the explosion.
			CancelInvoke("ReduceHP");
			LevelManager.inUse2= false;

		}
	}
	/// <summary>
	/// who[0] is the name of the child that was hit and who[1] is the tag of the object whose
	/// particles struck it. The Driller child takes full damage and every other child takes one
	/// third. destruction is cleared while a hit is applied and set again only if the bomber
	/// survives, so hits that arrive after death are ignored.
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
				// times scales the damage while the clone is active; for example, a cloneDmg of 50
				// gives 0.5.
				float times = 1;
				if(PlayerScript.clone)
					times = PlayerScript.cloneDmg/100f;
				destruction = false;
				if(who[1] == "Player")
				{
					
					
					// Random.Range(1, 100) yields 1 to 99, so a GetCritical of 25 crits on 25 of
					// the 99 rolls and doubles the damage.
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
					
					
					
					// Stun uses its own roll over the same range.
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
				// On death the bomber drops money, awards points and lowers the enemy count, but
				// the count drops only when addedNumber is set.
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
		
		// The bar width is life divided by starting life, clamped to 0 to 1; for example, 75 of
		// 150 gives 0.5. The texture tiling uses the same ratio.
		enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints/startLife), 1, 1);
		enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints/startLife, 1);
	}
}
