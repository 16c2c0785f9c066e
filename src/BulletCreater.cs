/*
 * Spawns bullets at random spawn points on a cooldown. The cooldown length and the bullet type
 * come from time-banded rows of CreaterDataJson, and each spawn is recorded so it can be undone
 * when time runs backward. OnTimeGoOn runs one forward tick: it picks a prefab path, which also
 * updates interval, fires once the cooldown has filled, and keys the CreateCommand by currentTime.
 * OnTimeBack undoes the command stored for that tick and steps the cooldown back by one tick. Init
 * must run first, since both tick methods return early until isInit is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BulletCreater : EntityBase
{
    /// <summary>
    /// Seconds gathered since the last spawn: each forward tick without a spawn adds
    /// Time.fixedDeltaTime, and each spawn resets it to 0.
    /// </summary>
    private float currentCd;
    /// <summary>
    /// Spawn points; each spawn uses one of them, picked at random.
    /// </summary>
    [SerializeField]
    private List<Transform> createPos = new List<Transform>();
    /// <summary>
    /// Seconds between spawns; GetBulletPath overwrites it from the matching json row on every
    /// forward tick.
    /// </summary>
    [SerializeField]
    private float interval = 1;
    private CreaterDataJson json;
    public void Add()
    {
        SingletonBehaviour<BattleFieldManager>.instance.AddEntity(this);
    }

    public override void Init()
    {
        base.Init();
        // Loads the spawn schedule table that GetBulletPath reads on every forward tick, so json
        // stays null until Init has run.
        json = ReadJson.GetT<CreaterDataJson>(JsonEnum.CreaterDataJson.ToString());
    }

    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if(!isInit)
            return;
        base.OnTimeGoOn(currentTime, outTime);

        // Called on every tick, not only on firing ticks, so interval follows the current time
        // band even while the cooldown is still filling.
        string path = GetBulletPath(currentTime);
        if (currentCd >= interval)
        {
            currentCd = 0;
            // createPos must not be empty, because the index is drawn from 0 up to but not
            // including its count.
            CreateCommand command = new CreateCommand(createPos[UnityEngine.Random.Range(0, createPos.Count)].position, path);
            command.Execute();
            // Dictionary.Add throws if currentTime is already a key. OnTimeBack removes a tick's
            // entry, so replaying that tick after a rewind can record it again.
            commandDic.Add(currentTime, command);
        }
        else
        {
            currentCd += Time.fixedDeltaTime;
        }

        // Drops the command that has left the kept history window, so only ticks after outTime can
        // still be undone.
        commandDic.Remove(outTime);
    }

    public override void OnTimeBack(int currentTime)
    {
        if(!isInit)
            return;
        base.OnTimeBack(currentTime);

        ICommand command;
        if(commandDic.TryGetValue(currentTime,out command))
        {
            // Despawns the bullet made on this tick.
            command.Back();
            commandDic.Remove(currentTime);
        }

        // Mirrors the forward step. A cooldown at 0 means this was a firing tick, so it goes back
        // to interval, the full value it had just before firing; otherwise one step is taken off.
        if(currentCd <= 0)
        {
            currentCd = interval;
        }
        else
        {
            currentCd -= Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Returns the prefab path for the first row whose [StartTime, EndTime) holds currentTime. It
    /// draws one random number and compares it with cumulative weights in the order Normal, Target,
    /// Target2, Target3, AddPower, GetSmall, and Bulletproof takes whatever is left up to 1.
    /// Example: with Normal 0.6, Target 0.3 and the other weights 0, a draw of 0.75 gives
    /// TargetBullet, since 0.75 &gt; 0.6 and &lt;= 0.9, and a draw of 0.95 gives Gift_Bulletproof.
    /// If no row matches, NormalBullet is returned and interval is left unchanged.
    /// </summary>
    private string GetBulletPath(int currentTime)
    {
        string path = "Bullet/NormalBullet";
        foreach (var item in json.Data)
        {
            if(currentTime >= item.StartTime && currentTime < item.EndTime)
            {
                float random = UnityEngine.Random.Range(0f,1f);
                if(random <= item.NormalBullet)
                {
                    path = "Bullet/NormalBullet";
                }
                else if(random > item.NormalBullet && random <= item.TargetBullet + item.NormalBullet)
                {
                    path = "Bullet/TargetBullet";
                }
                else if(random > item.TargetBullet + item.NormalBullet && random <= item.TargetBullet + item.NormalBullet + item.TargetBullet2)
                {
                    path = "Bullet/TargetBullet2";
                }
                else if(random > item.TargetBullet + item.NormalBullet + item.TargetBullet2 && random <= item.TargetBullet + item.NormalBullet + item.TargetBullet2 + item.TargetBullet3)
                {
                    path = "Bullet/TargetBullet3";
                }
                else if(random > item.TargetBullet + item.NormalBullet + item.TargetBullet2 + item.TargetBullet3 && random <= item.TargetBullet + item.NormalBullet + item.TargetBullet2 + item.TargetBullet3 + item.Gift_AddPower)
                {
                    path = "Bullet/Gift_AddPower";
                }
                else if(random > item.TargetBullet + item.NormalBullet + item.TargetBullet2 + item.TargetBullet3 + item.Gift_AddPower && random <= item.TargetBullet + item.NormalBullet + item.TargetBullet2 + item.TargetBullet3 + item.Gift_AddPower + item.Gift_GetSmall)
                {
                    path = "Bullet/Gift_GetSmall";
                }
                else if(random > item.TargetBullet + item.NormalBullet + item.TargetBullet2 + item.TargetBullet3 + item.Gift_AddPower + item.Gift_GetSmall && random <= 1)
                {
                    path = "Bullet/Gift_Bulletproof";
                }

                // The matching row also sets the cooldown length for the spawns that follow.
                interval = item.Interval;
                break;
            }
        }

        return path;
    }

    /// <summary>
    /// A fixed schedule in bands of 2000 units of currentTime that sets interval and picks
    /// NormalBullet, TargetBullet or TargetBullet2. For example, in [6000, 8000) interval becomes
    /// 0.28, and a draw of 0.8 falls in [0.77, 0.96), giving TargetBullet; from 14000 on the last
    /// branch applies.
    /// </summary>
    private string GetPath(int currentTime)
    {
        string path = "Bullet/NormalBullet";
        if(currentTime < 2000)
        {
            interval = 0.4f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random <= 1)
            {
                path = "Bullet/NormalBullet";
            }
            else
            {
                path = "Bullet/TargetBullet2";
            }
        }
        else if (currentTime >= 2000 && currentTime < 4000)
        {
            interval = 0.4f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.7f)
            {
                path = "Bullet/NormalBullet";
            }
            else
            {
                path = "Bullet/TargetBullet";
            }
        }
        else if(currentTime >= 4000 && currentTime < 6000)
        {
            interval = 0.33f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.6f)
            {
                path = "Bullet/NormalBullet";
            }
            else
            {
                path = "Bullet/TargetBullet";
            }
        }
        else if(currentTime >= 6000 && currentTime < 8000)
        {
            interval = 0.28f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.77f)
            {
                path = "Bullet/NormalBullet";
            }
            else if( random >= 0.77f && random < 0.96f)
            {
                path = "Bullet/TargetBullet";
            }
            else
            {
                path = "Bullet/TargetBullet2";
            }
        }
        else if(currentTime >= 8000 && currentTime < 10000)
        {
            interval = 0.26f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.7f)
            {
                path = "Bullet/NormalBullet";
            }
            else if(random >= 0.7f && random < 0.94f)
            {
                path = "Bullet/TargetBullet";
            }
            else
            {
                path = "Bullet/TargetBullet2";
            }
        }
        else if(currentTime >= 10000 && currentTime < 12000)
        {
            interval = 0.43f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.4f)
            {
                path = "Bullet/NormalBullet";
            }
            else if(random >= 0.4f && random < 0.96f)
            {
                path = "Bullet/TargetBullet";
            }
            else
            {
                path = "Bullet/TargetBullet2";
            }
        }
        else if(currentTime >= 12000 && currentTime < 14000)
        {
            interval = 0.4f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.35f)
            {
                path = "Bullet/NormalBullet";
            }
            else if(random >= 0.35f && random < 0.94f)
            {
                path = "Bullet/TargetBullet";
            }
            else
            {
                path = "Bullet/TargetBullet2";
            }
        }
        else
        {
            interval = 0.22f;
            float random = UnityEngine.Random.Range(0f,1f);
            if(random < 0.6f)
            {
                path = "Bullet/NormalBullet";
            }
            else if(random >= 0.6f && random < 0.94f)
            {
                path = "Bullet/TargetBullet";
            }
            else
            {
                path = "Bullet/TargetBullet2";
            }
        }

        return path;
    }
}
