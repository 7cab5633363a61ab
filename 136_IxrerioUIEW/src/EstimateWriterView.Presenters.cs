/*
 * Extension methods that let presenter code open dialogs and message boxes over the estimate
 * writer window. Most follow one sequence: create the view, hand it its presenter or view model,
 * make the estimate window its owner, then ShowDialog, which blocks until the window closes. The
 * calculator, damage evaluation and vendor invoice windows use Show instead and return
 * immediately. The question helpers turn message box results into booleans for callbacks,
 * OpenImportOptions reports completion through a one-shot close handler, and ShowSaveAsDialog
 * wraps the platform save file dialog and can hand back an opened stream.
 */
using System;
using System.IO;
using System.Windows;
using Core.Data;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.Data.Contact;
using Ixrerio.MP.EW;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.Proj.ViewModel;
using Core.MP.Presenter;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.UI.Low;
using Ixrerio.UI.Proj;
using Ixrerio.UI.WorkOrder;
using Core.UI.Extended;

namespace Ixrerio.UI.EW
{
    /// <summary>
    /// Every method takes the estimate writer view as the owner, so dialogs appear modal to, or
    /// parented by, that window.
    /// </summary>
    public static class EstimateWriterViewExtenstions
        {
        public static void ShowMessage(this UI.EW.EstimateWriterView ewv, String text, String caption)
            {
            MessageBoxNew.InfoWithCaption(ewv, text, caption, null);
            }

        public static void OpenUnderWritingCheckListView(this UI.EW.EstimateWriterView ewv, UnderwritingChecklistFormPresenter presenter)
            {
            Proj.UnderwritingChecklistFormView checkList = new Ixrerio.UI.Proj.UnderwritingChecklistFormView();
            checkList.Initialize(presenter);
            checkList.SetOwnerControl(ewv);
            checkList.ShowDialog();
            }

        public static void OpenPaymentTrackerGroupByView([NotNull]this UI.EW.EstimateWriterView ewv, [NotNull] PaymentTrackerGroupByPresenter presenter)
            {
            UI.PaymentTracker.GroupByView checkList = new Ixrerio.UI.PaymentTracker.GroupByView();
            checkList.Initialize(presenter);
            checkList.SetOwnerControl(ewv);
            checkList.ShowDialog();
            }

        public static void OpenPaymentTrackerView([NotNull]this UI.EW.EstimateWriterView ewv, [NotNull] PaymentTrackerFormPresenter presenter)
            {
            UI.PaymentTracker.PaymentTrackerFormView checkList = new Ixrerio.UI.PaymentTracker.PaymentTrackerFormView();
            checkList.Initialize(presenter);
            checkList.SetOwnerControl(ewv);
            checkList.ShowDialog();
            }

        public static void OpenWorkOrderSmartList(this UI.EW.EstimateWriterView ewv, WorkOrderSLPresenter presenter)
            {
            WorkOrderSLView workOrderSLView = new WorkOrderSLView();
            workOrderSLView.Initialize(presenter);
            workOrderSLView.SetOwnerControl(ewv);
            workOrderSLView.ShowDialog();
            }

        /// <summary>
        /// Here the presenter is passed to ShowDialog as well as to Initialize.
        /// </summary>
        public static void OpenSaveAs(this UI.EW.EstimateWriterView ewv, SaveAsPresenter presenter)
            {
            SaveAsView view = new Ixrerio.UI.Low.SaveAsView();
            view.Initialize(presenter);
            view.SetOwnerControl(ewv);
            view.ShowDialog(presenter);
            }

        public static void OpenPrepareEstimateReprice(this UI.EW.EstimateWriterView ewv, PrepareEstimateRepricePresenter presenter)
            {
            Ixrerio.UI.EWD.PrepareEstimateRepriceView prepareEstimateRepriceView = new Ixrerio.UI.EWD.PrepareEstimateRepriceView();
            prepareEstimateRepriceView.Initialize(presenter);
            prepareEstimateRepriceView.SetOwnerControl(ewv);
            prepareEstimateRepriceView.ShowDialog();
            }

        public static void OpenCopyFromProject(this UI.EW.EstimateWriterView ewv, CopyFromProjectPresenter presenter)
            {
            CopyFromProjectView view = new CopyFromProjectView();
            view.Initialize(presenter);
            view.SetOwnerControl(ewv);
            view.ShowDialog();
            }

