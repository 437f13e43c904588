/*
 * Owns at most one ground vehicle spawned from a prefab at a chosen start waypoint, optionally
 * followed by a chain of baggage wagons, and links it to passenger and cargo helpers. carStart or
 * wagonStart create the instance and hand control to its CarControl component. Update watches that
 * component's killMe flag and tears everything down when it is set, while forceKill does the same
 * on demand and also removes passengers. The alive flag reports whether a vehicle is meant to be
 * running.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftStaff : MonoBehaviour
{
    public GameObject mainObject;
    public CarWaypoint[] startWaypoint;
    public PaxControl paxControl;
    public GameObject baggageObject;
    public CargoControl cargoControl;
    private GameObject visibleObject;
    private CarControl controlObject;
    private GameObject[] baggageObj;
    private CarControl[] baggage;
    private bool alive;
    private bool gateNeeded;
    
    public virtual void Update()
    {
        if (controlObject != null && visibleObject != null && controlObject.killMe)
        {
            alive = false;
            baggageKill();
            UnityEngine.Object.Destroy(visibleObject);
            controlObject = null;
            visibleObject = null;
            if (cargoControl != null)
                cargoControl.killAll();
        }
    }
    
    /// <summary>
    /// Spawns a tractor with a random number of wagons. Random.Range with ints excludes maxWagon,
    /// so 1 and 3 give one or two wagons. Each wagon hitches to the unit ahead of it and is
    /// registered with the tractor's CarControl.
    /// </summary>
    public virtual void wagonStart(int startIndex, int minWagon, int maxWagon, float startTime, float waitingTime)
    {
        int wagonNr = UnityEngine.Random.Range(minWagon, maxWagon);
        GameObject addObject = null;
        alive = true;
        visibleObject = UnityEngine.Object.Instantiate<GameObject>(mainObject);
        controlObject = (CarControl)visibleObject.GetComponent("CarControl");
        controlObject.carStart(startWaypoint[startIndex], startTime, waitingTime, string.Empty, 0);
        visibleObject.SetActive(true);
        baggageObj = new GameObject[wagonNr];
        baggage = new CarControl[wagonNr];
        // Every wagon starts with the tractor's heading.
        float baseAng = visibleObject.transform.eulerAngles.y;
        for (int i = 0; i < wagonNr; i++)
        {
            baggageObj[i] = UnityEngine.Object.Instantiate(baggageObject);
            baggageObj[i].SetActive(true);
            addObject = null;
            if (i == 0)
                addObject = visibleObject.transform.FindChild("TractorJoint1").gameObject;
            else
                addObject = baggageObj[i - 1].transform.FindChild("TractorJoint2").gameObject;
            baggage[i] = (CarControl)baggageObj[i].GetComponent("CarControl");
            baggage[i].wagonStart(baseAng, addObject, 0);
            controlObject.wagonAdd(baggage[i]);
        }
    }
    
    /// <summary>
    /// These pass straight through to the tractor's CarControl and do nothing before a vehicle
    /// exists.
    /// </summary>
    public virtual void wagonRefresh(float cTime, float tSpeed)
    {
        if (controlObject != null)
            controlObject.wagonRecalc(cTime, tSpeed);
    }
    
    public virtual void setWagonPivot(int pivotIndex)
    {
        if (controlObject != null)
            controlObject.setWagonPivot(pivotIndex);
    }
    
    /// <summary>
    /// Sets alive even when no vehicle exists yet.
    /// </summary>
    public virtual void wagonEnable(GameObject msPivot, int pivotIndex)
    {
        alive = true;
        if (controlObject != null)
            controlObject.wagonEnable(msPivot, pivotIndex);
    }
    
    public virtual void wagonDisable()
    {
        alive = true;
        if (controlObject != null)
            controlObject.wagonDisable();
    }
    
    public virtual void carStart(int startIndex, float startTime, float waitingTime, string acName, int rwy)
    {
        carStart(0, startIndex, startTime, waitingTime, acName, rwy);
    }
    
    /// <summary>
    /// Ignored while an instance already exists, so repeated calls do not spawn duplicates.
    /// startMode is used only by the cargo helper.
    /// </summary>
    public virtual void carStart(int startMode, int startIndex, float startTime, float waitingTime, string acName, int rwy)
    {
        if (mainObject != null && visibleObject == null)
        {
            alive = true;
            visibleObject = UnityEngine.Object.Instantiate<GameObject>(mainObject);
            controlObject = (CarControl)visibleObject.GetComponent("CarControl");
            controlObject.carStart(startWaypoint[startIndex], startTime, waitingTime, acName, rwy);
            controlObject.setPaxData(paxControl);
            if (cargoControl != null)
                cargoControl.startCargo(startMode, startTime, waitingTime, visibleObject, acName);
            visibleObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Only a change is pushed to the vehicle. The value is remembered with no vehicle present, but
    /// carStart does not pass it to a vehicle created later.
    /// </summary>
    public virtual void setGateNeeded(bool isNeeded)
    {
        if (gateNeeded != isNeeded)
        {
            if (controlObject != null)
                controlObject.gateNeeded = isNeeded;
            gateNeeded = isNeeded;
        }
    }
    
    /// <summary>
    /// Unlike the killMe path in Update, this also removes the passengers.
    /// </summary>
    public virtual void forceKill()
    {
        if (controlObject != null && visibleObject != null)
        {
            alive = false;
            if (paxControl != null)
                paxControl.paxKill();
            baggageKill();
            UnityEngine.Object.Destroy(visibleObject);
            controlObject = null;
            visibleObject = null;
            if (cargoControl != null)
                cargoControl.killAll();
        }
    }
    
    /// <summary>
    /// Destroys each wagon and clears its slots. The arrays keep their length, so a second call
    /// finds only nulls.
    /// </summary>
    public virtual void baggageKill()
    {
        if (baggageObj != null)
        {
            for (int i = 0; i < baggageObj.Length; i++)
                if (baggageObj[i] != null)
                {
                    UnityEngine.Object.Destroy(baggageObj[i]);
                    baggageObj[i] = null;
                    baggage[i] = null;
                }
        }
    }
    
    public virtual bool isAlive()
    {
        return alive;
    }
    
    public virtual void Main()
    {
    }
}
