using System;
using System.Threading.Tasks;
using Core.Analytics.Windows;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using System.Windows.Input;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    /// <summary>
    /// An action allowing to print a project
    /// If action possible, create the action item
    /// </summary>
    public class PrintAction : BaseActionBarAction
    {
        /// <summary>
        /// Action to show print form view on screen
        /// </summary>
        public Action<PrintFormPresenter> OpenPrintFormView
        {
            get;
            set;
        }

        /// <summary>
        /// Get estimate delegate
        /// </summary>
        public Func<ProjectGridRow, Task<EstData>> GetEstimate;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        /// <param name="xm8State">Application state</param>
        public PrintAction(
            ActionItemPresenter actionItemPresenter,
            IXm8State xm8State)
        {
            Init(actionItemPresenter, xm8State);
        }

        /// <summary>
        /// Creates the new action item
        /// </summary>
        /// <param name="actionItems">Action items</param>
        /// <returns>The created action item</returns>
        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            return actionItems.CreateNewActionItem(
              Low.Model.ActionFlags.SingleAction | Low.Model.ActionFlags.Unique,
              "print",
              Core.Data.Res.RS.PRINT,
              ActionItemSelected,
              "printBtn",
              shortCutKey: Key.P);
        }

        /// <summary>
        /// The Print action item is selected
        /// </summary>
        public async override void ActionItemSelected()
        {
            // The view delegate is copied first so a later change to the property cannot null it
            // between the check and its use.
            var openPrintForms = OpenPrintFormView;
            if (openPrintForms == null)
                return;

            if (!this.CanPerformSingleSelectionAction())
                return;

            // Index zero is taken directly; the single-selection check above is what keeps this
            // from being an empty list.
            var selectedProject = this.GetSelectedItems?.Invoke()[0];
            var estimateTask = this.GetEstimate?.Invoke(selectedProject);
            if (estimateTask == null)
                return;

            // Because this is an async void handler, an exception from the awaited estimate is not
            // returned to the caller.
            EstData estData = await estimateTask;

            // The estimate's CloseXSSCache is handed to the print form so the cache can be closed
            // when the form is done.
            var printForm = ReportsPresenter.BuildPrintFormPresenter(new PrintFormModel(estData, false), estData.CloseXSSCache);
            printForm.OnSuccess(openPrintForms);
        }
    }
}
