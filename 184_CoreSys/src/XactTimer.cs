/*
 * Runs an action once after a delay, on the dispatcher of the thread that calls SetTimeOut. Each
 * call creates its own timer, and the tick handler stops it, runs the action and then detaches
 * itself.
 */
using System;
using System.Windows.Threading;

namespace Core.Sys
{
    public class XactTimer : DispatcherTimer
    {
        private XactTimer([NotNull] TimeSpan interval, [NotNull] Action action)
        {
            Interval = interval;
            Action = action;
        }

        [NotNull]
        private Action Action { get; set; }

        private static void TimerTickAction([NotNull]object sender, [NotNull]EventArgs e)
        {
            var timer = sender as XactTimer;
            if (timer != null)
            {
                timer.Stop();
                Action a = timer.Action;
                if (a != null) a();
                timer.Tick -= TimerTickAction;
            }
        }

        /// <summary>
        /// milliseconds fills only the millisecond part of the TimeSpan, which carries larger
        /// values over into seconds.
        /// </summary>
        public static void SetTimeOut(int milliseconds, [NotNull]Action action)
        {
            var timer = new XactTimer(new TimeSpan(0, 0, 0, 0, milliseconds), action);
            timer.Tick += TimerTickAction;
            timer.Start();
        }
    }
}
