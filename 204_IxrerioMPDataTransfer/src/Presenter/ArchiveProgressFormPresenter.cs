/*
 * Drives a progress dialog for a long transfer. Every visible property writes through to the
 * shared model and raises a change notice. Setting N, Numerator, Denominator or MaximumValue
 * reruns UpdateFields, which rebuilds the title, the texts and the bar value. A 100 ms timer,
 * started in Initialized, invokes the DoEvents callback between updates. Abort goes through a
 * yes/no question, and only a yes sets Abort, hides the button and stops the timer.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.Model;
using Core.Sys;
using System;
using System.Timers;
using System.Windows;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class ArchiveProgressFormPresenter : PresenterDialog<ArchiveProgressFormModel>, IDisposable
    {
        /// <summary>
        /// Optional callback run from UpdateFields and from each timer tick while Abort is false;
        /// when it is null, neither of them pumps anything.
        /// </summary>
        [CanBeNull]
        public Action DoEvents;

        [NotNull]
        public string SourceText
        {
            get { return _model.SourceText; }
            private set { _model.SourceText = value; OnChange("SourceText"); }
        }

        [NotNull]
        public string DestText
        {
            get { return _model.DestText; }
            private set { _model.DestText = value; OnChange("DestText"); }
        }

        [NotNull]
        public string ActionText
        {
            get { return _model.ActionText; }
            private set { _model.ActionText = value; OnChange("ActionText"); }
        }

        [NotNull]
        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            private set { _model.WindowTitle = value; OnChange("WindowTitle"); }
        }

        public Visibility AbortButtonVisibility
        {
            get { return _model.AbortButtonVisibility; }
            private set { _model.AbortButtonVisibility = value; OnChange("AbortButtonVisibility"); }
        }

        public double ProgressBarValue
        {
            get { return _model.ProgressBarValue; }
            set { _model.ProgressBarValue = value; OnChange("ProgressBarValue"); }
        }

        public double MaximumValue
        {
            get { return _model.MaximumValue; }
            set { _model.MaximumValue = value; UpdateFields(); OnChange("MaximumValue"); }
        }

        [NotNull]
        private string Action
        {
            get { return _model.Action; }
        }

        [NotNull]
        private string SourcePath
        {
            get { return _model.SourcePath; }
        }

        [NotNull]
        private string DestPath
        {
            get { return _model.DestPath; }
        }

        private ArchiveProgressFormModel.CalcTypeEnum CalcType
        {
            get { return _model.CalcType; }
        }

        /// <summary>
        /// Interval in milliseconds for the System.Timers.Timer, so DoEvents is called about ten
        /// times a second.
        /// </summary>
        private static int TimerInterval
        {
            get { return 100; }
        }

        [NotNull]
        private Timer Timer
        {
            get { return _model.Timer; }
            set { _model.Timer = value; }
        }

        /// <summary>
        /// Set as soon as the abort button is clicked, before the question is answered, so it stays
        /// true even when the user answers no.
        /// </summary>
        public bool SilentAbort { get; private set; }

        [NotNull]
        public string ObjectType
        {
            get { return _model.ObjectType; }
            set { _model.ObjectType = value; }
        }

        [NotNull]
        public string CurrentObject
        {
            private get { return _model.CurrentObj; }
            set { _model.CurrentObj = value; }
        }

        public double Denominator
        {
            private get { return _model.Denom; }
            set { _model.Denom = value; UpdateFields(); }
        }

        public bool Abort
        {
            get { return _model.Abort; }
            set { _model.Abort = value; }
        }

        public int N
        {
            private get { return _model.N; }
            set
            {
                // Under UseBoth the per-item Numerator is reset to zero before the new item number
                // is stored, so the next item's partial progress starts from nothing.
                if (CalcType == ArchiveProgressFormModel.CalcTypeEnum.UseBoth)
                {
                    _model.Numer = 0;
                }
                _model.N = value; UpdateFields();
            }
        }

        public int Numerator
        {
            private get { return _model.Numer; }
            set { _model.Numer = value; UpdateFields(); }
        }


        #region Constructor/Destructor

        public ArchiveProgressFormPresenter([NotNull] ArchiveProgressFormModel model)
            : base(model)
        {
            AbortButtonVisibility = System.Windows.Visibility.Visible;

            Timer = new Timer { Interval = TimerInterval };
            Timer.Elapsed += timerTick;
        }

        ~ArchiveProgressFormPresenter()
        {
            Timer.Dispose();
        }

        #endregion

        /// <summary>
        /// Builds the title and texts once before the window is drawn; unlike UpdateFields, it
        /// shows the generic processing text while ObjectType is empty.
        /// </summary>
        public override void Initialized()
        {
            // We want to put it together before we actually drawing our window so we have a
            // correct title

            WindowTitle = (Action.Length > 0)
                              ? RS.DATATRANSFER_N_OF_M(Action, ObjectType, N, MaximumValue)
                              : RS.IXRERIO_PLEASE_WAIT;

            SourceText = SourcePath;

            DestText = DestPath;

            ActionText = ((ObjectType.Length == 0)
                              ? RS.IXRERIO_PROCESSING
                              : String.Format("{0}: {1}", ObjectType, CurrentObject));

            Timer.Start();
        }

        public void CompleteProgressBar()
        {
            // Fills the bar by setting it to MaximumValue, then stops and disposes the timer so no
            // further ticks call DoEvents.
            ProgressBarValue = MaximumValue;
            Timer.Stop();
            Timer.Dispose();
        }

        public void UpdateFields()
        {
            // Pumping happens before the texts are rebuilt and is skipped once Abort is set.
            if (!Abort && DoEvents != null)
            {
                DoEvents();
            }

            WindowTitle = ((Action.Length > 0)
                              ? RS.DATATRANSFER_N_OF_M(Action, ObjectType, N, MaximumValue)
                              : RS.IXRERIO_PLEASE_WAIT);

            SourceText = SourcePath;

            DestText = DestPath;

            ActionText = String.Format("{0}: {1}", ObjectType, CurrentObject);

            // A zero MaximumValue matters to every mode except UseNumDemonOnly, and a zero
            // Denominator to every mode except UseNMOnly; either case leaves the bar at 0 instead
            // of dividing by zero.
            if ((MaximumValue.Equals(0) && CalcType != ArchiveProgressFormModel.CalcTypeEnum.UseNumDemonOnly)
                || (Denominator.Equals(0) && CalcType != ArchiveProgressFormModel.CalcTypeEnum.UseNMOnly))
            {
                ProgressBarValue = 0;
                return;
            }

            switch (CalcType)
            {
                case ArchiveProgressFormModel.CalcTypeEnum.UseNMOnly:
                    // Percent of items finished before the current one: N 3 of MaximumValue 4
                    // gives (2 * 100) / 4 = 50. The checked multiply throws OverflowException if
                    // the int product overflows.
                    ProgressBarValue = checked((N - 1) * 100) / MaximumValue;
                    break;
                case ArchiveProgressFormModel.CalcTypeEnum.UseNumDemonOnly:
                    // Percent within one item: Numerator 30 over Denominator 120 gives 3000 / 120
                    // = 25.
                    ProgressBarValue = checked(Numerator * 100) / Denominator;
                    break;
                case ArchiveProgressFormModel.CalcTypeEnum.UseBoth:
                    // Adds the current item's partial percent to the whole items done, then
                    // divides by the item count: Numerator 50, Denominator 100, N 2, MaximumValue
                    // 4 gives (50 + 100) / 4 = 37.5.
                    ProgressBarValue = checked((Numerator * 100 / Denominator) + ((N - 1) * 100)) / MaximumValue;
                    break;
            }
        }

        public void AbortClick()
        {
            SilentAbort = true;
            AskYesNoQuestion(RS.DATATRANSFER_ABORT_CURRENT_OPERATION, OnQuestionAnswered);
        }

        private void OnQuestionAnswered(bool yes)
        {
            // A no answer returns early and leaves the operation running with the button still
            // shown.
            if (!yes)
            {
                return;
            }
            Abort = true;
            AbortButtonVisibility = System.Windows.Visibility.Hidden;
            Timer.Stop();
        }

        private void timerTick(object sender, EventArgs e)
        {
            if (!Abort && DoEvents != null)
            {
                DoEvents();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer lives on the model; the tick handler is unhooked here and the model is
                // disposed afterwards.
                Timer.Elapsed -= timerTick;
                _model.Dispose();
            }
        }

        #endregion
    }
}
