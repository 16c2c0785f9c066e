using UnityEngine;

/// <summary>
/// The plain bullet: falls straight down by speed each tick.
/// </summary>
public class BulletEntity : BulletBase
{
    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if(!isInit)
            return;
        isTimeGoOn = true;
        base.OnTimeGoOn(currentTime, outTime);
        // Removed MaxTimeBack seconds after meeting the bound, when no rewind can reach it again.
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
        Command_Move command = new Command_Move(this, trans.position, trans.position - new Vector3(0, speed));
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
