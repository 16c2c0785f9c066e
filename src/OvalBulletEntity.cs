/*
 * A falling bullet that also spins, recording every forward tick as an undoable command so it can
 * be rewound. OnTimeGoOn moves the bullet down by speed and turns it one degree, stores that
 * combined command under the tick number and drops the one for outTime. OnTimeBack undoes the
 * command stored for the given tick. Both steps do nothing until isInit is set.
 */
using System;
using UnityEngine;

public class OvalBulletEntity : BulletBase
{
    #region Private Stuffs
 
    /// <summary>
    /// Holds +1 or -1 after Init; it is the degrees of z rotation added each forward tick.
    /// </summary>
    int spinDirection = 0;

    #endregion

    #region Unity API Function

    #endregion

    #region Public Function
    public OvalBulletEntity() {}
    public override void Init()
    {
        base.Init();
        // Range(0,2) returns 0 or 1, so Pow(-1, n) gives 1 or -1, picking the spin direction at
        // random.
        spinDirection = Convert.ToInt32(Mathf.Pow(-1.0f,UnityEngine.Random.Range(0,2)));
    }
    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if(!isInit)return;
        isTimeGoOn = true;
        base.OnTimeGoOn(currentTime, outTime);
        // Once the bullet's time passes the rewind limit, it can no longer be rewound, so it
        // leaves the battle field and returns to the pool.
        if(this.time > Singleton<GameData>.instance.MaxTimeBack) {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(this.trans);
            return;
        }
        if(isBound) this.time += Time.fixedDeltaTime;
        // The spin is chained onto the move, so a single Back on the move later undoes both.
        Command_Move command_Move = new Command_Move(this,this.trans.position,this.trans.position-new Vector3(0.0f,speed));
        Command_Spin command_Spin = new Command_Spin(this,this.trans.eulerAngles,this.trans.eulerAngles+new Vector3(0.0f,0.0f,spinDirection));
        command_Move.AddCommand(command_Spin);
        command_Move.Execute();
        // Dictionary.Add throws if this tick already has an entry. Removing outTime keeps the
        // history to the window the caller tracks, and removing a missing key does nothing.
        this.commandDic.Add(currentTime,command_Move);
        this.commandDic.Remove(outTime);
    }
 
    public override void OnTimeBack(int currentTime)
    {
        if(!isInit)return;
        isTimeGoOn = false;
        base.OnTimeBack(currentTime);
        // Mirrors the forward step, so time grows and shrinks only while isBound is set.
        if(isBound) this.time -= Time.fixedDeltaTime;
        ICommand command;
 
        // Ticks with no recorded command, such as those from before Init, are skipped.
        if(this.commandDic.TryGetValue(currentTime, out command))
        {
            command.Back();
            this.commandDic.Remove(currentTime);
        }
   
    }
    #endregion

    #region Different Functions

    #endregion

    #region Something for unity project


    #endregion
}
