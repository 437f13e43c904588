/*
 * Marks one node of an airport route graph and, in the Unity editor, draws it as a translucent red
 * cube with green lines to each waypoint in Next. Where a following waypoint has a CurveDist, the
 * drawing cuts that corner. The straight line stops CurveDist short of the waypoint, and a
 * quadratic Bézier drawn as ten chords bends through it toward each of its own successors. calcAng
 * and getDrawPoint are the geometry helpers for this drawing; the remaining public fields are only
 * stored here for editing in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class AirportWaypoint : MonoBehaviour
{
    public   AirportWaypoint[]   Next;
    /// <summary>
    /// Length cut off on each side of the corner at this waypoint; it also moves where outgoing
    /// lines start. Zero or less gives sharp corners.
    /// </summary>
    public   float   CurveDist;
    public   int   exitType;
    public   bool   isInverted;
    public   bool   engineIdle;
    public   float   Speed;
    public   float   Pitch;
    public   string   pointFunction;
    public   bool   canGate;
    public   bool   canView;
    public   bool   canWait;
    public   bool   exitLock;
    public   bool   onRunway;
    public   float   sensorAngle;
    /// <summary>
    /// Number of chords per drawn curve; tSeg is the matching parameter step, 0.1 for ten chords.
    /// </summary>
    private   float   lineSegs;
    private   float   tSeg;
    public AirportWaypoint ()
    {
        pointFunction = string.Empty;
        canView = true;
        sensorAngle = 80f;
        lineSegs = 10f;
        tSeg = 1f / lineSegs;
    }
    public virtual  void  OnDrawGizmos (){
        Gizmos.color = new Color (1f, 0f, 0f, 0.3f);
        Gizmos.DrawCube (transform.position, new Vector3 (1f, 1f, 1f));
        Gizmos.color = Color.green;
        if (Next != null) {
            Vector3 ptCenter = transform.position;
            ptCenter.y += 0.16f;
            for (int i = 0; i < Next.Length; i++) {
                if (Next[i] != null) {
                    Vector3 ptNext = Next[i].transform.position;
                    ptNext.y += 0.16f;
                    // Rotating forward by the heading from calcAng gives the horizontal unit
                    // direction toward the next waypoint, so this start point sits CurveDist along
                    // that line.
                    Vector3 ptCurve = CurveDist > 0 ? (ptCenter + (Quaternion.AngleAxis (calcAng (ptCenter, ptNext), Vector3.up)) * Vector3.forward * CurveDist) : ptCenter;
                    Vector3 ptCurveNext;
                    if (Next[i].CurveDist > 0) {
                        // Curve entry: Next[i].CurveDist back from the next waypoint toward this
                        // line's start.
                        ptCurveNext = ptNext + (Quaternion.AngleAxis (calcAng (ptNext, ptCurve), Vector3.up)) * Vector3.forward * Next[i].CurveDist;
                        for (int j = 0; j < Next[i].Next.Length; j++) {
                            if (Next[i].Next[j] != null) {
                                Vector3 ptNextNext = Next[i].Next[j].transform.position;
                                ptNextNext.y += 0.16f;
                                // Curve exit: the same distance from the next waypoint toward each
                                // of its own successors, so one curve is drawn per successor.
                                Vector3 ptNextNextCurve = ptNext + (Quaternion.AngleAxis (calcAng (ptNext, ptNextNext), Vector3.up)) * Vector3.forward * Next[i].CurveDist;
                                Vector3 oldPos = ptCurveNext;
                                // t runs 1 to 10, and times tSeg that gives 0.1 to 1.0; oldPos
                                // starts at the t = 0 point so the ten chords join end to end.
                                for (float t = 1f; t <= lineSegs; t += 1f) {
                                    Vector3 newPos = getDrawPoint (ptCurveNext, ptNext, ptNextNextCurve, t * tSeg);
                                    Gizmos.DrawLine (oldPos, newPos);
                                    oldPos = newPos;
                                }
                            }
                        }
                        Gizmos.DrawLine (ptCurve, ptCurveNext);
                    } else {
                        ptCurveNext = ptNext;
                        Gizmos.DrawLine (ptCurve, ptCurveNext);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Signed heading of dst from src about the vertical axis, in degrees from +Z: +X gives 90 and
    /// -X gives -90, so AngleAxis on it turns Vector3.forward toward dst. Any height difference
    /// between the points also enters Vector3.Angle.
    /// </summary>
    private   float   calcAng ( Vector3  src,   Vector3  dst  ){
        float   temp = Vector3.Angle (dst - src, Vector3.forward);
        float   flip = (Mathf.Sign (Vector3.Dot (Vector3.up, Vector3.Cross (dst - src, Vector3.forward)))) * -1f;
        return   flip * temp;
    }
    /// <summary>
    /// Quadratic Bézier from p0 to p2 with p1 as control point and t clamped to 0..1; e.g. t = 0.5
    /// gives 0.25·p0 + 0.5·p1 + 0.25·p2.
    /// </summary>
    private   Vector3   getDrawPoint ( Vector3  p0,   Vector3  p1,   Vector3  p2,   float  t  ){
        float   i = Mathf.Clamp01 (t);
        float   q = 1f - i;
        return   ((q * q) * p0) + (((2f * q) * i) * p1) + ((i * i) * p2);
    }
    public virtual  void  Main (){
    }
}
