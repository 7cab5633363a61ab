/*
 * Runs an action on repeated dispatcher-timer ticks, starting at 500 ms and halving the interval
 * after each tick down to a 10 ms floor, until Stop is called.
 */
using System;
using System.Windows.Threading;

namespace Core.MP.Model {
  using Core.Data;
  using Core.Sys;

  /// <summary>
  /// Class that handles the delayed spinner timer logic
  /// </summary>
  internal class SpinnerTimer {
    private Action _tickAction;
    private DispatcherTimer _timer;

    private void TimerTickAction(object sender, EventArgs e) {
      SysAction.RunAction(_tickAction);

      // Whole milliseconds: 500 gives 250, then 125, 62, 31, 15, and 10 from then on.
      var seconds = _timer.Interval.Milliseconds + _timer.Interval.Seconds * 1000;
      _timer.Interval = new TimeSpan(0, 0, 0, 0, Math.Max(seconds / 2, 10));
    }

    public void Start(Action tickAction) {
      // Starting again while running stops the old timer first.
      if (_timer != null && _timer.IsEnabled) {
        Stop();
      }

      _tickAction = tickAction;
      _timer = new DispatcherTimer();
      _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
      _timer.Tick += TimerTickAction;
      _timer.Start();
    }

    public void Stop() {
      if (_timer != null) {
        _timer.Stop();
        _timer.Tick -= TimerTickAction;
        _timer = null;
        _tickAction = null;
      }
    }
  }
}