        /// <summary>
        /// Owner is set before Initialize here, the reverse of most other methods in this class.
        /// </summary>
        public static void OnShowSaveSnapshot(this UI.EW.EstimateWriterView ewv, SaveSnapshotPresenter presenter)
            {
            SaveSnapshotView view = new SaveSnapshotView();
            view.SetOwnerControl(ewv);
            view.Initialize(presenter);
            view.ShowDialog();
            }

        public static void OnShowSnapshotSmartlist(this UI.EW.EstimateWriterView ewv, SnapshotSLPresenter presenter)
            {
            SnapshotSLView view = new SnapshotSLView();
            view.SetOwnerControl(ewv);
            view.Initialize(presenter);
            view.ShowDialog();
            }

        public static void OpenImageViewer(this UI.EW.EstimateWriterView ewv, ImageViewerControlPresenter presenter)
            {
            ImageViewerControlView view = new Ixrerio.UI.Proj.ImageViewerControlView();
            view.Initialize(presenter);
            view.SetOwnerControl(ewv);
            view.ShowDialog();
            }

        public static void OnShowEstimateSaveOptions(this UI.EW.EstimateWriterView ewv, EstimateSaveOptionsPresenter estimateSaveOptionsPresenter)
            {
            Ixrerio.UI.EWD.EstimateSaveOptions view = new Ixrerio.UI.EWD.EstimateSaveOptions();
            view.Initialize(estimateSaveOptionsPresenter);
            view.SetOwnerControl(ewv);
            view.ShowDialog();
            }

        public static void OpenAboutWindow(this EstimateWriterView ewv, AboutPresenter presenter)
            {
            AboutDialog about = new AboutDialog();
            about.Initialize(presenter);
            about.SetOwnerControl(ewv);
            about.ShowDialog();
            }

        public static void OnShowEmailVendorItems(this UI.EW.EstimateWriterView ewv, EmailVendorItemsDialogPresenter presenter)
            {
            UI.EWD.EmailVendorItemsDialog view = new Ixrerio.UI.EWD.EmailVendorItemsDialog();
            view.Initialize(presenter);
            view.SetOwnerControl(ewv);
            view.ShowDialog();
            }

        /// <summary>
        /// The callback gets true only for Result.Yes; every other result becomes false.
        /// </summary>
        public static void ShowYesNo(this UI.EW.EstimateWriterView ewv, String question, [NotNull] Action<Boolean> callback)
            {
            Core.UI.MessageBoxNew.YesNoQuestion(ewv, question, (result, model) => callback(result == Result.Yes));
            }

        /// <summary>
        /// The Result is forwarded unchanged, so the caller can tell Cancel apart from No.
        /// </summary>
        public static void ShowYesNoCancel(this UI.EW.EstimateWriterView ewv, String question, [NotNull] Action<Result> callback)
            {
            Core.UI.MessageBoxNew.YesNoCancelQuestion(ewv, question, (result, model) => callback(result));
            }

        /// <summary>
        /// The second callback argument is the show-again checkbox state read from the box's model,
        /// reported whatever button was pressed.
        /// </summary>
        public static void ShowYesNoWithShowAgain(this UI.EW.EstimateWriterView ewv, String question, String showAgainText, [NotNull] Action<Boolean, Boolean> callback)
            {
            Core.UI.MessageBoxNew.YesNoQuestionWithShowAgain(ewv, question, showAgainText, (result, model) => callback(result == Result.Yes, model.IsShowAgainChecked));
            }

        /// <summary>
        /// No Initialize call; the view model reaches the view only through ShowDialog.
        /// </summary>
        public static  void OpenCollaborationLog(this UI.EW.EstimateWriterView ewv, CollaborationImportViewModel viewModel)
            {
            UI.EWD.XactContents.Collaboration.CollaborationImportView view = new Ixrerio.UI.EWD.XactContents.Collaboration.CollaborationImportView();
            view.SetOwnerControl(ewv);
            view.ShowDialog(viewModel);
            }

        /// <summary>
        /// onComplete is annotated as possibly null and is handed to SysAction.RunAction together
        /// with the presenter once the import window closes.
        /// </summary>
        public static void OpenImportOptions(this UI.EW.EstimateWriterView ewv, [NotNull]ImportOptionsPresenter presenter, [CanBeNull]Action<ImportOptionsPresenter> onComplete)
            {
            // Declared as null first so the lambda below can refer to itself and unsubscribe.
            Presenter<ImportOptionsModel>.ClosedAction closeEvent = null;
            closeEvent = (model) =>
                {
                // Removing the handler on its first run keeps onComplete from running again on a
                // later close of the same presenter.
                presenter.WindowClosedEvent -= closeEvent;
                SysAction.RunAction(onComplete, presenter);
                };
            // Subscribed before ShowDialog, because the close event is raised while the modal loop
            // is still running.
            presenter.WindowClosedEvent += closeEvent;
            Ixrerio.UI.EWD.ImportInventory view = new Ixrerio.UI.EWD.ImportInventory();
            view.SetOwnerControl(ewv);
            view.ShowDialog(presenter);
            }

