/*
 * Plays crew announcement clips at stages of a flight, only when MainVars.crewVoices is on, and
 * skips any unassigned AudioSource. Each stage stops the clip of the stage before it. Leaving the
 * gate stops the doors clip, departing stops the welcome clip, and reaching the gate stops the
 * arrival or aborted-arrival clip.
 */
using UnityEngine;

[System.Serializable]
public class FlightAttendant : MonoBehaviour
{
    public   AudioSource   doorsSnd;
    public   AudioSource   welcomeSnd;
    public   AudioSource   departSnd;
    public   AudioSource   arriveSnd;
    public   AudioSource   abortedSnd;
    public   AudioSource   stopSnd;
    public FlightAttendant ()
    {
    }
    /// <summary>
    /// Starts the doors clip without stopping any other clip.
    /// </summary>
    public virtual  void  playDoors (){
        if (MainVars.crewVoices && doorsSnd != null) {
            doorsSnd.Play ();
        }
    }
    public virtual  void  playInGate (){
        if (MainVars.crewVoices) {
            if (arriveSnd != null) {
                arriveSnd.Stop ();
            }
            if (abortedSnd != null) {
                abortedSnd.Stop ();
            }
            if (stopSnd != null) {
                stopSnd.Play ();
            }
        }
    }
    public virtual  void  playOutGate (){
        if (MainVars.crewVoices) {
            if (doorsSnd != null) {
                doorsSnd.Stop ();
            }
            if (welcomeSnd != null) {
                welcomeSnd.Play ();
            }
        }
    }
    public virtual  void  playDepart (){
        if (MainVars.crewVoices) {
            if (welcomeSnd != null) {
                welcomeSnd.Stop ();
            }
            if (departSnd != null) {
                departSnd.Play ();
            }
        }
    }
    /// <summary>
    /// isAborted selects the aborted or the normal arrival clip; playInGate stops either one.
    /// </summary>
    public virtual  void  playArrive ( bool  isAborted  ){
        if (MainVars.crewVoices) {
            if (isAborted) {
                if (abortedSnd != null) {
                    abortedSnd.Play ();
                }
            } else {
                if (arriveSnd != null) {
                    arriveSnd.Play ();
                }
            }
        }
    }
    public virtual  void  Main (){
    }
}
