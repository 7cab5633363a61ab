/*
 * Lists the current project's model statement names in a dialog. Picking one copies its text into
 * the opening or the closing statement, as chosen by the id stored in the arguments. Rows are
 * drawn by ModelStatementListViewInflater through an XactAdapter, whose select, edit and delete
 * callbacks return here with list positions. The negative button opens the edit dialog in add
 * mode. Both add and edit subscribe RefreshList to that dialog's StatementChanged, so the list is
 * rebuilt after a save.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Shared.Project;
using System;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.Documents.ReportText
{
    /// <summary>
    /// Ids passed to Create that decide which report text statement a selection overwrites.
    /// </summary>
    public static class ModelStatementId
    {
        public static int OPENING = 0;
        public static int CLOSING = 1;
    }

    public class ModelStatementListFragment : XactDialogFragment
    {
        public const string FRAGMENT_TAG = "EldeRex.fragments.ModelStatementListFragment";
        public delegate void StatementChangedHandler();

        private const string ModelStatementListIsShowingKey = ".ModelStatementListIsShowing";
        private const string ModelStatementEditIsShowingKey = ".ModelStatementEditIsShowing";
        private const string ModelStatementEditKey = ".ModelStatementEditDialog";
        private const string EditingModelStatementPositionKey = ".EditingModelStatementPosition";
        private const string ViewInflaterKey = ".ViewInflater";
        private const string STATEMENT_ID = ".ModelStatementId";

        private ListView _listView;
        private XactAdapter<string> _adapter;

        private ModelStatementEditFragment _modelStmtEditDialog;
        private ModelStatementListViewInflater _viewInflater;
        /// <summary>
        /// Stays -1 without arguments. A selection then changes neither statement but still raises
        /// StatementChanged and dismisses.
        /// </summary>
        private int _statementId = -1;

        public event StatementChangedHandler StatementChanged;

        /// <summary>
        /// showAddButton decides whether the negative button gets the Add caption or null.
        /// </summary>
        public ModelStatementListFragment(bool showAddButton)
            : base(Resource.Layout.fragment_listview_positive_negative, RS.LBL_MODEL_STATEMENTS, RS.DONE, showAddButton ? RS.ADD : null) { }

        public static ModelStatementListFragment Create(int statementId, bool showAddButton)
        {
            ModelStatementListFragment fragment = new ModelStatementListFragment(showAddButton);
            Bundle args = new Bundle();
            args.PutInt(STATEMENT_ID, statementId);
            fragment.Arguments = args;
            return fragment;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            if (Arguments != null)
            {
                _statementId = Arguments.GetInt(STATEMENT_ID);
            }

            view.FindViewById<TextView>(Android.Resource.Id.Empty).Text = RS.LBL_MODELSTATEMENT_LIST_EMPTY;
            // The negative button acts as Add, so pressing it must leave this list open.
            DismissOnNegativeButton = false;
            _viewInflater = new ModelStatementListViewInflater(Activity, OnSelectStatement, OnEditStatement, OnDeleteStatement);
            _adapter = new XactAdapter<string>(Activity, _viewInflater);
            RefreshList();

            _listView = view.FindViewById<ListView>(Android.Resource.Id.List);
            _listView.Adapter = _adapter;
            _listView.EmptyView = view.FindViewById<TextView>(Android.Resource.Id.Empty);

            ViewGroup.LayoutParams lp = _listView.LayoutParameters;
            // The list height is fixed at 300 pixels.
            lp.Height = 300;
            _listView.LayoutParameters = lp;
        }

        public override void OnNegativeButton()
        {
            // A null name makes Create return an add-mode dialog.
            _modelStmtEditDialog = ModelStatementEditFragment.Create(null);
            _modelStmtEditDialog.StatementChanged += RefreshList;
            _modelStmtEditDialog.Show(FragmentManager, ModelStatementEditFragment.FRAGMENT_TAG);
        }

        private void OnSelectStatement(int pos)
        {
            ReportTextModel reportText = ModelManager.CurrentProjectModel.ReportText;
            // The adapter holds only names, so the statement text is fetched from the model on
            // each selection.
            String modelText = reportText.GetModelStatementText((string)_adapter[pos]);
            if (_statementId == ModelStatementId.OPENING)
            {
                reportText.OpeningStatement = modelText;
            }
            else if (_statementId == ModelStatementId.CLOSING)
            {
                reportText.ClosingStatement = modelText;
            }

            if (StatementChanged != null)
                StatementChanged();

            Dismiss();
        } 

        private void OnEditStatement(int pos)
        {
            _modelStmtEditDialog = ModelStatementEditFragment.Create(_adapter[pos] as string);
            _modelStmtEditDialog.StatementChanged += RefreshList;
            _modelStmtEditDialog.Show(FragmentManager, ModelStatementEditFragment.FRAGMENT_TAG);
        }

        private void OnDeleteStatement(int pos)
        {
            // The model entry is deleted first, and then only that row is removed from the
            // adapter, without rereading the model.
            ModelManager.CurrentProjectModel.ReportText.DeleteModelStatement(_adapter[pos] as string);
            _adapter.Remove(pos, true);
        }

        private void RefreshList()
        {
            // Empties the adapter, re-adds every name from the model, and then calls
            // NotifyDataSetChanged once after the loop.
            _adapter.Clear(true);
            foreach (string name in ModelManager.CurrentProjectModel.ReportText.ModelStatementNames)
            {
                _adapter.Add(name, false);
            }
            _adapter.NotifyDataSetChanged();
        }
    }
}
