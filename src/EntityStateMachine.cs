/// <summary>
/// Holds one state at a time for its owner; a null state is skipped.
/// </summary>
public class EntityStateMachine<T>
{
    private T owner;
    private EntityState<T> currentState;

    public EntityStateMachine(T owner)
    {
        this.owner = owner;
    }

    public void SetCurrentLogicState(EntityState<T> state)
    {
        currentState = state;
        if(currentState != null)
        {
            currentState.Enter(owner);
        }
    }

    public void ChangeLogicImmediately(EntityState<T> state)
    {
        if(currentState != null)
        {
            currentState.Exit(owner);
        }
        SetCurrentLogicState(state);
    }

    public void Update()
    {
        if(currentState != null)
        {
            currentState.Update(owner);
        }
    }
}
