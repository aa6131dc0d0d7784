/*
 * Drives a tougher swarming enemy that flies straight at the origin when it has no path object.
 * With a path object, it travels to the path's first point and then loops through its cubic Bezier
 * segments. SetVariables scales stats by LevelManager.Level and sets the starting facing, and Move
 * advances the enemy each frame. Both rely on GetNewPoints and SetPoints, which share currentPoint
 * and the cached curve coordinates. DefPath has to be set, through SetPath or SetPath2, before
 * SetVariables runs so that GetNewPoints can load the first start point.
 */
using UnityEngine;
using System;

public class SwarmerScriptHard : EnemyScript
{
	//variables for bezier path
	Transform StartP, ControlP, ControlP2, EndP;
	
	private bool phazer = false;
	
	private float StartX, StartY;
	
	private float ControlX, ControlY,ControlX2,ControlY2;
	
	private float EndX, EndY;
	
	private float CurveX, CurveY;
	
	private float BezierDistance, BezierTime, OneMinus;
	
	/// <summary>
	/// -1 while the enemy is still heading to the path's first start point. After that it holds the
	/// index of the segment GetNewPoints will load next.
	/// </summary>
	private int currentPoint = -1;
	
	/// <summary>
	/// Facing in degrees, applied as a rotation of Euler z = angle - 90.
	/// </summary>
	public float angle;
	
	private float GStartX, GStartY;

    private float GControlX, GControlY,GControlX2,GControlY2;

    private float GEndX, GEndY;

    private float GCurveX, GCurveY;

    private float GBezierDistance, GBezierTime, GOneMinus;

	
	
	void OnBecameVisible()
	{
		Colission = true;
	}
	
	public override void AnimateHit(float val)
	{
		// The tint goes on a new copy so the shared material is never changed, and -1 restores the
		// original; the copy the last call put on is destroyed first. Example: val 0.1 gives c = 3,
		// above 1 per channel, while val 0.25 gives c = 0, black.
		if (myTransform.FindChild("swarmer").GetComponent<Renderer>().sharedMaterial != originalMat)
			Destroy(myTransform.FindChild("swarmer").GetComponent<Renderer>().sharedMaterial);
		if (val != -1)
		{
			Material tempMat = new Material(originalMat);
			float c = 5- 20*val;
			tempMat.SetColor("_Color", new Color (c,c,c, 1f));
			myTransform.FindChild("swarmer").GetComponent<Renderer>().material = tempMat;
		}
		
		else
		{
			myTransform.FindChild("swarmer").GetComponent<Renderer>().material = originalMat;
		}
	}
	
	public override void StartCorutines()
	{
		
	}

