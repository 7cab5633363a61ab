/*
 * A RecyclerView adapter that shows a list of sublimit names, one row per string, built from the
 * sublimit_cell layout. It keeps the list reference it is given, so Add, Insert and Remove change
 * that list, and each one pairs with the matching Notify call so rows stay in step. Each row's
 * view holder sends clicks to a listener along with the row's displayed name, not its position.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;

namespace EldeRex.ClaimInfo.Coverages
{
    public class SublimitAdapter : RecyclerView.Adapter
    {
        List<string> _sublimits;
        /// <summary>
        /// Set by the owner. Every bind copies it onto the holder being bound.
        /// </summary>
        public IOnSublimitItemClickListener OnSublimitItemClickListener { private get; set; } 

        public SublimitAdapter(List<string> sublimits)
        {
            UpdateList(sublimits);
        }

        /// <summary>
        /// The caller's list is kept as given rather than copied, and every row is redrawn.
        /// </summary>
        public void UpdateList(List<string> sublimit)
        {
            _sublimits = sublimit;
            NotifyDataSetChanged();
        }

        public void Add(string sublimitName)
        {
            _sublimits.Add(sublimitName);
            // The new item sits at the end, so its index is Count - 1 after the add.
            NotifyItemInserted(_sublimits.Count - 1);
        }

        public void Insert(string sublimitName, int position)
        {
            _sublimits.Insert(position, sublimitName);
            NotifyItemInserted(position);
        }

        public void Remove(int position)
        {
            _sublimits.RemoveAt(position);
            NotifyItemRemoved(position);
        }

        public override int ItemCount
        {
            get
            {
                // A null list counts as empty.
                return _sublimits?.Count ?? 0;
            }
        }

        /// <summary>
        /// TranslationX is set back to 0 because SublimitSwipeCallback moves the name and chevron
        /// during a swipe, and a recycled holder could still carry that offset.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as SublimitViewHolder;
            viewHolder.NameTextView.TranslationX = 0;
            viewHolder.Chevron.TranslationX = 0;
            viewHolder.Text = _sublimits[position];
            // Setting the listener on every bind means holders created before the listener was set
            // still get it.
            viewHolder.OnSublimitItemClickListener = OnSublimitItemClickListener; 
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself.
            var mainView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sublimit_cell, parent, false);
            return new SublimitViewHolder(mainView);
        }

        /// <summary>
        /// Registers itself as the click listener for the whole row view.
        /// </summary>
        public class SublimitViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            public TextView NameTextView { get; }
            public View Chevron { get; }
            public IOnSublimitItemClickListener OnSublimitItemClickListener { private get; set; }


            public SublimitViewHolder(View v) : base(v)
            {
                NameTextView = v.FindViewById<TextView>(Resource.Id.sublimitName);
                Chevron = v.FindViewById(Resource.Id.chevron);
                v.Clickable = true;
                v.SetOnClickListener(this);
            }

            public string Text
            {
                get
                {
                    return NameTextView.Text;
                }
                set
                {
                    NameTextView.Text = value;
                }
            }

            public void OnClick(View view)
            {
                // The listener gets the name shown in the row, so it must look the sublimit up by
                // name. Nothing is sent while no listener is set.
                OnSublimitItemClickListener?.OnClick(NameTextView.Text);
            }
        }
    }
}
