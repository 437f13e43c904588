/*
 * Serializable record of one achievement: its kind, target value, Android and iOS ids, and a
 * completion flag that starts out true.
 */
using System;

[Serializable]
public class AchievementData
{
    public int dataType;
    public float maxValue;
    public string androidID;
    public string iosID;
    public bool completed;
    public AchievementData()
    {
        androidID = string.Empty;
        iosID = string.Empty;
        completed = true;
    }
}
