using System;

[Serializable]
public class LevelConfigDataJson : DataJsonBase<LevelConfigData>
{
}

/// <summary>
/// One level row. What Condition and Condition2 mean depends on WinCondition, for example a time, a
/// count or a crash limit.
/// </summary>
[Serializable]
public class LevelConfigData
{
    /// <summary>
    /// 关卡ID
    /// </summary>
    public int LevelId;

    /// <summary>
    /// 通关条件
    /// </summary>
    public WinTypeEnum WinCondition;

    /// <summary>
    /// 条件1
    /// </summary>
    public int Condition;

    /// <summary>
    /// 条件2
    /// </summary>
    public int Condition2;
    
    public LevelEnemyCreaterConfigDataEnum LevelEnemyCreaterConfigDataType;
}