	protected override void SetVariables()
	{
		// Example: at level 11 speed is 2 + 0.22 = 2.22 units per second. The clamp below stops it
		// at 5, which this formula reaches at level 150.
		Speed = 2f + LevelManager.Level/50f;
		originalMat = myTransform.FindChild("swarmer").GetComponent<Renderer>().sharedMaterial;
		// Health gains 70 every five levels, so level 11 gives 40 + (10 / 5) * 70 = 180.
		lifePoints = 40 + ((LevelManager.Level-1) / 5) * 70;
		startLife = lifePoints;
		// Contact damage is a random float one unit wide that climbs 0.2 per level, for example 6
		// to 7 at level 10.
		hitDmg = UnityEngine.Random.Range ( 4f + LevelManager.Level/5f, 5f + LevelManager.Level/5f);
		WeaponDmg = 0;
		// The integer Random.Range excludes its upper bound, giving 10, 11 or 12.
		pointValue = UnityEngine.Random.Range(10,13);
		Speed = Mathf.Clamp(Speed, 0, 5);
		
		// With currentPoint at -1, this only fills StartP with the path's first start point, which
		// the facing code below depends on.
		GetNewPoints();
		
		textPos = Vector3.up * 1f;
		
		// Enemies placed through SetPath2 already have a facing and one without a path turns in
		// Move, so only the others are turned here. Each branch chooses an atan2 form by whether
		// the vertical or the horizontal distance to the start point is larger.
		if (!phazer && DefPath != null)
		{
			
			if (myTransform.position.y > 0)
			{
				if (myTransform.position.x > 0)
				{
					
					if (Mathf.Abs(myTransform.position.y - StartP.position.y) > Mathf.Abs(myTransform.position.x - StartP.position.x))
						angle = Mathf.Atan2(myTransform.position.y - StartP.position.y, StartP.position.x - myTransform.position.x) * Mathf.Rad2Deg;
					else
						angle = Mathf.Atan2(myTransform.position.y - StartP.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
				}
				
				else
				
				if (Mathf.Abs(myTransform.position.y - StartP.position.y) > Mathf.Abs(myTransform.position.x - StartP.position.x))
						angle = Mathf.Atan2(myTransform.position.y - StartP.position.y, -StartP.position.x + myTransform.position.x) * Mathf.Rad2Deg;
					else
						angle = Mathf.Atan2(StartP.position.y - myTransform.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
			}
			else 
			
			if (myTransform.position.x > 0)
					angle = Mathf.Atan2(myTransform.position.y - StartP.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
			
			else if (Mathf.Abs(myTransform.position.y - StartP.position.y) > Mathf.Abs(myTransform.position.x - StartP.position.x))
						angle = Mathf.Atan2(myTransform.position.y - StartP.position.y, StartP.position.x - myTransform.position.x) * Mathf.Rad2Deg;
					else
						angle = Mathf.Atan2(StartP.position.y - myTransform.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
			
			// The raw atan2 value, from -180 to 180, is shifted a quarter turn within 0 to 360.
			// For example, 120 gives 30, and -30 gives 330 and then 240.
			if (angle < 0) 
			{
				angle = 360 + angle;
			}
		
			if (angle >= 90)
			{
		
				angle = angle - 90;
			}
			else
			{
		
				angle = 270 + angle;
			}
			// Values under 80 get a further 90 degrees taken off, which can make them negative.
			if (angle < 80)
				angle -= 90;
			// The 360 degree step limit always covers the remaining turn, so the rotation is set
			// at once.
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle - 90), 360); 	
		}
	}

	public override void Move()
	{
		Colission = true;
		
		// While the game is paused the enemy neither moves nor turns.
		if (Time.timeScale != 0)
		{
			if (DefPath == null)
			{
				// Without a path, the enemy heads for the origin at Speed units per second and
				// faces along that line.
				myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed * Time.deltaTime);
		
				// Example: at (0, 5) atan2 returns 90, which maps to 0 and a rotation of -90
				// degrees about z.
				angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
		
				if (angle < 0) 
				{
					angle = 360 + angle;
				}
		
				if (angle >= 90)
				{
		
					angle = angle - 90;
				}
				else
				{
		
					angle = 270 + angle;
				}
		
		
		
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle - 90), 360); 
			}
		
			else
			{
				if (currentPoint == -1)
				{
					
					// MoveTowards ends exactly on the target once within one step, so the equality
					// below is reached. Segment 0 then loads and currentPoint becomes 1.
					myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed * Time.deltaTime);
					
					if (myTransform.position == StartP.position)
					{
						currentPoint = 0;
						GetNewPoints();
					}
				}
				
			
				else
				{
					bool run = true;
					
					// Steps along curve time until the sampled point lies at least about one
					// frame's travel (Speed * deltaTime, less 0.005) from where the enemy is now.
					// This keeps visible speed near constant along the curve.
					while (run)
					{
						
						BezierTime = BezierTime + Time.deltaTime * Speed * Time.deltaTime;
						// At the end of a segment, time resets to 0 and the next segment loads, so
						// sampling continues on the new curve.
						if (BezierTime >= 1)
						{
							BezierTime = 0;
							GetNewPoints();
						}
				
				
						OneMinus = 1 - BezierTime;
				
						// This is the cubic Bezier sum (1-t)^3 S + 3(1-t)^2 t C1 + 3(1-t) t^2 C2 +
						// t^3 E, using SetPoints' cached values.
						CurveX = Mathf.Pow(OneMinus, 3) * StartX + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow(BezierTime, 2) *ControlX2 + Mathf.Pow(BezierTime, 3) * EndX;
						CurveY = Mathf.Pow(OneMinus, 3) * StartY + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow(BezierTime, 2) *ControlY2 + Mathf.Pow(BezierTime, 3) * EndY;
				
				
				
						float speedDistance = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));
						if (speedDistance < Speed * Time.deltaTime - 0.005f)
							run = true;
						else run = false;
					}
					// The heading is read before the position is overwritten below, because
					// afterwards the difference would be zero.
					angle = Mathf.Atan2(myTransform.position.y - CurveY, myTransform.position.x - CurveX) * Mathf.Rad2Deg;
			
						if (angle < 0) 
						{
							angle = 360 + angle;
						}
		
						if (angle >= 90)
						{
		
							angle = angle - 90;
						}
						else
						{
		
							angle = 270 + angle;
						}
					
