using UnityEngine;

public class Command_Spin : ICommand
{
    private EntityBase entity;
    private Vector3 from;
    private Vector3 to;

    public Command_Spin(EntityBase entity, Vector3 from, Vector3 to)
    {
        this.entity = entity;
        this.from = from;
        this.to = to;
    }

    protected override void Do(object obj)
    {
        entity.trans.eulerAngles = to;
    }

    protected override void UnDo(object obj)
    {
        entity.trans.eulerAngles = from;
    }
}
