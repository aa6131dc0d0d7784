/// <summary>
/// Drives a boss enemy that moves only by teleporting to random spots away from the screen center,
/// alternating a spawn phase, a blink phase, a charger-launch phase and another blink phase.
/// Teleporter is the controller: it starts SpawnHelpers or FireWeapon, then polls the shared stop
/// flag each frame until that coroutine clears it. Because StartCoroutine runs a coroutine up to
/// its first yield at once, the stop and SpawnerFlash changes at the top of those coroutines take
/// effect before Teleporter's next line. ChargeSpawner and ChargeFlash are endless pulse loops that
/// only end when stopped by name.
/// </summary>
public class DirigibleScriptHard : EnemyScript {
	private UnityEngine.GameObject weap1;
	private UnityEngine.GameObject weap2;
	/// <summary>
	/// Routes handed to the small enemies through SetPath2; SpawnHelpers picks one of two per
	/// quadrant.
	/// </summary>
	public UnityEngine.GameObject path1;
	public UnityEngine.GameObject path2;
	public UnityEngine.GameObject path3;
	public UnityEngine.GameObject path4;
	public UnityEngine.GameObject path5;
	public UnityEngine.GameObject path6;
	public UnityEngine.GameObject path7;
	public UnityEngine.GameObject path8;
	/// <summary>
	/// Routes handed to the bigger enemies through SetPath; SpawnHelpers picks one per quadrant.
	/// </summary>
	public UnityEngine.GameObject pathC1;
	public UnityEngine.GameObject pathC2;
	public UnityEngine.GameObject pathC3;
	public UnityEngine.GameObject pathC4;
	public UnityEngine.GameObject smallennemy;
	public UnityEngine.GameObject biggerennemy;
	public UnityEngine.GameObject Chargerennemy;
	/// <summary>
	/// Handshake flag with Teleporter: true while a spawn or fire coroutine runs, and cleared by
	/// that coroutine when it finishes.
	/// </summary>
	private bool stop;
	private UnityEngine.Material Flash;
	private UnityEngine.Material Flash2;
	private UnityEngine.Renderer SpawnerFlash;
	private UnityEngine.Renderer GunFlash;
	private UnityEngine.Transform postitionParticle;
	private UnityEngine.Transform teleportPatricle;
	private UnityEngine.Transform disapearParticle;
	private UnityEngine.GameObject PhazerTeleportSound;
	private float timerSpawn;
	/// <summary>
	/// Stats grow linearly with LevelManager.Level; at level 3, lifePoints is 710, hitDmg 16 and
	/// WeaponDmg 11. Flash and Flash2 are copies of the renderers' materials, so recoloring them
	/// leaves the shared asset untouched. The three particle transforms and the teleport sound come
	/// from GameObject.Find, so every instance of this script uses the same scene objects.
	/// </summary>
	protected override // Use this for initialization
void SetVariables (){
		lifePoints = 500 + LevelManager.Level * 70; 
		hitDmg =10 + LevelManager.Level*2;
		SpawnerFlash = myTransform.FindChild("spawn_glow").GetComponent<UnityEngine.Renderer>();
		pointValue = 40;
		WeaponDmg = 5+LevelManager.Level*2; 
		weap1 = myTransform.FindChild("Cannon1").gameObject;
		weap2 = myTransform.FindChild("Cannon2").gameObject;
		startLife = lifePoints;
		textPos = UnityEngine.Vector3.up;
		originalMat = myTransform.FindChild("phazer").GetComponent<UnityEngine.Renderer>().sharedMaterial;
		GunFlash = myTransform.FindChild("Flash").GetComponent<UnityEngine.Renderer>();
		Flash = new UnityEngine.Material(GunFlash.sharedMaterial);
		Flash2 = new UnityEngine.Material(SpawnerFlash.sharedMaterial);
		StartCoroutine("Teleporter");
		Colission = true;
		teleportPatricle = UnityEngine.GameObject.Find("Particle").transform;
		postitionParticle = UnityEngine.GameObject.Find("Position").transform;
		disapearParticle = UnityEngine.GameObject.Find("Disapear").transform;
		Speed  = 1f;
		PhazerTeleportSound = UnityEngine.GameObject.Find("PhazerTeleportSound");
		SpawnerFlash.enabled = false;
	}

