/*
 * Serializable records: CreaterData holds two int time values and eight float settings, and
 * CreaterDataJson is DataJsonBase specialized to CreaterData.
 */
using UnityEngine;

[System.Serializable]

public class CreaterDataJson : DataJsonBase<CreaterData>
{
	
}


[System.Serializable]

public class CreaterData
{
    public int StartTime;
    public int EndTime;
    public float Interval;
    public float NormalBullet;
    public float TargetBullet;
    public float TargetBullet2;
    public float TargetBullet3;

    public float Gift_AddPower;
    public float Gift_GetSmall;
    public float Gift_Bulletproof;
}
