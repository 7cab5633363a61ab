using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Core.Win32;
using Core.Data;
using Telerik.Windows.Controls.GridView;
using Core.MP.Model;
using Core.UI.WPF;
using Core.UI.Extended;
using Core.UI.Reporting;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model;
using static Ixrerio.Busi.MioPtrXeoptr;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using System.Diagnostics.CodeAnalysis;
using Ixrerio.UI.PrintLib;
using Core.UI;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Global.Presenter.MergeWizard;
using Ixrerio.UI.ProjMergeWizard;
using Ixrerio.Data.Res;
using System.Collections.Generic;
using System.Linq;
using Core.Rpt.Data;
using Core.Sys;
using System;

namespace Ixrerio.UI.Global
{
    public partial class ProjectSmartListView: ControlBase
    {
        ProjectSmartListViewModel _viewModel;
        ObservableCollection<SmartListRow> _projects;
        int _nextProjIndex;

        public ProjectSmartListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches every handler wired in Initialize so the view model no longer holds this view
        /// alive. The merge wizard delegate is cleared by assigning null, because it is set with +=
        /// but removed as a whole. ShowNoteDialog, ShowResultDialog and SetFilterOnUIThread are not
        /// detached here.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_viewModel != null)
            {
                _viewModel.DisplayProjectInfo -= DisplayProjectInfo;
                _viewModel.DisplaySeriousError -= DisplaySeriousErrorMessage;
                _viewModel.DisplayWarning -= DisplayWarningMessage;
                _viewModel.InfoMessage -= DisplayInfoMessage;
                _viewModel.DisplayYesNoQuestion -= DisplayYesNoMessage;
                _viewModel.PrintPreviewMenuClick -= PrintPreviewHandler;
                _viewModel.ExcelMenuClick -= ExportToExcel;
                _viewModel.ShowMergeWizardView = null;
                _viewModel.OpenProjectFilterSL -= OpenProjectFilterSL;
                _viewModel.ResetColumns -= ResetSLColumns;
                _viewModel.ShowNotes -= PrintNotesReport;
                _viewModel.Encrypt -= Encrypt;
                _viewModel.PrintMenuClick -= PrintSLHandler;
                _viewModel.Decrypt -= Decrypt;
                _viewModel.AskMappingQuestion -= OnAskMappingQuestion;
                _viewModel.ShowPropertyMapSaveForm -= OnShowPropertyMapSaveForm;
                _viewModel.LaunchPasswordDialog = null;
            }
        }

        /// <summary>
        /// Must run before any view model event fires; it sets the binding source and wires every
        /// dialog request to this view. Calling it twice without CleanUpControl in between
        /// subscribes each handler twice.
        /// </summary>
        public void Initialize(ProjectSmartListViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            _viewModel.DisplayProjectInfo += DisplayProjectInfo;
            _viewModel.DisplaySeriousError += DisplaySeriousErrorMessage;
            _viewModel.DisplayWarning += DisplayWarningMessage;
            _viewModel.InfoMessage += DisplayInfoMessage;
            _viewModel.DisplayYesNoQuestion += DisplayYesNoMessage;
            _viewModel.PrintPreviewMenuClick += PrintPreviewHandler;
            _viewModel.ExcelMenuClick += ExportToExcel;
            _viewModel.ShowMergeWizardView += ShowMergeWizard;
            _viewModel.OpenProjectFilterSL += OpenProjectFilterSL;
            _viewModel.ShowNoteDialog += OnShowNotes;
            _viewModel.ShowResultDialog += OnShowRoofRequestResult; 
            _viewModel.ResetColumns += ResetSLColumns;
            // Filter updates are posted to this control's dispatcher so a background caller never
            // touches bound collections directly.
            _viewModel.SetFilterOnUIThread = (action) => Dispatcher.BeginInvoke(action);
            _viewModel.ShowNotes += PrintNotesReport;
            _viewModel.Decrypt += Decrypt;
            _viewModel.Encrypt += Encrypt;
            _viewModel.PrintMenuClick += PrintSLHandler;
            _viewModel.AskMappingQuestion += OnAskMappingQuestion;
            _viewModel.ShowPropertyMapSaveForm += OnShowPropertyMapSaveForm;
            _viewModel.LaunchPasswordDialog = ShowPasswordDialog;
        }

