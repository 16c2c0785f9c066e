/*
 * Player-controlled entity that moves sideways by PlayerSpeed on each forward tick and can undo
 * those moves during rewind. Awake publishes its transform through the static PlayerTrans, which
 * bullets and pickups read. Each tick with input records a Command_Move under currentTime, and
 * OnTimeBack undoes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : EntityBase
{
    /// <summary>
    /// Static input state, shared by all instances and reset to Middle in Awake.
    /// </summary>
    public static Direction Direction;
    public static Transform PlayerTrans { get; private set; }
    [SerializeField]
    private GameObject bulletProof;
    [SerializeField]
    private Collider collider;

    protected override void Awake()
    {
        base.Awake();
        Direction = Direction.Middle;

        // Static, so the Player that ran Awake last is the one the rest of the game sees.
        PlayerTrans = trans;
    }

    public void Add()
    {
        SingletonBehaviour<BattleFieldManager>.instance.AddEntity(this);
    }

    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if(!isInit)
            return;
        base.OnTimeGoOn(currentTime, outTime);

        Vector3? pos = null;
        float speed = Singleton<GameData>.instance.PlayerSpeed;
        // Left or A is checked first, so it wins when both directions are held.
        if(Direction == Direction.Left || Input.GetKey(KeyCode.A))
        {
            pos = -new Vector3(speed,0,0);
        }else if(Direction == Direction.Right || Input.GetKey(KeyCode.D))
        {
            pos = new Vector3(speed,0,0);
        }

        if(pos != null)
        {
            Vector3 endPos = trans.position + pos.Value;
            // Clamps x to [-5, 5]: at x 4.97, moving right by 0.07 gives 5.04, which is stored as
            // 5.
            if(endPos.x > 5)
            {
                endPos.x = 5;
            }
            if(endPos.x < -5)
            {
                endPos.x = -5;
            }
            Command_Move command = new Command_Move(this, trans.position, endPos);
            command.Execute();

            // Ticks without movement record nothing, so rewinding such a tick finds no command.
            commandDic.Add(currentTime, command);
        }
        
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
            command.Back();
            commandDic.Remove(currentTime);
        }
    }

    public void BulletProof(bool active)
    {
        bulletProof.SetActive(active);
    }
}
