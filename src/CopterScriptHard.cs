/*
 * Runs a tougher gunship enemy that flies straight at the origin when it has no path, or otherwise
 * flies to a path's first point and then loops through its cubic Bezier segments. A FireWeapon
 * coroutine fires three-shot bursts while a copied flash material fades in and out. SetVariables
 * must run with DefPath already set for the start point to load, and Move then updates position
 * and facing each frame. Freezing or pausing stops the coroutine, and it restarts through
 * StartCorutines, when the copter becomes visible or when the pause ends. The segment helpers
 * share currentPoint and the cached coordinates.
 */
using UnityEngine;
using System.Collections;

public class CopterScriptHard : EnemyScript {
	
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
	
		// The tint factor is c = 5 - 20*val: val 0.1 gives 3, and val 0.25 gives 0 (black). A
		// value of -1 restores the untinted shared material on assaultBot. The copy the last call
		// put on is destroyed first.
		if (Effects.GetComponent<Renderer>().sharedMaterial != originalMat) Destroy(Effects.GetComponent<Renderer>().sharedMaterial);
		if (val != -1){Material mat = new Material(originalMat); float c = 5-20*val; mat.SetColor("_Color", new Color(c,c,c,1));Effects.GetComponent<Renderer>().material = mat;}
		else Effects.GetComponent<Renderer>().material = originalMat;
	}
	
	public override void StartCorutines(){
		StartCoroutine( "FireWeapon" );
	}
	
	protected override void SetVariables () {
		
		// Shifts the whole route sideways by up to ±0.5 units so that several copters on the same
		// path don't overlap.
		xMov = Random.Range(-.5f,.5f);
		
		// Health grows in steps of (Level-1)/5: level 1 gives 59, and level 11 gives 59 + 2*60 =
		// 179.
		lifePoints = 59 + ((LevelManager.Level-1)/5)*60;
		hitDmg = 4 + LevelManager.Level/40f;
		pointValue = Random.Range(10,13);
		WeaponDmg = 1 + LevelManager.Level/10;
		
		weap = myTransform.FindChild("Cannon").gameObject;
		// With currentPoint at -1, this only loads StartP from the first segment, and it does
		// nothing if no path is set yet.
		GetNewPoints();
		
		// Level 25 gives a Speed of 2.0, and the clamp to 5 takes effect from level 100.
		Speed = 1.0f + LevelManager.Level/25f;
		Speed = Mathf.Clamp(Speed,0f,5f);
		
		Effects = myTransform.FindChild("assaultBot");
		startLife = lifePoints;
	    originalMat = Effects.GetComponent<Renderer>().sharedMaterial;
		textPos = Vector3.up*0.5f;
		
		//AUX (EFFECTS)
		GunFlash = myTransform.FindChild("Flash").GetComponent<Renderer>();
		// A private copy of the flash material, so alpha changes stay on this copter.
		Flash = new Material(GunFlash.sharedMaterial);
	}
	
	public override void Move () {
	
		// Only a freeze halts firing here; a stun does not. A burst stopped midway leaves the flash
		// on, so it is hidden.
		if(freezed) {StopCoroutine("FireWeapon"); GunFlash.enabled=false;}
		
		if(!LevelManager.paused)
		{
			if(pausedFire) {pausedFire=false; StartCoroutine( "FireWeapon" );}
			if (DefPath == null){
				// With no path, the copter closes on the origin at Speed per second.
				myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed*Time.deltaTime);
				
				// Maps the bearing from the origin into [0,360) and subtracts 90 with wraparound:
				// (-5,0) gives 180→90. A 360° maximum step applies it at once.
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
					// On reaching the first point, the copter switches to following segments,
					// starting at index 0.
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
						// Advances along the curve until the next sample lies about one frame of
						// travel away (Speed*deltaTime less 0.005). A full segment at t = 1 loads
						// the next one.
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
					
				
					// The angle is measured from the origin at the old position, so the copter
					// keeps facing relative to the centre.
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
			// Waits a random 4 to 7 s between bursts. While scrambled, the copter does not fire,
			// but the loop keeps waiting.
			yield return new WaitForSeconds(Random.Range(4f,7f));
			
			if(!scrambled)
			{			
				// Three shots follow, each one after the flash rises through alphas 0.1, 0.6 and
				// 0.9 in 0.13 s. After the third shot the flash fades and is disabled, about 0.49
				// s after it was enabled.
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
	/// Colission ensures that only one visibility change starts FireWeapon and only one stops it.
	/// </summary>
	void OnBecameVisible(){if(!Colission){Colission=true; StartCoroutine( "FireWeapon" );}}
	void OnBecameInvisible(){if(Colission){Colission=false; StopCoroutine("FireWeapon");}}
	
	void SetPoints()
	{
		// The X of every point gets the same xMov offset, which keeps the segment shape while
		// moving it sideways.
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
		// Without DefPath, nothing is loaded. Wrapping currentPoint to 0 after the last child
		// makes the route repeat, and each segment child needs its start, two control and end
		// points as children 0 to 3.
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
        // Sums the chord lengths between 21 evenly spaced samples (t = 0 to 1 in steps of 0.05) as
        // a rough curve length.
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
		// Sets only DefPath. StartP is loaded later by GetNewPoints, so this must happen before
		// SetVariables for the path to be used.
		DefPath = path;
	}
}
