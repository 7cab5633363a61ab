/*
 * Drives an update-available prompt with an automatic skip countdown. A DispatcherTimer created in
 * the constructor refreshes SkipText on each tick with the seconds left since construction. When
 * that number reaches zero or below, the dialog closes as if Skip had been chosen. A negative
 * SecondsUntilSkip disables the timer and shows a plain skip label. SelectionMade maps Now to
 * true, Later to false and anything else to null before closing.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Core.Busi;
using Core.Data.Res;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.VelmeRo.Presenter
{
    public class UpdateAvailablePresenter : PresenterDialog<UpdateAvailableModel>
    {
        /// <summary>
        /// Static, so a change affects every later instance; a negative value turns the countdown
        /// off.
        /// </summary>
        public static int SecondsUntilSkip = 30;
        private readonly DateTime _startingTime;
        [NotNull] private string _skipText;
        [NotNull] public readonly DispatcherTimer SkipTimer;

        public Visibility LaterVisibility
        {
            get { return _model.LaterVisibility; }
        }

        [NotNull]
        public string QuestionText
        {
            get { return _model.QuestionText; }
        }
        [NotNull] public string SkipText
        {
            get { return _skipText; }
            [NotNull]
            set
            {
                // do it this way so we can print the number of seconds left
                _skipText = value;
                OnChange("SkipText");
            }
        }

        public UpdateAvailablePresenter([NotNull] UpdateAvailableModel model)
            : base(model)
        {
            // TimeSpan(500) is 500 ticks of 100 nanoseconds, i.e. 50 microseconds.
            SkipTimer = new DispatcherTimer {IsEnabled = true, Interval = new TimeSpan(500)};
            SkipTimer.Tick += TimerTick;
            _startingTime = DateTime.Now;
            if (SecondsUntilSkip < 0)
            {
                SkipTimer.IsEnabled = false;
            }
            SetSkipText(false);
        }

        public override void Initialized()
        {
        }
        /// <summary>
        /// Stops the timer and detaches the handler so the timer no longer calls into this
        /// presenter once it is cleaned up.
        /// </summary>
        public override void CleanUpMemory()
        {
            SkipTimer.Stop();
            SkipTimer.Tick -= TimerTick;
            base.CleanUpMemory();
        }

        private void SetSkipText(bool testSkipTimer)
        {
            if (SecondsUntilSkip < 0)
            {
                SkipText = RS.SKIP;
                return;
            }

            // Uses the Seconds component of the elapsed time, which runs 0 to 59, not
            // TotalSeconds; e.g. with 30 seconds and 12 elapsed the label shows 18.
            int secondsUntilSkip = SecondsUntilSkip - (DateTime.Now - _startingTime).Seconds;
            SkipText = RS.SKIP_SECONDS(secondsUntilSkip);
            // The constructor passes false, so the first label never closes the dialog; only timer
            // ticks can trigger Skip.
            if (testSkipTimer && secondsUntilSkip <= 0)
            {
                SelectionMade("Skip");
            }
        }

        private void TimerTick([NotNull] object sender, [NotNull] EventArgs e)
        {
            SetSkipText(true);
        }

        public void SelectionMade([NotNull] string selection)
        {
            switch(selection)
            {
                case "Now":
                    DialogResult = true;
                    break;
                case "Later":
                    DialogResult = false;
                    break;
                // Any other selection, including the timer's Skip, leaves DialogResult null.
                default:
                    DialogResult = null;
                    break;
            }
            CloseWindow();
        }
    }
}
