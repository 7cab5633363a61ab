/*
 * Edits the current project's report text: the company header code and the opening and closing
 * statements. LoadData copies these from the report text model into the views and enables the
 * statement fields only when the model allows modifying statements; SaveData writes them back.
 * Three tappable rows open the company header list or a model statement list, and each dialog's
 * change event calls LoadData to redisplay the model. Statement dialog listeners are detached in
 * OnPause and reattached in OnResume and LoadData. A header list that is visible at pause is
 * dismissed and shown again on resume.
 */
using Android.OS;
using Android.Views;
using Shared.Res;
using Shared.Project;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared;
using Shared.Logging;

namespace EldeRex.Documents.ReportText
{
    public class ReportTextFragment : BaseEditProjectFragment, VelroFenTextViewListener
    {
        public const string FragmentTag = "EldeRex.insuredinfo.ReportTextFragment";

        private const string HeaderListDialogKey = "EldeRex.insuredinfo.ReportTextFragment.HeaderListFragment";
        private const string OpeningStatementDialogKey = "EldeRex.insuredinfo.ReportTextFragment.OpeningStatementDialog";
        private const string ClosingStatementDialogKey = "EldeRex.insuredinfo.ReportTextFragment.ClosingStatementDialog";

        View _view;
        XactEditText _openingStatementEdit;
        XactEditText _closingStatementEdit;
        XactTextView _companyHeader;
        XactTextView _openingStmt;
        XactTextView _closingStmt;

        CompanyHeaderListFragment _headerlistFragment;
        ModelStatementListFragment _openingStatementDialog;
        ModelStatementListFragment _closingStatementDialog;

        /// <summary>
        /// Records whether the header list was visible at pause, so OnResume can show it again.
        /// </summary>
        bool _headerListShowing;
        /// <summary>
        /// The header code as stored, indicator included. SaveData passes this value rather than
        /// the displayed text.
        /// </summary>
        private string _companyHeaderCode;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_reporttext, container, false);
            _companyHeader = _view.FindViewById<XactTextView>(Resource.Id.last_name_view);
            _companyHeader.Title = RS.LBL_HEADER;
            _companyHeader.Text = RS.ADD_COMPANY_HEADER;
            // Each of the three rows gets this fragment as its listener, so taps arrive in
            // OnClick.
            _companyHeader.SetListener(this);
            _openingStmt = _view.FindViewById<XactTextView>(Resource.Id.company_view);
            _openingStmt.Title = RS.OPENING_STATEMENT;
            _openingStmt.Text = RS.ADD_EDIT_STMT;
            _openingStmt.SetListener(this);
            _openingStatementEdit = _view.FindViewById<XactEditText>(Resource.Id.opening_statement_textview);
            _closingStmt = _view.FindViewById<XactTextView>(Resource.Id.print_address_block_view);
            _closingStmt.Title = RS.CLOSING_STATEMENT;
            _closingStmt.Text = RS.ADD_EDIT_STMT;
            _closingStmt.SetListener(this);
            _closingStatementEdit = _view.FindViewById<XactEditText>(Resource.Id.closing_statement_textview);

