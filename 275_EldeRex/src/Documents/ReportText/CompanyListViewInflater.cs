using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using EldeRex.AndroidShared.Adapters;
using Shared.Res;
using Shared.Project;
using EldeRex.AndroidShared;
using Shared.Util;
using EldeRex.AndroidShared.Utilities;
using Shared.Data;
using Android.Graphics;

namespace EldeRex.Documents.ReportText
{
    /// <summary>
    /// Generic Object to handle populating a ListView without using its XactAdapter.  XactAdapter uses a Generic VelroFenAdapterViewDataObject
    /// which includes a Code and a Description.  You can not extend that, because List is sealed since it is generic?  
    /// Anyway, Long story short, if you want a ListView that uses an xml file that only defines certain fields just create a new
    /// custom AdapterViewInflater object that can be called from the XactAdapter.
    /// 
    /// Object to populate a single View that belongs to the CompanyHeaderListFragmnet's ListView shown when you press the CompanyHeader button
    /// is the View shown when you select Add/Edit in Report text
    /// </summary>
    public class CompanyListViewInflater : Object, IAdapterViewInflater, View.IOnClickListener
    {
        /// <summary>
        /// Cached on the row view's Tag so a recycled row can be reused without repeating
        /// FindViewById.
        /// </summary>
        public class ViewHolder : Object, IPositionable
        {
            public int Position { get; set; }
            public TextView Code { get; set; }
            public ImageButton EditBtn { get; set; }
            public ImageButton DeleteBtn { get; set; }
        }

        private const string DELETE_LISTENER_KEY = ".DeleteListener";

        private PositionalOnClickListener _editListener;
        private PositionalOnClickListener _deleteListener;

        /// <summary>
        /// Optional; a row tap does nothing when this is null.
        /// </summary>
        private readonly PositionClickDelegate _onSelect ;

        /// <summary>
        /// Create new CompanyListInviter object that is called from an XactAdapter to populate a ListView
        /// </summary>
        /// <param name="context">Activity Context - you probably want getActivity</param>
        /// <param name="onSelect">OnClick method to perform when a company HeaderList (ListView) item is selected</param>
        /// <param name="onEdit">OnClick method to perform when the edit button is pressed on an item</param>
        /// <param name="onDelete">OnClick method to perform when the delete button is pressed on an item</param>
        /// 
        public CompanyListViewInflater(Context context, PositionClickDelegate onSelect, PositionClickDelegate onEdit, PositionClickDelegate onDelete)
        {
            _onSelect = onSelect;
            _editListener = new PositionalOnClickListener(context, null, onEdit);
            // Delete goes through a confirmation message before onDelete runs; edit has none and
            // runs straight away.
            _deleteListener = new PositionalOnClickListener(context, RS.MSG_CONFIRM_REMOVE_COMPANY_HEADER, onDelete);
        }

        /// <summary>
        /// Inflates the view for the current position and returns the inflated view. convertView should
        /// be optionally set to the converted view being recycled, if this is null then the reference
        /// should be initialized.
        /// </summary>
        /// <param name="pos">current position in the list</param>
        /// <param name="adapter">the calling adapter</param>
        /// <param name="inflater">the layout inflater for this activity</param>
        /// <param name="convertView">existing view that may be re-used</param>
        /// <param name="parent">the view group of this call</param>
        public View InflateView(int pos, BaseAdapter adapter, LayoutInflater inflater, View convertView, ViewGroup parent)
        {
            // Rows index into the adapter by position, so any other adapter type fails here rather
            // than later with a bad cast.
            var xactAdapter = adapter as XactAdapter<CompanyHeaderData>;
            if (xactAdapter == null)
                throw new System.Exception("Expected adapter of type XactAdapter<CompanyHeaderData>...");

            ViewHolder holder;

            // Listeners are attached only once, when a row is created; recycled rows keep them and
            // only Position is refreshed below.
            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = inflater.Inflate(Resource.Layout.row_item_companyheader_list, null);
                holder.Code = (TextView)convertView.FindViewById(Resource.Id.code);
                holder.EditBtn = (ImageButton)convertView.FindViewById(Resource.Id.btn_edit);
                holder.DeleteBtn = (ImageButton)convertView.FindViewById(Resource.Id.btn_delete);
                // Tints the delete icon black using SrcIn, so the icon's shape keeps but its color
                // is replaced.
                holder.DeleteBtn.SetColorFilter(Color.Black, PorterDuff.Mode.SrcIn);
                holder.EditBtn.SetOnClickListener(_editListener);
                holder.DeleteBtn.SetOnClickListener(_deleteListener);
                convertView.SetOnClickListener(this); 
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            // Must be set on every bind, because a recycled row still holds the position it had
            // before and a click would act on the wrong item.
            holder.Position = pos;
            holder.Code.Text = ReportTextModel.RemoveCustomItemIndicator(xactAdapter[pos].Code);

            // Checked on every bind, so a change in rights shows up the next time the rows are
            // drawn.
            ViewStates canModify = UserRightsUtil.CanModifyCompanyHeader(ModelManager.CurrentProjectModel.EstimateData) ?
                ViewStates.Visible : ViewStates.Gone;

            holder.EditBtn.Visibility = canModify;
            holder.DeleteBtn.Visibility = canModify;

            return convertView;
        }

        public void OnClick(View v)
        {
            // Uses the holder's current position, not the position at creation, because the view
            // may have been recycled.
            if (_onSelect != null)
                _onSelect(((ViewHolder)v.Tag).Position);
        }
    }
}
