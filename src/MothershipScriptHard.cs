/*
 * A boss enemy built on EnemyScript with two destructible arms (leftSide1, rightSide1) and a body
 * (BodyHead), each with its own life pool; their sum plus 1 drives lifePoints and the health bar.
 * Move follows cubic Bezier segments read from DefPath. MotherShipStuff loops for the whole fight:
 * while an arm survives it runs SpawnHelpers, which opens the arms and launches swarmers, chargers
 * and copters from the arm spawn points; once both arms are gone it fires the cannon through
 * FireWeapon. Hits arrive through ChildCollision and the delayed ice blast in ASD, and the string
 * vurnable mostly decides which parts can be hurt. Below set health fractions the boss runs
 * MirrorImage, which clones itself and turns each clone into an image through setLots.
 */
using UnityEngine;
using System.Collections;

public class MothershipScriptHard : EnemyScript{
	
	/// <summary>
	/// This component's own reference, set in SetVariables and handed to each clone as its original
	/// in setLots.
	/// </summary>
	private MothershipScriptHard skripta;
	
	public GameObject WeaponPrefab;
	
	private GameObject BossSteamSound;
	private GameObject DingSound;
	private GameObject BossMusic;
	private GameObject weap;
	
	private ParticleSystem SteamRight;
	private ParticleSystem SteamLeft;
	
	/// <summary>
	/// Separate life pools for the left arm, right arm and body; images keep both arm pools at
	/// zero.
	/// </summary>
	private float lifePointsL	=0f;
	private float lifePointsR	=0f;
	private float lifePointsB	=0f;
	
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
	/// Charger path objects found by name in the scene; SpawnHelpers re-aims and repositions them
	/// before each charger spawn.
	/// </summary>
	private GameObject pathChargL;
	private GameObject pathChargR;
	
	public GameObject smallennemy;
	public GameObject DoplerHard;
	public ParticleSystem Poz;
	public ParticleSystem Poz2;
	/// <summary>
	/// One-shot guards for the three MirrorImage triggers in Move, at 40%, 20% and 10% of
	/// startLife.
	/// </summary>
	bool life90=false;
	bool life60=false;
	bool life30=false;
	public GameObject biggerennemy;
	
	private Transform spawnR;
	private Transform spawnL;
	
	private Renderer SpawnerLeft;
	private Renderer SpawnerRight;
	
	public GameObject Chargerennemy;
	
	public GameObject DirigibleHard;
	
	/// <summary>
	/// Speed saved by MirrorImage before its fast burst and restored afterwards; SpeedFunk also
	/// sets it on images.
	/// </summary>
	private float OldSpeed;
	/// <summary>
	/// Once true, Move puts the boss at (0,9,20) every frame and calls Destroyy.
	/// </summary>
	private bool runAway = false;
	
	private Transform spn1;
	private Transform spn2;
	
	public GameObject in1;
	public GameObject in2;
	/// <summary>
	/// Move starts MirrorImage only while this is zero or below; MirrorImage sets it to 4.
	/// </summary>
	public int imageNumber;
	public MothershipScriptHard parent;
	
	/// <summary>
	/// Names of the parts that can currently take damage, tested with Contains, so
	/// "leftSide1rightSide1" opens both arms at once and an empty string opens none.
	/// </summary>
	private string vurnable = "";
	/// <summary>
	/// -1 means the boss is still flying to the first start point of DefPath; otherwise it is the
	/// index of the next segment GetNewPoints will load.
	/// </summary>
	private int currentPoint = -1;
	
	/// <summary>
	/// Move also needs this to be true before it starts any mirroring.
	/// </summary>
	private bool dontDuplicate=false;
	public bool isImage = false;
	
	private float angle;
	
	/// <summary>
	/// True while SpawnHelpers runs; MotherShipStuff waits on it, and Move skips its Bezier step
	/// while it is set.
	/// </summary>
	private bool stop = false;
	/// <summary>
	/// Part named by the last accepted hit; AnimateHit uses it to choose which renderers to tint.
	/// </summary>
	private string What = "";
	
	/// <summary>
	/// Raised by MotherShipStuff before FireWeapon and cleared by FireWeapon when the shot is done,
	/// so the loop can go on.
	/// </summary>
	private bool firing =  true;
	
	//bezier stuff
	private Transform StartP;
	private Transform ControlP;
	private Transform ControlP2;
	private Transform EndP;
	
	/// <summary>
	/// Plain-number copies of the current segment's four points, filled by SetPoints; CurveX and
	/// CurveY hold the last point sampled on the curve.
	/// </summary>
	private float StartX;
	private float StartY;
	private float ControlX;
	private float ControlY;
	private float ControlX2;
	private float ControlY2;
	private float EndX;
	private float EndY;
	private float CurveX;
	private float CurveY;
	
	private float BezierDistance;
	/// <summary>
	/// Curve parameter from 0 to 1 along the current segment; reaching 1 loads the next segment.
	/// </summary>
	private float BezierTime;
	private float OneMinus;
	
	private ParticleSystem StunedAnim2;
	
	/// <summary>
	/// Copy of the cannon flash material made in SetVariables, so changing its alpha leaves the
	/// shared asset untouched.
	/// </summary>
	private Material Flash;
	
	/// <summary>
	/// Glow material of a spawner; ChargeSpawn replaces it with the renderer's own material
	/// instance.
	/// </summary>
	private Material Flash2;
	
	private Material originalMat1;
	private Material originalMat2;
	// The arms' hit copy: they may start with a material of their own, so this tells the copy.
	private Material sideMat;
	
	private Renderer GunFlash;
	
	
	/// <summary>
	/// Set to Time.time each time a wave spawns from the left side.
	/// </summary>
	float stunTajmer;
	
