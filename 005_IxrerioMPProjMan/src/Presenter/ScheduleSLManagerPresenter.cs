/*
 * Loads the schedule items asynchronously and lets the user choose some of them from a smart list.
 * Initialized sets IsBusy and requests Schedule instance data; the callback stores the items,
 * shows them in the list model and clears IsBusy. GetScheduleSLPresenter builds a list presenter
 * on the same model and wires its OK and Cancel buttons. OK sends the names of the selected rows
 * to SchedulesSelected and closes with a true result; Cancel closes with false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.ProjMan.Model;
using Core.Data;
using Core.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ScheduleSLManagerPresenter : PresenterDialog<ScheduleSLManagerModel>
    {
        #region Private Data
        /// <summary>
        /// Created once in the constructor and shared with every presenter from
        /// GetScheduleSLPresenter, so OK reads the selection made in that list.
        /// </summary>
        public ScheduleSLModel _slModel;
        private List<InstanceDataSelectionItem> _schedules;
        #endregion

        #region Public Events
        public Action<IEnumerable<String>> SchedulesSelected;
        #endregion

        public ScheduleSLManagerPresenter([NotNull] ScheduleSLManagerModel model)
            : base(model)
        {
            _slModel = new ScheduleSLModel();
        }

        public override void Initialized()
        {
            // Stays true until the asynchronous callback has shown the schedules.
            IsBusy = true;
            _model.Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.Schedule, (items) =>
            {
                Schedules = items.ToList();
                _slModel.ShowSchedules(Schedules);
                IsBusy = false;
            });
        }

        public Color BackgroundColor
        {
            get { return Colors.White; }
        }

        [NotNull]
        public List<InstanceDataSelectionItem> Schedules { get { return _schedules; } set { _schedules = value; } }

        [NotNull]
        public bool IsBusy
        {
            get { return _model.IsBusy; }
            set 
            {
                _model.IsBusy = value;
                OnChange("IsBusy");
            }
        }

        [NotNull]
        public ScheduleSLPresenter GetScheduleSLPresenter()
        {
            // Each call adds a fresh presenter over the same list model and wires its buttons
            // again.
            var scheduleSLPresenter = new ScheduleSLPresenter(_slModel);
            scheduleSLPresenter.CancelButtonClick += presenter_CancelButtonClick;
            scheduleSLPresenter.OkButtonClick += presenter_OkButtonClick;

            return scheduleSLPresenter;
        }

        private void presenter_OkButtonClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            List<String> items = new List<string>();
            foreach (var row in _slModel.GetSelectedRows())
            {
                // Every selected row is cast to ScheduleRow, and only its Name is passed on.
                ScheduleRow schedule = (ScheduleRow)row;
                items.Add(schedule.Name);
            }

            // Subscribers are called even when nothing is selected, and then get an empty list.
            if (SchedulesSelected != null)
                SchedulesSelected(items);

            base.DialogResult = true;
            CloseWindow();
        }

        private void presenter_CancelButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            DialogResult = false;
            CloseWindow();
        }
    }
}
