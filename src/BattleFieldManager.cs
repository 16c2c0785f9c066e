using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ticks every entity on the fixed step: forward while time goes on, one recorded tick back per
/// step while rewinding.
/// </summary>
public class BattleFieldManager : SingletonBehaviour<BattleFieldManager>
{
    private List<EntityBase> entities = new List<EntityBase>();
    /// <summary>
    /// Entities removed during a step; their histories are dropped once the step is over, since
    /// an entity may remove itself and go on with its own tick.
    /// </summary>
    private List<EntityBase> removed = new List<EntityBase>();
    private bool ticking;
    private int currentTick;
    private bool timeOutRaised;

    /// <summary>
    /// Battle seconds: ticks over steps per second, so n ticks give the float nearest n × 0.02.
    /// </summary>
    public float CurrentTime
    {
        get
        {
            return currentTick / (1 / Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Seconds rewound this run.
    /// </summary>
    public float TimeBackTime { get; private set; }

    public void AddEntity(EntityBase entity)
    {
        removed.Remove(entity);
        entity.Init();
        entities.Add(entity);
    }

    public void RemoveEntity(EntityBase entity)
    {
        entities.Remove(entity);
        if(ticking)
        {
            removed.Add(entity);
        }
        else
        {
            entity.OnRemove();
        }
    }

    /// <summary>
    /// Runs one step on a snapshot, since entities add and remove entities while ticking.
    /// </summary>
    private void Tick(System.Action<EntityBase> step)
    {
        ticking = true;
        foreach(var entity in entities.ToArray())
        {
            if(entities.Contains(entity))
            {
                step(entity);
            }
        }
        ticking = false;
        foreach(var entity in removed)
        {
            entity.OnRemove();
        }
        removed.Clear();
    }

    public void Clear()
    {
        foreach(var entity in entities.ToArray())
        {
            RemoveEntity(entity);
        }
        GameObjectPool.Instance.DespawnAll();
        currentTick = 0;
        TimeBackTime = 0;
    }

    void FixedUpdate()
    {
        GameData gameData = Singleton<GameData>.instance;
        switch(gameData.TimeState)
        {
            case TimeStateEnum.GoOn:
                timeOutRaised = false;
                currentTick++;
                // Ticks older than the rewind window are dropped from the histories.
                int window = (int)(gameData.MaxTimeBack / Time.fixedDeltaTime);
                Tick(entity => entity.OnTimeGoOn(currentTick, currentTick - window));
                // RecoverSpeed is seconds of reserve per second of play.
                gameData.SetCurrentTimeBackChange(gameData.RecoverSpeed * Time.fixedDeltaTime);
                NotifyCurrentTime notify = GameEvent.EventBase<NotifyCurrentTime>.defaultInstance;
                notify.CurrentTime = CurrentTime;
                notify.Trigger();
                break;
            case TimeStateEnum.GoBack:
                Tick(entity => entity.OnTimeBack(currentTick));
                currentTick--;
                gameData.SetCurrentTimeBackChange(-Time.fixedDeltaTime);
                TimeBackTime += Time.fixedDeltaTime;
                if(!gameData.HasTime() || currentTick <= 0)
                {
                    gameData.TimeGoOn();
                }
                break;
            case TimeStateEnum.Pause:
                // Crashed with no reserve left to rewind: the run is lost.
                if(!gameData.HasTime() && !timeOutRaised)
                {
                    timeOutRaised = true;
                    GameEvent.EventBase<NotifyUserTimeOutAndCrash>.defaultInstance.Trigger();
                }
                break;
        }
    }
}
