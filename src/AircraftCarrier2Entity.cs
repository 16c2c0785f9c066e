/*
 * Drives a spinning carrier that crosses the screen left to right and fires bullet volleys,
 * recording each fixed step as one reversible command so time can be rewound. Each forward step
 * builds a Command_Move, attaches spin, cooldown and spawn commands, executes it and stores it
 * under the current time. OnTimeBack undoes and drops the command stored for that time. Two timers
 * shape the firing: currentCd opens a firing window, and currentCd2 spaces the volleys inside it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新航母
/// </summary>
public class AircraftCarrier2Entity : CreaterBase
{
    /// <summary>
    /// Time since the last volley inside a firing window; reaching interval2 fires a volley and
    /// resets it to zero.
    /// </summary>
    [SerializeField]
    private float currentCd2 = 0;

    /// <summary>
    /// Length of a firing window in seconds, measured from the moment currentCd reaches interval.
    /// </summary>
    [SerializeField]
    private float duration = 1f;

    [SerializeField]
    private float spinSpeed = 2f;

    [SerializeField]
    private float interval2 = 0.2f;

    [SerializeField]
    private string path = "Bullet/TargetBullet3";
    public override void Init()
    {
        base.Init();
        // Starts at the left edge of the firing range checked in OnTimeGoOn, so firing can begin
        // on the first step.
        trans.position = new Vector3(-8.5f, 2.2f);
    }

    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if (!isInit)
        {
            return;
        }
        base.OnTimeGoOn(currentTime, outTime);
        isTimeGoOn = true;

        // Once the carrier has lived longer than the rewind limit, it is removed from the
        // battlefield and returned to the pool, and no command is recorded.
        if (time > Singleton<GameData>.instance.MaxTimeBack)
        {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(trans);
            return;
        }
        if (isBound)
        {
            time += Time.fixedDeltaTime;
        }

        // Each step moves by speed along x and turns by spinSpeed degrees around z. Both changes
        // are undone together with every attached command.
        Command_Move cm = new Command_Move(this, trans.position, trans.position + new Vector3(speed, 0));

        Command_Spin cp = new Command_Spin(this, trans.eulerAngles, trans.eulerAngles + new Vector3(0, 0, spinSpeed));
        cm.AddCommand(cp);

        if (trans.position.x >= -8.5f && trans.position.x <= 8.5f)
        {
            // The timers are compared in rounded hundredths so float drift from adding
            // fixedDeltaTime cannot skip a boundary. For example, with interval 1 and duration 1,
            // currentCd keeps rising while it lies from 1.00 to 2.00, and the first step past 2.00
            // resets it to 0.
            if (Mathf.RoundToInt(currentCd * 100) >= Mathf.RoundToInt(interval * 100))
            {
                ICommand cs;
                if (Mathf.RoundToInt(100 * (currentCd - interval)) <= Mathf.RoundToInt(100 * duration))
                {
                    cs = new CdCommand(this, currentCd, currentCd + Time.fixedDeltaTime);
                }
                else
                {
                    cs = new CdCommand(this, currentCd, 0f);
                    // Copied before the command runs, so the undo restores the timer as it was
                    // before this step even after the do lambda has changed the field.
                    var tempCurrentCd2 = currentCd2;
                    Command_Free cf = new Command_Free((obj) =>
                    {
                        currentCd2 = 0f;
                    }, obj =>
                          {
                              currentCd2 = tempCurrentCd2;
                          });
                    cm.AddCommand(cf);
                }
                cm.AddCommand(cs);

                // This reads currentCd2 before any of this step's commands execute, so the
                // comparison uses the previous step's value.
                if (Mathf.RoundToInt(currentCd2 * 100) >= Mathf.RoundToInt(interval2 * 100))
                {
                    var tempCurrentCd2 = currentCd2;
                    Command_Free cf = new Command_Free((obj) =>
                    {
                        currentCd2 = 0f;
                    }, obj =>
                    {
                        currentCd2 = tempCurrentCd2;
                    });
                    cm.AddCommand(cf);
                    // One bullet per create point, placed at that point's current world position
                    // and rotation.
                    foreach (var post in createPos)
                    {
                        CreateCommand createCommand = new CreateCommand(post.position, post.eulerAngles, path);
                        cm.AddCommand(createCommand);
                    }
                }
                else
                {
                    var tempCurrentCd2 = currentCd2;
                    Command_Free cf = new Command_Free((obj) =>
                    {
                        currentCd2 += Time.fixedDeltaTime;
                    }, obj =>
                    {
                        currentCd2 = tempCurrentCd2;
                    });
                    cm.AddCommand(cf);
                }
            }
            else
            {
                CdCommand cs = new CdCommand(this, currentCd, currentCd + Time.fixedDeltaTime);
                cm.AddCommand(cs);
            }
        }
        // Dictionary.Add would throw on a time that is already stored; OnTimeBack removes each key
        // it undoes, so replaying a rewound step can add it again. Removing outTime keeps the
        // history from growing, and removing a missing key does nothing.
        cm.Execute(null);
        commandDic.Add(currentTime, cm);
        commandDic.Remove(outTime);
    }

    public override void OnTimeBack(int currentTime)
    {
        if (!isInit)
        {
            return;
        }
        isTimeGoOn = false;
        base.OnTimeBack(currentTime);
        if (isBound)
        {
            // Lifetime only moves while bound, matching the increment in OnTimeGoOn, so a rewind
            // returns time to its earlier value.
            time -= Time.fixedDeltaTime;
        }
        ICommand command;
        if (commandDic.TryGetValue(currentTime, out command))
        {
            command.Back(null);
            commandDic.Remove(currentTime);
        }
    }
}
