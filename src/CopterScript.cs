/*
 * Runs a gunship enemy that either homes in on the origin or follows a looping chain of cubic
 * Bezier segments taken from a path object, while a coroutine fires three-shot bursts behind a
 * fading muzzle flash. SetVariables sets stats that grow with the level, finds child objects and
 * loads the path's start point. Move then drives position and facing each frame, and it stops
 * firing when the copter is frozen, stunned or paused. Firing starts through StartCorutines, when
 * the copter becomes visible or when a pause ends, and stops when it leaves view. GetNewPoints,
 * SetPoints and calculateDistance share currentPoint and the cached coordinates.
 */
using UnityEngine;
using System.Collections;

public class CopterScript : EnemyScript {
	
	GameObject weap;
	
	Transform StartP;
	
	Transform ControlP;
	Transform ControlP2;
	
	Transform EndP;
	
	float StartX;
	float StartY;
	
	float ControlX;
	float ControlY;
	
	float ControlX2;
	float ControlY2;
	
	float EndX;
	float EndY;
	
	float CurveX;
	float CurveY;
	float BezierDistance;
	float BezierTime;
	
	float OneMinus;
	int currentPoint = -1;
	
	float xMov;
	
	Material Flash;
	Renderer GunFlash;
	/// <summary>
	/// Set while a pause has stopped FireWeapon on a copter in view, so the resume starts it again.
	/// </summary>
	bool pausedFire;
	
	public override void AnimateHit(float val) {
	
		// val tints a new copy of originalMat with c = 5 - 20*val, so 0 gives 5 and 0.25 gives
		// black. Passing -1 puts the shared original back on the assaultBot renderer. The copy the
		// last call put on is destroyed first.
		if (Effects.GetComponent<Renderer>().sharedMaterial != originalMat) Destroy(Effects.GetComponent<Renderer>().sharedMaterial);
		if (val != -1){Material mat = new Material(originalMat); float c = 5-20*val; mat.SetColor("_Color", new Color(c,c,c,1));Effects.GetComponent<Renderer>().material = mat;}
		else Effects.GetComponent<Renderer>().material = originalMat;
	}
	
	public override void StartCorutines(){
		StartCoroutine( "FireWeapon" );
	}
	
	protected override void SetVariables () {
		
		// A random horizontal offset of up to half a unit is added to the X of every path point,
		// so copters on one path fly slightly apart.
		xMov = Random.Range(-.5f,.5f);
		
		// Health steps up with (Level-1)/5: level 1 gives 60, and level 11 gives 60 + 2*27 = 114.
		lifePoints = 60 + ((LevelManager.Level-1)/5)*27;
		hitDmg = 2 + LevelManager.Level/40f;
		pointValue = Random.Range(10,13);
		WeaponDmg = 1 + LevelManager.Level/10;
		
		weap = myTransform.FindChild("Cannon").gameObject;
		// currentPoint is -1 here, so only StartP is read. A path must already be in DefPath for
		// the path branch of Move to have a start point.
		GetNewPoints();
		
		// Level 25 gives a Speed of 1.9, and the cap of 5 is reached at level 102.5.
		Speed = 0.9f + LevelManager.Level/25f;
		Speed = Mathf.Clamp(Speed,0f,5f);
		
		Effects = myTransform.FindChild("assaultBot");
		startLife = lifePoints;
	    originalMat = Effects.GetComponent<Renderer>().sharedMaterial;
		textPos = Vector3.up*0.5f;
		
		//AUX (EFFECTS)
		GunFlash = myTransform.FindChild("Flash").GetComponent<Renderer>();
		// Copying the flash material lets FireWeapon change its alpha without touching the shared
		// asset that other copters use.
		Flash = new Material(GunFlash.sharedMaterial);
	}
	
