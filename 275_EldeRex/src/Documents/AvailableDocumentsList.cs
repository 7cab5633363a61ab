/*
 * Shows the available documents in a ListView and reports taps to a parent through a callback.
 * OnFinishInflate makes this view the list's click listener and gives the list an adapter. That
 * adapter uses AvailableReportsViewInflater, which builds or reuses each row and fills it with the
 * element's description. SetAvailableDocumentsList feeds data to the adapter, so it relies on
 * inflation having finished first.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using EldeRex.AndroidShared.Adapters;
using Ixrerio.Data.NetworkingModels;
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace EldeRex.Documents
{
    /// <summary>
    /// This view container contains a list of reports available for the current estimate. When a
    /// selection is made from the list an event is invoked to which the parent should subscribe.
    /// </summary>
    public class AvailableDocumentsList : FrameLayout, AdapterView.IOnItemClickListener
    {
        private XactAdapter<DocumentListElement> _adapter;
        /// <summary>
        /// Set by the parent to receive the tapped element; a tap with no subscriber is ignored.
        /// </summary>
        public Action<DocumentListElement> AvailableDocumentSelected;


        public AvailableDocumentsList(Context context ) : base(context) { }
        public AvailableDocumentsList(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Constructor the Xamarin runtime uses when wrapping an existing Java object.
        /// </summary>
        protected AvailableDocumentsList(IntPtr doNotUse, JniHandleOwnership transfer) : base(doNotUse, transfer) { }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            var list = FindViewById<ListView>(Resource.Id.list_view);
            list.OnItemClickListener = this;
            var inflater = new AvailableReportsViewInflater();
            _adapter = new XactAdapter<DocumentListElement>(Context, inflater);
            list.Adapter = _adapter;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The clicked position indexes straight into the adapter, the same index the inflater
            // used to build that row.
            AvailableDocumentSelected?.Invoke(_adapter[position]);
        }

        /// <summary>
        /// Sets the collection of avaialble reports for this estimate to this list. 
        /// </summary>
        /// <param name="reports">The collection of avaialble reports for this estimate</param>
        public void SetAvailableDocumentsList(IEnumerable<DocumentListElement> reports)
        {
            // Wraps the given sequence in a Java list before handing it to the adapter.
            _adapter.SetData(new Android.Runtime.JavaList<DocumentListElement>(reports), true);
        }
    }

    public class AvailableReportsViewInflater : IAdapterViewInflater
    {
        public View InflateView(int pos, BaseAdapter adapter, LayoutInflater inflater, View convertView, ViewGroup parent)
        {
            // Only this exact generic adapter type is accepted, because the row's data is read
            // through its indexer below.
            if (!(adapter is XactAdapter<DocumentListElement>))
                throw new Exception("Expected adapter of type XactAdapter<ReportsListElement>...");

            ViewHolder tag;

            // With no recycled row, a new one is inflated and its text view is cached in a
            // ViewHolder stored in the row's Tag. Recycled rows reuse that holder and skip the
            // lookup.
            if (convertView == null)
            {
                tag = new ViewHolder();

                convertView = inflater.Inflate(Resource.Layout.available_document_item_view, null);
                tag.ReportName = convertView.FindViewById<TextView>(Resource.Id.available_document_name);
                convertView.Tag = tag;
            }
            else
            {
                tag = convertView.Tag as ViewHolder;
            }

            DocumentListElement report = ((XactAdapter<DocumentListElement>)adapter)[pos];
            tag.ReportName.Text = report.Description;
            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in a view's Tag, which holds a Java
        /// object.
        /// </summary>
        public class ViewHolder : Java.Lang.Object
        {
            public TextView ReportName { get; set; }
        }
    }
}
