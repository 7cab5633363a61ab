/*
 * Backs a RecyclerView with one flat list that mixes section headers and macro entries, and picks
 * each row's view type from the runtime type of its element. Callers build the list through the
 * Add and Insert methods. Each of these changes _masterList and then raises the matching change
 * notification so the RecyclerView stays in step, while Clear and the bulk add refresh the whole
 * view. Clicks on bound macro rows go to the listener supplied at construction.
 */
using Ixrerio.Interface.ITables;
using System.Collections.Generic;
using System.Linq;

using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Adapters;

namespace EldeRex.Items.Macros
{
    public class MacroListAdapter : RecyclerView.Adapter
    {
        const int HeaderType = 0;
        const int MacroType = 1;

        MacroViewHolder.IOnMacroClickListener _listener;

        /// <summary>
        /// Index of the last element, so read right after an Add it is the position just appended;
        /// e.g. a count of 3 after adding gives 2.
        /// </summary>
        int LastIndex => ItemCount - 1;

        /// <summary>
        /// Holds ListHeader and MacroSelectionItem objects in display order; RecyclerView positions
        /// are indices into this list.
        /// </summary>
        readonly List<object> _masterList = new List<object>();

        public MacroListAdapter(MacroViewHolder.IOnMacroClickListener listener)
        {
            _listener = listener;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A holder whose element doesn't have the expected type is left unbound instead of
            // failing a cast.
            if (holder is MacroViewHolder macroViewHolder)
            {
                if (_masterList[position] is MacroSelectionItem macro)
                {
                    macroViewHolder.LoadViewFromMacro(macro, _listener);
                }
            }
            else if (holder is XactListHeaderViewHolder headerViewHolder)
            {
                headerViewHolder.LoadFromListHeader(_masterList[position] as ListHeader);
            }
        }

        public override int GetItemViewType(int position)
        {
            // Any element that isn't a ListHeader is reported as a macro row.
            return _masterList[position] is ListHeader ? HeaderType : MacroType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == MacroType)
            {
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_macro, parent, false);
                return new MacroViewHolder(itemView);
            }
            else
            {
                // Every view type other than MacroType gets a header holder.
                return XactListHeaderViewHolder.NewInstance(parent.Context);
            }
        }

        public override int ItemCount => _masterList.Count;

        public void Clear()
        {
            _masterList.Clear();
            NotifyDataSetChanged();
        }

        public void AddHeader(string headerText, string contentDescription)
        {
            // A header whose text equals one already present is skipped, so repeated calls for the
            // same section add it once; InsertHeader below has no such check.
            if (_masterList.Any(item => (item as ListHeader)?.HeaderText == headerText))
            {
                return;
            }
            _masterList.Add(new ListHeader(headerText, contentDescription));
            NotifyItemInserted(LastIndex);
        }

        public void InsertHeader(int index, string headerText, string contentDescription)
        {
            _masterList.Insert(index, new ListHeader(headerText, contentDescription));
            NotifyItemInserted(index);
        }


        public void AddMacro(MacroSelectionItem macro)
        {
            _masterList.Add(macro);
            NotifyItemInserted(LastIndex);
        }

        public void AddAllMacro(List<MacroSelectionItem> macro)
        {
            _masterList.AddRange(macro);
            NotifyDataSetChanged();
        }

        public void InsertMacro(int index, MacroSelectionItem macro)
        {
            _masterList.Insert(index, macro);
            NotifyItemInserted(index);
        }        
    }
}
