/*
 * A reversible command built from two delegates, so any state change can be recorded as a do/undo
 * pair. A null delegate makes that direction do nothing.
 */
using System;

public class Command_Free : ICommand
{
    private Action<object> actionDo;
    private Action<object> actionUndo;
    public Command_Free(Action<object> actionDo, Action<object> actionUndo)
    {
        this.actionDo = actionDo;
        this.actionUndo = actionUndo;
    }
    protected override void Do(object obj)
    {
        if (actionDo == null)
            return;
        actionDo(obj);
    }

    protected override void UnDo(object obj)
    {
        if (actionUndo == null)
            return;
        actionUndo(obj);
    }
}
