using DG.Tweening;
using UnityEngine;

public class Command_Aphla : ICommand
{
    private EntityBase entity;
    private float CurrentAphla;
    private float NextAphla;

    public Command_Aphla(EntityBase entity, float current, float next)
    {
        this.entity = entity;
        CurrentAphla = current;
        NextAphla = next;
    }

    /// <summary>
    /// Do applies CurrentAphla and UnDo applies NextAphla, as Command_Scale does; the constructor's
    /// order of arguments decides which is which. Nothing happens while the entity is null.
    /// </summary>
    protected override void Do(object obj)
    {
        if (entity != null)
        {
            Color color = entity.GetComponent<MeshRenderer>().material.color;
            color.a = CurrentAphla;
            entity.GetComponent<MeshRenderer>().material.color = color;
        }
    }

    protected override void UnDo(object obj)
    {
        if (entity != null)
        {
            Color color = entity.GetComponent<MeshRenderer>().material.color;
            color.a = NextAphla;
            entity.GetComponent<MeshRenderer>().material.color = color;
        }
    }
}
