/*
 * Edits one task's percent complete. The value is written through to the task as the user changes
 * it, and the task's manual flag is set while the value differs from the one the model was opened
 * with. Returning to the original value, including by cancelling, restores the task's original
 * manual flag. Saving checks milestones, which may only be 0 or 100 percent, and reports a
 * rejected value through NotifyInfo.
 */
using System;
using System.Globalization;
using Core.Sys;

using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class PercentCompletePresenter : Presenter<PercentCompleteModel>
    {
        #region Actions

        public Action PercentChanged;

        public Action<string> NotifyInfo;

        #endregion

        #region Properties

        [NotNull]
        public ScheduleListRow ScheduleListRow
        {
            get { return _model.ScheduleListRow; }
        }

        /// <summary>
        /// Null while the task holds its original value; otherwise it holds the task's manual flag
        /// as it was before the first edit.
        /// </summary>
        private bool? _originalManualPercentComplete;

        public int PercentComplete
        {
            get { return _model.PercentComplete; }
            set
            {
                // The model always takes the new value. The task itself is written when the
                // value differs from the original. Going back to the original restores the task's
                // original value and manual flag.
                _model.PercentComplete = value;

                // Example: the original is 40 with the manual flag false. Setting 60 saves false
                // and writes 60 with the flag true. Setting 40 again writes 40, restores false and
                // clears the saved flag. Setting 40 with no earlier edit writes nothing to the
                // task.
                var task = _model.ScheduleListRow.ScheduleTask;

                // if the user is setting the value in the edit, update the ScheduleListRow ScheduleTask
                if (_model.PercentComplete != _model.OriginalPercentComplete)
                {
                    // The flag is captured only on the first edit, so later edits keep the true
                    // original rather than the true set by the previous edit.
                    if (_originalManualPercentComplete == null)
                    {
                        _originalManualPercentComplete = task.ManualPercentComplete;
                    }
                    task.PercentComplete = value;
                    task.ManualPercentComplete = true;
                }
                else if (_originalManualPercentComplete != null)
                {
                    task.PercentComplete = value;
                    task.ManualPercentComplete = _originalManualPercentComplete.Value;
                    _originalManualPercentComplete = null;
                }

                // Listeners are told on every set, even when the value did not change.
                OnPercentChanged();

                OnChange("PercentComplete");
            }
        }

        [NotNull]
        public string TaskName
        {
            get { return _model.ScheduleListRow.TaskName; }
            set { _model.ScheduleListRow.TaskName = value; }
        }

        [NotNull]
        public string TaskId
        {
            get
            { 
                
                // Built with the invariant culture as the task label followed by the ID label and
                // ID in parentheses.
                return string.Format(CultureInfo.InvariantCulture, "{0} ({1}: {2})", Ixrerio.Data.Res.RS.GLOBAL_TASK, Ixrerio.Data.Res.RS.GLOBAL_ID, _model.ScheduleListRow.ScheduleTask.ID);
            }
            
        }

        [NotNull]
        public string ScheduleName
        {
            get { return _model.ScheduleListRow.ScheduleTask.ScheduleName; }
            set { _model.ScheduleListRow.ScheduleTask.ScheduleName = value; }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }

            set { _model.IsReadOnly = value; }
        }

        #endregion

        #region Constructors

        public PercentCompletePresenter([NotNull]PercentCompleteModel model)
            : base(model)
        {
        }

        #endregion

        #region Public Methods

        public override void Initialized()
        {

        }

        public bool SavePercentComplete()
        {
            // if the user is changing this value from the edit the ManualPercentComplete should be set to true.
            if (ScheduleListRow.ScheduleTask.Type == "Milestone")
            {
                // a milestone may only be 0 or 100 percent complete
                if (PercentComplete > 0 && PercentComplete < 100)
                {
                    OnNotifyInfo(Ixrerio.Data.Res.RS.MILESTONE_PERCENT_COMLETE);
                    // The setter has already written the value to the task, so returning false
                    // does not undo it; CancelPercentComplete is what puts the original back.
                    return false;
                }

                if (PercentComplete != _model.OriginalPercentComplete)
                {
                    ScheduleListRow.ScheduleTask.ManualPercentComplete = true;
                }

            }

            // Example: a milestone at 50 returns false with the message. At 0 or 100 it returns
            // true, and it is marked manual when the value differs from the original.
            return true;
        }

        public void CancelPercentComplete()
        {
            // The model and the task are both reset to the original value.
            PercentComplete = _model.OriginalPercentComplete;
        }

        #endregion

        #region Notify Actions

        private void OnNotifyInfo([NotNull]string message)
        {
            // Copied to a local so the delegate cannot change between the null check and the call.
            Action<string> action = NotifyInfo;

            if (action != null)
            {
                action(message);
            }
        }

        #endregion

        #region Notify Events

        private void OnPercentChanged()
        {
            Action action = PercentChanged;

            if (action != null)
            {
                action();
            }
        }

        #endregion

        #region Support Methods

        [NotNull]
        public static PercentCompletePresenter CreateNewPercentCompletePresenter([NotNull]ScheduleListRow row, int percent)
        {
            // The percent is handed to the model unchanged; the factory only pairs the model with
            // a new presenter.
            var model = new PercentCompleteModel(row, percent);
            var presenter = new PercentCompletePresenter(model);

            return presenter;
        }

        #endregion
    }
}
