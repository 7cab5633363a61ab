/*
 * Plays a one-time onboarding demo on one fully visible row of a RecyclerView, chosen about a
 * third of the way into the visible range. Demonstrate picks by adapter position.
 * DemonstrateFiltered first keeps only the visible holders that implement IDemonstrable and then
 * picks within that list. Either way, the holder decides through ShouldDemonstrate whether the
 * demo for the key still has to run.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;

namespace EldeRex.Onboarding
{
    public static class DemonstrableRecyclerViewExtensions
    {
        private const double FractionalPart = 3.0;

        public static void Demonstrate(this RecyclerView recyclerView, VisitedKey key)
        {
            // Only linear layouts with at least one laid-out child are handled; otherwise nothing
            // happens.
            if (recyclerView.GetLayoutManager() is LinearLayoutManager linearLayoutManager &&
            linearLayoutManager.ChildCount > 0)
            {
                int firstCompletelyVisibleItemPosition = linearLayoutManager.FindFirstCompletelyVisibleItemPosition();
                int lastCompletelyVisibleItemPosition = linearLayoutManager.FindLastCompletelyVisibleItemPosition();

                int? demonstratedPosition = DemonstrablePosition(firstCompletelyVisibleItemPosition, lastCompletelyVisibleItemPosition);

                if (demonstratedPosition is var position && position.HasValue)
                {
                    IDemonstrable viewHolder = recyclerView.DemonstrableViewHolder(position.Value);

                    // The holder at that position may not be demonstrable, in which case no demo
                    // runs.
                    if (viewHolder != null && viewHolder.ShouldDemonstrate(key))
                    {
                        viewHolder.Demonstrate(key);
                    }
                }
            }
        }

        public static void DemonstrateFiltered(this RecyclerView recyclerView, VisitedKey key)
        {
            if (recyclerView.GetLayoutManager() is LinearLayoutManager linearLayoutManager &&
            linearLayoutManager.ChildCount > 0)
            {
                int firstCompletelyVisibleItemPosition = linearLayoutManager.FindFirstCompletelyVisibleItemPosition();
                int lastCompletelyVisibleItemPosition = linearLayoutManager.FindLastCompletelyVisibleItemPosition();

                List<IDemonstrable> viewholders = recyclerView.DemonstrableViewHolders(firstCompletelyVisibleItemPosition, lastCompletelyVisibleItemPosition);

                // Indexes here are list indexes, not adapter positions. An empty list gives
                // DemonstrablePosition(0, -1), which returns null, so nothing runs.
                if (DemonstrablePosition(0, viewholders.Count - 1) is var position && position.HasValue)
                {
                    IDemonstrable viewHolder = viewholders[position.Value];

                    if (viewHolder != null && viewHolder.ShouldDemonstrate(key))
                    {
                        viewHolder.Demonstrate(key);
                    }
                }
            }
        }

        private static IDemonstrable DemonstrableViewHolder(this RecyclerView recyclerView, int position)
        {
            if (recyclerView.FindViewHolderForAdapterPosition(position) is IDemonstrable demonstrable)
            {
                return demonstrable;
            }

            return null;
        }

        private static List<IDemonstrable> DemonstrableViewHolders(this RecyclerView recyclerView, int firstPosition, int lastPosition)
        {
            List<IDemonstrable> viewholders = new List<IDemonstrable>();
            // The range is inclusive, and holders that are not IDemonstrable are skipped, so list
            // indexes can differ from adapter positions.
            for (int position = firstPosition; position <= lastPosition; position++)
            {
                if (recyclerView.FindViewHolderForAdapterPosition(position) is IDemonstrable demonstrable)
                {
                    viewholders.Add(demonstrable);
                }
            }

            return viewholders;
        }

        /// <summary>
        /// Returns the first position plus a third of the span, rounded, or null for an empty
        /// range. For example, 2 and 9 give round(7 / 3.0) = 2, so position 4; 0 and 5 give
        /// round(1.67) = 2.
        /// </summary>
        private static int? DemonstrablePosition(int firstPosition, int lastPosition)
        {
            if (firstPosition <= lastPosition)
            {
                int midpoint = (int)Math.Round((lastPosition - firstPosition) / FractionalPart);
                return firstPosition + midpoint;
            }

            return null;
        }
    }
}
