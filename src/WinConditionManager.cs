/*
 * Chooses and runs the win-condition state for each level. NotifyStartLevel stores the level data
 * and builds the matching state, and NotifyGameStart switches the state machine to it.
 * NotifyGameOver or destruction switches back to the empty state, so the old state leaves and
 * removes its listeners. The machine runs the active state's Update once per frame.
 */
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class WinConditionManager : MonoBehaviour
{
    private EntityStateMachine<WinConditionManager> entityStateMachine;

    private EmptyConditionState emptyConditionState;

    private EntityState<WinConditionManager> currentState;

    public LevelConfigData LevelConfigData { get; private set; }

    public bool IsNormal { get; private set; }

    void Start()
    {
        emptyConditionState = new EmptyConditionState();

        GameEvent.EventBase<NotifyStartLevel>.AddEventListener(OnNotifyStartLevel);
        GameEvent.EventBase<NotifyGameStart>.AddEventListener(OnNotifyGameStart);
        GameEvent.EventBase<NotifyGameOver>.AddEventListener(OnNotifyGameOver);


        // Starting in the empty state gives the machine a state to run before any level begins.
        entityStateMachine = new EntityStateMachine<WinConditionManager>(this);
        entityStateMachine.SetCurrentLogicState(emptyConditionState);
    }


    void Update()
    {
        if (entityStateMachine == null)
            return;

        entityStateMachine.Update();
    }

    void OnDestroy()
    {
        GameEvent.EventBase<NotifyStartLevel>.RemoveEventListener(OnNotifyStartLevel);
        GameEvent.EventBase<NotifyGameStart>.RemoveEventListener(OnNotifyGameStart);
        GameEvent.EventBase<NotifyGameOver>.RemoveEventListener(OnNotifyGameOver);
        // Leaving the running win state removes its listeners too.
        if (entityStateMachine != null)
            entityStateMachine.ChangeLogicImmediately(emptyConditionState);
    }

    private void OnNotifyStartLevel(NotifyStartLevel e)
    {
        LevelConfigData = e.LevelData;
        IsNormal = e.Normal;
        // A WinCondition value not listed here leaves currentState unchanged, and it is null after
        // any earlier game start. Endless uses the base state, which can only end in a loss.
        switch (LevelConfigData.WinCondition)
        {
            case WinTypeEnum.EludeAndSurvive:
                currentState = new EludeAndSurviveConditionState();
                break;
            case WinTypeEnum.Survive:
                currentState = new SurviveConditionState();
                break;
            case WinTypeEnum.EatStar:
                currentState = new EatStarConditionState();
                break;
            case WinTypeEnum.KillEnemyByItem:
                currentState = new KillEnemyByItemConditionState();
                break;
            case WinTypeEnum.UseTimeBackWithEnoughTime:
                currentState = new UseTimeBackWithEnoughTimeConditionState();
                break;
            case WinTypeEnum.Endless:
                currentState = new ConditionStateBase();
                break;
        }
    }

    private void OnNotifyGameStart(NotifyGameStart e)
    {
        // currentState is cleared once it is handed over, so each game start needs its own level
        // start first to build a fresh state.
        entityStateMachine.ChangeLogicImmediately(currentState);
        currentState = null;
    }

    private void OnNotifyGameOver(NotifyGameOver e)
    {
        entityStateMachine.ChangeLogicImmediately(emptyConditionState);
    }
}
