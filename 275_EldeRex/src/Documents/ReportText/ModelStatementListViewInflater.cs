using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Utilities;
using Core.Interface.ITables;
using Jalterel.Core.Project;
using Shared.Data;
using Shared.Project;
using Shared.Res;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace EldeRex.Documents.ReportText
{
    /// <summary>
    /// Generic Object to handle populating a ListView without using its XactAdapter.  XactAdapter uses a Generic VelroFenAdapterViewDataObject
    /// which includes a Code and a Description.  You can not extend that, because List is sealed since it is generic?  
    /// Anyway, Long story short, if you want a ListView that uses an xml file that only defines certain fields just create a new
    /// custom AdapterViewInflater object that can be called from the XactAdapter.
    /// 
    /// Object to populate a single View that belongs to the ModelStatementListFragment's ListView shown when you press
    /// the opening or closing statement button in Report text
    /// </summary>
    public class ModelStatementListViewInflater : Java.Lang.Object, IAdapterViewInflater, View.IOnClickListener
    {
        public class ViewHolder : Java.Lang.Object, IPositionable
        {
            public int Position { get; set; }

            public TextView ModelName { get; set; }

            public ImageButton EditBtn { get; set; }

            public ImageButton DeleteBtn { get; set; }
        }
        /// <summary>
        /// Not used in this class.
        /// </summary>
        private const string DELETE_LISTENER_KEY = ".DeleteListener";

        /// <summary>
        /// Optional; a row tap does nothing when this is null.
        /// </summary>
        private readonly PositionClickDelegate _onSelect;

        private PositionalOnClickListener _editListener;
        private PositionalOnClickListener _deleteListener;

        /// <summary>
        /// Create new ModelStatementListViewInflater object that is called from an XactAdapter to populate a ListView
        /// </summary>
        /// <param name="context">Activity Context - you probably want getActivity</param>
        /// <param name="onSelect">OnClick method to perform when a model statement list (ListView) item is selected</param>
        /// <param name="onEdit">OnClick method to perform when the edit button is pressed on an item</param>
        /// <param name="onDelete">OnClick method to perform when the delete button is pressed on an item</param>
        public ModelStatementListViewInflater(Context context, PositionClickDelegate onSelect, PositionClickDelegate onEdit,
            PositionClickDelegate onDelete)
        {
            _onSelect = onSelect;
            _editListener = new PositionalOnClickListener(context, null, onEdit);
            // Delete goes through a confirmation message before onDelete runs; edit has none and
            // runs straight away.
            _deleteListener = new PositionalOnClickListener(context, RS.MSG_CONFIRM_REMOVE_MODEL_STATEMENT, onDelete);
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
            // Rows are plain statement names, so the adapter must hold strings.
            var xactAdapter = adapter as XactAdapter<string>;
            if (xactAdapter == null)
                throw new System.Exception("Expected adapter of type XactAdapter<string>...");

            ViewHolder holder;

            // Listeners are attached only once, when a row is created; recycled rows keep them and
            // only Position and text are refreshed.
            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = inflater.Inflate(Resource.Layout.row_item_model_statements, null);
                holder.ModelName = (TextView)convertView.FindViewById(Resource.Id.model_name);
                holder.EditBtn = (ImageButton)convertView.FindViewById(Resource.Id.btn_edit);
                holder.DeleteBtn = (ImageButton)convertView.FindViewById(Resource.Id.btn_delete);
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
            // before.
            holder.Position = pos;
            // Shows the stored name as is, indicator included, unlike the edit dialog, which
            // removes it.
            holder.ModelName.Text = xactAdapter[pos];

            // Edit and delete are shown only with the create right, the same right that decides
            // the custom indicator in the edit dialog.
            ViewStates canModify = GlobalXm8StateWrapper.Xm8State.IsAvailable(AvailableEnum.ModifyModelOpeningStatement) ?
                ViewStates.Visible : ViewStates.Gone;
            holder.EditBtn.Visibility = canModify;
            holder.DeleteBtn.Visibility = canModify;

            return convertView;
        }

        public void OnClick(View v)
        {
            // Uses the holder's current position, since the row may have been recycled.
            if (_onSelect != null)
                _onSelect(((ViewHolder)v.Tag).Position);
        }
    }
}
