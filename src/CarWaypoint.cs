/*
 * Marks one node of a road route for cars and, in the Unity editor, draws it as a small
 * translucent green cube. Green lines run to each waypoint in Next, and corners at successors that
 * have a CurveDist are rounded with ten-chord Bézier curves. CarPosition.calcTrack reads CurveDist
 * to round the corner at this waypoint and Speed as the speed to reach here. It also reads the
 * transform for position and height.
 */
using UnityEngine;

[System.Serializable]
public class CarWaypoint : MonoBehaviour
{
    public   CarWaypoint[]   Next;
    /// <summary>
    /// Distance before and after this waypoint where cars leave and rejoin the straight lines; zero
    /// gives a sharp turn.
    /// </summary>
    public   float   CurveDist;
    public   bool   isInverted;
    /// <summary>
    /// Speed reached on arrival; CarPosition interpolates toward it from the previous waypoint's
    /// Speed.
    /// </summary>
    public   float   Speed;
    public   string   pointFunction;
    private   float   lineSegs;
    private   float   tSeg;
    public CarWaypoint ()
    {
        pointFunction = string.Empty;
        lineSegs = 10f;
        tSeg = 1f / lineSegs;
    }
    public virtual  void  OnDrawGizmos (){
        Gizmos.color = new Color (0f, 1f, 0f, 0.3f);
        Gizmos.DrawCube (transform.position, new Vector3 (0.5f, 0.5f, 0.5f));
        Gizmos.color = Color.green;
        if (Next != null) {
            Vector3 ptCenter = transform.position;
            ptCenter.y += 0.3f;
            for (int i = 0; i < Next.Length; i++) {
                if (Next[i] != null) {
                    Vector3 ptNext = Next[i].transform.position;
                    ptNext.y += 0.3f;
                    Vector3 ptCurve = CurveDist > 0 ? (ptCenter + (Quaternion.AngleAxis (calcAng (ptCenter, ptNext), Vector3.up)) * Vector3.forward * CurveDist) : ptCenter;
                    Vector3 ptCurveNext;
                    if (Next[i].CurveDist > 0) {
                        // Curve entry and exit both lie Next[i].CurveDist from the successor: one
                        // along the incoming line, the other toward each of the successor's own
                        // successors.
                        ptCurveNext = ptNext + (Quaternion.AngleAxis (calcAng (ptNext, ptCurve), Vector3.up)) * Vector3.forward * Next[i].CurveDist;
                        for (int j = 0; j < Next[i].Next.Length; j++) {
                            if (Next[i].Next[j] != null) {
                                Vector3 ptNextNext = Next[i].Next[j].transform.position;
                                ptNextNext.y += 0.3f;
                                Vector3 ptNextNextCurve = ptNext + (Quaternion.AngleAxis (calcAng (ptNext, ptNextNext), Vector3.up)) * Vector3.forward * Next[i].CurveDist;
                                Vector3 oldPos = ptCurveNext;
                                // oldPos starts at the t = 0 point so the ten chords for t = 0.1
                                // to 1.0 join end to end.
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
    /// Signed heading about the vertical axis in degrees from +Z; rotating forward by it points
    /// toward dst.
    /// </summary>
    private   float   calcAng ( Vector3  src,   Vector3  dst  ){
        float   temp = Vector3.Angle (dst - src, Vector3.forward);
        float   flip = (Mathf.Sign (Vector3.Dot (Vector3.up, Vector3.Cross (dst - src, Vector3.forward)))) * -1f;
        return   flip * temp;
    }
    /// <summary>
    /// Quadratic Bézier with p1 as control point and t clamped to 0..1.
    /// </summary>
    private   Vector3   getDrawPoint ( Vector3  p0,   Vector3  p1,   Vector3  p2,   float  t  ){
        float   i = Mathf.Clamp01 (t);
        float   q = 1f - i;
        return   ((q * q) * p0) + (((2f * q) * i) * p1) + ((i * i) * p2);
    }
    public virtual  void  Main (){
    }
}
