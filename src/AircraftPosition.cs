/*
 * Moves a point along a track between airport waypoints, one leg at a time. calcTrack builds a leg
 * from the current waypoint toward the next one, either as a straight line or as a straight part
 * followed by a quadratic curve that turns toward a third waypoint, and it carries over any
 * distance left from the previous leg. advance then moves along that leg by speed times time,
 * interpolating altitude, pitch and speed by the fraction of the leg covered. Both return false
 * once the distance passes the end of the leg, which is the cue to build the next leg with
 * calcTrack.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftPosition
{
    public float speed;
    public float pitch;
    public Vector3 position;
    /// <summary>
    /// Holds the position from before the latest calcTrack or advance call.
    /// </summary>
    public Vector3 lastPosition;
    private AirportWaypoint originPoint;
    private AirportWaypoint destPoint;
    /// <summary>
    /// haveStep2 marks a leg that ends in a curve; isStep2 marks that the point is on that curve,
    /// and it decides whether the next leg starts at point3 or point1.
    /// </summary>
    private bool haveStep2;
    private bool isStep2;
    /// <summary>
    /// Distance travelled along the current leg; any excess past totalDist is carried into the next
    /// leg.
    /// </summary>
    private float currentDist;
    private float totalDist;
    private float step1Dist;
    private float step2Dist;
    private float step2Factor;
    /// <summary>
    /// point0 is the leg start and point1 the end of its straight part; on a curved leg point2 is
    /// the corner waypoint and point3 the end of the curve toward the following waypoint. All of
    /// these lie at y = 0.
    /// </summary>
    private Vector3 point0;
    private Vector3 point1;
    private Vector3 point2;
    private Vector3 point3;
    private float altStart;
    private float altDiff;
    private float pitchStart;
    private float pitchDiff;
    private float speedStart;
    private float speedDiff;
    private float lineSegs;
    private float tSeg;
    public AircraftPosition()
    {
        // The curve length is estimated from 10 chords, so tSeg is 0.1.
        lineSegs = 10;
        tSeg = 1 / lineSegs;
    }
    
    /// <summary>
    /// Continues from where the previous leg ended and runs all the way to the destination.
    /// </summary>
    public virtual bool calcTrack(AirportWaypoint tCurrent, AirportWaypoint tNext, AirportWaypoint tCurve)
    {
        return calcTrack(false, 0, tCurrent, 0, tNext, tCurve);
    }
    
    /// <summary>
    /// Same, but the leg stops endDist short of the destination.
    /// </summary>
    public virtual bool calcTrack(AirportWaypoint tCurrent, float endDist, AirportWaypoint tNext, AirportWaypoint tCurve)
    {
        return calcTrack(false, 0, tCurrent, endDist, tNext, tCurve);
    }
    
    public virtual bool calcTrack(bool isStart, float startDist, AirportWaypoint tCurrent, float endDist, AirportWaypoint tNext, AirportWaypoint tCurve)
    {
        bool retVal = true;
        lastPosition = position;
        originPoint = tCurrent;
        destPoint = tNext;
        // Speeds under 0.3 are raised to 0.3 on the waypoint itself, so the change also holds for
        // later legs.
        if (!(originPoint.Speed >= 0.3f))
            originPoint.Speed = 0.3f;
        // A starting leg begins at the origin waypoint, or startDist from it toward the
        // destination.
        if (isStart)
        {
            if (startDist == 0 || destPoint == null)
                point0 = new Vector3(originPoint.transform.position.x, 0, originPoint.transform.position.z);
            else
                point0 = getDrawPoint(new Vector3(originPoint.transform.position.x, 0, originPoint.transform.position.z), new Vector3(destPoint.transform.position.x, 0, destPoint.transform.position.z), startDist);
            
            point1 = point0;
            position = point0;
        }
        else
        {
            // Otherwise the leg starts where the previous one ended: at point3 if that leg
            // finished on its curve, else at point1.
            if (isStep2)
                point0 = point3;
            else
                point0 = point1;
            // With no next waypoint the point stays at the start. Otherwise only the overshoot
            // past the old leg length is kept; for example, 53 travelled on a leg of 50 leaves 3.
            if (tNext == null)
            {
                position = point0;
                currentDist = 0;
            }
            else
            {
                currentDist -= totalDist;
                if (!(currentDist >= 0))
                    currentDist = 0;
            }
        }
        totalDist = 0;
        step1Dist = 0;
        step2Dist = 0;
        haveStep2 = false;
        altStart = originPoint.transform.position.y;
        pitchStart = originPoint.Pitch;
        speedStart = originPoint.Speed;
        pitch = pitchStart;
        speed = speedStart;
        altDiff = 0;
        pitchDiff = 0;
        speedDiff = 0;
        if (destPoint != null)
        {
            if (!(destPoint.Speed >= 0.3f))
                destPoint.Speed = 0.3f;
			// With no following waypoint, or a zero CurveDist, the leg is a straight line to the
			// destination, or to endDist before it.
			if (tCurve == null || 0 == destPoint.CurveDist)
            {
                if (endDist == 0)
                    point1 = new Vector3(destPoint.transform.position.x, 0, destPoint.transform.position.z);
                else
                    point1 = getDrawPoint(new Vector3(destPoint.transform.position.x, 0, destPoint.transform.position.z), point0, endDist);
            }
            else
            {
                // On a curved leg the straight part ends CurveDist before the corner. The curve
                // runs from there to CurveDist past the corner toward tCurve, with the corner as
                // its control point, so the path cuts the corner rather than touching it.
                haveStep2 = true;
                point2 = new Vector3(destPoint.transform.position.x, 0, destPoint.transform.position.z);
                point1 = getDrawPoint(point2, point0, destPoint.CurveDist);
                point3 = getDrawPoint(point2, new Vector3(tCurve.transform.position.x, 0, tCurve.transform.position.z), destPoint.CurveDist);
                Vector3 oldPoint = point1;
                // Sums 10 chords sampled at t = 0.1, 0.2 … 1.0 to approximate the curve length.
                for (float seg = 1; seg <= lineSegs; seg += 1)
                {
                    Vector3 tPoint = getDrawPoint(point1, point2, point3, seg * tSeg);
                    step2Dist += Vector3.Distance(tPoint, oldPoint);
                    oldPoint = tPoint;
                }
            }
            step1Dist = Vector3.Distance(point0, point1);
            totalDist = step1Dist + step2Dist;
            // step2Factor turns distance along the curve into the Bezier parameter by simple
            // proportion: with step2Dist 10, 5 units in gives t = 0.5.
            step2Factor = 1 / step2Dist;
            // Altitude, pitch and speed change linearly with the fraction of the whole leg
            // covered, not per part.
            altDiff = destPoint.transform.position.y - altStart;
            pitchDiff = destPoint.Pitch - pitchStart;
            speedDiff = destPoint.Speed - speedStart;
            isStep2 = false;
            
            // Places the point from the carried distance right away so the overshoot is not lost.
            // Example: step1Dist 40, step2Dist 10 and currentDist 45 give a curve point at t = 0.5
            // and delta 0.9.
            if (totalDist > 0)
            {
                float delta = currentDist / totalDist;
                float calcDist = 0;
                Vector3 tPos = new Vector3();
                if (!(currentDist > totalDist))
                {
                    if (currentDist <= step1Dist || !haveStep2)
                        calcDist = currentDist;
                    else
                    {
                        isStep2 = true;
                        calcDist = currentDist - step1Dist;
                    }
                    if (isStep2)
                        tPos = getDrawPoint(point1, point2, point3, calcDist * step2Factor);
                    else
                        tPos = getDrawPoint(point0, point1, calcDist);
                    tPos.y = altStart + (altDiff * delta);
                    pitch = pitchStart + (pitchDiff * delta);
                    speed = speedStart + (speedDiff * delta);
                    position = tPos;
                }
                else
                {
                    // The carried distance already exceeds this new leg, so position is left
                    // unchanged and the caller has to build the following leg.
                    retVal = false;
                    isStep2 = haveStep2;
                }
            }
        }
        return retVal;
    }
    
    /// <summary>
    /// Moves cSpeed * cTime further along the leg. It returns false without moving when there is no
    /// destination, when the leg has zero length, or when the new distance passes the end of the
    /// leg.
    /// </summary>
    public virtual bool advance(float cTime, float cSpeed)
    {
        bool retVal = true;
        lastPosition = position;
        if (destPoint != null && totalDist > 0)
        {
            float calcDist = 0;
            currentDist += cSpeed * cTime;
            if (!(currentDist <= totalDist))
            {
                retVal = false;
                // A step past the whole track ends it on its curve, where the next track starts.
                isStep2 = haveStep2;
            }
            else if (currentDist <= step1Dist || !haveStep2)
                calcDist = currentDist;
            else
            {
                isStep2 = true;
                calcDist = currentDist - step1Dist;
            }
            
            if (retVal)
            {
                Vector3 tPos = new Vector3();
                // The curve part is sampled through step2Factor; the straight part is walked from
                // point0 by plain distance.
                if (isStep2)
                    tPos = getDrawPoint(point1, point2, point3, calcDist * step2Factor);
                else
                    tPos = getDrawPoint(point0, point1, calcDist);
                float delta = currentDist / totalDist;
                tPos.y = altStart + (altDiff * delta);
                pitch = pitchStart + (pitchDiff * delta);
                speed = speedStart + (speedDiff * delta);
                position = tPos;
            }
        }
        else
            retVal = false;
        return retVal;
    }
    
    private float calcAng(Vector3 src, Vector3 dst)
    {
        // Signed heading in degrees from src to dst, measured from +Z, with +X at +90 and -X at
        // -90.
        float myAngle = Vector3.Angle(dst - src, Vector3.forward);
        float sign = Mathf.Sign(Vector3.Dot(Vector3.up, Vector3.Cross(dst - src, Vector3.forward))) * -1;
        float retVal = sign * myAngle;
        return retVal;
    }
    
    /// <summary>
    /// Returns the point t units from p0 in the horizontal direction of p1, keeping p0's height;
    /// for example, p0 at the origin and p1 on +X give (t, 0, 0).
    /// </summary>
    private Vector3 getDrawPoint(Vector3 p0, Vector3 p1, float t)
    {
        Vector3 pointCalc = new Vector3(p0.x, p0.y, p0.z);
        double calcVal2 = t;
        double calcAngle = calcAng(p0, p1);
        pointCalc.x = (float)(p0.x + System.Math.Cos((calcAngle - 90) * (System.Math.PI / 180)) * calcVal2);
        pointCalc.z = (float)(p0.z - System.Math.Sin((calcAngle - 90) * (System.Math.PI / 180)) * calcVal2);
        return pointCalc;
    }
    
    /// <summary>
    /// Quadratic Bezier from p0 to p2 with p1 as the control point; t is clamped to 0..1.
    /// </summary>
    private Vector3 getDrawPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float tClamp = Mathf.Clamp01(t);
        float oneMinusT = 1f - tClamp;
        return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * tClamp * p1 + tClamp * tClamp * p2;
    }
}
