/*
 * Runs one external process at a time and reports its exit through a caller-supplied handler, with
 * all state kept in static fields. Launch starts the process and, given a handler, either blocks
 * until it exits (silent) or watches it through both the process Exited event and a one-second
 * Windows Forms timer. Every path ends in TestForExit, which tears down the timer and the process
 * and passes the exit code to the handler at most once. The guarded setters on Process,
 * ExitedEvent and Timer expect each field to be cleared before it is assigned again.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace Deliverer
{
    public class ExternalProcess
    {
        /// <summary>
        /// A launch counts as in progress only while a handler is registered, so a launch with a
        /// null handler does not block later launches.
        /// </summary>
        private static bool InProgress => ExitedEvent != null;

        private static Process _process;
        private static Process Process
        {
            get { return _process; }
            set
            {
                Debug.Assert(_process == null || value == null, "_process should only be set if it is not null");
                _process = value;
            }
        }

        private static EventHandler _exitedEvent;
        private static EventHandler ExitedEvent
        {
            get { return _exitedEvent; }
            set
            {
                Debug.Assert(_exitedEvent == null || value == null, "_exitedEvent should only be set if it is not null");
                _exitedEvent = value;
            }
        }

        private static System.Windows.Forms.Timer _timer;
        private static System.Windows.Forms.Timer Timer
        {
            get { return _timer; }
            set
            {
                Debug.Assert(_timer == null || value == null, "_timer should only be set if it is not null");
                _timer = value;
            }
        }

        /// <summary>
        /// Failure is reported through reason, set to the exception message, rather than thrown, so
        /// Launch can return false with it.
        /// </summary>
        private static bool StartProcess(ProcessStartInfo startInfo, out string reason)
        {
            reason = null;

            try
            {
                Process = Process.Start(startInfo);
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the stored process before building the result so later checks find no process,
        /// and reads the exit code before any Dispose. Returns null when no process is stored.
        /// </summary>
        private static ExternalProcessExitedArgs EndProcess(bool dispose)
        {
            ExternalProcessExitedArgs args = null;
            if (Process != null)
            {
                var oldProcess = Process;
                Process = null;
                args = new ExternalProcessExitedArgs(oldProcess.ExitCode);

                if (dispose)
                {
                    oldProcess.Dispose();
                }
            }

            return args;
        }

        private static bool StartTimer(out string reason)
        {
            reason = null;
            try
            {
                // Ticks every 1000 ms as a polling fallback next to the Exited event; the field is
                // assigned only after Start succeeds.
                var newTimer = new System.Windows.Forms.Timer { Interval = 1000 };
                newTimer.Tick += Timer_Tick;
                newTimer.Start();
                Timer = newTimer;
            }
            catch (Exception e)
            {
               reason = e.Message;
               return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the field first, then stops and disposes the old timer so no further ticks reach
        /// TestForExit.
        /// </summary>
        private static void EndTimer()
        {
            if (Timer != null)
            {
                var oldTimer = Timer;
                Timer = null;
                if (oldTimer.Enabled) { oldTimer.Stop(); }

                oldTimer.Dispose();
            }
        }

        private static bool _testing;
        private static readonly object _testLock = new object();
        /// <summary>
        /// Shared exit check for the silent wait, the Exited event and the timer tick. Once the
        /// process is gone or has exited, it ends the timer, disposes the process, and takes and
        /// clears the handler, so later calls find nothing to do.
        /// </summary>
        private static void TestForExit()
        {
            EventHandler proc = null;
            ExternalProcessExitedArgs e = null;

            lock (_testLock)
            {
                // Guards against reentry while the exit is checked; the handler is invoked after
                // the lock is released, with the timer already ended.
                if (_testing) { return; }

                // A lock is reentrant on one thread, so this flag is what turns away a nested call
                // from the same thread.
                _testing = true;

                try
                {
                    if (Process == null || Process.HasExited)
                    {
                        EndTimer();
                        e = EndProcess(true);

                        if (ExitedEvent != null)
                        {
                            proc = ExitedEvent;
                            ExitedEvent = null;
                        }
                    }
                }
                finally
                {
                    _testing = false;
                }
            }

            if (proc != null)
            {
                // Runs outside the lock with a null sender; e carries the exit code.
                proc.Invoke(null, e);
            }
        }

        public static bool Launch(ProcessStartInfo startInfo, EventHandler exitedEvent, bool silent, out string reason)
        {
            if (InProgress)
            {
                reason = "Update already in progress";
                return false;
            }

            if (!StartProcess(startInfo, out reason))
            {
                ExitedEvent = null;
                return false;
            }

            // Without a handler, nothing watches the process and no launch is recorded as in
            // progress.
            if (exitedEvent != null)
            {
                ExitedEvent = exitedEvent;

                if (silent)
                {
                    // Wait synchronously if silent
                    Process.WaitForExit();
                    // If we're not already on the UI thread, this will cause the event to be raised on another thread.
                    TestForExit();
                }
                else
                {
                    // Start up timer
                    Process.EnableRaisingEvents = true;
                    Process.Exited += Process_Exited;

                    if (!StartTimer(out reason))
                    {
                        ExitedEvent = null;

                        // Drops the handler and the stored process reference without disposing the
                        // process, which leaves the next Launch unblocked.
                        EndProcess(false);

                        return false;
                    }
                }
            }

            return true;
        }

        private static void Process_Exited(object sender, EventArgs e)
        {
            TestForExit();
        }

        private static void Timer_Tick(object sender, EventArgs e)
        {
            TestForExit();
        }
    }
}
