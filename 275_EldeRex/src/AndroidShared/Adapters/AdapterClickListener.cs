/*
 * Adapts an Android list item click into the OnClick action, passing only the clicked position,
 * and does nothing if no action is set.
 */
using System;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Adapters
{
    public class AdapterClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
    {
        public Action<int> OnClick { get; set; }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            OnClick?.Invoke(position);
        }
    }
}
