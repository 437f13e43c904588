/*
 * Drives one AudioSource from aircraft speed. setParams picks the soundData entry at acPos and
 * maps speed to volume and pitch by linear interpolation between the min and max points of its
 * Engine2DVars. It then plays, updates or stops the source.
 */
using UnityEngine;

[System.Serializable]
public class Engine2DList
{
    public   AudioSource   audioSource;
    public   bool   isEngine;
    public   bool   isOnTouch;
    /// <summary>
    /// When true, the sound applies to every aircraft type; otherwise it applies only to
    /// aircraftType.
    /// </summary>
    public   bool   allAircraft;
    public   int   aircraftType;
    public   Engine2DData[]   soundData;
    public Engine2DList ()
    {
        allAircraft = true;
    }
    /// <summary>
    /// Example: minSpeed 10, minValue 0.2, maxSpeed 50, maxValue 1 and speed 30 give 0.2 + 20 × 0.8
    /// / 40 = 0.6; speeds outside the range take the end value.
    /// </summary>
    public virtual  void  setParams ( int  acType,   int  acPos,   float  acSpeed,   float  acPitch,   float  engFactor  ){
        float   tVolume = 0;
        float   tPitch = 0;
        if (allAircraft || aircraftType == acType) {
            if (acSpeed <= soundData[acPos].volumeData.minSpeed) {
                tVolume = soundData[acPos].volumeData.minValue;
            } else if (acSpeed >= soundData[acPos].volumeData.maxSpeed) {
                tVolume = soundData[acPos].volumeData.maxValue;
            } else if ((soundData[acPos].volumeData.maxSpeed - soundData[acPos].volumeData.minSpeed) != 0) {
                tVolume = soundData[acPos].volumeData.minValue + (((acSpeed - soundData[acPos].volumeData.minSpeed) * (soundData[acPos].volumeData.maxValue - soundData[acPos].volumeData.minValue)) / (soundData[acPos].volumeData.maxSpeed - soundData[acPos].volumeData.minSpeed));
            }
            // Engine sounds take their pitch from the caller and scale volume by engFactor; other
            // sounds interpolate pitch as well.
            if (isEngine) {
                tVolume *= engFactor;
                tPitch = acPitch;
            } else {
                if (acSpeed <= soundData[acPos].pitchData.minSpeed) {
                    tPitch = soundData[acPos].pitchData.minValue;
                } else if (acSpeed >= soundData[acPos].pitchData.maxSpeed) {
                    tPitch = soundData[acPos].pitchData.maxValue;
                } else if ((soundData[acPos].pitchData.maxSpeed - soundData[acPos].pitchData.minSpeed) != 0) {
                    tPitch = soundData[acPos].pitchData.minValue + (((acSpeed - soundData[acPos].pitchData.minSpeed) * (soundData[acPos].pitchData.maxValue - soundData[acPos].pitchData.minValue)) / (soundData[acPos].pitchData.maxSpeed - soundData[acPos].pitchData.minSpeed));
                }
            }
            if (tVolume > 1) {
                tVolume = 1;
            }
            if (tVolume < 0) {
                tVolume = 0;
            }
            if (tPitch < 0) {
                tPitch = 0;
            }
        }
        // Zero volume or pitch stops the source; this includes a non-matching aircraft type, which
        // leaves both at 0.
        if (tPitch == 0 || tVolume == 0) {
            setStop ();
        } else {
            audioSource.volume = tVolume;
            audioSource.pitch = tPitch;
            // With isOnTouch set, setParams only adjusts a source that is already playing and
            // never starts it; setPlay starts it regardless.
            if (!audioSource.isPlaying && !isOnTouch) {
                audioSource.Play ();
            }
        }
    }
    public virtual  void  setPlay (){
        audioSource.Play ();
    }
    public virtual  void  setStop (){
        if (audioSource.isPlaying) {
            audioSource.Stop ();
        }
    }
}