        public static void OnShowRoofRequestResult(this UI.EW.EstimateWriterView ewv, MultAdmDLImportLogPresenter presenter)
            {
            Ixrerio.UI.Global.MultAdmDLImportLogView view = new Ixrerio.UI.Global.MultAdmDLImportLogView();
            view.Initialize(presenter);
            view.SetOwnerControl(ewv);
            view.ShowDialog();
            }

        public static void OnShowRoofRequestNote(this UI.EW.EstimateWriterView ewv, RoofRequestNotePresenter presenter)
            {
            UI.Global.RoofRequestNoteDialog view = new Ixrerio.UI.Global.RoofRequestNoteDialog();
            view.Initialize(presenter);
            // This dialog needs InitializeCtrl after Initialize and before it is shown.
            view.InitializeCtrl();
            view.SetOwnerControl(ewv);
            view.ShowDialog();
            }

        /// <summary>
        /// Non-modal: Show returns at once, so the caller continues while the calculator stays
        /// open.
        /// </summary>
        public static void OpenCalculatorView(this UI.EW.EstimateWriterView ewv, PopupCalculatorPresenter presenter)
            {
            PopupCalculatorView view = new Core.UI.Extended.PopupCalculatorView();
            view.Initialize(presenter);
            view.SetOwnerControl((UIElement)ewv);
            view.Show();
            }

        public static void OpenDamageEvalAndDepr(this UI.EW.EstimateWriterView ewv, DamageEvalAndDeprPresenter presenter)
            {
            UI.VendorInvoice.DamageEvalAndDeprView view = new Ixrerio.UI.VendorInvoice.DamageEvalAndDeprView();
            view.Initialize(presenter);
            // The view is passed as a UIElement to SetOwnerControl, as in the other Show-based
            // methods.
            view.SetOwnerControl((UIElement)ewv);
            view.Show();
            }

        public static void OpenVendorInvoice(this UI.EW.EstimateWriterView ewv, VendorInvoiceSLDialogPresenter presenter)
            {
            UI.VendorInvoice.VendorInvoiceSLDialogView view = new Ixrerio.UI.VendorInvoice.VendorInvoiceSLDialogView();
            view.Initialize(presenter);
            view.SetOwnerControl((UIElement)ewv);
            view.Show();
            // After the non-modal Show, OnOpened is invoked directly with null sender and
            // arguments.
            view.OnOpened(null, null);
            }

        /// <summary>
        /// Copies the path check, overwrite prompt, name, extension and filter from args into the
        /// dialog, and writes the results back into the same args object.
        /// </summary>
        public static void ShowSaveAsDialog(this UI.EW.EstimateWriterView ewv, SaveAsArgs args, Action<SaveAsArgs> oncomplete)
            {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.CheckPathExists = args.CheckPathExists;
            saveFileDialog.OverwritePrompt = args.OverwritePrompt;
            saveFileDialog.FileName = args.FileName;
            saveFileDialog.DefaultExt = args.DefaultExt;
            saveFileDialog.Filter = args.Filter;
            // ShowDialog returns a nullable bool; on cancel it is false and oncomplete is never
            // called, so the caller hears nothing.
            Boolean? result = saveFileDialog.ShowDialog();
            if (result.Value && oncomplete != null)
                {
                // FileName is replaced with the full path the user chose.
                args.FileName = saveFileDialog.FileName;
                if (args.ReturnStream)
                    {
                    try
                        {
                        // OpenFile creates a read-write stream for the chosen file; the callback
                        // receives it through args and is responsible for closing it.
                        args.FileStream = saveFileDialog.OpenFile();
                        }
                    catch (Exception ex)
                        {
                        // Only an IOException produces the file-in-use message; other exception
                        // types show nothing. In both cases FileStream keeps its earlier value.
                        if (ex is IOException)
                            ewv.ShowMessage(Ixrerio.Data.Res.RS.FILE_IN_USE(saveFileDialog.SafeFileName), Core.Data.Res.RS.ERROR);
                        }
                    }
                // Runs even when opening the stream failed, so callers that asked for a stream
                // must check args.FileStream before using it.
                oncomplete(args);
                }
            }
        }
}
