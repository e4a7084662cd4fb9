using System;

namespace ElleLix.Services.BlinkTimer
{
    /// <summary>
    /// One blink tick: BlinkStatus is true in the blink half of the period, false in the normal one.
    /// </summary>
    public class BlinkEventArgs : EventArgs
    {
        public BlinkEventArgs(bool blinkStatus)
        {
            this.BlinkStatus = blinkStatus;
        }

        public bool BlinkStatus { get; }
    }
}
