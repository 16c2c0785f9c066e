/*
 * A reversible scale change on an entity's transform. Do applies the first scale given to the
 * constructor and UnDo applies the second, so callers must pass them in that order. A null entity
 * makes both do nothing.
 */
using UnityEngine;

public class Command_Scale : ICommand
{
    private EntityBase Entity;
    private Vector3 CurrentScale = Vector3.zero;
    private Vector3 NextScale = Vector3.zero;

    public Command_Scale(EntityBase entity, Vector3 current, Vector3 next)
    {
        Entity = entity;
        CurrentScale = current;
        NextScale = next;
    }

    protected override void Do(object obj)
    {
        if (Entity != null)
        {
            Entity.trans.localScale = CurrentScale;
        }
    }

    protected override void UnDo(object obj)
    {
        if (Entity != null)
        {
            Entity.trans.localScale = NextScale;
        }
    }
}
