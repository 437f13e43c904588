/*
 * Pairs the speed-to-volume and speed-to-pitch maps for one soundData entry.
 */
using UnityEngine;

[System.Serializable]
public class Engine2DData
{
    public   Engine2DVars   volumeData;
    public   Engine2DVars   pitchData;
    public Engine2DData ()
    {
    }
}
