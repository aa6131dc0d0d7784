/*
 * Drives a one-hit enemy that either heads straight for the world origin or, once SettPath gives
 * it a path object, flies to that path's start and then loops along its chain of cubic Bezier
 * segments. SetVariables places it and sets stats that grow with the level. Move runs each frame
 * and, in path mode, advances BezierTime until the sampled curve point is about one frame of
 * travel away. GetNewPoints, SetPoints and calculateDistance share currentPoint and the cached
 * coordinates, so new segments must be loaded through GetNewPoints to keep the index in step.
 */
using UnityEngine;

public class ChargerScriptHard : EnemyScript {

	private float OneMinus;	
	public float angle;
	public bool chargerL;
	
	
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
	
	int currentPoint = -1;
	
	bool followsPath;
	
	float xMov;

	public override void AnimateHit(float val) {
		
		// val becomes a grey tint on a fresh copy of originalMat: c = 5 - 20*val, so val 0 gives 5
		// (over-bright), 0.2 gives 1 and 0.25 gives 0. Passing -1 puts back the shared original.
		// The copy the last call put on is destroyed first.
		if (myTransform.FindChild("chargerBot").GetComponent<Renderer>().sharedMaterial != originalMat) Destroy(myTransform.FindChild("chargerBot").GetComponent<Renderer>().sharedMaterial);
		if (val != -1){Material mat = new Material(originalMat); float c = 5-20*val; mat.SetColor("_Color", new Color(c,c,c,1));myTransform.FindChild("chargerBot").GetComponent<Renderer>().material = mat;}
		else myTransform.FindChild("chargerBot").GetComponent<Renderer>().material = originalMat;
	}
	
	public override void StartCorutines(){
	
	}
	
	protected override void SetVariables() {
		
		// A random spawn happens only when no path has been set. X has a magnitude of 9 to 20 on a
		// random side: the int roll is 0 to 9, so values 5 to 9 flip it half the time. Y falls
		// within ±15.
		if(!chargerL)
		{
		    float x = Random.Range(9f,20f);
		    	if(Random.Range(0,10) > 4) x = -x;
	    	float y = Random.Range(-15f,15f);
			myTransform.position = new Vector3(x,y,0);}
		
		else{ }

	    originalMat = myTransform.FindChild("chargerBot").GetComponent<Renderer>().sharedMaterial;
	    lifePoints = 1;
		startLife = lifePoints;
	    // At level 40, hitDmg is 10 and Speed is 2.4. Speed reaches its cap of 6 at level 184.
	    hitDmg = 9 + LevelManager.Level/40f;
		WeaponDmg = 0;
		pointValue = Random.Range(10,13);
		Speed = 1.4f + LevelManager.Level/40f;
		Speed = Mathf.Clamp(Speed,0f,6f);
		textPos = Vector3.up*0.5f;
		
		//CALCULATE ROTATION
		angle = (Mathf.Atan2(myTransform.position.y,myTransform.position.x))*Mathf.Rad2Deg;
		// Moves atan2's degrees into [0,360) and then subtracts 90 modulo 360: a spawn at (0,5)
		// gives 90→0 and one at (5,0) gives 0→270. The -90 below adds the rest of the offset, and
		// the 360° limit lets RotateTowards snap in one call.
		if(angle < 0) angle = 360 + angle;
		if(angle >= 90) angle = angle - 90;
		else angle = 270 + angle;
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle-90), 360);
	}
	
	public override void Move() {
	
		// Only SettPath sets followsPath, so without a path the charger moves straight at the origin
		// at Speed units per second.
		if (followsPath == false){
			myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed*Time.deltaTime);} 
		else{
			if(currentPoint == -1) //START POINT
			{
				myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed*Time.deltaTime);
				// Reaching the start switches to segment mode, and currentPoint 0 makes
				// GetNewPoints load the first segment's four points.
				if (myTransform.position == StartP.position) {currentPoint = 0; GetNewPoints(); }
			}
			
			else
			{
				bool contin = true;
				while(contin)
				{
					// Steps the curve parameter until the sampled point is far enough away that
					// this frame's move is close to Speed*deltaTime. At 1, the next segment is
					// loaded and time restarts at 0.
					BezierTime += Time.deltaTime * Speed*Time.deltaTime;
					if (BezierTime >= 1) {BezierTime = 0; GetNewPoints();}
					
					OneMinus = 1 - BezierTime;
					
					CurveX =	Mathf.Pow(OneMinus, 3) * StartX
			               	+ 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX
			                + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlX2
			                + Mathf.Pow(BezierTime, 3) * EndX;
			           
					CurveY =	Mathf.Pow(OneMinus, 3) * StartY
			               	+ 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY
			                + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlY2
			                + Mathf.Pow(BezierTime, 3) * EndY;
			                
				    float DistanceToPoint = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));
					if(DistanceToPoint < Speed*Time.deltaTime - 0.005f) contin = true;
					else contin = false;
				}
				
				// The heading comes from the vector between the current position and the new curve
				// point, so it must be computed before the position is overwritten.
				angle = (Mathf.Atan2(myTransform.position.y-CurveY,myTransform.position.x-CurveX)) * Mathf.Rad2Deg;
				if(angle < 0) angle = 360 + angle;
				if(angle >= 90) angle = angle - 90;
				else angle = 270 + angle;
				
				// Gets new position.
				myTransform.position = new Vector3(CurveX, CurveY, 0);
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler( 0, 0, angle-90), 360);
			}
		}
	}
	
	/// <summary>
	/// Caches the world coordinates of the four points. xMov shifts every X, but nothing in this
	/// class assigns it, so it stays 0 here.
	/// </summary>
	void SetPoints()
	{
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
		// With currentPoint -1, only the path's first start point is loaded. Otherwise the index
		// wraps to 0 past the last child, so the route loops. Each segment child needs at least
		// four children in the order start, control, control, end.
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
	
	private float calculateDistance() 
	{
        // Approximates the curve length by sampling 21 points at t = 0, 0.05, …, 1 and adding up
        // the 20 straight chords between them.
        float detail = 20;
        float bezX;
        float bezY;

        float lastX = 0;
        float lastY = 0;

        float distance = 0;

        for ( int i = 0; i <= (int)detail; i++ ) {
            float t = i / detail;

            bezX =	   Mathf.Pow(1-t, 3) * StartX
			       + 3 * Mathf.Pow(1-t, 2) * t * ControlX
			       + 3 * (1-t) * Mathf.Pow(t, 2) * ControlX2
			       + Mathf.Pow(t, 3) * EndX;
			       
            bezY =	   Mathf.Pow(1-t, 3) * StartY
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
	
	public void SettPath(GameObject path, Quaternion rot2)
	{
		// Path-mode speed is 1.2 + Level/40 with no clamp. Setting chargerL to true stops
		// SetVariables from randomizing the position if it runs after this. Because currentPoint
		// is still -1, GetNewPoints loads only StartP.
		Speed = 1.2f + LevelManager.Level/40f;
		followsPath = true;
		chargerL = true;
	
		DefPath = path;
		GetNewPoints();
	
		
		//CALCULATE ROTATION
		angle = (Mathf.Atan2(myTransform.position.y - StartP.position.y ,myTransform.position.x - StartP.position.x)) * Mathf.Rad2Deg;
		if(angle < 0) angle = 360 + angle;
		if(angle >= 90) angle = angle - 90;
		else angle = 270 + angle;
		// The angle toward StartP is kept in the public field, but the rotation applied is the
		// caller's rot2.
		myTransform.rotation = rot2;
		
	}
}
