/*
 * Two points of a linear speed-to-value map, used for either volume or pitch.
 */
using UnityEngine;

[System.Serializable]
public class Engine2DVars
{
    public   float   minSpeed;
    public   float   minValue;
    public   float   maxSpeed;
    public   float   maxValue;
    public Engine2DVars ()
    {
    }
}
