/*
 * A falling bullet that pulses in size between two limits, and each step can be rewound. Init puts
 * the limits in order, clamps the starting scale and applies it. Each forward tick moves the
 * bullet down and scales it by m_Change, flipping the sign at a limit, and records both as one
 * undoable command under the tick number. OnTimeBack reverses the scale bookkeeping and undoes the
 * command stored for that tick.
 */
using UnityEngine;

public class ScaleBallEntity : BulletBase
{
    /// <summary>
    /// m_Change is the scale step per tick, m_Current is the present scale factor, and m_Max and
    /// m_Min bound it once Init orders them.
    /// </summary>
    [SerializeField] private float m_Change = 0.0f;
    [SerializeField] private float m_Current = 1.0f;

    [SerializeField] private float m_Max = 1.0f;
    [SerializeField] private float m_Min = 1.0f;

    /// <summary>
    /// Base scale vector; the applied localScale is always m_Current times this.
    /// </summary>
    private Vector3 m_Def = Vector3.zero;

    #region Private Stuffs
    #endregion

    #region Unity API Function

    #endregion

    #region Public Function
    public ScaleBallEntity() {}

    public override void Init()
    {
        base.Init();
        this.m_Def = Vector3.one;
        this.m_Current = 1.0f;

        // Takes absolute values and swaps if needed, so Min ≤ Max: Max 0.5 and Min 1.5 become Min
        // 0.5 and Max 1.5.
        this.m_Max = Mathf.Abs(this.m_Max);
        this.m_Min = Mathf.Abs(this.m_Min);
        float max = Mathf.Max(this.m_Max,this.m_Min);
        this.m_Min = Mathf.Min(this.m_Max,this.m_Min);
        this.m_Max = max;

        // Clamps the start of 1.0 into range: with limits 1.2 and 2.0 the ball starts at 1.2.
        this.m_Current = this.m_Current > this.m_Max ? this.m_Max : this.m_Current;
        this.m_Current = this.m_Current < this.m_Min ? this.m_Min : this.m_Current;

        this.m_Change = Mathf.Abs(this.m_Change);

        this.trans.localScale = this.m_Current * this.m_Def;
    }


    public override void OnTimeGoOn(int currentTime, int outTime)
    {
        if(!isInit)return;
        isTimeGoOn = true;
        base.OnTimeGoOn(currentTime, outTime);
        // Bounces at the limits: with Min 0.5, Max 1.5 and step 0.25, reaching 1.5 turns the step
        // to -0.25, so the next scale is 1.25.
        if(this.m_Current >= this.m_Max)
            this.m_Change = -Mathf.Abs(this.m_Change);
        else if (this.m_Current <= this.m_Min)
            this.m_Change = Mathf.Abs(this.m_Change);

        Command_Move command_Move = new Command_Move(this,this.trans.position,this.trans.position-new Vector3(0.0f,speed));
        // Scales from the current to the next factor; the step can overshoot a limit by less than
        // one step before turning back on the next tick.
        Command_Scale command_Scale = new Command_Scale(this, this.m_Current * this.m_Def, (this.m_Current + this.m_Change) * this.m_Def);
        command_Move.AddCommand(command_Scale);
        command_Move.Execute();
        this.commandDic.Add(currentTime,command_Move);
        this.commandDic.Remove(outTime);
        // m_Current is advanced only after the command is built, so the command holds the scale
        // from before the step.
        this.m_Current += this.m_Change;
    }
 
    public override void OnTimeBack(int currentTime)
    {
        if(!isInit)return;
        isTimeGoOn = false;
        base.OnTimeBack(currentTime);
        // Takes the sign of the step that led here: at a limit, the sign points back into the
        // range. After a forward step from 1.25 to 1.5, this sets +0.25 and the subtraction below
        // returns to 1.25.
        if(this.m_Current >= this.m_Max)
            this.m_Change = Mathf.Abs(this.m_Change);
        else if (this.m_Current <= this.m_Min)
            this.m_Change = -Mathf.Abs(this.m_Change);

        // m_Current is rolled back even when no command exists for this tick, and the tick's entry
        // is then removed.
        this.m_Current -= this.m_Change;
        ICommand command;
 
        if(this.commandDic.TryGetValue(currentTime, out command))
        {
            command.Back();
            this.commandDic.Remove(currentTime);
        }
   
    }
    #endregion

    #region Different Functions

    #endregion

    #region Something for unity project
    #endregion
}
