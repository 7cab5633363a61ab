using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Runtime;

namespace EldeRex.AndroidShared.Adapters
{
    public partial class XactAdapter<T> : BaseAdapter
    {
        /// <summary>
        /// Supplies the replacement list when Refresh is called.
        /// </summary>
        public delegate JavaList<T> RefreshDataDelegate();

        private Context _context;
        private LayoutInflater _layoutInflater;
        private JavaList<T> _data;

        /// <summary>
        /// Starts with an empty list, so Count is 0 until data is added or set.
        /// </summary>
        public XactAdapter(Context context, IAdapterViewInflater inflater)
            => Init(context, new JavaList<T>(), inflater);

        #region init

        private void Init(Context context, JavaList<T> data, IAdapterViewInflater inflater)
        {
            _context = context;
            _data = data;
            _layoutInflater = LayoutInflater.From(_context);
            ViewInflater = inflater;
        }

        #endregion

        /// <summary>
        /// Empties out the existing Data.
        /// This method DOES NOT 'refresh' data
        /// </summary>
        /// <param name="notify">Optional flag to notify the adapter that a data change has occurred</param>
        public void Clear(bool notify = true)
        {
            _data.Clear();
            if (notify)
            {
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// .Clear(), then sets the Data source to the new passed in data set.
        /// This method DOES NOT 'refresh' data
        /// </summary>
        public void SetData(JavaList<T> data, bool notify = true)
        {
            // The old list, unless it is the new one, is emptied before the reference is swapped. A
            // list passed to an earlier SetData, or returned by OnDataRefresh, is emptied for its
            // other holders too.
            if (!ReferenceEquals(_data, data))
                _data.Clear();
            _data = data;
            if (notify)
            {
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Calls/refreshes data model back by the instantiating class.
        /// This is used as a call back to refresh data in the sub item
        /// </summary>
        public void Refresh(bool notify = true)
        {
            // With no OnDataRefresh set, Refresh does nothing and does not notify.
            if (OnDataRefresh == null)
                return;

            // The returned list becomes the backing store itself, so later changes to it show up
            // here.
            _data = OnDataRefresh();
            if (notify)
            {
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Convenience method for this.Insert(obj, this.Count)
        /// </summary>
        public void Add(T data, bool notify = true)
            => Insert(data, Count, notify);


        /// <summary>
        /// Inserts a piece of data at a position
        /// </summary>
        public void Insert(T data, int pos, bool notify = true)
        {
            // Positions past the end append. Negative positions insert at the front, so Insert(x,
            // -5) puts x at index 0.
            if (pos >= Count)
                _data.Add(data);
            else
            {
                if (pos < 0)
                    pos = 0;

                _data.Insert(pos, data);
            }

            if (notify)
            {
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Removes a vielding item from the current data model
        /// </summary>
        public T Remove(int pos, bool notify = true)
        {
            // An out-of-range position returns default(T) and does not notify.
            if (pos < 0 || pos >= Count)
                return default;

            var d = _data[pos];
            _data.RemoveAt(pos);

            if (notify)
            {
                NotifyDataSetChanged();
            }

            return d;
        }

        /// <summary>
        /// Removes a yielding item from the current data model
        /// </summary>
        public void Remove(T data, bool notify = true)
        {
            int index = _data.IndexOf(data);
            if (index != -1)
                Remove(index, notify);
        }

        /// <summary>
        /// Returns if this adapter contains the specific data item
        /// </summary>
        public bool Contains(T data)
        {
            foreach (T d in _data)
            {
                // This throws if an element is null, since Equals is called on each stored item.
                if (d.Equals(data))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Callers index with this[pos], which returns T without wrapping it in a Java object.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
            => throw new NotSupportedException(
                "This method should not be used... Use [] notation instead");

        /// <summary>
        /// Gets the long id given a specific position
        /// </summary>
        public override long GetItemId(int position)
            => position;

        #region Helpers

        public IAdapterViewInflater ViewInflater { get; set; }

        public RefreshDataDelegate OnDataRefresh { get; set; }

        /// <summary>
        /// Overriden getView view IAdapterViewInflater: for convenience to have the normal letter notation instead of the method routine
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
            => ViewInflater == null
                ? null
                : ViewInflater.InflateView(position, this, _layoutInflater, convertView, parent);

        #endregion

        #region properties

        /// <summary>
        /// Gets the count of our data
        /// </summary>
        public override int Count => _data.Count;

        /// <summary>
        /// Gets or sets the data in the list.
        /// </summary>
        public T this[int pos]
        {
            get
            {
                // Reads out of range return default(T), but the setter does no range check.
                if (pos < 0 || pos >= Count)
                    return default;

                return _data[pos];
            }
            set
            {
                _data[pos] = value;
                // The setter always notifies. It has no notify flag.
                NotifyDataSetChanged();
            }
        }

        #endregion
    }
}