            // An existing header list dialog is looked up by its tag before a new one is created.
            _headerlistFragment = FragmentManager.FindFragmentByTag("EldeRex.insuredinfo.CompanyHeaderListFragment") as CompanyHeaderListFragment
                ?? CompanyHeaderListFragment.Create();
            // A header change reloads every view from the model.
            _headerlistFragment.HeaderChanged += LoadData;

            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();
            AttachModelStatementDialogListeners();
            // Reshows the header list that OnPause dismissed.
            if (_headerListShowing)
                CompanyHeaderButtonClickHandler();
        }

        public override void OnPause()
        {
            DetachModelStatementDialogListeners();
            // The header list is dismissed while the fragment is paused, and its visibility is
            // recorded for OnResume.
            if (_headerlistFragment.IsVisible)
            {
                _headerListShowing = true;
                _headerlistFragment.Dismiss();
            }
            else
                _headerListShowing = false;
            base.OnPause();
        }

        public override void OnStart()
        {
            base.OnStart();
            // Page entry is logged in OnStart and page exit in OnStop.
            NavigationLogger.EnteredPage(NavigationPage.ReportText);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.ReportText);
        }

        protected override void LoadData()
        {
            ProjectModel project = ModelManager.CurrentProjectModel;
            // The same flag decides whether the statement dialogs get an Add button and whether
            // the statement fields are editable. Dialogs that already exist keep the Add setting
            // they were created with.
            var canModifyModelStatements = project.ReportText.CanModifyStatements;
            CreateModelStatementDialogsIfNeeded(canModifyModelStatements);
            // Attaching here covers dialogs created by the call just above. Attach detaches first,
            // so repeated loads leave one handler per dialog.
            AttachModelStatementDialogListeners();
            _companyHeaderCode = project.ReportText.CompanyHeaderCode;
            // The indicator is stripped only for display; the raw code stays in
            // _companyHeaderCode.
            _companyHeader.Text = ReportTextModel.RemoveCustomItemIndicator(_companyHeaderCode);
            _openingStatementEdit.Text = project.ReportText.OpeningStatement;
            _closingStatementEdit.Text = project.ReportText.ClosingStatement;

            if (!canModifyModelStatements)
            {
                // Hints are blanked when the fields are read-only, so no placeholder text shows.
                _openingStatementEdit.EditText.Hint = "";
                _closingStatementEdit.EditText.Hint = "";
            }
            _openingStatementEdit.Enabled = canModifyModelStatements;
            _closingStatementEdit.Enabled = canModifyModelStatements;
        } 

        public override void SaveData()
        {
            // Skipped until OnCreateView has built the views.
            if (_view != null)
            {
                ReportTextModel reportTextModel = ModelManager.CurrentProjectModel.ReportText;
                // The header is set through SetCurrentCompanyHeader with the stored code, while
                // the statements are assigned directly from the edit fields.
                reportTextModel.SetCurrentCompanyHeader(_companyHeaderCode);
                reportTextModel.OpeningStatement = _openingStatementEdit.Text;
                reportTextModel.ClosingStatement = _closingStatementEdit.Text;
            }
        }

        public override string Tag { get { return FragmentTag; } }
        public override string Title { get { return RS.LBL_REPORT_TEXT_TITLE; } }
        public override int ContentDescriptionResId { get { return Resource.String.ReportText; } }

        private void CreateModelStatementDialogsIfNeeded(bool showAddButton)
        {
            _openingStatementDialog = GetModelStatementDialog(ModelStatementId.OPENING, showAddButton);
            _closingStatementDialog = GetModelStatementDialog(ModelStatementId.CLOSING, showAddButton);
        }

        private ModelStatementListFragment GetModelStatementDialog(int statementId, bool showAddButton)
        {
            // Returns the cached dialog for that id and creates it only on first use. Any id other
            // than OPENING uses the closing slot.
            ModelStatementListFragment dialog = statementId == ModelStatementId.OPENING ? _openingStatementDialog : _closingStatementDialog;
            if (dialog == null)
            {
                dialog = ModelStatementListFragment.Create(statementId, showAddButton);
            }
            return dialog;
        }

        private void AttachModelStatementDialogListeners()
        {
            // Detaching first stops handlers from piling up, because a C# event accepts the same
            // handler more than once.
            DetachModelStatementDialogListeners();
            if (_openingStatementDialog != null)
                _openingStatementDialog.StatementChanged += LoadData;
            if (_closingStatementDialog != null)
                _closingStatementDialog.StatementChanged += LoadData;
        }

        private void DetachModelStatementDialogListeners()
        {
            if (_openingStatementDialog != null)
                _openingStatementDialog.StatementChanged -= LoadData;
            if (_closingStatementDialog != null)
                _closingStatementDialog.StatementChanged -= LoadData;
        }

        protected void OpeningStatementButtonClickHandler()
        {
            // Both statement dialogs share one fragment tag; which one opens depends only on the
            // row tapped.
            _openingStatementDialog.Show(FragmentManager, ModelStatementListFragment.FRAGMENT_TAG);
        }

        protected void ClosingStatementButtonClickHandler()
        {
            _closingStatementDialog.Show(FragmentManager, ModelStatementListFragment.FRAGMENT_TAG);
        }

        private void CompanyHeaderButtonClickHandler()
        {
            _headerlistFragment.Show(FragmentManager, "EldeRex.insuredinfo.CompanyHeaderListFragment");
        }

        #region VelroFenTextViewListener
        /// <summary>
        /// Taps are routed by comparing the view reference with the three rows; a tap from any
        /// other view is ignored.
        /// </summary>
        public void OnClick(XactTextView view)
        {
            if (view == _openingStmt)
                OpeningStatementButtonClickHandler();
            else if (view == _closingStmt)
                ClosingStatementButtonClickHandler();
            else if (view == _companyHeader)
                CompanyHeaderButtonClickHandler();
        }
        #endregion
    }
}
