/*
 * Holds one camera viewpoint, whether it may be picked automatically, and a title built from three
 * name strings.
 */
using UnityEngine;

[System.Serializable]
public class CameraData
{
    public   string[]   camName;
    public   Vector3   camPosition;
    public   bool   isAutoSelectable;
    public CameraData ()
    {
        isAutoSelectable = true;
    }
    public virtual  string  getTitle (){
        return   MainVars.correctString (camName[0], camName[1], camName[2]);
    }
}
