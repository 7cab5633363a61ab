/*
 * Edits report text with a company header smart editor and opening and closing statement controls,
 * all driven by a ReportTextPresenter held in DataContext. Presenter events open modal dialogs
 * (company header smart list, statement smart list, RTF editor, an EBRCB smart list) and a yes/no
 * message box. The company header editor is editable when the presenter is not read-only; this is
 * applied in Initialize if the editor is already loaded, or once on its first Loaded otherwise,
 * covering either order. The company header dialog window is kept in a property whose setter hooks
 * its Closed event to the presenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data.SmartListRows;
using Ixrerio.UI.Global;
using Ixrerio.UI.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.UI.Proj;
using Core.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.UI.WPF;
using Core.MP.VelmeRo;
using Ixrerio.MP.Global.Model;
using Core.MP.Model;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for ReportText.xaml
    /// </summary>
    public partial class ReportText : ControlBase, IViewControl<ReportTextPresenter, ReportTextModel>
    {
        #region Fields

        /// <summary>
        /// Holds the most recent company header dialog, so cleanup can unhook the presenter's
        /// Closed handler from it.
        /// </summary>
        private Window _companyHeaderSLDialogWindow;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ReportText class.
        /// </summary>
        public ReportText()
        {
            // Standard WPF code
            this.InitializeComponent();
            // A one-shot handler that covers the editor loading after Initialize has already run.
            _companyHeaderSmartEditor.Loaded += OnInitialCompanyHeaderLoad;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The presenter is read from DataContext, so only the presenter currently set there is
        /// unhooked.
        /// </summary>
        public override void CleanUpControl()
        {
            // Destroy the RTF control
            _openingStatement.CleanUpControl();
            _closingStatement.CleanUpControl();

            // Unhook MVP logistics
            ReportTextPresenter presenter = this.DataContext as ReportTextPresenter;
            if (presenter != null)
            {
                presenter.OpenCompanyHeaderSmartList -= OpenCompanyHeaderSmartList;
                presenter.ShowStatementSmartList -= ShowStatementSmartList;
                presenter.ShowRtfEditor -= ShowRtfEditor;
                presenter.ShowEBRCBSmartList -= ShowEBRCBSL;
                presenter.ShowYesNo -= OnShowYesNo;

                // The window is null until the company header smart list has been opened at least
                // once.
                if (CompanyHeaderSLDialogWindow != null)
                {
                    CompanyHeaderSLDialogWindow.Closed -= presenter.OnCompanyHeaderSLDialogClosed;
                }
            }

            base.CleanUpControl();
        }

        /// <summary>
        /// Detaches itself so it runs only once; if DataContext holds no presenter yet, editability
        /// is left alone for Initialize to set.
        /// </summary>
        private void OnInitialCompanyHeaderLoad(object s, EventArgs e)
        {
            _companyHeaderSmartEditor.Loaded -= OnInitialCompanyHeaderLoad;
            var vm = this.DataContext as ReportTextPresenter;
            if (vm != null)
            {
                _companyHeaderSmartEditor.IsEditable = !vm.IsReadOnly;
            }
        }

        /// <summary>
        /// Handlers are attached and DataContext is set before presenter.Initialized is called, so
        /// anything the presenter raises from there reaches this view.
        /// </summary>
        public void Initialize(ReportTextPresenter presenter)
        {
            presenter.OpenCompanyHeaderSmartList += OpenCompanyHeaderSmartList;
            presenter.ShowStatementSmartList += ShowStatementSmartList;
            presenter.ShowRtfEditor += ShowRtfEditor;
            presenter.ShowEBRCBSmartList += ShowEBRCBSL;
            presenter.ShowYesNo += OnShowYesNo;

            DataContext = presenter;
            if (_companyHeaderSmartEditor.IsLoaded)
            {
                _companyHeaderSmartEditor.IsEditable = !presenter.IsReadOnly;
            }
            presenter.Initialized();
        }

        /// <summary>
        /// Does nothing when DataContext is not a ReportTextPresenter; otherwise it reloads data,
        /// then refreshes.
        /// </summary>
        public void Refresh()
        {
            var vm = this.DataContext as ReportTextPresenter;
            if (vm != null)
            {
                vm.ReloadData();
                vm.Refresh();
            }
        }

        /// <summary>
        /// Shown modally and owned by this control, so the call blocks until the dialog closes.
        /// </summary>
        private void ShowEBRCBSL(EBRCBDocSLPresenter ebrcbDocSlPresenter)
        {
            EBRCBDocSLView _ebrcdVew = new EBRCBDocSLView();
            _ebrcdVew.Initialize(ebrcbDocSlPresenter);
            _ebrcdVew.SetOwner(this);
            _ebrcdVew.ShowDialog();
        }

        private void ShowRtfEditor(RtfEditorDialogPresenter rtfPresenter)
        {
            // The dialog title comes from the resource string RS.STATEMENT.
            var dialog = new RtfEditorDialogView { Title = RS.STATEMENT };
            dialog.Initialize(rtfPresenter);
            dialog.SetOwner(this);
            dialog.ShowDialog();
        }

        private void ShowStatementSmartList(ModelStatementSLDialogPresenter statementSlPresenter)
        {
            var dialog = new ModelStatementSLDialogView();
            dialog.Initialize(statementSlPresenter);
            dialog.SetOwner(this);
            dialog.ShowDialog();
        }
        #endregion

        #region Properties

        /// <summary>
        /// The private setter ignores the same instance, so one window never gets the Closed
        /// handler twice. A non-null window is hooked only if DataContext holds a presenter at that
        /// moment.
        /// </summary>
        public Window CompanyHeaderSLDialogWindow
        {
            get { return this._companyHeaderSLDialogWindow; }
            private set
            {
                if (this._companyHeaderSLDialogWindow == value) return;
                this._companyHeaderSLDialogWindow = value;
                if (this._companyHeaderSLDialogWindow != null)
                {
                    var vm = this.DataContext as ReportTextPresenter;
                    if (vm != null)
                    {
                        this._companyHeaderSLDialogWindow.Closed += vm.OnCompanyHeaderSLDialogClosed;
                    }
                    
                }
            }
        }
        #endregion

        private void OpenCompanyHeaderSmartList(CompanyHeaderSLViewModel companyHeaderViewModel)
        {
            // The window is assigned through the property before ShowDialog blocks, so the
            // presenter's Closed handler is in place when it closes. The dialog is 500 by 350 with
            // the company header title.
            CompanyHeaderSLDialogWindow
                = this.CreateSmartListDialog<CompanyHeaderPagedSLView, CompanyHeaderSLViewModel, CompanyHeaderPagedSlRow>(
                    companyHeaderViewModel, 500, 350, RS.COMPANY_HEADER);
            CompanyHeaderSLDialogWindow.ShowDialog();
        }

        /// <summary>
        /// Passes the message and callback through; the answer arrives later through the callback,
        /// not as a return value.
        /// </summary>
        private void OnShowYesNo(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.YesNoQuestion(this, message, callback);
        }

        public bool SetFocus(object arg)
        {
            // Returns whether the company header editor actually took focus.
            return _companyHeaderSmartEditor.Focus();
        }
    }
}
