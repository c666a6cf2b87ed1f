using System;

namespace LorroTra
{
    /// <summary>
    /// The Tick event of LorroTra.Timer; the sender is the Timer.
    /// </summary>
    public delegate void TimerTickDelegate(object sender, EventArgs e);
}
