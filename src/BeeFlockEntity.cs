/*
 * On its first forward step, spawns a V-shaped flock of five bee bullets in a random column near
 * the top. The spawns are chained as one create command, which a rewind can undo and re-arm.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeeFlockEntity : BulletBase
{
    [SerializeField]
    private float m_XMin = -4f;

    [SerializeField]
    private float m_XMax = 4f;

    private string m_Path = "Bullet/BeeBullet";
    private bool m_Spawned = false;
    public override void Init()
    {
        base.Init();
    }
    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if (!isInit)
        {
            return;
        }

        isTimeGoOn = true;

        if (!m_Spawned)
        {
            m_Spawned = true;
            float x = Random.Range(m_XMin, m_XMax);
            // Snaps x to half-unit steps so the flock lines up with its 0.5 offsets; for example,
            // 1.3 / 0.5 = 2.6 rounds to 3, giving x = 1.5.
            x = Mathf.RoundToInt(x / 0.5f) * 0.5f;
            CreateCommand cmd1 = new CreateCommand(new Vector3(x, 5f), Vector3.zero, m_Path);
            CreateCommand cmd2 = new CreateCommand(new Vector3(x - 0.5f, 5f + 0.5f), Vector3.zero, m_Path);
            CreateCommand cmd3 = new CreateCommand(new Vector3(x + 0.5f, 5f + 0.5f), Vector3.zero, m_Path);
            CreateCommand cmd4 = new CreateCommand(new Vector3(x - 1f, 5f + 1), Vector3.zero, m_Path);
            CreateCommand cmd5 = new CreateCommand(new Vector3(x + 1f, 5f + 1), Vector3.zero, m_Path);
            // The five commands are chained under cmd1, the only one executed and stored, so a
            // rewind handles the whole flock as a single entry.
            cmd1.AddCommand(cmd2);
            cmd2.AddCommand(cmd3);
            cmd3.AddCommand(cmd4);
            cmd4.AddCommand(cmd5);
            cmd1.Execute(null);
            commandDic.Add(currentTime, cmd1);
            commandDic.Remove(outTime);
        }
    }

    public override void OnTimeBack(int currentTime)
    {
        if (!isInit)
        {
            return;
        }
        isTimeGoOn = false;

        ICommand command;
        if (commandDic.TryGetValue(currentTime, out command))
        {
            // Undoing the spawn re-arms m_Spawned, so the next forward step spawns a new flock at
            // a fresh random x.
            if (command is CreateCommand)
            {
                m_Spawned = false;
            }
            command.Back(null);
            commandDic.Remove(currentTime);
        }
    }
}
