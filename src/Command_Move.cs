using UnityEngine;

public class Command_Move : ICommand
{
    private EntityBase entity;
    private Vector3 from;
    private Vector3 to;

    public Command_Move(EntityBase entity, Vector3 from, Vector3 to)
    {
        this.entity = entity;
        this.from = from;
        this.to = to;
    }

    protected override void Do(object obj)
    {
        entity.trans.position = to;
    }

    protected override void UnDo(object obj)
    {
        entity.trans.position = from;
    }
}