	public override void Move () {
		// Stopping by name halts only coroutines that were started by name, which is how this
		// class always starts FireWeapon. A burst stopped midway leaves the flash on, so it is
		// hidden.
		if(freezed || stunned) {StopCoroutine("FireWeapon"); GunFlash.enabled=false;}
		if(!LevelManager.paused)
		{
			if(pausedFire) {pausedFire=false; StartCoroutine( "FireWeapon" );}
			if (DefPath == null){
				// Without a path, the copter homes in on the origin at Speed units per second and
				// turns to face it.
				myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed*Time.deltaTime);
				
				// Takes the angle of the position as seen from the origin, maps it to [0,360) and
				// shifts it by -90 modulo 360, so (5,0) gives 270 and (0,5) gives 0. The 360° step
				// makes the turn instant.
				float angle = (Mathf.Atan2(myTransform.position.y,myTransform.position.x)) * Mathf.Rad2Deg;
				if(angle < 0) angle = 360 + angle;
				if(angle >= 90) angle -= 90;
				else angle = 270 + angle;
				
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler( 0, 0, angle), 360);
			}
			else 
			{
				if(currentPoint == -1)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed*Time.deltaTime);
					// Arriving at StartP switches to segment mode, and GetNewPoints with
					// currentPoint 0 loads the first segment.
					if (myTransform.position == StartP.position) {currentPoint = 0;GetNewPoints();}
					
