/*
 * Collects the views whose content description equals the given text by a depth-first walk of a
 * view tree.
 */
using System.Collections.Generic;
using Android.Views;

namespace EldeRex.AndroidShared.Extensions
{
    public static class ViewGroupExtensions
    {

        public static List<View> FindViewsWithContentDescription(this ViewGroup parent, string contentDescription)
        {
            var views = new List<View>();

            // Null or empty text matches nothing and returns an empty list.
            if (string.IsNullOrEmpty(contentDescription))
            {
                return views;
            }

            var childCount = parent.ChildCount;

            for (var i = 0; i < childCount; i++)
            {
                var child = parent.GetChildAt(i);
                var description = child.ContentDescription;

                // A matching child is added without searching inside it. Only visible child groups
                // are searched, so matches under invisible or gone groups are missed.
                if (contentDescription == description)
                {
                    views.Add(child);
                }
                else if (child is ViewGroup && child.Visibility == ViewStates.Visible)
                {
                    views.AddRange(FindViewsWithContentDescription((ViewGroup)child, contentDescription));
                }

            }

            return views;
        }
    }
}
