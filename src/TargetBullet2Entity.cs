/*
 * Bullet that turns toward the player on every forward tick but may only head within angle of
 * straight down. Each step is a recorded Command_Move that rewind undoes. It despawns once its
 * time counter, which advances only while isBound, goes past MaxTimeBack.
 */
using System;
using UnityEngine;

public class TargetBullet2Entity : BulletBase
{
    /// <summary>
    /// Half-width of the allowed cone around straight down, in radians; π/4 allows 45° to either
    /// side.
    /// </summary>
    [SerializeField]
    private float angle = (float)Math.PI / 4;

    private Vector3 forward;
    public override void Init()
    {
        base.Init();
        forward = (Player.PlayerTrans.position - trans.position).normalized;
    }

    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if(!isInit)
            return;
        isTimeGoOn = true;
        base.OnTimeGoOn(currentTime, outTime);
        if (time > Singleton<GameData>.instance.MaxTimeBack)
        {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(trans);
            return;
        }
        if(isBound)
        {
            time += Time.fixedDeltaTime;
        }
        // Recomputed on every tick, so rewinding does not need to restore it.
        forward = (Player.PlayerTrans.position - trans.position).normalized;
        // A dot product below cos(angle) means the aim is more than angle away from down, so it is
        // snapped to the nearer cone edge. With angle π/4, tan is 1 and the edges are (-1,-1) and
        // (1,-1), normalised. A player straight to the right gives forward (1,0,0) and a dot of 0,
        // which is below 0.707; it lies 45° from v2 and 135° from v1, so v2 is chosen.
        if(Vector3.Dot(forward,Vector3.down) < Mathf.Cos(angle))
        {
            float tan = Mathf.Tan(angle);
            Vector3 v1 = new Vector3(-tan,-1).normalized;
            Vector3 v2 = new Vector3(tan,-1).normalized;
            if(Vector3.Angle(v1,forward) <= Vector3.Angle(v2,forward))
            {
                forward = v1;
            }
            else
            {
                forward = v2;
            }
        }
        Command_Move command = new Command_Move(this, trans.position, trans.position + forward * speed);
        command.Execute();

        commandDic.Add(currentTime, command);
        commandDic.Remove(outTime);
    }

    public override void OnTimeBack(int currentTime)
    {
        if(!isInit)
            return;
        isTimeGoOn = false;
        base.OnTimeBack(currentTime);
        if(isBound)
        {
            // Mirrors the forward increment, so the lifetime count matches the rewound tick.
            time -= Time.fixedDeltaTime;
        }
        ICommand command;
        if(commandDic.TryGetValue(currentTime,out command))
        {
            command.Back();
            commandDic.Remove(currentTime);
        }
    }
}
