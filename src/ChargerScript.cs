/*
 * Enemy that flies either straight at the world origin or along a looping chain of cubic Bezier
 * segments, flashing its chargerBot renderer when hit. A free charger picks a random spawn in
 * SetVariables and moves toward the origin. SettPath switches it to path mode. In path mode Move
 * flies to the path's first point and then loads one segment at a time through GetNewPoints and
 * SetPoints, stepping along each curve. The path transform's children are segments, and each
 * segment's four children are its start, two control points and end.
 */
using UnityEngine;

public class ChargerScript : EnemyScript {

    /// <summary>
    /// Cached 1 - BezierTime, the weight of the Bezier terms.
    /// </summary>
    float OneMinus;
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

    /// <summary>
    /// False for a free charger homing on the origin; SettPath sets it true for path following.
    /// </summary>
    bool followsPath;

    /// <summary>
    /// -1 while flying to the path start; after that, the index of the next segment to load.
    /// </summary>
    int currentPoint = -1;

    float xMov;

    /// <summary>
    /// Brightness is 5 - 20 * val: val 0 gives 5 (overbright), val 0.1 gives 3 and val 0.25 gives
    /// 0. Each tinting call builds a fresh material copy. val -1 puts originalMat back. The copy
    /// the last call put on is destroyed first.
    /// </summary>
    public override void AnimateHit(float val)
    {
        if (myTransform.FindChild("chargerBot").GetComponent<Renderer>().sharedMaterial != originalMat)
            Destroy(myTransform.FindChild("chargerBot").GetComponent<Renderer>().sharedMaterial);
        if (val != -1.0f)
        {
            var temp = new Material(originalMat);
            var col = 5f - 20 * val;

            temp.SetColor("_Color", new Color(col, col, col, 1));
            myTransform.FindChild("chargerBot").GetComponent<Renderer>().material = temp;
        }
        else
        {

            myTransform.FindChild("chargerBot").GetComponent<Renderer>().material = originalMat;
        }

    }

    public override void StartCorutines()
    {
    }

