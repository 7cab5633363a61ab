/*
 * Builds the rows of the available labor minimum list with Android's one-line list item layout,
 * showing each item's translated description.
 */
using System;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using Shared.Project;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ClaimInfo.LaborMinimums
{
	public class AvailableLaborMinListViewInflater : IAdapterViewInflater
	{

		#region Implementation of IAdapterViewInflater

		public View InflateView(int pos, BaseAdapter adapter, LayoutInflater inflater, View convertView, ViewGroup parent)
		{
			// Each row's text comes from the adapter's indexer, so any other adapter type is
			// rejected with an exception.
			if (!(adapter is XactAdapter<LaborMinimumItem> xactAdapter))
			{
				throw new Exception("Expected adapter of type XactAdapter<LaborMinimumItem>...");
			}

			View view;
			TextView textView;

			if (convertView == null)
			{
				view = inflater.Inflate(Android.Resource.Layout.SimpleListItem1, parent, false);
				textView = view.FindViewById<TextView>(Android.Resource.Id.Text1);

				// Gives the row the theme's selectable background, then recycles the TypedArray
				// because it is no longer needed.
				int[] attrs = { Android.Resource.Attribute.SelectableItemBackground };
				TypedArray ta = view.Context.ObtainStyledAttributes(attrs);
				view.Background = ta.GetDrawable(0);
				ta.Recycle();

				// The TextView is cached in Tag so that a recycled convertView skips the
				// FindViewById lookup.
				view.Tag = textView;
			}
			else
			{
				view = convertView;
				textView = view.Tag as TextView;
			}

			textView.Text = xactAdapter[pos].TranslatedDescription;

			return view;
		}

		#endregion
	}
}
