/*
 * Feeds a RecyclerView with one row per override entry, each pairing an AvailableEnum key with a
 * nullable bool. Rows are bound by position. Every view holder gets the listener passed to the
 * constructor, so edits in any row reach that one listener.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;

namespace EldeRex.UserSettings.AvailableOverrides
{
  public class AvailableOverridesAdapter : RecyclerView.Adapter
  {
    private IAvailableOverrideChangedListener _listener;
    private IList<KeyValuePair<AvailableEnum, bool?>> _items = new List<KeyValuePair<AvailableEnum, bool?>>();

    public AvailableOverridesAdapter(IAvailableOverrideChangedListener listener)
    {
      _listener = listener;
    }

    public void SetItems(IList<KeyValuePair<AvailableEnum, bool?>> items)
    {
      // The given list is kept by reference, not copied, and null empties the current list; either
      // way the whole view is refreshed.
      if (items != null)
      {
        _items = items;
      }
      else
      {
        _items.Clear();
      }

      NotifyDataSetChanged();
    }

    public override int ItemCount => _items.Count();

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      ((AvailableOverridesViewHolder)holder).Bind(_items.ElementAt(position));
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      return new AvailableOverridesViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.availableoverrides_list_item_content, parent, false), _listener);
    }

    public override int GetItemViewType(int position)
    {
      return 1; // Just return default content until we need multiple types.
    }
  }
}
