using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Analytics.Windows;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Data;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Windows;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter.ActionBar;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.Data.ProjDoc;
using AnalyticsString = Core.Analytics.Windows.AnalyticsString;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    /// <summary>
    /// An action allowing to export a project.
    /// If action possible, create the action item
    /// </summary>
    public class ExportAction : BaseActionBarAction
    {
        /// <summary>
        /// Action to open a directory browser and retrieve the chosen directory
        /// </summary>
        public Func<string> OpenDirectoryBrowser;

        /// <summary>
        /// Action to display export options window
        /// </summary>
        public Func<ExportOptionsEnum> ShowExportOptions;

        /// <summary>
        /// Action to setup the import/export engine's view logic to connect with the current
        /// window / view: ExportAction.
        /// </summary>
        public Action<XfrEngineViewModel> SetupEngineViewLogic;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        /// <param name="xm8State">Application state</param>
        public ExportAction(ActionItemPresenter actionItemPresenter, IXm8State xm8State)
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
                Low.Model.ActionFlags.Menu | Low.Model.ActionFlags.SingleAction | Low.Model.ActionFlags.Unique | Low.Model.ActionFlags.MultiAction,
                "S",
                Ixrerio.Data.Res.RS.EXPORT,
                ActionItemSelected,
                "exportBtn",
                Key.E);
        }

        /// <summary>
        /// The Export action item is selected
        /// </summary>
        public override void ActionItemSelected()
        {
            var exportOptionAnswer = ShowExportOptions?.Invoke();
            if (exportOptionAnswer.HasValue)
            {
                switch (exportOptionAnswer.Value)
                {
                    case ExportOptionsEnum.Desktop:
                        ExportToDesktop();
                        break;
                    case ExportOptionsEnum.Excel:
                        ExportToExcel();
                        break;
                }
            }
        }

        /// <summary>
        /// Converts a project grid row into a Transfer item / <see cref="XfrItem"/>
        /// </summary>
        /// <param name="row">Project grid row</param>
        /// <returns>Xfr item converted from project grid row</returns>
        private XfrItem ConvertRowToXfrItem(ProjectGridRow row)
        {
            return new XfrItem(dataType: XfrDataType.Project, profileCode: row.ProfileCode, code: row.ProjectCode, desc: row.Name);
        }

        /// <summary>
        /// Export selected project to desktop
        /// </summary>
        private void ExportToDesktop()
        {
            DesktopAnalytics.LogFeatureUsed(AnalyticsString.DesktopNavigationPage.LocalProjectList,
                                            AnalyticsString.ControlCenter.LocalProjectDescriptions.ExportProjectToDesktop);

            // The delegates are copied to locals so that a handler cleared by another thread
            // between the null check and the call cannot cause a null dereference.
            var openDirBrowser = OpenDirectoryBrowser;
            var getSelectedItems = GetSelectedItems;

            if (openDirBrowser == null || getSelectedItems == null)
                return;

            // Either a single or a multiple selection is accepted; with neither allowed, nothing
            // is exported and no directory browser is shown.
            if (!CanPerformSingleSelectionAction()
                && !CanPerformMultiSelectionAction())
                return;

            // The selection and the target folder are captured on the calling thread before the
            // background task starts, because the grid selection and the folder dialog belong to
            // the UI.
            var selection = getSelectedItems().Select(ConvertRowToXfrItem).ToList();
            string path = openDirBrowser();

            Task.Run(() =>
            {
                // A cancelled or empty folder choice skips the transfer, but the UI is still
                // refreshed below.
                if (!path.IsNullOrEmpty())
                {
                    DataTransferManager xfrMgr = new DataTransferManager(Xm8State);

                    // The view hook is attached only for the duration of this transfer and
                    // detached right after, so repeated exports do not stack handlers on the
                    // manager.
                    xfrMgr.SetupEngineViewLogic += SetupEngineViewLogic;

                    // int.MinValue is passed as the instance to retrieve from here; each selected item carries
                    // its own profile code from the grid row.
                    xfrMgr.DoTransfer(instanceToRetrieveFrom: int.MinValue,
                                      transferItems: selection,
                                      action: XfrAction.Export,
                                      destinationType: XfrDestinationType.File,
                                      address: path,
                                      objTblOverride: null,
                                      onComplete: (xfrDataList) =>
                                      {
                                          int count = 0;
                                          string firstCode = string.Empty;

                                          xfrDataList.ToList().ForEach(xData =>
                                          {
                                              // An item with a non-blank Reason is counted as not
                                              // exported; only items with a blank Reason are
                                              // counted.
                                              int exportedItems = xData.AllItems.Count(xfrItem => string.IsNullOrWhiteSpace(xfrItem.Reason));

                                              // The first exported code is kept only so a
                                              // single-project message can name it, for example
                                              // one exported item gives "PROJECT_EXPORTED(code)",
                                              // three give "PROJECTS_EXPORTED(3)".
                                              if (exportedItems > 0 && string.IsNullOrWhiteSpace(firstCode))
                                              {
                                                  firstCode = xData.AllItems.First(xfrItem => string.IsNullOrWhiteSpace(xfrItem.Reason)).Code;
                                              }

                                              count += exportedItems;
                                          });

                                          if (count > 0)
                                          {
                                              var snackbarMessage = count == 1 ? RS.PROJECT_EXPORTED(firstCode) : RS.PROJECTS_EXPORTED(count);

                                              // The completion callback may run off the UI thread,
                                              // so the snackbar is marshalled to the WPF
                                              // dispatcher.
                                              System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                              {
                                                  ShowSnackbar(snackbarMessage);
                                              }));
                                          }
                                      });

                    xfrMgr.SetupEngineViewLogic -= SetupEngineViewLogic;
                }

                // RefreshUI runs whether or not a folder was chosen or anything was exported.
                RefreshUI?.Invoke();
            });
        }

        /// <summary>
        /// Export selected project to excel sheet
        /// </summary>
        private void ExportToExcel()
        {
            DesktopAnalytics.LogFeatureUsed(AnalyticsString.DesktopNavigationPage.LocalProjectList,
                                            AnalyticsString.ControlCenter.LocalProjectDescriptions.ExportProjectToExcel);

            var getSelectedItems = GetSelectedItems;
            if (getSelectedItems == null)
                return;

            // Each selected row is loaded into its own EstData and sent to Excel one at a time; an
            // empty or null selection sends nothing.
            var selectedRows = getSelectedItems();
            if (selectedRows != null)
            {
                foreach (var row in selectedRows)
                {
                    var estData = new EstData(GlobalXm8StateWrapper.Xm8State);
                    string message;
                    GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.SelectDoc(row.ProfileCode, row.ProjectCode, estData.EstimateDoc, false, out message);

                    Ixrerio.Busi.ExcelUtil.SendQuickEntryToExcel(estData, out message);
                }
            }
        }
    }
}
