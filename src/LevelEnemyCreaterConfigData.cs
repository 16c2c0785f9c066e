using System;

[Serializable]
public class LevelEnemyCreaterConfigDataJson : DataJsonBase<LevelEnemyCreaterConfigData>
{
}

/// <summary>
/// One spawn window, from StartTime to EndTime, firing every Interval.
/// </summary>
[Serializable]
public class LevelEnemyCreaterConfigData
{
    /// <summary>
    /// 开始时间
    /// </summary>
    public int StartTime;

    /// <summary>
    /// 结束时间
    /// </summary>
    public int EndTime;

    /// <summary>
    /// 时间间隔
    /// </summary>
    public float Interval;

    /// <summary>
    /// 实体ID （LevelTime）以| 划分
    /// </summary>
    public string Condition;
}
