/*
 * A reversible cooldown change: Do sets the creator's currentCd to nextCd, and UnDo restores the
 * value captured when the command was built.
 */
using UnityEngine;

public class CdCommand : ICommand
{
    private CreaterBase creater;
    private float currentCd;
    private float nextCd;

    public CdCommand(CreaterBase creater,float currentCd,float nextCd)
    {
        this.creater = creater;
        this.currentCd = currentCd;
        this.nextCd = nextCd;
    }
    protected override void Do(object obj)
    {
        creater.currentCd = nextCd;
    }

    protected override void UnDo(object obj)
    {
        creater.currentCd = currentCd;
    }
}
