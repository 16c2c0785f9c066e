using DG.Tweening;
using UnityEngine;

public class Command_Aphla : ICommand
{
    private EntityBase entity;
    private float CurrentAphla;
    private float NextAphla;
    /// <summary>
    /// Do applies CurrentAphla and UnDo applies NextAphla, the reverse of CdCommand. Nothing
    /// happens while the entity is null.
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
