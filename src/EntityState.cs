public class EntityState<T>
{
    protected T target;

    public virtual void Enter(T entityType)
    {
        target = entityType;
    }

    public virtual void Exit(T entityType)
    {
    }

    public virtual void Update(T entityType)
    {
    }
}
