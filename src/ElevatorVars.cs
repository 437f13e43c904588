/*
 * Holds an elevator's state as an integer, set by the three methods: 0 down, 1 in transit, 2 up.
 */
using UnityEngine;

[System.Serializable]
public class ElevatorVars : MonoBehaviour
{
    public   int   elevatorPos;
    public ElevatorVars ()
    {
    }
    public virtual  void  setDown (){
        elevatorPos = 0;
    }
    public virtual  void  setTransit (){
        elevatorPos = 1;
    }
    public virtual  void  setUp (){
        elevatorPos = 2;
    }
    public virtual  void  Main (){
    }
}
