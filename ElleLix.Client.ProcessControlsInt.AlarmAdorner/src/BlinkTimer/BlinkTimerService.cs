using System;
using System.Collections.Generic;
using System.Threading;

namespace ElleLix.Services.BlinkTimer
{
    /// <summary>
    /// One shared timer per blink speed, so everything that blinks at a speed blinks in step. A
    /// speed's timer runs while it has subscribers; each tick flips its status and hands it to every
    /// subscriber.
    /// </summary>
    public sealed class BlinkTimerService
    {
        private readonly Dictionary<BlinkSpeed, EventHandler<BlinkEventArgs>> handlers = new Dictionary<BlinkSpeed, EventHandler<BlinkEventArgs>>();

        private readonly Dictionary<BlinkSpeed, Timer> timers = new Dictionary<BlinkSpeed, Timer>();

        private readonly Dictionary<BlinkSpeed, bool> status = new Dictionary<BlinkSpeed, bool>();

        private BlinkTimerService()
        {
        }

        public static BlinkTimerService Instance { get; } = new BlinkTimerService();

        /// <summary>
        /// Milliseconds between ticks: slow 1000, medium 500, fast 250.
        /// </summary>
        private static int Interval(BlinkSpeed speed)
        {
            return speed == BlinkSpeed.Fast ? 250 : speed == BlinkSpeed.Medium ? 500 : 1000;
        }

        /// <summary>
        /// Adds a handler for a speed (None never ticks) and starts that speed's timer when it is the first.
        /// </summary>
        public void Subscribe(BlinkSpeed speed, EventHandler<BlinkEventArgs> handler)
        {
            if (speed == BlinkSpeed.None)
            {
                return;
            }

            lock (this.handlers)
            {
                EventHandler<BlinkEventArgs> current;
                this.handlers.TryGetValue(speed, out current);
                this.handlers[speed] = current + handler;
                if (!this.timers.ContainsKey(speed))
                {
                    int interval = Interval(speed);
                    this.timers[speed] = new Timer(state => this.Tick(speed), null, interval, interval);
                }
            }
        }

        /// <summary>
        /// Removes a handler, and stops the speed's timer when none is left.
        /// </summary>
        public void Unsubscribe(BlinkSpeed speed, EventHandler<BlinkEventArgs> handler)
        {
            lock (this.handlers)
            {
                EventHandler<BlinkEventArgs> current;
                if (!this.handlers.TryGetValue(speed, out current))
                {
                    return;
                }

                current -= handler;
                if (current != null)
                {
                    this.handlers[speed] = current;
                    return;
                }

                this.handlers.Remove(speed);
                this.timers[speed].Dispose();
                this.timers.Remove(speed);
                this.status.Remove(speed);
            }
        }

        private void Tick(BlinkSpeed speed)
        {
            EventHandler<BlinkEventArgs> current;
            bool blinkStatus;
            lock (this.handlers)
            {
                if (!this.handlers.TryGetValue(speed, out current))
                {
                    return;
                }

                bool previous;
                this.status.TryGetValue(speed, out previous);
                blinkStatus = !previous;
                this.status[speed] = blinkStatus;
            }

            current(this, new BlinkEventArgs(blinkStatus));
        }
    }
}
