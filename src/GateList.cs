/*
 * Holds the scene's GateControl objects so killAll can call forceKill on each of them; with no
 * array assigned, killAll does nothing.
 */
using UnityEngine;

[System.Serializable]
public class GateList : MonoBehaviour
{
    public   GateControl[]   gateList;
    public GateList ()
    {
    }
    public virtual  void  killAll (){
        if (gateList != null) {
            for (int i = 0; i < gateList.Length; i++) {
                gateList[i].forceKill ();
            }
        }
    }
    public virtual  void  Main (){
    }
}