					myTransform.position = new Vector3(CurveX, CurveY, 0);
		
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle - 90), 360);
				}
				

			}
		}
	}
	
	
	/// <summary>
	/// Caches the segment's four positions as floats, fixing the curve's shape when the segment
	/// loads.
	/// </summary>
	private void SetPoints()
    {
        StartX = StartP.position.x;
        StartY = StartP.position.y;

        EndX = EndP.position.x;
        EndY = EndP.position.y;

        ControlX = ControlP.position.x;
        ControlY = ControlP.position.y;

        ControlX2 = ControlP2.position.x;
        ControlY2 = ControlP2.position.y;
    }
	
	private void GetNewPoints()
	{
		// Every child of DefPath is a segment that needs four children in order: start, first
		// control, second control, end.
		if (DefPath != null)
		{
			if (currentPoint == -1)
			{
				StartP = DefPath.transform.GetChild(0).GetChild(0);
			}
			else
			{
				// Past the last segment the index wraps to 0, so three segments play 0, 1, 2, 0
				// and so on.
				if (DefPath.transform.GetChildCount() <= currentPoint)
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
	/// Estimates the current segment's arc length as the sum of 20 chords between 21 evenly spaced
	/// samples.
	/// </summary>
	private float calculateDistance()
    {
        float t;  
        float divisions = 20f; 
        float px1, py1; 
        float px2, py2; 
        float distance = 0;

        px1 = 0; 
        py1 = 0;
        px2 = 0;
        py2 = 0;

        for (int i = 0; i <= divisions; i++)
        {
             t = i / divisions;

            //find out the X and Y the ball should be at based on time t
            px2 = Mathf.Pow(1 - t, 3) * StartX + 3 * Mathf.Pow(1 - t, 2) * t * ControlX + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2 +  Mathf.Pow(t, 3) * EndX;
            py2 = Mathf.Pow(1 - t, 3) * StartY + 3 * Mathf.Pow(1 - t, 2) * t * ControlY + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2 +  Mathf.Pow(t, 3) * EndY;
                
            //For each section we add the distance travelled from the last point. This is simple Pythagoras.
            if (i > 0)
            {
                float x = px2 - px1;
                float y = py2 - py1;
                distance += Mathf.Sqrt(x * x + y * y);
             }

            px1 = px2;
            py1 = py2;

        }
        return distance;
    }
	
	/// <summary>
	/// Uses the same chord-sum estimate over the G-prefixed coordinates, with 10 chords.
	/// </summary>
	private float GcalculateDistance()
    {
        float t;    // Holds the current interval along the path traveled between points.
        float divs = 10f; // Holds the number of divisions.
        float px1, py1; // Holds old x and y values
        float px2, py2; // Holds current x and y values
        float distance = 0;

        px1 = 0; // initialize with 0
        py1 = 0;
        px2 = 0;
        py2 = 0;

        // Loop through to calculate the distance that would be travelled if it followed the path.
        for (int i = 0; i <= divs; i++)
        {
            // calculate percent traveled
            t = i / divs;

            //find out the X and Y the ball should be at based on time t
            px2 = Mathf.Pow(1 - t, 3) * GStartX + 3 * Mathf.Pow(1 - t, 2) * t * GControlX + 3 * (1 - t) * Mathf.Pow(t, 2) * GControlX2 +  Mathf.Pow(t, 3) * GEndX;
            py2 = Mathf.Pow(1 - t, 3) * GStartY + 3 * Mathf.Pow(1 - t, 2) * t * GControlY + 3 * (1 - t) * Mathf.Pow(t, 2) * GControlY2 +  Mathf.Pow(t, 3) * GEndY;
                
            //For each section we add the distance travelled from the last point. This is simple Pythagoras.
            if (i > 0)
            {
                float x = px2 - px1;
                float y = py2 - py1;
                distance += Mathf.Sqrt(x * x + y * y);
             }

            px1 = px2;
            py1 = py2;

        }
        return distance;
    }
	
	private void SetPath (GameObject path)
	{
		DefPath = path;
	}
	
	/// <summary>
	/// Also sets phazer so SetVariables keeps this facing. The +300 terms cancel, leaving the
	/// direction from the path's first start point to the enemy, mapped as in SetVariables.
	/// </summary>
	private void SetPath2 (GameObject path)
	{
		DefPath = path;
		phazer = true;
		angle = Mathf.Atan2(myTransform.position.y + 300 - (DefPath.transform.GetChild(0).GetChild(0).position.y + 300), myTransform.position.x + 300 - (DefPath.transform.GetChild(0).GetChild(0).position.x + 300)) * Mathf.Rad2Deg;
		if (angle < 0) 
			{
				angle = 360 + angle;
			}
		
			if (angle >= 90)
			{
		
				angle = angle - 90;
			}
			else
			{
		
				angle = 270 + angle;
			}
		if (angle < 80)
				angle -= 90;
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle - 90), 360); 
		
	} 
	
	
	
}