        /// <summary>
        /// Open in XA asks for the password when no fresh ticket is held; as the Control Center's
        /// own dialog (JalterelView), off the UI thread the call is re-entered on the dispatcher.
        /// </summary>
        private void ShowPasswordDialog(Action<bool, string> onComplete)
        {
            if (Dispatcher.CheckAccess())
            {
                PasswordDialogView passwordDialog = new PasswordDialogView
                {
                    OnClose = onComplete
                };
                passwordDialog.SetOwnerControl(this);
                passwordDialog.Show();
            }
            else
            {
                Action act = () => ShowPasswordDialog(onComplete);
                Dispatcher.Invoke(act);
            }
        }

        /// <summary>
        /// The mapping program runs only on Yes; any other answer does nothing.
        /// </summary>
        private void OnAskMappingQuestion(string message,int  cvtType)
        {
            MessageBoxNew.YesNoQuestion(this, message, delegate (Result result, MessageBoxModel model)
            {
                if (result == Result.Yes)
                {
                    _viewModel.RunMapProgram(cvtType);
                }
            });
        }

        private void OnShowPropertyMapSaveForm(ObservableCollection<IPagedSmartListRow> selectedProjects ,int cvtType, string trgName, string trgPath)
        {
            // The form is disposed when the block exits, so its TargetName and TargetPath are read
            // inside the block.
            using (PropertyMapSaveForm form = new PropertyMapSaveForm())
            {
                form.Initialize(trgName, trgPath);
                if(form.ShowDialog() == DialogResult.OK)
                {
                    _viewModel.CvtOneAddressMappingData(selectedProjects, cvtType, form.TargetName, form.TargetPath);
                }
            }
        }

        private void ShowMergeWizard(MergeWizardPresenter mergePres)
        {
            var mergeWizardView = new MergeWizardView();
            mergeWizardView.Initialize(mergePres);
            // These handlers are removed again in MergeWizardClosed so the wizard holds no
            // reference to this view after closing.
            mergeWizardView.ShowProjectSmartList += ShowProjectSmartListFromMergeWizard;
            mergeWizardView.SetOwner(this);
            mergeWizardView.Closed += MergeWizardClosed;
            mergeWizardView.ShowDialog();
        }

        private void MergeWizardClosed(object sender, EventArgs e)
        {
            MergeWizardView view = sender as MergeWizardView;
            if (view != null)
            {
                view.Closed -= MergeWizardClosed;
                view.ShowProjectSmartList -= ShowProjectSmartListFromMergeWizard;
            }
        }

