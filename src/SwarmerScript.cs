/*
 * Drives a swarming enemy that either flies straight at the origin or, when given a path object,
 * first flies to the path's first point and then loops along a chain of cubic Bezier segments.
 * SetVariables scales speed, health and damage by LevelManager.Level and sets the starting facing,
 * and Move runs the motion each frame. GetNewPoints and SetPoints share the segment index
 * currentPoint and the cached control coordinates with the curve code in Move. DefPath has to be
 * assigned, through SetPath or SetPath2, before SetVariables runs so that GetNewPoints can load
 * the path's first start point.
 */
using UnityEngine;
using System;

public class SwarmerScript : EnemyScript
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
	/// -1 means the enemy is still flying to the path's first start point. After that it is the
	/// index of the next segment GetNewPoints will load.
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
		// A fresh copy of the original material is tinted so the shared material stays untouched,
		// and -1 puts the original back; the copy the last call put on is destroyed first. Example:
		// val 0.1 gives c = 5 - 2 = 3, colour components above 1, while val 0.25 gives c = 0, black.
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
		// Example: at level 11 speed is 1.9 + 0.22 = 2.12 units per second. The clamp below caps
		// it at 5, which this formula reaches at level 155.
		Speed = 1.9f + LevelManager.Level/50f;
		originalMat = myTransform.FindChild("swarmer").GetComponent<Renderer>().sharedMaterial;
		// Health rises by 26 every five levels, so level 11 gives 40 + (10 / 5) * 26 = 92.
		lifePoints = 40 + ((LevelManager.Level-1) / 5) * 26;
		startLife = lifePoints;
		// Contact damage is a random float in a one-unit band that rises 0.2 per level, for
		// example 6 to 7 at level 10.
		hitDmg = UnityEngine.Random.Range ( 4f + LevelManager.Level/5f, 5f + LevelManager.Level/5f);
		WeaponDmg = 0;
		// Unity's integer Random.Range excludes the upper bound, so this yields 10, 11 or 12.
		pointValue = UnityEngine.Random.Range(10,13);
		Speed = Mathf.Clamp(Speed, 0, 5);
		
		// While currentPoint is still -1, this only loads the path's first start point into
		// StartP, which the facing code below reads.
		GetNewPoints();
		
		textPos = Vector3.up * 1f;
		
		// SetPath2 sets phazer and has already chosen a facing, and one without a path turns in
		// Move, so only other enemies get their starting rotation here. Each quadrant branch picks
		// an atan2 form depending on whether the vertical or the horizontal offset to the start
		// point is larger.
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
			
			// These steps shift the raw atan2 result, which lies between -180 and 180, by a
			// quarter turn within 0 to 360. For example, 120 becomes 30, and -30 becomes 330 and
			// then 240.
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
			// Results under 80 are turned a further 90 degrees back, which can take them below
			// zero.
			if (angle < 80)
				angle -= 90;
			// A step limit of 360 degrees always covers the remaining turn, so the rotation snaps
			// straight to the target.
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,angle - 90), 360); 	
		}
	}

	public override void Move()
	{
		Colission = true;
		
		// While the game is paused nothing moves or turns.
		if (Time.timeScale != 0)
		{
			if (DefPath == null)
			{
				// With no path, the enemy closes on the origin at Speed units per second and faces
				// along the line to it.
				myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed * Time.deltaTime);
		
				// Example: at (0, 5) atan2 gives 90, which maps to 0 and a rotation of -90 degrees
				// about z.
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
					
					// MoveTowards lands exactly on the target once it is within one step, so the
					// equality test below does come true. Segment 0 is then loaded and
					// currentPoint moves to 1.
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
					
					// Curve time is advanced in small steps until the sampled point is at least
					// about one frame's travel (Speed * deltaTime, less 0.005) away from the
					// current position. This keeps on-screen speed roughly steady however the
					// curve is parameterised.
					while (run)
					{
						
						BezierTime = BezierTime + Time.deltaTime * Speed * Time.deltaTime;
						// Reaching the end of a segment restarts time at 0 and loads the next
						// segment, so the next sample comes from the new curve.
						if (BezierTime >= 1)
						{
							BezierTime = 0;
							GetNewPoints();
						}
				
				
						OneMinus = 1 - BezierTime;
				
						// This is the cubic Bezier sum (1-t)^3 S + 3(1-t)^2 t C1 + 3(1-t) t^2 C2 +
						// t^3 E, using the coordinates cached by SetPoints.
						CurveX = Mathf.Pow(OneMinus, 3) * StartX + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow(BezierTime, 2) *ControlX2 + Mathf.Pow(BezierTime, 3) * EndX;
						CurveY = Mathf.Pow(OneMinus, 3) * StartY + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow(BezierTime, 2) *ControlY2 + Mathf.Pow(BezierTime, 3) * EndY;
				
				
				
						float speedDistance = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));
						if (speedDistance < Speed * Time.deltaTime - 0.005f)
							run = true;
						else run = false;
					}
					// The heading must be taken before the position update below, because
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
	/// Copies the four transforms' positions into floats, so a segment's shape is fixed when it
	/// loads even if its transforms move later.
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
		// Each child of DefPath is one segment and needs at least four children, in this order:
		// start, first control, second control, end.
		if (DefPath != null)
		{
			if (currentPoint == -1)
			{
				StartP = DefPath.transform.GetChild(0).GetChild(0);
			}
			else
			{
				// Wraps to the first segment once the index passes the last one. With three
				// segments the order is 0, 1, 2, 0, 1 and so on.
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
	/// Approximates the arc length of the current segment by summing 20 straight chords between 21
	/// evenly spaced curve samples.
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
	/// Uses the same chord-sum estimate over the G-prefixed coordinates, with only 10 chords.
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
	/// Besides assigning the path, this sets phazer so SetVariables keeps the facing chosen here.
	/// The +300 offsets cancel, so the angle is the direction from the path's first start point to
	/// the enemy, mapped the same way as in SetVariables.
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