	/// <summary>
	/// Resets the phase flag and hides the gun flash by setting its alpha to 0, then starts
	/// Teleporter again by name.
	/// </summary>
	public override void StartCorutines (){
		SpawnerFlash.enabled = false;
		stop = false;
		StartCoroutine("Teleporter");
		Flash.color = new UnityEngine.Color(1f,1f,1f,0f);
		GunFlash.sharedMaterial = Flash;
	}

	/// <summary>
	/// Any non-original material on "phazer" is a copy from an earlier hit, so it is destroyed
	/// before a new one is assigned, which keeps copies from piling up. A val of -1 restores the
	/// original. Any other val sets brightness 5 - 20*val, so val 0 gives 5 (overbright), val 0.2
	/// gives 1 and val 0.25 gives 0 (black).
	/// </summary>
	public override void AnimateHit (float val){
		if(myTransform.FindChild("phazer").GetComponent<UnityEngine.Renderer>().sharedMaterial != originalMat){
			Destroy(myTransform.FindChild("phazer").GetComponent<UnityEngine.Renderer>().sharedMaterial);
		}
		if(val==-1){
			myTransform.FindChild("phazer").GetComponent<UnityEngine.Renderer>().material =originalMat;
		}
		else{
			UnityEngine.Material Mat = new UnityEngine.Material(originalMat);
			float brightness = 5-20*val;
			Mat.SetColor("_Color", new UnityEngine.Color(brightness,brightness,brightness,1));
			myTransform.FindChild("phazer").GetComponent<UnityEngine.Renderer>().material =Mat;
		}
	}

	/// <summary>
	/// Spawns three waves. Each wave has one small enemy, an optional charger and one bigger enemy,
	/// with routes chosen by the quadrant the boss is in.
	/// </summary>
	private System.Collections.IEnumerator SpawnHelpers ()
	{
		SpawnerFlash.enabled = false;
		stop =true;
		float angle = UnityEngine.Mathf.Atan2(myTransform.position.y, myTransform.position.x + 5) * UnityEngine.Mathf.Rad2Deg; 
		UnityEngine.GameObject pathCopter = pathC1;
		UnityEngine.GameObject path = path1;	
		// A value in [0,10]; below 5 picks the first route of the quadrant pair, otherwise the
		// second.
		float Number = UnityEngine.Random.Range(0f,10f);
		// Quadrant map: x>0,y>0 gives pathC2 with path2/path7. x>0,y<=0 gives pathC4 with
		// path6/path4. x<=0,y>0 gives pathC1 with path3/path5. x<=0,y<=0 gives pathC3 with
		// path1/path8.
		if(myTransform.position.x > 0){ //Si en el 4 o 1 cuadrante
			if(myTransform.position.y > 0){ // EN 1 cuadrante
				pathCopter = pathC2;
				if(Number < 5){
					path = path2;
				}
				else if(Number >= 5){
					path = path7;
				}
				// Each branch recomputes the angle against the point (5,0), so the value computed
				// above with x+5 is always replaced.
				angle = UnityEngine.Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * UnityEngine.Mathf.Rad2Deg;
			}
			else{ //en 4 cuadrante
				pathCopter = pathC4;
				if(Number < 5){
					path = path6;
				}
				else if(Number >= 5){
					path = path4;
				}
				angle = UnityEngine.Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * UnityEngine.Mathf.Rad2Deg;
			}
		}
		else{
			if(myTransform.position.y > 0){
				pathCopter = pathC1;
				if(Number < 5){
					path = path3;
				}
				else if(Number >= 5){
					path = path5;
				}
				angle = UnityEngine.Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * UnityEngine.Mathf.Rad2Deg;
			}
			else{
				pathCopter = pathC3;
				if(Number < 5){
					path = path1;
				}
				else if(Number >= 5){
					path = path8;
				}
				angle = UnityEngine.Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * UnityEngine.Mathf.Rad2Deg;
			}
		}
		// Maps the angle to [0,360), then subtracts 90 modulo 360. A Z rotation of θ-90 turns
		// local up toward θ. Example: a boss at (5,3) gives 90, which becomes 0.
		if(angle<0){
			angle = 360 + angle;
		}
		if(angle>=90){
			angle -= 90;
		}
		else{
			angle = 270 + angle;
		}
		StartCoroutine("ChargeSpawner");
		// A step of 360 degrees reaches any target, so this snaps straight to the new rotation.
		myTransform.rotation = UnityEngine.Quaternion.RotateTowards (myTransform.rotation, UnityEngine.Quaternion.Euler(0, 0, angle), 360f );
		yield return new UnityEngine.WaitForSeconds(0.3f);
		for(int i = 0;i<3;i++){				
			UnityEngine.GameObject swarmer = UnityEngine.Object.Instantiate(smallennemy);
			swarmer.transform.position = myTransform.position;
			swarmer.transform.FindChild("Particle System").GetComponent<UnityEngine.ParticleSystem>().Play();
			swarmer.SendMessage("SetPath2",path);																
			// Gaps shrink with level: 0.5 - Level/50 is 0.4 s at level 5 and reaches 0 at level
			// 25.
			yield return new UnityEngine.WaitForSeconds(0.5f - LevelManager.Level/50f);
			// Chargers appear only when the Manhattan distance from the center, |x|+|y|, is at
			// least 4; Teleporter's positions range from 3 to 9.
			if((UnityEngine.Mathf.Abs(myTransform.position.x)+UnityEngine.Mathf.Abs(myTransform.position.y) >= 4)){
				UnityEngine.GameObject nov = UnityEngine.Object.Instantiate(Chargerennemy);
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScriptHard>().chargerL = true;
				nov.transform.FindChild("Particle System").GetComponent<UnityEngine.ParticleSystem>().Play();
				nov.transform.FindChild("Particle System2").GetComponent<UnityEngine.ParticleSystem>().Play();
				yield return new UnityEngine.WaitForSeconds(1f-LevelManager.Level/50f);
			}
			UnityEngine.GameObject copter = UnityEngine.Object.Instantiate(biggerennemy);
			copter.transform.position = myTransform.position;
			copter.SendMessage("SetPath",pathCopter);
		}
		// Clearing stop releases Teleporter's wait loop. The spawner pulse is stopped one short
		// yield later.
		yield return new UnityEngine.WaitForSeconds(1.1f - LevelManager.Level/100f);
		stop = false;
		yield return new UnityEngine.WaitForSeconds(0.00001f);
		StopCoroutine("ChargeSpawner");
	}

