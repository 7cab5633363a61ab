/*
 * Builds the rows of a document list for an XactAdapter of DocumentModel. A row is inflated only
 * when no recycled view is given; its child views are kept in a ViewHolder stored in the row's
 * Tag, and each bind writes the current position into the holder through IPositionable. Every
 * row's more button shares the single click listener passed to the constructor.
 */
using System;
using Android.Views;
using Android.Widget;
using Shared.Project.Documents;
using Shared.Res;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.Documents
{
    public class ReportsViewInflater : IAdapterViewInflater
    {
        private readonly View.IOnClickListener _moreClickedListener;

        public ReportsViewInflater(View.IOnClickListener onMoreClicked)
        {
            _moreClickedListener = onMoreClicked;
        }

        public View InflateView(int pos, BaseAdapter adapter, LayoutInflater inflater, View convertView, ViewGroup parent)
        {
            var xactAdapter = adapter as XactAdapter<DocumentModel>;
            // Any adapter of another type throws instead of being bound.
            if (!(adapter is XactAdapter<DocumentModel>))
            {
                throw new Exception("Expected adapter of type XactAdapter<ReportModel>...");
            }

            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.document_list_item, null);

                var viewHolder = new ViewHolder();
                viewHolder.Name = convertView.FindViewById<TextView>(Resource.Id.documentName);
                viewHolder.Date = convertView.FindViewById<TextView>(Resource.Id.documentDate);
                viewHolder.MoreBtn = convertView.FindViewById<ImageButton>(Resource.Id.moreBtn);
                // An unfocusable button lets the list row itself still receive item clicks.
                viewHolder.MoreBtn.Focusable = false;
                viewHolder.MoreBtn.FocusableInTouchMode = false;
                viewHolder.MoreBtn.SetOnClickListener(_moreClickedListener);
                convertView.Tag = viewHolder;
            }
            // The holder comes from the Tag set on first inflation, both for new and recycled
            // views.
            var holder = convertView.Tag as ViewHolder;

            var document = xactAdapter[pos];

            // Position is rewritten on every bind because a recycled view can move to another row.
            holder.Position = pos;
            holder.Name.Text = document.Description;
            // Shows the created label followed by the document date's short date and short time
            // strings.
            holder.Date.Text = $"{RS.LBL_CREATED} {document.Date.ToShortDateString()} {document.Date.ToShortTimeString()}";
            return convertView;
        }

        public class ViewHolder : Java.Lang.Object, IPositionable
        {
            public int Position { get; set; }
            public TextView Name { get; set; }
            public TextView Date { get; set; }
            public ImageButton MoreBtn { get; set; }
        }
    }
}
