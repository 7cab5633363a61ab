/*
 * Shows the current project's company headers in a dialog, ordered by code, with select, edit and
 * delete handlers passed to CompanyListViewInflater for each row. Selecting a row sets it as the
 * current header, raises HeaderChanged and closes the dialog; editing or the add button opens
 * CompanyHeaderEditActivity. The list is rebuilt from the model in Initialize and again in
 * OnResume, so changes made in the edit activity show on return. Saved state records that the list
 * was showing and the position being edited.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using Fragment = Android.Support.V4.App.Fragment;

namespace EldeRex.Documents.ReportText
{
    public class CompanyHeaderListFragment : XactDialogFragment
    {
        public delegate void HeaderChangedHandler();

        /// <summary>
        /// Raised after a header is chosen, just before the dialog is dismissed.
        /// </summary>
        public event HeaderChangedHandler HeaderChanged;

        private const string HeaderListDialogIsShowingKey = ".HeaderListIsShowing";
        private const string EditDialogIsShowingKey = ".EditDialogIsShowing";
        private const string EditDialogKey = ".EditDialog";
        private const string EditingPositionKey = ".EditingPosition";
        private const string ViewInflaterKey = ".ViewInflater";
        private const string CompanyHeaderListTitle = ".CompanyHeaderListTitle";

        public const string FRAGMENT_TAG = "EldeRex.insuredinfo.CompanyHeaderListFragment";
        
        private XactAdapter<CompanyHeaderData> _adapter;
        private ListView _listView;
        private CompanyListViewInflater _viewInflater;
        
        /// <summary>
        /// Position of the row last sent to editing; -1 means none, and it is saved and restored
        /// with the instance state.
        /// </summary>
        private int _editingPos = -1;

        public CompanyHeaderListFragment() : base(Resource.Layout.dialog_list_no_title, RS.LBL_COMPANY_HEADER, RS.DONE, RS.ADD){ }

        public static CompanyHeaderListFragment Create()
        {
            var companyHeaderListFragment = new CompanyHeaderListFragment();
            return companyHeaderListFragment;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            if (savedInstanceState != null)
            {
                OnRestoreSavedState(savedInstanceState);
            }

            view.FindViewById<TextView>(Android.Resource.Id.Empty).Text =RS.LBL_COMPANYHEADER_LIST_EMPTY;
            // Keeps the list open when the add button starts the edit activity.
            DismissOnNegativeButton = false;
            _viewInflater = new CompanyListViewInflater(Activity, OnSelectHeader, OnEditHeader, OnDeleteHeader);
            _adapter = new XactAdapter<CompanyHeaderData>(Activity, _viewInflater);
            RefreshHeaderList();
            _listView = view.FindViewById<ListView>(Android.Resource.Id.List);
            _listView.Adapter = _adapter;
            _listView.EmptyView = view.FindViewById<TextView>(Android.Resource.Id.Empty);
            var layoutParams = _listView.LayoutParameters; 
            // LayoutParams height is in pixels, so the list is fixed at 300 pixels whatever the
            // screen density.
            layoutParams.Height = 300; 
            _listView.LayoutParameters = layoutParams;
        }

        public override void OnResume()
        {
            base.OnResume();
            RefreshHeaderList();
        }

        public void OnRestoreSavedState(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            if (savedInstanceState != null)
            {
                // The dialog is shown again only if no fragment with this tag exists, so restoring
                // does not create a duplicate.
                if (savedInstanceState.GetBoolean(HeaderListDialogIsShowingKey, false) && FragmentManager.FindFragmentByTag(FRAGMENT_TAG) == null)
                {
                    Show(FragmentManager, FRAGMENT_TAG);
                }
                if (savedInstanceState.GetBoolean(EditDialogIsShowingKey, false))
                {
                    _editingPos = savedInstanceState.GetInt(EditingPositionKey);
                }
            }
        }

        public override void OnNegativeButton()
        {
            base.OnNeutralButton();
            var intent = new Intent(Activity,typeof(CompanyHeaderEditActivity));
            Activity.StartActivity(intent);
        }

        private void RefreshHeaderList()
        {
            // Guards calls made before Initialize has created the adapter.
            if (_adapter != null)
            {
                _adapter.Clear(true);
                // Rows are rebuilt from the model each time, ordered by Code, with a single
                // NotifyDataSetChanged at the end.
                foreach (var companyHeader in ModelManager.CurrentProjectModel.ReportText.GetCompanyHeadersForListView().OrderBy(header => header.Code))
                {
                    _adapter.Add(companyHeader, false);
                }
                _adapter.NotifyDataSetChanged();
            }
        }

        private void OnSelectHeader(int pos)
        {
            // pos indexes the adapter's code-ordered list, so its Code identifies the header.
            ModelManager.CurrentProjectModel.ReportText.SetCurrentCompanyHeader(_adapter[pos].Code);
            if (HeaderChanged != null)
            {
                HeaderChanged.Invoke();
            }
            Dismiss();
        }

        private void OnEditHeader(int pos)
        {
            _editingPos = pos;
            var intent = new Intent(Activity,typeof(CompanyHeaderEditActivity));
            // The code extra tells the edit activity to load this header rather than start a new
            // one.
            intent.PutExtra(CompanyHeaderEditActivity.CompanyHeaderCodeKey, _adapter[_editingPos].Code);
            Activity.StartActivity(intent);
        }

        private void OnDeleteHeader(int pos)
        {
            // The header is removed from the model before its row is removed from the adapter.
            ModelManager.CurrentProjectModel.ReportText.DeleteCompanyHeader(_adapter[pos].Code);
            _adapter.Remove(pos, true);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Both flags are always written as true, so a restored instance always re-shows the
            // list and reads back _editingPos.
            outState.PutBoolean(HeaderListDialogIsShowingKey, true);
            outState.PutBoolean(EditDialogIsShowingKey, true);
            outState.PutInt(EditingPositionKey, _editingPos);
        }
    }
}
