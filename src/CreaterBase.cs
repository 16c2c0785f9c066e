using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动生成单位的实体的基类
/// </summary>
public class CreaterBase : BulletBase
{
    /// <summary>
    /// 创建点
    /// </summary>
    [SerializeField]
    protected List<Transform> createPos = new List<Transform>();

    /// <summary>
    /// 生成间隔
    /// </summary>
    [SerializeField]
    protected float interval = 1f;

    /// <summary>
    /// 当前时间
    /// </summary>
    [HideInInspector]
    public float currentCd = 0;


}