        private static void ShowProjectSmartListFromMergeWizard(MergeWizardView ownerWindow, ProjectSmartListDialogPresenter presenter)
        {
            var dialog = new ProjectSmartListDialogView
            {
                Owner = ownerWindow
            };
            dialog.Initialize(presenter);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Stores the rows and resets the cursor so GetNextEstData hands the report one estimate
        /// per call, in list order.
        /// </summary>
        private void PrintNotesReport(ObservableCollection<SmartListRow> projects, string reportName)
        {
            _projects = projects;
            _nextProjIndex = 0;

            PrintLibUI.GenerateReportMultipleEstimates(GetNextEstData, reportName, null, true, true,
                                                       PrintFormat.Print, Win32Window, "", false, null);
        }

        /// <summary>
        /// Callback for the multi-estimate report. Returns null once every row has been used, which
        /// ends the sequence. The estimate is captured through a lambda, so result stays null
        /// unless GetEstimate invokes its callback before it returns.
        /// </summary>
        private void GetNextEstData(out EstData estData)
        {
            EstData result = null;

            if (_nextProjIndex < _projects.Count)
            {
                // The index advances even when no estimate is produced, so each row is requested
                // at most once.
                _viewModel.GetEstimate(_projects[_nextProjIndex++],
                                       ed => result = ed);
            }

            estData = result;
        }

        static void Encrypt(IXm8State xm8State)
        {
#if false // The Encrypt form is in no part of the tree.
            using (var form = new Encrypt())
            {
                form.Initialize(xm8State);
                ((FormBase)form).ShowDialog();
            }
#endif

        }

        /// <summary>
        /// The previous profile is restored in finally, so it comes back even if initializing or
        /// showing the dialog throws.
        /// </summary>
        private void Decrypt(string originalProfile, List<EstimateKeyItem> keys, OdtCpye odtCpye, IXm8State xm8State)
        {
#if false // The Decrypt form is in no part of the tree; the profile is still restored.
            using (var form = new Decrypt())
            {
                try
                {
                    form.Initialize(keys, odtCpye, xm8State);
                    ((FormBase)form).ShowDialog();
                }
                finally
                {
#endif
                    _viewModel.RestoreProfile(originalProfile);
#if false
                }
            }
#endif
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Replaces language text after the base initialization has built the control tree.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Looked up by name from the current template on every access, so it is null until a
        /// template containing "_smartList" has been applied.
        /// </summary>
        private PagedSmartList SmartList { get { return _templateControl.GetTemplateChildByName("_smartList") as PagedSmartList; } }

        private void ResetSLColumns()
        {
            var tsl = SmartList;
            if (tsl != null)
            {
                tsl.OnRestoreDefaults();
            }
        }

        void ExportToExcel(object sender, EventArgs eventArgs)
        {
            var tsl = _templateControl.GetTemplateChildByName("_smartList") as PagedSmartList;
            if (tsl == null)
            {
                return;
            }

            SLGridUtils.SendToExcel(tsl.GridView);
        }

        /// <summary>
        /// Returns null when no list is present. Otherwise it returns whatever SendToPDF gives
        /// back; returnTempFile is passed through to it. A wait indicator shows while the output is
        /// produced.
        /// </summary>
        string DoPrint(bool preview, bool returnTempFile)
        {
            var tsl = SmartList;
            if (tsl == null)
            {
                return null;
            }

            string result;
            using (new WaitIndicator())
            {
                // No search criteria as of yet but perhaps in the future
                string[] searchResults = new string[] { string.Empty };

                // Setup the New Estimate Print View
                var gvCtrlPrint = new SLPrinting
                {
                    SecondaryView = null,
                    GridView = tsl.GridView
                };

                // retrieve a PDF
                result = gvCtrlPrint.SendToPDF(searchResults, "FIX THIS NAME", !preview, returnTempFile);
            }

            return result;
        }

        void PrintPreviewHandler(object sender, EventArgs e)
        {
            PrintPreview();
        }

        void PrintSLHandler(object sender, EventArgs e)
        {
            PrintSL();
        }


        public virtual void PrintPreview()
        {
            DoPrint(true);
        }

        public virtual void PrintSL()
        {
            DoPrint(false);
        }

        public string PrintPDFToFile()
        {
            return DoPrint(false, true);
        }

        /// <summary>
        /// Prints or previews without asking for a temporary file path.
        /// </summary>
        public void DoPrint(bool preview)
        {
            DoPrint(preview, false);
        }

        public void RowDoubleClick(RowEventArgs args)
        {
        }

        protected void DisplayWarningMessage(string msg)
        {
             MessageBoxNew.Warning(this, msg);
        }

        protected void DisplaySeriousErrorMessage(string errorMessage)
        {
            MessageBoxNew.SeriousError(this, errorMessage);
        }

        protected void DisplayInfoMessage(string message, string detail, string showAgainText, MessageBoxModel.MessageBoxDialogClosed messageBoxDialogClosed)
        {
            MessageBoxNew.Info(this, message, detail, showAgainText, messageBoxDialogClosed);
        }



        public void DisplayYesNoMessage(string msg, Action<Result> callback)
        {
            MessageBoxNew.YesNoQuestion(this, msg, delegate(Result result, MessageBoxModel model)
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }
        void OnShowNotes(RoofRequestNotePresenter presenter)
        {
            var dialog = new RoofRequestNoteDialog();
            dialog.Initialize(presenter);
            dialog.InitializeCtrl();
            dialog.SetOwnerControl(this);
            dialog.ShowDialog();
        }

        public void OnShowRoofRequestResult([NotNull]MultAdmDLImportLogPresenter presenter)
        {
            var dialog = new MultAdmDLImportLogView();
            dialog.Initialize(presenter);
            dialog.SetOwnerControl(this);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Not wired to any view model event in this class.
        /// </summary>
        void _presenter_ShowResultDialog(MultAdmDLImportLogPresenter logPresenter)
        {
            var dialog = new MultAdmDLImportLogView();
            dialog.Initialize(logPresenter);
            dialog.ShowDialog();
        }

        void DisplayProjectInfo(EstimateInfoDialogPresenter presenter)
        {
            var dialog = new EstimateInfoDialogView();
            dialog.Initialize(presenter);
            dialog.SetOwner(this);
            dialog.ShowDialog();
        }

        void OpenProjectFilterSL(ProjFilterSLPresenter filterDialogPresenter)
        {
            var dialog = new ProjFilterSLView();
            dialog.Initialize(filterDialogPresenter);
            dialog.SetOwnerControl(this);
            dialog.ShowDialog();
        }
    }
}
