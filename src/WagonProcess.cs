/*
 * Keeps a towed wagon at a fixed distance behind a master pivot, turned to face that pivot.
 * StartCar records the distance from the wagon's own hitch joint to its origin and must be called
 * first; recalcPos then re-aims and repositions the wagon on each call.
 */
using System;
using UnityEngine;

[Serializable]
public class WagonProcess : MonoBehaviour
{
    private GameObject masterPivot;
    private double masterDist;
    private bool started;
    
    public virtual void recalcPos()
    {
        if (started)
        {
            Vector3 jtPos = masterPivot.transform.position;
            Vector3 tPos = transform.position;
            // Skipped when the wagon sits on the pivot, where no heading can be taken.
            if (Vector3.Distance(jtPos, tPos) > 0)
            {
                // Heading from the wagon toward the pivot, in the range 0 to 360. The wagon is
                // then placed masterDist behind the pivot along that line, so it trails like a
                // trailer.
                double hdg = calcAng(jtPos, tPos).y;
                transform.eulerAngles = new Vector3(0, (float)hdg, 0);
                transform.position = DegreesXY(hdg + 180, masterDist, jtPos);
            }
        }
    }
    
    public virtual void StartCar(double hdg, GameObject msPivot, GameObject jtPivot)
    {
        masterPivot = msPivot;
        transform.eulerAngles = new Vector3(0, (float)hdg, 0);
        masterDist = Vector3.Distance(jtPivot.transform.position, transform.position);
        transform.position = DegreesXY(hdg + 180, masterDist, masterPivot.transform.position);
        started = true;
    }
    
    private Vector3 calcAng(Vector3 src, Vector3 dst)
    {
        float myAngle = Vector3.Angle(src - dst, Vector3.forward);
        float sign = Mathf.Sign(Vector3.Dot(Vector3.up, Vector3.Cross(src - dst, Vector3.forward))) * -1;
        float ret = sign * myAngle;
        if (!(ret >= 0))
            ret += 360;
        return new Vector3(0, ret, 0);
    }
    
    private Vector3 DegreesXY(double Degs, double Rad, Vector3 tPos)
    {
        // Returns the point Rad units from tPos at compass heading Degs, where 0 is +Z and 90 is
        // +X; height is kept.
        return new Vector3((float)(tPos.x + System.Math.Cos((Degs - 90) * (System.Math.PI / 180)) * Rad), tPos.y, (float)(tPos.z - System.Math.Sin((Degs - 90) * (System.Math.PI / 180)) * Rad));
    }
    
    public virtual void Main()
    {
    }
}
