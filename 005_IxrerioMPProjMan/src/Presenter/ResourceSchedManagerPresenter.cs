/*
 * Supplies the resource dialog with a smart list of the resource's scheduled days, and opens a
 * schedule editor for a chosen row. The list model is built from the resource and schedule-days
 * documents passed in through the model. Its view button builds a ScheduleEditPresenter for the
 * first selected row and hands it to ShowScheduleEditView.
 */
using System;
using System.Linq;
using Core.Sys;
using Core.MP.Presenter;
using Ixrerio.MP.ProjMan.Model;
using Core.MP.Model;
using Core.Data;
using Ixrerio.Data;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ResourceSchedManagerPresenter : PresenterDialog<ResourceSchedManagerModel>
    {
        /// <summary>
        /// A public delegate field that the view assigns; it is invoked only when it is set.
        /// </summary>
        public Action<ScheduleEditPresenter> ShowScheduleEditView;

        public ResourceSchedManagerPresenter([NotNull]ResourceSchedManagerModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        public SmartListPresenter CreateResourceSchedulingSLPresenter()
        {
            var model = new ResourceSchedModel(_model.SchedResDoc, _model.ScheduleDaysDoc);
            var slPresenter = new SmartListPresenter(model, false);
            slPresenter.ViewButtonClick += ViewButtonClickEvent;
            return slPresenter;
        }

        private void ViewButtonClickEvent([NotNull] object sender, [NotNull] EventArgs e)
        {
            // A non-null argument is cast to SelectedRowEventArg and throws InvalidCastException
            // if it is another type. An empty selection, or a first row that is not a
            // ResourceSchedRow, returns without opening anything.
            if (e != null)
            {
                var row = ((SelectedRowEventArg) e).Rows.FirstOrDefault() as ResourceSchedRow;
                if (row == null)
                    return;
                var model = new ScheduleEditModel(_model.Xm8State, ScheduleMode.Schedule, true, row.Schedule);
                var newSchedulePresenter = new ScheduleEditPresenter(model);
                var handler = ShowScheduleEditView;
                if (handler != null)
                    handler(newSchedulePresenter);
            }
        }
    }
}
