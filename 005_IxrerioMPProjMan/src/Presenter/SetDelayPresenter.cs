/*
 * Edits a schedule task's delay in days and hours. Each Days or Hours set writes to the model and
 * raises UpdateSetDelay, and UpdateUI reloads both values from CurrentScheduleTask.Delay without
 * raising it. MoveAllChecked and ApplyToDescendants exclude each other, because setting either one
 * clears the other if it was set. The constructor starts with ApplyToDescendants on, which clears
 * MoveAllChecked.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;

#endregion

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class SetDelayPresenter : Presenter<SetDelayModel>
    {
        /// <summary>
        /// Raised from TimeHasChanged after each Days or Hours set, before the property
        /// notification.
        /// </summary>
        public Action UpdateSetDelay;

        public SetDelayPresenter([NotNull] SetDelayModel model)
            :base(model)
        {
            // Goes through the property setter, so MoveAllChecked is cleared from the start.
            ApplyToDescendants = true;
        }

        public override void Initialized()
        {
            
        }

        public int Days
        {
            get
            {
                return _model.Days;
            }
            set
            {
                _model.Days = value;
                TimeHasChanged();
                OnChange("Days");
            }
        }

        public int Hours
        {
            get
            {
                return _model.Hours;
            }
            set
            {
                _model.Hours = value;
                TimeHasChanged();
                OnChange("Hours");
            }
        }

        public void UpdateUI()
        {
            // Writes the model fields directly, bypassing the Days and Hours setters, so loading
            // the task does not raise UpdateSetDelay.
            _model.Hours = _model.CurrentScheduleTask.Delay.Hours;
            _model.Days = _model.CurrentScheduleTask.Delay.Days;

            //just to update attached data context. no implementation required..
            OnChange("Days");
            OnChange("Hours");
        }

        public bool MoveAllChecked
        {
            get
            {
                return _model.MoveAllChecked;
            }
            set
            {
                _model.MoveAllChecked = value;

                // Clears ApplyToDescendants and notifies only if it was set, which keeps at most
                // one of the two options on.
                if (_model.ApplyToDescendants)
                {
                    _model.ApplyToDescendants = false;

                    OnChange("ApplyToDescendants");
                }

                OnChange("MoveAllChecked");

            }
        }

        public bool ApplyToDescendants
        {
            get
            {
                return _model.ApplyToDescendants;
            }
            set
            {
                _model.ApplyToDescendants = value;

                // Mirrors MoveAllChecked: turning this option on clears MoveAllChecked and
                // notifies only when that value actually changed.
                if (_model.MoveAllChecked)
                {
                    _model.MoveAllChecked = false;

                    OnChange("MoveAllChecked");
                }

                OnChange("ApplyToDescendants");
            }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;

                OnChange("IsReadOnly");
            }
        }

        /// <summary>
        /// Always 0.
        /// </summary>
        public double Minimum { get { return 0; } }

        private void TimeHasChanged()
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            var action = UpdateSetDelay;
            if (action != null)
                action();
        }
    }
}
