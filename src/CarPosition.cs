/*
 * Moves a car along a route of CarWaypoint objects, one track at a time. calcTrack lays out a
 * track from one waypoint toward the next. The track is a straight leg, plus a Bézier curve that
 * rounds the corner when the destination has a CurveDist and a following waypoint is given.
 * advance is then called repeatedly to push the car forward by speed times time. When it returns
 * false the track is used up, and calcTrack must be called with the next waypoints; that starts
 * the new track where the old one ended and carries over the excess distance. Height and speed are
 * interpolated linearly from the origin waypoint to the destination over the whole track.
 */
using UnityEngine;

[System.Serializable]
public class CarPosition
{
    public   float   speed;
    public   Vector3   position;
    /// <summary>
    /// Position before the most recent calcTrack or advance call.
    /// </summary>
    public   Vector3   lastPosition;
    private   CarWaypoint   originPoint;
    private   CarWaypoint   destPoint;
    private   bool   haveStep2;
    private   bool   isStep2;
    /// <summary>
    /// Distance travelled on the current track; after a track ends it holds the overshoot until
    /// calcTrack subtracts totalDist.
    /// </summary>
    private   float   currentDist;
    private   float   totalDist;
    private   float   step1Dist;
    private   float   step2Dist;
    private   float   step2Factor;
    /// <summary>
    /// point0 to point1 is the straight leg; point1, point2 and point3 are the start, control point
    /// and end of the corner curve. All of them lie at y = 0.
    /// </summary>
    private   Vector3   point0;
    private   Vector3   point1;
    private   Vector3   point2;
    private   Vector3   point3;
    private   float   altStart;
    private   float   altDiff;
    private   float   speedStart;
    private   float   speedDiff;
    private   float   lineSegs;
    private   float   tSeg;
    public CarPosition ()
    {
        lineSegs = 10;
        tSeg = 1 / lineSegs;
    }
    public virtual  bool  calcTrack ( CarWaypoint  tCurrent,   CarWaypoint  tNext,   CarWaypoint  tCurve  ){
        return   calcTrack (false, 0, tCurrent, 0, tNext, tCurve);
    }
    public virtual  bool  calcTrack ( CarWaypoint  tCurrent,   float  endDist,   CarWaypoint  tNext,   CarWaypoint  tCurve  ){
        return   calcTrack (false, 0, tCurrent, endDist, tNext, tCurve);
    }
    /// <summary>
    /// isStart places the car at the origin, or startDist toward the destination, instead of
    /// continuing from the previous track's end. endDist makes a straight track stop that far short
    /// of the destination. tCurve is the waypoint after the destination that the corner curve turns
    /// toward. Returns false when there is no destination or the track has zero length.
    /// </summary>
    public virtual  bool  calcTrack ( bool  isStart,   float  startDist,   CarWaypoint  tCurrent,   float  endDist,   CarWaypoint  tNext,   CarWaypoint  tCurve  ){
        bool   output = true;
        Vector3   ptCurrPoint;
        lastPosition = position;
        originPoint = tCurrent;
        destPoint = tNext;
        if (isStart) {
            if (startDist == 0 || destPoint == null) {
                point0 = new Vector3 (originPoint.transform.position.x, 0, originPoint.transform.position.z);
            } else {
                point0 = getDrawPoint (new Vector3 (originPoint.transform.position.x, 0, originPoint.transform.position.z), new Vector3 (destPoint.transform.position.x, 0, destPoint.transform.position.z), startDist);
            }
            point1 = point0;
            position = point0;
        } else {
            // Continue where the last track ended: at the curve end point3 if advance finished on
            // a curve, otherwise at the straight end point1.
            if (isStep2) {
                point0 = point3;
            } else {
                point0 = point1;
            }
            if (tNext == null) {
                position = point0;
                currentDist = 0;
            } else {
                // Keeps the distance run past the old track's end; e.g. 23 on a 20-long track
                // leaves 3 on the new one.
                currentDist -= totalDist;
            }
        }
        totalDist = 0;
        step1Dist = 0;
        step2Dist = 0;
        haveStep2 = false;
        // Height and speed come from the waypoints themselves, since the planar points all carry y
        // = 0.
        altStart = originPoint.transform.position.y;
        speedStart = originPoint.Speed;
        speed = speedStart;
        altDiff = 0;
        speedDiff = 0;
        if (destPoint != null) {
            if (destPoint.CurveDist == 0 || tCurve == null) {
                if (endDist == 0) {
                    point1 = new Vector3 (destPoint.transform.position.x, 0, destPoint.transform.position.z);
                } else {
                    // Starts at the destination and moves endDist back toward point0.
                    point1 = getDrawPoint (new Vector3 (destPoint.transform.position.x, 0, destPoint.transform.position.z), point0, endDist);
                }
            } else {
                haveStep2 = true;
                point2 = new Vector3 (destPoint.transform.position.x, 0, destPoint.transform.position.z);
                // The curve starts CurveDist before the destination on the incoming line and ends
                // CurveDist past it toward tCurve, with the destination as control point.
                point1 = getDrawPoint (point2, point0, destPoint.CurveDist);
                point3 = getDrawPoint (point2, new Vector3 (tCurve.transform.position.x, 0, tCurve.transform.position.z), destPoint.CurveDist);
                ptCurrPoint = point1;
                // Curve length is approximated by summing ten chords of the Bézier.
                for (float t = 1f; t <= lineSegs; t += 1f) {
                    Vector3 ptEndPoint = getDrawPoint (point1, point2, point3, t * tSeg);
                    step2Dist += Vector3.Distance (ptEndPoint, ptCurrPoint);
                    ptCurrPoint = ptEndPoint;
                }
            }
            step1Dist = Vector3.Distance (point0, point1);
            totalDist = step1Dist + step2Dist;
            // Scales distance along the curve to the 0..1 Bézier parameter.
            step2Factor = 1f / step2Dist;
            altDiff = destPoint.transform.position.y - altStart;
            speedDiff = destPoint.Speed - speedStart;
            float   currGrade;
            float   distOffset;
            isStep2 = false;
            if (totalDist > 0) {
                // A single grade over the whole track, so height and speed change evenly across
                // the straight and the curve alike.
                currGrade = currentDist / totalDist;
                distOffset = 0;
                Vector3 ptResult = new Vector3 ();
                // If the carried distance already exceeds the new track, position is left
                // unchanged and the next advance reports the end.
                if (currentDist <= totalDist) {
                    if (currentDist > step1Dist && haveStep2) {
                        isStep2 = true;
                        distOffset = currentDist - step1Dist;
                    } else {
                        distOffset = currentDist;
                    }
                    if (isStep2) {
                        ptResult = getDrawPoint (point1, point2, point3, distOffset * step2Factor);
                    } else {
                        ptResult = getDrawPoint (point0, point1, distOffset);
                    }
                    ptResult.y = altStart + (altDiff * currGrade);
                    speed = speedStart + (speedDiff * currGrade);
                    position = ptResult;
                }
            } else {
                output = false;
            }
        } else {
            output = false;
        }
        return   output;
    }
    /// <summary>
    /// Adds cSpeed × cTime to the distance travelled and recomputes position, height and speed.
    /// Returns false, leaving position as it was, once the distance passes the track end or when no
    /// track is laid out.
    /// </summary>
    public virtual  bool  advance ( float  cTime,   float  cSpeed  ){
        bool   output = true;
        lastPosition = position;
        if (destPoint != null && totalDist > 0) {
            float   distOffset = 0;
            currentDist += cSpeed * cTime;
            if (currentDist > totalDist) {
                output = false;
                // A step past the whole track ends it on its curve, where the next track starts.
                isStep2 = haveStep2;
            } else {
                if (currentDist > step1Dist && haveStep2) {
                    isStep2 = true;
                    distOffset = currentDist - step1Dist;
                } else {
                    distOffset = currentDist;
                }
            }
            if (output) {
                Vector3 ptResult = new Vector3 ();
                if (isStep2) {
                    ptResult = getDrawPoint (point1, point2, point3, distOffset * step2Factor);
                } else {
                    ptResult = getDrawPoint (point0, point1, distOffset);
                }
                // Example: 8 of 20 gives grade 0.4, so going from height 0 to 10 and speed 5 to 15
                // yields height 4 and speed 9.
                float   currGrade = currentDist / totalDist;
                ptResult.y = altStart + (altDiff * currGrade);
                speed = speedStart + (speedDiff * currGrade);
                position = ptResult;
            }
        } else {
            output = false;
        }
        return   output;
    }
    /// <summary>
    /// Signed heading of dst from src about the vertical axis, in degrees from +Z: +X gives 90 and
    /// -X gives -90.
    /// </summary>
    private   float   calcAng ( Vector3  src,   Vector3  dst  ){
        float   temp = Vector3.Angle (dst - src, Vector3.forward);
        float   flip = (Mathf.Sign (Vector3.Dot (Vector3.up, Vector3.Cross (dst - src, Vector3.forward)))) * -1f;
        return   flip * temp;
    }
    /// <summary>
    /// Point t units from p0 in the horizontal direction of p1, keeping p0.y; t is not limited by
    /// the distance to p1. Example: p0 (0,0,0), p1 (10,0,0) and t = 3 give (3,0,0).
    /// </summary>
    private   Vector3   getDrawPoint ( Vector3  p0,   Vector3  p1,   float  t  ){
        Vector3   output = new Vector3 (p0.x, p0.y, p0.z);
        double   dist = t;
        double   ang = calcAng (p0, p1);
        output.x = (float) (p0.x + (System.Math.Cos ((ang - 90) * ((System.Math.PI / 180.0))) * dist));
        output.z = (float) (p0.z - (System.Math.Sin ((ang - 90) * ((System.Math.PI / 180.0))) * dist));
        return   output;
    }
    /// <summary>
    /// Quadratic Bézier with p1 as control point and t clamped to 0..1.
    /// </summary>
    private   Vector3   getDrawPoint ( Vector3  p0,   Vector3  p1,   Vector3  p2,   float  t  ){
        float   i = Mathf.Clamp01 (t);
        float   q = 1f - i;
        return   ((q * q) * p0) + (((2f * q) * i) * p1) + ((i * i) * p2);
    }
}
