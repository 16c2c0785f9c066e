using System.Collections.Generic;

/// <summary>
/// A reversible step. Added commands run after this one on Execute and are undone before it, in
/// reverse order, on Back, so one stored command can undo a whole tick.
/// </summary>
public abstract class ICommand
{
    private List<ICommand> commands = new List<ICommand>();

    public void AddCommand(ICommand command)
    {
        commands.Add(command);
    }

    public void Execute()
    {
        Execute(null);
    }

    public void Execute(object obj)
    {
        Do(obj);
        foreach(var command in commands)
        {
            command.Execute(obj);
        }
    }

    public void Back()
    {
        Back(null);
    }

    public void Back(object obj)
    {
        for(int i = commands.Count - 1; i >= 0; i--)
        {
            commands[i].Back(obj);
        }
        UnDo(obj);
    }

    protected abstract void Do(object obj);

    protected abstract void UnDo(object obj);
}