    protected override void SetVariables()
    {

        if (!chargerL)
        {
            // x is 9 to 20 units from centre, and Random.Range(0, 10) returns 0 to 9, so values 5
            // to 9 mirror it to the left side half the time. y spans -15 to 15.
            var x = Random.Range(9.0f, 20.0f);
            if (Random.Range(0, 10) > 4)
                x = -x;
            var y = Random.Range(-15.0f, 15.0f);



            myTransform.position = new Vector3(x, y, 0);

        }

        originalMat = myTransform.FindChild("chargerBot").GetComponent<Renderer>().sharedMaterial;
        lifePoints = 1;
        startLife = lifePoints;
        // Damage and speed grow by 1/40 per level: at level 80, hitDmg is 11 and Speed is 3.3.
        // Speed reaches the cap of 6 at level 188.
        hitDmg = 9 + LevelManager.Level / 40f;
        WeaponDmg = 0;
        // The integer overload excludes the upper bound, so this awards 10, 11 or 12 points.
        pointValue = Random.Range(10, 13);
        Speed = 1.3f + LevelManager.Level / 40f;
        Speed = Mathf.Clamp(Speed, 0, 6);
        textPos = Vector3.up * 0.5f;

        // The polar angle is mapped to 0-360 and then shifted by -90 with wrap-around. The
        // rotation subtracts 90 again, so the ship faces 180 degrees from its position vector,
        // toward the origin. At (10, 0): 0 becomes 270, giving a z rotation of 180.
        angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
        if (angle < 0.0f)
        {
            angle = 360 + angle;
        }
        if (angle >= 90.0f)
            angle -= 90.0f;
        else
            angle = 270 + angle;

        // A maximum step of 360 degrees makes RotateTowards reach the target rotation at once.
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle - 90), 360f);


    }

    public override void Move()
    {
        if (!followsPath)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed * Time.deltaTime);
        }
        else if (currentPoint == -1)
        {

            myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed * Time.deltaTime);
            // Exact equality holds because MoveTowards lands exactly on the target once it is
            // within one step.
            if (myTransform.position == StartP.position)
            {
                currentPoint = 0;
                GetNewPoints();
            }
        }
        else
        {

            var condit = true;

            while (condit)
            {
                // Each pass advances the curve parameter by deltaTime squared times Speed. The
                // loop repeats while the new curve point is still closer than one frame's travel
                // (Speed * deltaTime minus 0.005), so the ship covers about that distance each
                // frame.
                BezierTime += Time.deltaTime * Speed * Time.deltaTime;

                // Finishing a segment resets the parameter and loads the next segment, so the
                // curve continues from the new start.
                if (BezierTime >= 1)
                {
                    BezierTime = 0;
                    GetNewPoints();

                }
                OneMinus = 1.0f - BezierTime;

                CurveX = Mathf.Pow(OneMinus, 3) * StartX +
               3.0f * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX +
               3.0f * OneMinus * Mathf.Pow(BezierTime, 2) * ControlX2 +
               Mathf.Pow(BezierTime, 3) * EndX;
                CurveY = Mathf.Pow(OneMinus, 3) * StartY +
                    3.0f * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY +
                    3.0f * OneMinus * Mathf.Pow(BezierTime, 2) * ControlY2 +
                    Mathf.Pow(BezierTime, 3) * EndY;
                var dist = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));

                if (dist < Speed * Time.deltaTime - 0.005f )
                {
             
                    condit = true;

                }
                else
                    condit= false;
            }

            // The vector runs from the new curve point back to the current position, the same
            // convention as SetVariables, so the ship turns to face its direction of travel.
            angle = Mathf.Atan2(myTransform.position.y - CurveY, myTransform.position.x - CurveX) * Mathf.Rad2Deg;
            if (angle < 0.0f)
            {
                angle = 360 + angle;
            }
            if (angle >= 90.0f)
                angle -= 90.0f;
            else
                angle = 270 + angle;

            myTransform.position = new Vector3(CurveX, CurveY, 0);

            myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle - 90), 360f);
        }
    }

    void SetPoints()
    {
        // xMov shifts every x coordinate of the segment, so the whole curve can be displaced
        // sideways.
        StartX = StartP.position.x + xMov; StartY = StartP.position.y;
        EndX = EndP.position.x + xMov; EndY = EndP.position.y;
        ControlX = ControlP.position.x + xMov; ControlY = ControlP.position.y;
        ControlX2 = ControlP2.position.x + xMov; ControlY2 = ControlP2.position.y;
        calculateDistance();
    }

    void GetNewPoints()
    {


        // Does nothing without a path. The first call (currentPoint -1) only sets StartP to the
        // first segment's start. Later calls load the segment at currentPoint and advance the
        // index, wrapping to 0 past the last child, so the path repeats forever.
        if (DefPath != null)
        {
            if (currentPoint == -1)
            {
                StartP = DefPath.transform.GetChild(0).GetChild(0);
            }


            else
            {
                if (DefPath.transform.GetChildCount() <= currentPoint)
                {
                    currentPoint = 0;
                }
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
    /// Approximates curve length by sampling 21 points from t = 0 to 20 and summing the 20 straight
    /// chords between them.
    /// </summary>
    float calculateDistance()
    {
        float t;

        int numSamples;
        float prevX = 0;
        float prevY = 0;
        float lenght = 0;

        for (numSamples = 20, t = 0; t <= numSamples; t++)
        {
            var progress = t / numSamples;



            float currentX = Mathf.Pow(1f - progress, 3f) * StartX +
                   3f * Mathf.Pow(1f - progress, 2f) * progress * ControlX +
                   3f * (1f - progress) * Mathf.Pow(progress, 2f) * ControlX2 +
                   Mathf.Pow(progress, 3f) * EndX;

            float currentY =
                   Mathf.Pow(1f - progress, 3f) * StartY +
                   3f * Mathf.Pow(1f - progress, 2f) * progress * ControlY +
                   3f * (1f - progress) * Mathf.Pow(progress, 2f) * ControlY2 +
                   Mathf.Pow(progress, 3f) * EndY;
            if (t > 0)
            {
                float xDiff = currentX - prevX;
                float yDiff = currentY - prevY;


                lenght = lenght + Mathf.Sqrt(xDiff * xDiff + yDiff * yDiff);
            }

            prevX = currentX;
            prevY = currentY;
        }
        return lenght;
    }


    /// <summary>
    /// Puts the charger in path mode at speed 1.1 + level/40. The first GetNewPoints call stores
    /// the path start, which Move then flies to. The rotation is taken from rot2.
    /// </summary>
    public void SettPath(GameObject path, Quaternion rot2)
    {
        Speed = 1.1f + LevelManager.Level / 40f;
        followsPath = true;
        chargerL = true;
        DefPath = path;
        GetNewPoints();
        angle = Mathf.Atan2(myTransform.position.y - StartP.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
        if (angle < 0.0f)
        {
            angle = 360 + angle;
        }
        if (angle >= 90.0f)
            angle -= 90.0f;
        else
            angle = 270 + angle;

        myTransform.rotation = rot2;
    }


}
