/*
 * Declares a type whose fields match Creater1Data one for one, as a separate serializable class
 * with its own DataJsonBase wrapper.
 */
using UnityEngine;

[System.Serializable]
public class Creater2DataJson : DataJsonBase<Creater2Data>
{
    /// <summary>
    /// Adds nothing beyond calling the base constructor.
    /// </summary>
    public Creater2DataJson() : base()
    {
    }
}
[System.Serializable]
public class Creater2Data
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
