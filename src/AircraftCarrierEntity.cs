/*
 * Moves a carrier straight down by speed each fixed step and spawns a bullet at every create point
 * whenever its cooldown reaches interval. Each step is stored as one reversible command so
 * OnTimeBack can undo it.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 航母实体
/// </summary>
public class AircraftCarrierEntity : CreaterBase
{
    [SerializeField]
    private string path = "Bullet/TargetBullet3";

    [SerializeField]
    private float currentCdRate = 0.9f;

    public override void Init()
    {
        base.Init();
        // Starts the cooldown partway: interval 1 and rate 0.9 give 0.9, so the first volley comes
        // soon after spawn rather than a full interval later.
        currentCd = currentCdRate * interval;
    }

    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if (!isInit)
        {
            return;
        }
        base.OnTimeGoOn(currentTime, outTime);
        isTimeGoOn = true;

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

        Command_Move cm = new Command_Move(this, trans.position, trans.position - new Vector3(0, speed));
        // This compares raw floats, so a cooldown that lands just below interval through
        // accumulated steps waits one more step.
        if (currentCd >= interval)
        {
            CdCommand cs = new CdCommand(this, currentCd, 0);
            cm.AddCommand(cs);
            foreach (var post in createPos)
            {
                CreateCommand createCommand = new CreateCommand(post.position, post.eulerAngles, path);
                cm.AddCommand(createCommand);
            }
        }
        else
        {
            CdCommand cs = new CdCommand(this, currentCd, currentCd + Time.fixedDeltaTime);
            cm.AddCommand(cs);
        }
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
            time -= Time.fixedDeltaTime;
        }
        ICommand command;
        // Only a step recorded while moving forward can be undone. Its key is removed so the next
        // forward step at that time can be added again.
        if (commandDic.TryGetValue(currentTime, out command))
        {
            command.Back(null);
            commandDic.Remove(currentTime);
        }
    }
}
