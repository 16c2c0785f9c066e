/*
 * Base for time-reversible entities. Init creates commandDic, the per-tick command history keyed
 * by integer time, and sets isInit; OnRemove drops both, so subclasses check isInit before they
 * touch the history.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityBase : SelfTransform
{
    protected Dictionary<int, ICommand> commandDic;
    protected bool isInit;

    public Dictionary<int, ICommand> CommandDic
    {
        get
        {
            return commandDic;
        }
        protected set
        {
            commandDic = value;
        }
    }

    public virtual void Init()
    {
        commandDic = new Dictionary<int, ICommand>();
        isInit = true;
    }

    public virtual void OnTimeGoOn(int currentTime, int outTime)
    {
        
    }

    public virtual void OnTimeBack(int currentTime)
    {
        
    }

    public virtual void OnRemove()
    {
        commandDic = null;
        isInit = false;
    }
}