	/// <summary>
	/// Runs once per health threshold. It first blocks player hits through
	/// PlayerScript.waitImMirroring and closes the body, then stops the cannon, turns off colliders
	/// and plays crazyAnim. Next it speeds up to 47 times the saved speed and drops four clones at
	/// 0.4, 0.4 and 0.2 second gaps, so each one starts at a different point on the path. Finally
	/// it plays DopplerSpawn at normal speed, turns the colliders back on, and after 1–3 seconds
	/// fires and opens the body again.
	/// </summary>
	private IEnumerator MirrorImage()
	{
		PlayerScript.waitImMirroring = true;
		
		vurnable="";
		
		OldSpeed = Speed;
		Flash.color = new Color(1,1,1, 0f);
		GunFlash.sharedMaterial = Flash;
		
		// The collider shutdown waits one second after the start, so the boss is already
		// unhittable through waitImMirroring and vurnable in the meantime.
		yield return new WaitForSeconds(1);
		StopCoroutine("FireWeapon");
		Flash.color = new Color(1,1,1, 0f);
		
		myTransform.GetComponent<Collider>().enabled = false;
		myTransform.FindChild("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = false;
		
		GunFlash.sharedMaterial = Flash;
		Speed=0;
		
		myTransform.FindChild("Holder").GetComponent<Animation>().Play("crazyAnim");
		Poz.Play();	
		yield return new WaitForSeconds(1);
		imageNumber = 4;
		yield return new WaitForSeconds(0.4f);
		Poz.Stop();
		
		// Example: a saved speed of 2 becomes 94, which pushes BezierTime forward fast while the
		// clones are being dropped.
		Speed = OldSpeed*47;
		
		GameObject image = Instantiate(myTransform.gameObject);
		// Each clone gets this boss as its original, plus the current segment index and image
		// mode, so it copies position and health from here.
		image.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		
		yield return new WaitForSeconds(0.4f);
		
		image = Instantiate(myTransform.gameObject);
		image.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		
		yield return new WaitForSeconds(0.4f);
		
		image = Instantiate(myTransform.gameObject);
		image.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		
		yield return new WaitForSeconds(0.2f);
		
		image = Instantiate(myTransform.gameObject);
		image.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		
		yield return new WaitForSeconds(0.2f);
		Poz2.Play();
		
		myTransform.FindChild("Holder").GetComponent<Animation>().Stop();
		myTransform.FindChild("Holder").GetComponent<Animation>().Play("DopplerSpawn");
		
		Speed = OldSpeed;
		
		// Polls once a frame plus 0.01 s until DopplerSpawn ends, and only then gives back the
		// colliders.
		while(myTransform.FindChild("Holder").GetComponent<Animation>().IsPlaying("DopplerSpawn"))
		{
			yield return null;
			yield return new WaitForSeconds(0.01f);
		}
		
		myTransform.GetComponent<Collider>().enabled = true;
		myTransform.FindChild("BAM1_group").GetChild (0).GetComponent<Collider>().enabled = true;
		
		// The integer Random.Range(1,4) gives 1, 2 or 3 seconds.
		yield return new WaitForSeconds(Random.Range(1,4));
		StartCoroutine("FireWeapon");
		
		vurnable = "BodyHead";
		PlayerScript.waitImMirroring = false;
		yield return new WaitForSeconds(Random.Range(1,4));
		vurnable = "BodyHead";
		
	}
	
	/// <summary>
	/// Tints the part named by What. val maps to brightness 5 - 20*val, so val 0 gives 5, val 0.1
	/// gives 3 and val 0.25 gives 0; val -1 puts the original material back. An arm hit tints both
	/// renderers of that arm with a copy of originalMat, while any other non-empty What tints
	/// assaultBot with a copy of originalMat2. An empty What changes nothing.
	/// </summary>
	public override void AnimateHit(float val){
		if(What == ""){
			
		}else if(What=="leftSide1"){
			// sideMat is the copy from the previous arm hit; it is destroyed only while this arm
			// still shows it, so hits do not pile up materials.
			if(myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodyBackLeft").GetComponent<Renderer>().sharedMaterial == sideMat){
				Destroy(sideMat);
			}
			
			if(val != -1){
				Material hitMat = new Material(originalMat);
				sideMat = hitMat;
				float brightness = 5 - 20*(val);
				hitMat.SetColor("_Color", new Color(brightness,brightness,brightness,1));
				myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodyBackLeft").GetComponent<Renderer>().material = hitMat;
				myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodySideLeft").GetComponent<Renderer>().material = hitMat;
			}
			else{
				myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodyBackLeft").GetComponent<Renderer>().material = originalMat;
				myTransform.FindChild("BAM1_group").FindChild("leftSide1").FindChild("bodySideLeft").GetComponent<Renderer>().material = originalMat;
			}
			
		}else if(What=="rightSide1"){
			if(myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodyBackRight").GetComponent<Renderer>().sharedMaterial == sideMat){
				Destroy(sideMat);
			}
			
			if(val != -1){
				Material hitMat = new Material(originalMat);
				sideMat = hitMat;
				float brightness = 5 - 20*(val);
				hitMat.SetColor("_Color", new Color(brightness,brightness,brightness,1));
				myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodyBackRight").GetComponent<Renderer>().material = hitMat;				
				myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodySideRight").GetComponent<Renderer>().material = hitMat;
			}
			else{
				myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodyBackRight").GetComponent<Renderer>().material = originalMat;
				myTransform.FindChild("BAM1_group").FindChild("rightSide1").FindChild("bodySideRight").GetComponent<Renderer>().material = originalMat;
			}
			
		}else{
			
			// Any material on assaultBot other than originalMat2 is an earlier hit copy, so it is
			// destroyed before it is replaced.
			if(myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().sharedMaterial != originalMat2){
				Destroy(myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().sharedMaterial);
			}
			
			if(val != -1){
				Material hitMat = new Material(originalMat2);
				float brightness = 5 - 20*(val);
				hitMat.SetColor("_Color", new Color(brightness,brightness,brightness,1));
				myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().material = hitMat;
			}
			else{
				myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().material = originalMat2;
			}
		}
	}
	
	/// <summary>
	/// Applies the ice blast one second later through ASD.
	/// </summary>
	public void SuperIceM(){
		Invoke("ASD", 1);
	}
	
	/// <summary>
	/// On the real boss, applies iceDmg times chargedBlast to every part named in vurnable and
	/// destroys any part that reaches zero; losing the second arm starts Transformation. On an
	/// image the blast is fatal. Its pools are cleared, so lifePoints ends at 0+0+0+1 = 1, and the
	/// body is blown up.
	/// </summary>
	void ASD(){
		
		if(!isImage)
		{
			
			SpawnerLeft.enabled = false;
			SpawnerRight.enabled = false;
			
		// If nothing is open, the real boss takes no ice damage at all.
		if(vurnable!=""){
			float dmg = (1*PlayerScript.iceDmg * PlayerScript.chargedBlast);
			
			
			// The lifePointsL > 0 test keeps an arm that is already destroyed from being processed
			// twice.
			if(vurnable.Contains("leftSide1") && lifePointsL > 0){
				lifePointsL -= dmg;
				
				// The SpawnL check also keeps the arm from being destroyed twice, because the
				// destruction below removes that spawn point.
				if(lifePointsL <= 0 && myTransform.FindChild("SpawnL") != null){
					// The other arm is already gone, so this was the last arm and the boss
					// transforms.
					if(lifePointsR <= 0)
					{
						Speed = 2;
						
						StartCoroutine("Transformation");
					}
					
					lifePointsL = 0;
					
					
					// The explosion prefab is positioned before it is instantiated, so the copy
					// appears at the spawn point.
					expPreff.transform.position = myTransform.FindChild("SpawnL").position;
					
					if(vurnable.Contains("leftSide1")){
						What = "";
					}
					SpawnerLeft.enabled = false;
					SpawnerRight.enabled = false;
					
					Destroy(spn1.gameObject);
					
					Destroy(myTransform.FindChild("BAM1_group").FindChild("leftSide1").gameObject);
					Destroy(Instantiate(expPreff),5);
				}
			}
			
			if(vurnable.Contains("rightSide1") && lifePointsR > 0){
				lifePointsR -= dmg;
				
				if(lifePointsR <= 0  && myTransform.FindChild("SpawnR") != null ){
					if(lifePointsL <= 0)
					{
						Speed = 2;
						StartCoroutine("Transformation");
					}
					
					
					lifePointsR = 0;
					
					expPreff.transform.position = myTransform.FindChild("SpawnR").position;
					
					if(vurnable.Contains("rightSide1")){
						What = "";
					}
					
					SpawnerLeft.enabled = false;
					SpawnerRight.enabled = false;
					
					Destroy(spn2.gameObject);
					
					Destroy(myTransform.FindChild("BAM1_group").FindChild("rightSide1").gameObject);
					
					
					Destroy(Instantiate(expPreff),5);
				}
			}
			
			if(vurnable.Contains("BodyHead")){
				lifePointsB -= dmg;
				
				if(lifePointsB <= 0){
					
					SpawnerLeft.enabled = false;
					SpawnerRight.enabled = false;
					
					myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
					
					lifePointsB = 0;
					
					expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
					
					if(vurnable.Contains("BodyHead")){
						What = "";
					}
					
					Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject); 
					
					Destroy(Instantiate(expPreff),5);
				}
			}
			
			// The extra 1 keeps the sum above zero even when all three pools are empty.
			lifePoints = lifePointsL + lifePointsR + lifePointsB + 1;
		}
		
		}
		else
		{
			
			// Subtracting lifePoints from itself sets it to zero.
			lifePoints-=lifePoints;
			lifePointsB = 0;
			myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
			expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
			
			if(What == "BodyHead"){
				What = "";
			}
			
			StopCoroutine("ChargeSpawn");
			Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject); 
			
			if(BeginScript.soundOn)
				ExplosionSound.GetComponent<AudioSource>().Play();
			
			Destroy(Instantiate(expPreff),5);
			
			lifePoints = lifePointsL + lifePointsR + lifePointsB + 1;
			
			if(enemyHealth != null && startLife != 0 && enemyHealth.GetChild(0) != null){
				// The bar scales by lifePoints / startLife, clamped to 0..1; for example 1 / 2132
				// leaves it almost empty.
				enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
				enemyHealth.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
			}
		}
		
	}
	
	/// <summary>
	/// Restarts the behaviour loop and closes the arms by playing their animations backwards from
	/// the end. ClampForever then holds them at the closed first frame. Any vurnable other than
	/// exactly "BodyHead" is cleared, so open arms stop taking damage.
	/// </summary>
	public override void StartCorutines()
	{
		stop=false;
		
		StartCoroutine("MotherShipStuff");
		
		if(vurnable!="leftSide1")
		{
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].speed = -1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].length;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle0", PlayMode.StopAll);
		}
		
		if(vurnable!="rightSide1")
		{
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].speed = -1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].length;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle1", PlayMode.StopAll);
		}
		
		
		if(vurnable!="BodyHead")
		{
			vurnable="";
		}
	}
	
	/// <summary>
	/// Cycles the cannon flash alpha through 0.4, 0.5 and 0.9 every 0.05 s until FireWeapon stops
	/// it by name.
	/// </summary>
	private IEnumerator ChargeFlash()
	{
		GunFlash.enabled = true;
		Flash.color = new Color(1,1,1, 0.1f);
		GunFlash.sharedMaterial = Flash;
		while (true) {
			Flash.color = new Color(1,1,1, 0.4f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			
			Flash.color = new Color(1,1,1, 0.5f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			
			Flash.color = new Color(1,1,1, 0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Acts only if the glow is hidden. It then shows the glow and raises its alpha from 0.2 to 1
	/// in 0.05 s steps, about 0.25 s in all. It is started by name, so StopCoroutine("ChargeSpawn")
	/// can cut it short.
	/// </summary>
	private IEnumerator ChargeSpawn(Renderer glow)
	{
		if(glow.GetComponent<Renderer>().enabled==false)
		{
			glow.enabled = true;
			// Renderer.material returns this renderer's own instance, so the alpha changes touch
			// only this glow.
			Flash2 = glow.material;
			Flash2.color = new Color(1,1,1, 0.1f);
			glow.sharedMaterial = Flash2;
			
			Flash2.color = new Color(1,1,1, 0.2f);
			glow.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color(1,1,1, 0.4f);
			glow.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			
			Flash2.color = new Color(1,1,1, 0.6f);
			glow.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			
			Flash2.color = new Color(1,1,1, 0.8f);
			glow.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			
			Flash2.color = new Color(1,1,1, 1f);
			glow.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Fades the regular music down at 0.5 per second, about 2 s from full volume, then fades the
	/// boss music up at 0.25 per second, about 4 s. The first loop ends only when the volume is
	/// exactly 0, which depends on AudioSource clamping volume at 0.
	/// </summary>
	private IEnumerator FadeInOut()
	{
		while(GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume != 0){
			GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume -= 0.5f * Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		while(GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume < 1){
			GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume += 0.25f * Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Mirror of FadeInOut used when the boss leaves: boss music down, then regular music back up.
	/// </summary>
	private IEnumerator FadeInOut2()
	{
		while(GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume != 0){
			GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume -= 0.5f * Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		while(GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume < 1){
			GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume += 0.25f * Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Caches child parts, scene objects and materials, and sets stats from LevelManager.Level.
	/// Example at Level 3: each arm gets 1 + 210 = 211, the body 1500 + 210 = 1710, and startLife
	/// is 2132. Images skip the health, speed and music steps and get their health from setLots
	/// instead. MotherShipStuff starts here for images too.
	/// </summary>
	protected override void SetVariables(){
		
		
		skripta = myTransform.GetComponent<MothershipScriptHard>();
		
		StunedAnim2 = myTransform.FindChild("Stuned2").transform.GetComponent<ParticleSystem>();
		
		SpawnerLeft = myTransform.FindChild("spawn_glowL").GetComponent<Renderer>();
		SpawnerRight = myTransform.FindChild("spawn_glowR").GetComponent<Renderer>();
		
		// Sets the static PlayerScript.Boss flag.
		PlayerScript.Boss = true;
		
		if(!isImage){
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
		
		Flash = new Material(GunFlash.sharedMaterial);
		
		Flash2 = new Material(SpawnerRight.sharedMaterial);
		
		pointValue=150;
		
		// Example: Level 3 gives 25 + 6 = 31 weapon damage.
		WeaponDmg=25 + LevelManager.Level*2;
		
		if(!isImage){
			Speed = 2;
		}
		hitDmg=2;
		
		// With currentPoint still -1, this loads only the first start point of DefPath as the
		// approach target.
		GetNewPoints();
		
		if(!isImage){
			lifePointsR=lifePointsL=1 + LevelManager.Level*70;
		}
		
		if(!isImage)
		{
			lifePointsB = 1500 +  LevelManager.Level*70;
		}
		
		if(!isImage){
			lifePoints = lifePointsB+lifePointsL+lifePointsR;
		}
		if(!isImage){
			startLife = lifePoints;
			myTransform.GetComponent<Collider>().enabled=true;
		}
		
		originalMat2 = myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().sharedMaterial;
		// The body material is also the base that AnimateHit copies for arm hits.
		originalMat = myTransform.FindChild("BAM1_group").FindChild("BodyHead").GetComponent<Renderer>().sharedMaterial;
		
		spn1 = myTransform.Find("SpawnL");
		spn2 = myTransform.Find("SpawnR");
		
		StartCoroutine("MotherShipStuff");
		
		weap = myTransform.FindChild("Cannon").gameObject;
		
		textPos = new Vector3(.6f, 3.82f, -5.251973f);
		
		if(!isImage  ){
			myTransform.GetComponent<Collider>().enabled=true;
			myTransform.FindChild("BAM1_group").GetChild (0).GetComponent<Collider>().enabled = true;
		}
	}
	
	/// <summary>
	/// Runs Destroyy, then places two DirigibleHard copies at 7 units above the origin.
	/// </summary>
	private IEnumerator Transformation()
	{
		Destroyy();
		
		GameObject tempObj = Instantiate(DirigibleHard);
		tempObj.transform.position = Vector3.up*7;
		tempObj = Instantiate(DirigibleHard);
		tempObj.transform.position = Vector3.up*7;
		yield return new WaitForSeconds(1);
	}
	
	
	/// <summary>
	/// Each frame it checks the mirror thresholds, handles leaving the fight, then moves. With no
	/// DefPath the boss flies straight to the origin; with currentPoint -1 it flies to the path's
	/// first start point; otherwise it advances along the current Bezier segment.
	/// </summary>
	public override void Move(){
		
		if(lifePointsL <=0 && lifePointsR <= 0 && dontDuplicate && !isImage && imageNumber <= 0){
			// Example with startLife 2132: the thresholds are 852.8, 426.4 and 213.2, and each
			// flag lets its threshold start MirrorImage only once.
			if(lifePoints < startLife*.4f && !life90){
				life90=true;	
				StartCoroutine("MirrorImage");
			}
			if(lifePoints < startLife*.2f && !life60){
				life60=true;	
				StartCoroutine("MirrorImage");
			}
			if(lifePoints < startLife*.1f && !life30){
				life30=true;	
				StartCoroutine("MirrorImage");
			}
		}
		
		// When every part under BAM1_group is destroyed, the boss leaves. All coroutines stop and
		// the music fades back.
		if(myTransform.FindChild("BAM1_group").GetChildCount()<=0)
		{
			runAway = true;
			
			StopAllCoroutines();
			
			StartCoroutine("FadeInOut2");
		}
		
		if(runAway){
			GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume = 0;
			GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume = 1;
			// After this assignment y is 9, so Destroyy runs in the same frame.
			myTransform.position = new Vector3(0,9,20);
			
			if (myTransform.position.y == 9) {
				Destroyy();
			}
			
			StopCoroutine("MotherShipStuff");
		}else{
			
			// A frozen boss stops its loop; StartCorutines is what restarts it.
			if(freezed)
				StopCoroutine("MotherShipStuff");
			
			
			if(!LevelManager.paused){
				if(DefPath == null)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed * Time.deltaTime);
					
					// Turns the polar angle of the position into a z rotation of angle - 90,
					// wrapped to 0..360. For example (0,5) gives 0, (5,0) gives 270 and (0,-5)
					// gives 180. A max step of 360 degrees makes RotateTowards snap at once.
					float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * 180 / Mathf.PI;
					if(angle < 0)
					{
						angle = 360 + angle; 
					}
					if(angle >= 90)
						angle -= 90;
					else
						angle = 270 + angle;
					
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle), 360);
				}
				else if(currentPoint == -1)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed * Time.deltaTime);
					
					// Once the start point is reached, segment 0 is loaded and Bezier travel
					// begins.
					if(myTransform.position == StartP.position)
					{
						currentPoint = 0;
						GetNewPoints();
					}
					
					float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * 180 / Mathf.PI;
					if(angle < 0)
					{
						angle = 360 + angle; 
					}
					if(angle >= 90)
						angle -= 90;
					else
						angle = 270 + angle;
					
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle), 360);
				}
				else
				{
					// Moves the boss about Speed*deltaTime along the curve, whatever the curve's
					// own parameter speed. BezierTime creeps forward in steps of Speed*deltaTime²
					// until the sampled point is at least Speed*deltaTime - 0.005 away. Example:
					// Speed 2 at 60 fps aims for about 0.033 units per frame, with steps of about
					// 0.00056. With Speed 0 the threshold is negative, so the loop runs once and
					// the boss stays put.
					if(!stop){
						bool tooClose = true;
						while(tooClose)
						{
							BezierTime += Time.deltaTime * Speed*Time.deltaTime;
							
							if(BezierTime >= 1)
							{
								BezierTime = 0;
								GetNewPoints();
							}
							
							OneMinus = 1-BezierTime;
							
							// Standard cubic Bezier form: (1-t)³P0 + 3(1-t)²tP1 + 3(1-t)t²P2 +
							// t³P3.
							CurveX = Mathf.Pow(OneMinus, 3) * StartX + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlX2 +
								Mathf.Pow(BezierTime, 3) * EndX;
							
							CurveY = Mathf.Pow(OneMinus, 3) * StartY + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlY2 +
								Mathf.Pow(BezierTime, 3) * EndY;
							
							float curvedDistance = Mathf.Sqrt(Mathf.Pow((myTransform.position.x - CurveX),2) + Mathf.Pow((myTransform.position.y - CurveY),2));
							
							
							if(curvedDistance < Speed * Time.deltaTime - 0.005f)
								tooClose = true;
							else{
								tooClose = false;
							}
						}
						
						// The facing angle is taken from the position before the boss moves to the
						// new curve point.
						float angle2 = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * 180 / Mathf.PI;
						if(angle2 < 0)
						{
							angle2 = 360 + angle2; 
						}
						if(angle2 >= 90)
							angle2 = angle2-90;
						else
							angle2 = 270 + angle2;
						
						myTransform.position = new Vector3(CurveX, CurveY, 0);
						
						myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle2), 360);
						
					}
				}
				
			}
			else
				StopCoroutine("FireWeapon");
		}
	}
	
	/// <summary>
	/// After a 4 s delay, each round waits 2–3 s. While an arm lives it runs SpawnHelpers, waits
	/// for it to clear stop, then pauses 3–5 s. With both arms gone it opens the body, sets Speed
	/// to 2 + Level/40 (Level 20 gives 2.5), and waits for one cannon shot. Every round ends by
	/// closing all parts and resting 7 s; frozen or stunned rounds skip straight to that rest.
	/// </summary>
	private IEnumerator MotherShipStuff()
	{
		yield return new WaitForSeconds(4);
		
		
		while(true){
			yield return new WaitForSeconds(Random.Range(2,3f));
			
			
			if(!freezed && !stunned)
			{
				if(lifePointsR <= 0 && lifePointsL <= 0)
				{
					vurnable = "BodyHead";
					Speed = 2f + (LevelManager.Level/40f);
				}
				
				if(lifePointsR > 0 || lifePointsL >0){
					StartCoroutine("SpawnHelpers");
					// Waits one frame and then 0.01 s per check until SpawnHelpers finishes.
					while(stop){
						yield return null;
						yield return new WaitForSeconds(0.01f);}
					yield return new WaitForSeconds(Random.Range(3,6));
				}
				else{
					
					firing = true;
					StartCoroutine("FireWeapon");
					while(firing){
						yield return null;
						yield return new WaitForSeconds(0.01f);}
				}
				
				
			}
			
			vurnable = "";
			yield return new WaitForSeconds(7);
			yield return new WaitForSeconds(0.00001f);
		}
	}
	
	/// <summary>
	/// Flashes the charging cannon for 1–2 s, hides the flash, and emits one particle from the
	/// Cannon child's ParticleEmitter unless scrambled. It then clears stop and firing so
	/// MotherShipStuff can continue.
	/// </summary>
	private IEnumerator FireWeapon()
	{
		
		StartCoroutine("ChargeFlash");
		yield return new WaitForSeconds(Random.Range(1f,2f));
		
		StopCoroutine("ChargeFlash");
		Flash.color = new Color(1,1,1, 0f);
		GunFlash.sharedMaterial = Flash;
		if(!scrambled){
			weap.GetComponent<ParticleEmitter>().Emit(1);
		}
		stop = false;
		yield return new WaitForSeconds(0.0001f);
		firing = false;
	}
	
	/// <summary>
	/// Turns a fresh clone into an image. The clone stops, plays DopplerSpawn, hides in1, in2 and
	/// the BodyHead renderer, and keeps its body always open to hits. It copies the original's
	/// place on its current segment, its start and end points, and its health, and zeroes both arm
	/// pools. SpeedFunk later gives it its own speed and first shot.
	/// </summary>
	public void setLots(int point,bool asImage, MothershipScriptHard original){
		Poz.Stop();
		
		
		Speed = 0;
		
		transform.FindChild("Holder").GetComponent<Animation>().Play("DopplerSpawn");
		
		
		in1.GetComponent<Renderer>().enabled = false;
		in2.GetComponent<Renderer>().enabled = false;
		myTransform.FindChild("BAM1_group").FindChild("BodyHead").GetComponent<Renderer>().enabled = false;
		
		vurnable = "BodyHead";
		
		currentPoint = point;
		isImage = asImage;
		if(asImage){
			parent=original;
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
		
		lifePointsL =lifePointsR = 0;
		
		// The integer Random.Range(0,10) gives 0–9, so values 6–9 switch the image to DefPath2
		// four times in ten.
		if(Random.Range(0,10)>5){
			DefPath = DefPath2;
			Colission = true;
		}
		
		myTransform.GetComponent<Collider>().enabled = true;
		
		Poz2.Play();
		
		// Updates the image's own health bar under fullHP, using the copied health ratio.
		myTransform.FindChild("fullHP").FindChild("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
		myTransform.FindChild("fullHP").FindChild("HealthHolder").GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
		
		StartCoroutine("SpeedFunk");
		
		
		myTransform.GetComponent<Collider>().enabled=true;
		myTransform.FindChild("BAM1_group").GetChild (0).GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Waits for DopplerSpawn to end, then sets speed to 2.1 + Level/25 clamped to 0..5 and fires
	/// once. Example: Level 30 gives 3.3, and Level 80 gives 5.3, clamped to 5.
	/// </summary>
	private IEnumerator SpeedFunk()
	{
		while(myTransform.FindChild("Holder").GetComponent<Animation>().IsPlaying("DopplerSpawn"))
		{
			yield return null;
			yield return new WaitForSeconds(0.01f);
		}
		
		Speed = 2.1f + (LevelManager.Level/25f);
		
		OldSpeed = Speed = Mathf.Clamp(Speed, 0f, 5f);
		
		StartCoroutine("FireWeapon");
		
	}
	
	/// <summary>
	/// Handles a hit reported by a child part: who[0] is the part name and who[1] the source. Hits
	/// are ignored while mirroring. An open part takes damage. When both arms are gone, a body hit
	/// opens the body, raises speed and takes damage. Any other hit just plays the ding.
	/// </summary>
	void ChildCollision(string[] who){
		
		if(!PlayerScript.waitImMirroring){
			
			if(vurnable.Contains(who[0])){
				
				hiteffect = Time.time;
				
				What = who[0];
				
				// Damage is 1 unless the player fired the shot.
				float dmg = 1;
				
				if(who[1]=="Player"){
					float cloneFactor = 1;
					if(BeginScript.soundOn)
						HittingSound.GetComponent<AudioSource>().Play();
					
					
					if(PlayerScript.clone){
						cloneFactor = PlayerScript.cloneDmg/100f;
					}
					
					// The integer range gives rolls 1–99, and a crit happens when GetCritical() is
					// at least the roll. Example: getDmg 10, a clone factor of 0.5 and scatter 1
					// give 5 on a normal hit and 10 on a crit.
					int roll = Random.Range(1,100);
					if(PlayerScript.GetCritical() >= roll){
						dmg = PlayerScript.getDmg() * 2 * cloneFactor*PlayerScript.GetScater();
						criticaltext.transform.position = transform.position;
						Instantiate(criticaltext);
					}
					else{
						dmg = PlayerScript.getDmg()* cloneFactor*PlayerScript.GetScater();
					}
					
					roll = Random.Range(1,100);
				}
				
				hiteffectshield = false;
				
				if(What == "leftSide1"){
					lifePointsL -= dmg;
					
					if(lifePointsL <= 0){
						// The other arm is already gone, so destroying this one starts
						// Transformation.
						if(lifePointsR <= 0)
						{
							Speed = 2;
							StartCoroutine("Transformation");
						}
						
						
						
						lifePointsL = 0;
						
						expPreff.transform.position = myTransform.FindChild("SpawnL").position;
						
						if(What == "leftSide1"){
							What = "";
						}
						
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						
						Destroy(spn1.gameObject);
						// Stops any glow ramp that is still running for this spawner.
						StopCoroutine("ChargeSpawn");
						
						
						SpawnerLeft.enabled = false;
						Destroy(myTransform.FindChild("BAM1_group").FindChild("leftSide1").gameObject);
						
						if(BeginScript.soundOn)
							ExplosionSound.GetComponent<AudioSource>().Play();
						
						Destroy(Instantiate(expPreff),5);
						
						SpawnerLeft.GetComponent<Renderer>().enabled = false;
					}
				}
				
				if(What == "rightSide1"){
					
					lifePointsR -= dmg;
					
					if(lifePointsR <= 0){
						
						if(lifePointsL <= 0)
						{
							Speed = 2;
							StartCoroutine("Transformation");
						}
						
						
						
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						lifePointsR = 0;
						
						
						expPreff.transform.position = myTransform.FindChild("SpawnR").position;
						
						if(What == "rightSide1")
							What = "";
						
						Destroy(spn2.gameObject);
						StopCoroutine("ChargeSpawn");
						
						SpawnerRight.enabled = false;
						
						Destroy(myTransform.FindChild("BAM1_group").FindChild("rightSide1").gameObject);
						
						if(BeginScript.soundOn)
							ExplosionSound.GetComponent<AudioSource>().Play();
						
						Destroy(Instantiate(expPreff),5);
						
						SpawnerRight.GetComponent<Renderer>().enabled = false;
						
					}
				}
				
				if(What == "BodyHead"){
					lifePointsB -= dmg;
					
					if(lifePointsB <= 0){
						lifePointsB = 0;
						
						myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
						
						expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
						
						if(What == "BodyHead")
							What = "";
						
						StopCoroutine("ChargeSpawn");
						
						Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject); 
						
						if(BeginScript.soundOn)
							ExplosionSound.GetComponent<AudioSource>().Play();
						
						Destroy(Instantiate(expPreff),5);
					}
				}
				// Recomputes the total with the extra 1 and refreshes the health bar, as in ASD.
				lifePoints = lifePointsL+lifePointsR+lifePointsB + 1;
				
				if(enemyHealth != null && startLife != 0 && enemyHealth.GetChild(0) != null){
					enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
					enemyHealth.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
				}
			}else if(lifePointsL <= 0 && lifePointsR <= 0 && who[0]=="BodyHead"){
				
				// With both arms gone, a body hit opens the body even outside a firing round.
				vurnable = "BodyHead";
				
				Speed = 2f + (LevelManager.Level/40f);
				
				hiteffect = Time.time;
				
				What = who[0];
				
				float dmg = 1;
				
				if(who[1]=="Player"){
					float cloneFactor = 1;
					if(BeginScript.soundOn)
						HittingSound.GetComponent<AudioSource>().Play();
					
					if(PlayerScript.clone){
						cloneFactor = PlayerScript.cloneDmg/100f;
					}
					
					int roll = Random.Range(1,100);
					if(PlayerScript.GetCritical() >= roll){
						dmg = PlayerScript.getDmg() * 2 * cloneFactor*PlayerScript.GetScater();
						criticaltext.transform.position = transform.position;
						Instantiate(criticaltext);
					}
					else{
						dmg = PlayerScript.getDmg()* cloneFactor*PlayerScript.GetScater();
					}
					
					roll = Random.Range(1,100);
				}
				
				hiteffectshield = false;
				
				if(What == "leftSide1"){
					lifePointsL -= dmg;
					
					if(lifePointsL <= 0){
						if(lifePointsR <= 0 && lifePointsL <= 0)
						{
							Debug.Log (11111);
						   GameObject.Find("TransformBamToDoppler").GetComponent<Animation>().Play();
							
						}
						
						lifePointsL = 0;
						
						expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("leftSide1").position;
						
						
						Destroy(spn1.gameObject);
						
						Destroy(myTransform.FindChild("BAM1_group").FindChild("leftSide1").gameObject);
						
						Destroy(Instantiate(expPreff),5);
					}
				}
				
				if(What == "rightSide1"){
					lifePointsR -= dmg;
					
					if(lifePointsR <= 0){
						
						
						if(lifePointsR <= 0 && lifePointsL <= 0)
						{
							Debug.Log (11111);
							GameObject.Find("TransformBamToDoppler").GetComponent<Animation>().Play();
							
						}
						
						lifePointsR = 0;
						
						expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("rightSide1").position;
						
						Destroy(spn2.gameObject);
						
						Destroy(myTransform.FindChild("BAM1_group").FindChild("rightSide1").gameObject);
						
						Destroy(Instantiate(expPreff),5);
					}
				}
				
				// Body damage in this branch uses the same damage formula as above; at zero the
				// body is hidden, destroyed and exploded.
				if(What == "BodyHead"){
					lifePointsB -= dmg;
					
					if(lifePointsB <= 0){
						lifePointsB = 0;
						
						myTransform.FindChild("Holder").FindChild("assaultBot").GetComponent<Renderer>().enabled = false;
						
						expPreff.transform.position = myTransform.FindChild("BAM1_group").FindChild("BodyHead").position;
						
						Destroy(myTransform.FindChild("BAM1_group").FindChild("BodyHead").gameObject); 
						
						Destroy(Instantiate(expPreff),5);
					}
				}
				lifePoints = lifePointsL+lifePointsR+lifePointsB + 1;
				
				if(enemyHealth != null && startLife != 0 && enemyHealth.GetChild(0) != null){
					enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
					enemyHealth.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
				}
			}
			else{
				
				// A hit on a closed part only plays the ding, if sound is on.
				if(BeginScript.soundOn)
					DingSound.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	/// <summary>
	/// Once the boss has no children left, any particle hit sends it away and fades the music back.
	/// </summary>
	private void OnParticleCollision(GameObject other)
	{
		if(transform.childCount == 0){
			runAway = true;
			StartCoroutine("FadeInOut2");
		}
	}
	
	
	/// <summary>
	/// Copies the current segment's four transforms into plain coordinates for the curve math, then
	/// calls calculateDistance.
	/// </summary>
	void SetPoints(){
		
		StartX = StartP.position.x;
		StartY = StartP.position.y;
		
		EndX = EndP.position.x;
		EndY = EndP.position.y;
		
		ControlX = ControlP.position.x;
		ControlY = ControlP.position.y;
		ControlX2 = ControlP2.position.x;
		ControlY2 = ControlP2.position.y;
		
		calculateDistance();
	}
	
	/// <summary>
	/// Each child of DefPath is one segment whose children 0–3 are the start, the two controls and
	/// the end. While currentPoint is -1 only the first start point is taken. Otherwise the index
	/// wraps to 0 past the last segment; with 3 segments, index 3 becomes 0. The segment is loaded
	/// and the index moves on.
	/// </summary>
	void GetNewPoints(){
		
		if(DefPath != null)
		{
			if(currentPoint == -1)
			{
				StartP = DefPath.transform.GetChild(0).GetChild(0);
			}
			else
			{
				if( DefPath.transform.childCount <= currentPoint)
					currentPoint = 0;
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
	/// Approximates the curve length by summing 20 straight chords between 21 samples at t = 0,
	/// 0.05, …, 1.
	/// </summary>
	float calculateDistance(){
		float t;
		int SEGMENT_COUNT = 20;
		float x, y;
		float lastx = 0, lasty = 0;
		
		float distance = 0;
		
		for (int i = 0; i <= SEGMENT_COUNT; ++i) {
			t = (float)i / (float)SEGMENT_COUNT;
			
			x = Mathf.Pow(1 - t, 3) * StartX + 3 * Mathf.Pow(1 - t, 2) * t * ControlX + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2 +
				Mathf.Pow(t, 3) * EndX;
			
			y = Mathf.Pow(1 - t, 3) * StartY + 3 * Mathf.Pow(1 - t, 2) * t * ControlY + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2 +
				Mathf.Pow(t, 3) * EndY;
			
			
			if (i > 0) {
				float dx = x - lastx;
				float dy = y - lasty;
				distance += Mathf.Sqrt(dx * dx + dy * dy);
			}
			
			lastx = x;
			lasty = y;
		}
		
		return distance;
	}
	
	/// <summary>
	/// Other path that setLots may give to an image.
	/// </summary>
	public GameObject DefPath2;
	
	/// <summary>
	/// Receives a path, for example through a SendMessage("SetPath", …) call.
	/// </summary>
	private void SetPath(GameObject path){
		DefPath = path;
	}
	
	/// <summary>
	/// Opens each surviving arm (right arm on idle0, left arm on idle1) and makes both arms
	/// vulnerable. It then sends five waves, each holding a swarmer, a charger and a copter, spaced
	/// 0.01 s within a wave and 1.2 s apart. It waits 4–7 s, closes the arms and clears stop.
	/// </summary>
	IEnumerator SpawnHelpers(){
		
		stop = true;
		
		GameObject pathCopter = pathC1;
		GameObject path = path1;
		
		float Number = Random.Range(0f,10f);
		
		yield return new WaitForSeconds(1);
		
		if(lifePointsR > 0){
			
			
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].speed = 1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].time = 0;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].layer = 1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle0", PlayMode.StopAll);
			
			SteamRight.Play();
		}
		if(lifePointsL > 0){
			
			
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].speed = 1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].time = 0;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].layer = 2;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle1", PlayMode.StopAll);
			
			SteamLeft.Play();
		}
		
		if(BeginScript.soundOn)
			BossSteamSound.GetComponent<AudioSource>().Play();
		
		for(int i=0; i<5; i++){
			// Holds the wave, checking each frame, while the boss is stunned or frozen.
			while(stunned || freezed){yield return null;}
			
			Number = Random.Range(0f,10f);
			
			// Number above 5 spawns on the right. A dead left arm forces 6–10, so the right side
			// spawns, and a dead right arm forces 0–4, so the left side spawns. With both alive
			// the side is random.
			if(lifePointsL <=0){
				Number = Random.Range(6f,10f);
			}
			
			if(lifePointsR <=0){
				Number = Random.Range(0f,4f);
			}
			
			// Starts from the boss position in case the chosen spawn point has already been
			// destroyed.
			Vector3 spawnPosition = myTransform.position; 
			Quaternion spawnRotation = myTransform.rotation; 
			
			if(Number > 5){
				
				if(vurnable=="" && BeginScript.soundOn)
					BossSteamSound.GetComponent<AudioSource>().Play();
				
				vurnable = "leftSide1rightSide1";
				
				StartCoroutine("ChargeSpawn", SpawnerRight);
				
				if(myTransform.FindChild("SpawnR") != null)
				{
					SpawnerLeft.enabled = false;
					
					spawnPosition = spawnR.position;
					spawnRotation = spawnR.rotation;
					
					angle = Mathf.Atan2(myTransform.FindChild("SpawnR").position.y, myTransform.FindChild("SpawnR").position.x) * 180 / Mathf.PI;
					
					// The quadrant of the spawn point picks the swarmer and copter paths. For
					// example, a right spawn at (3,-2) uses pathC3 and path4.
					if(myTransform.FindChild("SpawnR").position.x >0){
						if(myTransform.FindChild("SpawnR").position.y >0){
							pathCopter = pathC4;
							path=path2;
						}else{
							pathCopter = pathC3;
							path=path4;
						}
					}else{
						if(myTransform.FindChild("SpawnR").position.y >0){
							pathCopter = pathC2;
							path=path3;
						}else{
							pathCopter = pathC1;
							path=path1;
						}
					}					
				}
			}
			else{
				vurnable = "leftSide1rightSide1";
				
				stunTajmer = Time.time;
				
				StartCoroutine("ChargeSpawn", SpawnerLeft);
				
				if(myTransform.FindChild("SpawnL") != null)
				{
					SpawnerRight.enabled = false;
					
					angle = Mathf.Atan2(myTransform.FindChild("SpawnL").position.y, myTransform.FindChild("SpawnL").position.x) * 180 / Mathf.PI;
					
					spawnPosition = spawnL.position;
					spawnRotation = spawnL.rotation; 
					
					
					if(myTransform.FindChild("SpawnL").position.x >0){
						if(myTransform.FindChild("SpawnL").position.y >0){
							pathCopter = pathC1;
							path=path7;
						}else{
							pathCopter = pathC2;
							path=path6;
						}
					}else{
						if(myTransform.FindChild("SpawnL").position.y >0){
							pathCopter = pathC3;
							path=path5;
						}else{
							pathCopter = pathC4;
							path=path8;
						}
					}					
					
				}	
			}
			
			GameObject swarmer = Instantiate(smallennemy);
			swarmer.transform.position = spawnPosition;
			
			if(angle < 0)
			{
				angle = 360 + angle; 
			}
			if(angle >= 90)
				angle = angle - 90;
			else
				angle = 270 + angle;
			
			// This moves the start point on the shared path object itself, so the swarmer begins
			// at the spawn point.
			path.transform.GetChild(0).GetChild(0).position = spawnPosition;
			swarmer.SendMessage("SetPath", path);
			
			yield return new WaitForSeconds(0.01f);
			
			// The prefab is placed first so that its copy appears at the spawn point.
			Chargerennemy.transform.position = spawnPosition;
			
			GameObject pathtoBe;
			
			if(Number > 5){
				if(myTransform.FindChild("SpawnR") != null)
				{
					angle = Mathf.Atan2(myTransform.FindChild("SpawnR").position.y, myTransform.FindChild("SpawnR").position.x) * 180 / Mathf.PI;
					if(angle < 0)
					{
						angle = 360 + angle; 
					}
					if(angle >= 90)
						angle = angle - 90;
					else
						angle = 270 + angle;
					
					// Turns the charger path by the spawn point's polar angle minus 90 and moves
					// its first point onto the spawn point before the charger takes it.
					pathChargR.transform.rotation = Quaternion.RotateTowards(pathChargR.transform.rotation, Quaternion.Euler(0,0,angle), 360);
					pathChargR.transform.GetChild(0).GetChild(0).position = myTransform.FindChild("SpawnR").position;
				}
				pathtoBe = pathChargR;
			}else{
				if(myTransform.FindChild("SpawnL") != null)
				{
					angle = Mathf.Atan2(myTransform.FindChild("SpawnL").position.y, myTransform.FindChild("SpawnL").position.x) * 180 / Mathf.PI;
					if(angle < 0)
					{
						angle = 360 + angle; 
					}
					if(angle >= 90)
						angle = angle - 90;
					else
						angle = 270 + angle;
					
					pathChargL.transform.rotation = Quaternion.RotateTowards(pathChargL.transform.rotation, Quaternion.Euler(0,0,angle), 360);
					pathChargL.transform.GetChild(0).GetChild(0).position = myTransform.FindChild("SpawnL").position;
				}
				pathtoBe = pathChargL;
			}
			
			GameObject nov = Instantiate(Chargerennemy);
			// The charger gets the re-aimed path and the spawn point's rotation.
			nov.GetComponent<ChargerScriptHard>().SettPath(pathtoBe, spawnRotation);
			
			
			
			yield return new WaitForSeconds(0.01f);
			
			GameObject copter = Instantiate(biggerennemy);
			
			copter.transform.position = spawnPosition;
			copter.SendMessage("SetPath", pathCopter);
			
			yield return new WaitForSeconds(1.2f);
			
		}
		
		yield return new WaitForSeconds(Random.Range(4f,7f));
		
		
		
		// Plays the open animations backwards from their end to close the arms that are still
		// alive.
		if(lifePointsR > 0){
			
			
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].speed = -1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].length;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].layer = 1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle0", PlayMode.StopAll);
			
		}
		if(lifePointsL > 0){
			
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].speed = -1;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].time = myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].length;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].layer = 2;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
			myTransform.FindChild("BAM1_group").GetComponent<Animation>().Play("idle1", PlayMode.StopAll);
			
		}
		
		// Closes both arms to damage and releases MotherShipStuff, which is waiting on stop.
		vurnable = "";
		stop = false;
		
		
		yield return new WaitForSeconds(0.00001f);
		SpawnerLeft.enabled = false;
		SpawnerRight.enabled = false;
	}
}