					float angle = (Mathf.Atan2(myTransform.position.y,myTransform.position.x)) * Mathf.Rad2Deg;
					if(angle < 0) angle = 360 + angle;
					if(angle >= 90) angle = angle - 90;
					else angle = 270 + angle;
					
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler( 0, 0, angle), 360);
				}
				else
				{
					bool contin = true;
					while(contin)
					{
						// BezierTime grows until the sampled point is at least Speed*deltaTime -
						// 0.005 from the current position, so each frame moves about one frame of
						// travel along the curve. Reaching 1 loads the next segment and restarts
						// at 0.
						BezierTime += Time.deltaTime * Speed*Time.deltaTime;
						if (BezierTime >= 1) {BezierTime = 0; GetNewPoints();}
						
						OneMinus = 1 - BezierTime;
						
						CurveX = Mathf.Pow(OneMinus, 3) * StartX + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX
				                + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlX2 + Mathf.Pow(BezierTime, 3) * EndX;
						CurveY = Mathf.Pow(OneMinus, 3) * StartY + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY
				                + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlY2 + Mathf.Pow(BezierTime, 3) * EndY;
				                
				        // Get distance to next rough point.
				        float DistanceToPoint = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));

						// If too close, skip this point and move on to next.
						if(DistanceToPoint < Speed*Time.deltaTime - 0.005f) contin = true;
						else contin = false;
					}
					
				
					// Facing is taken from the position before the move and relative to the
					// origin, not along the curve.
					float angle = (Mathf.Atan2(myTransform.position.y,myTransform.position.x)) * Mathf.Rad2Deg;
					if(angle < 0) angle = 360 + angle;
					if(angle >= 90) angle = angle - 90;
					else angle = 270 + angle;
					
					// Gets new position.
					myTransform.position = new Vector3(CurveX, CurveY, 0);
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler( 0, 0, angle), 360);	
				}
			}
		}
		else {StopCoroutine("FireWeapon"); GunFlash.enabled=false; pausedFire=Colission;}
	}
	
	
	IEnumerator FireWeapon() {
		while (true) {
			// Waits 4 to 7 seconds between bursts. A scrambled copter skips the burst, but the
			// loop and its timer keep running.
			yield return new WaitForSeconds(Random.Range(4f,7f));
			
			if(!scrambled)
			{			
				// For each of three shots, the flash alpha ramps up to 0.9 over 0.13 s, the Cannon
				// emitter emits one particle, and the flash drops back. The whole burst lasts
				// about 0.49 s and ends with the flash renderer hidden.
				GunFlash.enabled=true;
				Flash.color = new Color(1,1,1,0.1f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.6f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.9f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.03f);
				weap.GetComponent<ParticleEmitter>().Emit(1);
				Flash.color = new Color(1,1,1,0.6f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.3f); GunFlash.sharedMaterial = Flash;
				Flash.color = new Color(1,1,1,0.6f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.9f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.03f);
				weap.GetComponent<ParticleEmitter>().Emit(1);
				Flash.color = new Color(1,1,1,0.6f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.3f); GunFlash.sharedMaterial = Flash;
				Flash.color = new Color(1,1,1,0.6f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.9f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.03f);
				weap.GetComponent<ParticleEmitter>().Emit(1);
				Flash.color = new Color(1,1,1,0.6f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.3f); GunFlash.sharedMaterial = Flash; yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0); GunFlash.sharedMaterial = Flash;
				GunFlash.enabled=false;
			}
		}
	}
	
	/// <summary>
	/// Colission works as a guard, so each visibility change starts or stops FireWeapon only once
	/// per transition.
	/// </summary>
	void OnBecameVisible(){if(!Colission){Colission=true; StartCoroutine( "FireWeapon" );}}
	void OnBecameInvisible(){if(Colission){Colission=false; StopCoroutine("FireWeapon");}}
	
	void SetPoints()
	{
		// Caches the world coordinates of the start, end and two control transforms, with each X
		// shifted by xMov.
		StartX = StartP.position.x + xMov;
		StartY = StartP.position.y;
		
		EndX = EndP.position.x + xMov;
		EndY = EndP.position.y;
		
		ControlX = ControlP.position.x + xMov;
		ControlY = ControlP.position.y;
		
		ControlX2 = ControlP2.position.x + xMov;
		ControlY2 = ControlP2.position.y;
        // Get rough bezier distance.
        calculateDistance();
	}
	
	
	void GetNewPoints()
	{
		// The else belongs to the inner if, so nothing happens without a path. Past the last
		// child, currentPoint wraps to 0 and the route loops. Each segment child must hold start,
		// control, control and end as its first four children.
		if(DefPath != null)
		if(currentPoint == -1) StartP = DefPath.transform.GetChild(0).GetChild(0); //START POINT
		else
		{
			if(DefPath.transform.GetChildCount() <= currentPoint) currentPoint = 0;
			StartP = DefPath.transform.GetChild(currentPoint).GetChild(0);
			ControlP = DefPath.transform.GetChild(currentPoint).GetChild(1);
			ControlP2 = DefPath.transform.GetChild(currentPoint).GetChild(2);
			EndP = DefPath.transform.GetChild(currentPoint).GetChild(3);
			
			SetPoints(); currentPoint ++;
		}
	}
	
	// *** AUX FUNCTIONS *** //
	//Bezier
    float calculateDistance() {
        // Estimates the curve length from 21 samples taken at t steps of 0.05, adding up the 20
        // chord lengths between them.
        float detail = 20;
        float bezX;
        float bezY;

        float lastX = 0;
        float lastY = 0;

        float distance = 0;

        for ( int i = 0; i <= (int)detail; i++ ) {
            float t = i / detail;

            bezX = 	   Mathf.Pow(1-t, 3) * StartX
			       + 3 * Mathf.Pow(1-t, 2) * t * ControlX
			       + 3 * (1-t) * Mathf.Pow(t, 2) * ControlX2
			       + Mathf.Pow(t, 3) * EndX;
			       
            bezY = 	   Mathf.Pow(1-t, 3) * StartY
			       + 3 * Mathf.Pow(1-t, 2) * t * ControlY
			       + 3 * (1-t) * Mathf.Pow(t, 2) * ControlY2
			       + Mathf.Pow(t, 3) * EndY;

            if(i > 0) {
                float dx = bezX - lastX;
                float dy = bezY - lastY;

                distance += Mathf.Sqrt(dx * dx + dy * dy);
            }

            lastX = bezX;
            lastY = bezY;
        }

        return distance;
    }
	
	void SetPath(GameObject path)
	{
		// Only stores the path; currentPoint and StartP are not reset here.
		DefPath = path;
	}
}
