using System;
using System.Windows.Threading;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
    public class XactTimer : DispatcherTimer
    {
        /// <summary>
        /// To be used when a delay between two actions is required
        /// </summary>
        /// <param name="milliseconds">amount of time to wait before the passed action is called</param>
        /// <param name="action">action to call after <see cref="milliseconds"/> have passed.</param>
        public static void SetTimeOut(int milliseconds, [NotNull] Action action)
        {
            var timer = new XactTimer(new TimeSpan(0, 0, 0, 0, milliseconds), action);
            timer.Tick += TimerTickAction;
            timer.Start();
        }

        private XactTimer([NotNull] TimeSpan interval, [NotNull] Action action)
        {
            Interval = interval;
            Action = action;
        }

        [NotNull]
        private Action Action
        {
            get;
            set;
        }

        /// <summary>
        /// Callback from the Timer.  This will perform the current action that the timer was constructed with.
        /// </summary>
        /// <param name="sender">The timer that notified that its timer has elapsed.</param>
        private static void TimerTickAction([NotNull] object sender, [NotNull] EventArgs e)
        {
            var timer = sender as XactTimer;

            if (timer != null)
            {
                // Stop the timer so it can't fire again.
                timer.Stop();

                if (timer.Action != null)
                {
                    timer.Action();
                }

                // Remove this callback function
                timer.Tick -= TimerTickAction;
            }
        }
    }
}
