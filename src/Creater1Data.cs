/*
 * A serializable record holding integer start and end times, a float interval and one float for
 * each bullet, gift and carrier kind, plus a DataJsonBase wrapper for it.
 */
using UnityEngine;

[System.Serializable]
public class Creater1DataJson : DataJsonBase<Creater1Data>
{
    public Creater1DataJson() : base()
    {
    }
}
[System.Serializable]
public class Creater1Data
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
    public float OvalBullet;
    public float AircraftCarrierEntity;
}
