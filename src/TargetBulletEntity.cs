/*
 * Bullet that flies in a straight line. Init aims it once at the player's position at that moment,
 * and each forward tick moves it by speed along that fixed direction as a recorded Command_Move
 * that rewind undoes. Its time counter advances only while isBound, and it despawns once that
 * counter goes past MaxTimeBack.
 */
using UnityEngine;

public class TargetBulletEntity : BulletBase
{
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