	/// <summary>
	/// Pulses the spawner glow through alphas 0.3, 0.4 and 0.5 every 0.05 s. It never ends by
	/// itself, so it must be started by name for StopCoroutine("ChargeSpawner") to reach it.
	/// </summary>
	private System.Collections.IEnumerator ChargeSpawner ()
	{
		SpawnerFlash.enabled =true;
		Flash2.color = new UnityEngine.Color(1f,1f,1f,0.2f);
		SpawnerFlash.sharedMaterial = Flash2;

		while(true){
			Flash2.color = new UnityEngine.Color(1f,1f,1f,0.3f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new UnityEngine.WaitForSeconds(0.05f);
			Flash2.color = new UnityEngine.Color(1f,1f,1f,0.4f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new UnityEngine.WaitForSeconds(0.05f);
			Flash2.color = new UnityEngine.Color(1f,1f,1f,0.5f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// Never returns; it runs for the object's life and sequences every phase.
	/// </summary>
	private System.Collections.IEnumerator Teleporter ()
	{
		SpawnerFlash.enabled = false;
		SpawnerFlash.enabled = false;
		yield return new UnityEngine.WaitForSeconds(0.0001f);
		// Rejection sampling: redraws until |pox| > 1 within [-6,6] and |poy| > 2 within [-3,3],
		// so the boss never lands in the central 2x4 box.
		float pox = 0;
		while(!((pox >0 && pox > 1) || (pox <0 && pox < -1))){
			pox = UnityEngine.Random.Range(-6,6f);
		}
		float poy = 0;
		while(!((poy >0 && poy > 2) || (poy <0 && poy < -2))){
			poy = UnityEngine.Random.Range(-3,3f);
		}
		// Each teleport plays the charge particles and sound, then after 0.4 s the disappear
		// burst. After 0.1 s more it moves the boss and plays the arrival particles, then after
		// 0.1 s stops both and moves the arrival emitter to the new spot.
		teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Play();
		if(BeginScript.soundOn){
			PhazerTeleportSound.GetComponent<UnityEngine.AudioSource>().Play();	
		}
		yield return new UnityEngine.WaitForSeconds(0.4f);
		disapearParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
		yield return new UnityEngine.WaitForSeconds(0.1f);
		myTransform.position = new UnityEngine.Vector3(pox,poy,0);
		postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
		yield return new UnityEngine.WaitForSeconds(0.1f);
		teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Stop();
		postitionParticle.position = new UnityEngine.Vector3(pox,poy,0);
		postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Stop();
		while(true){
			if(!stop){
				yield return new UnityEngine.WaitForSeconds(0.9f);
				pox = 0;
				pox = UnityEngine.Random.Range(-6,6f);
				while(!((pox >0 && pox > 1) || (pox <0 && pox < -1))){
					pox = UnityEngine.Random.Range(-6,6f);
				}
				poy = 0;
				poy = UnityEngine.Random.Range(-3,3f);
				while(!((poy >0 && poy > 2) || (poy <0 && poy < -2))){
					poy = UnityEngine.Random.Range(-3,3f);
				}
				teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Play();
				if(BeginScript.soundOn){
					PhazerTeleportSound.GetComponent<UnityEngine.AudioSource>().Play();
				}
				yield return new UnityEngine.WaitForSeconds(0.4f);
				disapearParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
				yield return new UnityEngine.WaitForSeconds(0.1f);
				myTransform.position = new UnityEngine.Vector3(pox,poy,0);
				postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
				yield return new UnityEngine.WaitForSeconds(0.1f);
				teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Stop();
				postitionParticle.position = new UnityEngine.Vector3(pox,poy,0);
				postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Stop();
				timerSpawn = 0;
				// SpawnHelpers has already set stop and its own rotation before this call returns.
				// The rotation below then replaces it within the same frame, pointing local up
				// away from the origin instead of from (5,0).
				StartCoroutine("SpawnHelpers");
				stop =true; //SPAWN		
				float angle = UnityEngine.Mathf.Atan2(myTransform.position.y, myTransform.position.x) * UnityEngine.Mathf.Rad2Deg; 
				if(angle<0){
					angle = 360 + angle;
				}
				if(angle>=90){
					angle -= 90;
				}
				else{
					angle = 270 + angle;
				}
				myTransform.rotation = UnityEngine.Quaternion.RotateTowards (myTransform.rotation, UnityEngine.Quaternion.Euler(0, 0, angle), 360f );
				// Polls once per frame until SpawnHelpers clears stop.
				while(stop){yield return null;}  //Wait until spawnint ends
				bool blink = true;
				float timee = UnityEngine.Time.time;
				// The blink phase keeps hopping with random 0–1.5 s pauses. Time is checked only
				// after each hop, so the phase lasts at least 5 s and ends on a completed hop.
				while(blink){
					pox = 0;
					pox = UnityEngine.Random.Range(-6,6f);
					while(!((pox >0 && pox > 1) || (pox <0 && pox < -1))){
						pox = UnityEngine.Random.Range(-6,6f);
					}
					poy = 0;
					poy = UnityEngine.Random.Range(-3,3f);
					while(!((poy >0 && poy > 2) || (poy <0 && poy < -2))){
						poy = UnityEngine.Random.Range(-3,3f);
					}
					teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Play();
					if(BeginScript.soundOn){
						PhazerTeleportSound.GetComponent<UnityEngine.AudioSource>().Play();
					}
					yield return new UnityEngine.WaitForSeconds(0.4f);
					disapearParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
					yield return new UnityEngine.WaitForSeconds(0.1f);
					myTransform.position = new UnityEngine.Vector3(pox,poy,0);
					postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
					yield return new UnityEngine.WaitForSeconds(0.1f);
					teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Stop();
					postitionParticle.position = new UnityEngine.Vector3(pox,poy,0);
					postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Stop();
					yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0,1.5f));
					if(UnityEngine.Time.time>timee+5){
						blink = false;
					}
				}
				// Near the center, FireWeapon clears stop before StartCoroutine returns, so the
				// wait below passes at once and the second blink phase follows.
				stop = true; //SHOOT			
				StartCoroutine("FireWeapon");
				while(stop){yield return null;}  //Wait until spawnint ends
				blink = true;
				timee = UnityEngine.Time.time;
				while(blink){
					pox = 0;
					pox = UnityEngine.Random.Range(-6,6f);
					while(!((pox >0 && pox > 1) || (pox <0 && pox < -1))){
						pox = UnityEngine.Random.Range(-6,6f);
					}
					poy = 0;
					poy = UnityEngine.Random.Range(-3,3f);
					while(!((poy >0 && poy > 2) || (poy <0 && poy < -2))){
						poy = UnityEngine.Random.Range(-3,3f);
					}
					teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Play();
					if(BeginScript.soundOn){
						PhazerTeleportSound.GetComponent<UnityEngine.AudioSource>().Play();
					}
					yield return new UnityEngine.WaitForSeconds(0.4f);
					disapearParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
					yield return new UnityEngine.WaitForSeconds(0.1f);
					myTransform.position = new UnityEngine.Vector3(pox,poy,0);
					postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
					yield return new UnityEngine.WaitForSeconds(0.1f);
					teleportPatricle.GetComponent<UnityEngine.ParticleSystem>().Stop();
					postitionParticle.position = new UnityEngine.Vector3(pox,poy,0);
					postitionParticle.GetComponent<UnityEngine.ParticleSystem>().Stop();
					yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0,1.5f));
					if(UnityEngine.Time.time>timee+5){
						blink = false;
					}
				}
			}
			// Keeps the outer loop yielding each pass, so a stop left true elsewhere cannot spin
			// it without yielding.
			yield return new UnityEngine.WaitForSeconds(0.0001f);
		}
	}

	/// <summary>
	/// Position changes come only from Teleporter's jumps, so this override has no body.
	/// </summary>
	public override void Move (){
	}
	
	/// <summary>
	/// Pulses the gun flash through alphas 0.4, 0.5 and 0.9 every 0.05 s until stopped by name.
	/// </summary>
	private System.Collections.IEnumerator ChargeFlash ()
	{
		GunFlash.enabled =true;
		Flash.color = new UnityEngine.Color(1f,1f,1f,0.1f);
		GunFlash.sharedMaterial = Flash;
		
		while(true){
			Flash.color = new UnityEngine.Color(1f,1f,1f,0.4f);
			GunFlash.sharedMaterial = Flash;
			yield return new UnityEngine.WaitForSeconds(0.05f);
			Flash.color = new UnityEngine.Color(1f,1f,1f,0.5f);
			GunFlash.sharedMaterial = Flash;
			yield return new UnityEngine.WaitForSeconds(0.05f);
			Flash.color = new UnityEngine.Color(1f,1f,1f,0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// Launches three chargers at the boss position when |x|+|y| &gt;= 4, after a random delay of
	/// 0.3 to 1-Level/70 s. Each launch after the first waits 0.5 - Level/50 s. Either way, it ends
	/// by clearing stop for Teleporter.
	/// </summary>
	private System.Collections.IEnumerator FireWeapon ()
	{
		SpawnerFlash.enabled =false;
		stop = true;
		if((UnityEngine.Mathf.Abs(myTransform.position.x)+UnityEngine.Mathf.Abs(myTransform.position.y) >= 4)){
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.3f,1f-LevelManager.Level/70f));
			StopCoroutine("ChargeFlash");
			for(int i = 0;i<3;i++){ 
				UnityEngine.GameObject nov = UnityEngine.Object.Instantiate(Chargerennemy);
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScriptHard>().chargerL = true;
				nov.transform.FindChild("Particle System").GetComponent<UnityEngine.ParticleSystem>().Play();
				nov.transform.FindChild("Particle System2").GetComponent<UnityEngine.ParticleSystem>().Play();
				yield return new UnityEngine.WaitForSeconds(0.5f - LevelManager.Level/50f);
			}
		}
		stop = false;
		yield return new UnityEngine.WaitForSeconds(0.0001f);
	}
}
