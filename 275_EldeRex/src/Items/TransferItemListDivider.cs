/*
 * Draws a 1-pixel line under each row of an inventory list, in the pixel reserved by
 * GetItemOffsets. OnDrawOver pairs each visible child with its holder and sorts them top to
 * bottom. For each row it draws a full divider, an inset divider over a background line, a
 * background line alone, or nothing, depending on the row's type and the row below. The ViewInfo
 * list is reused across frames and emptied of views after each draw.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using System.Collections.Generic;
using EldeRex.Items.Inventory;

namespace EldeRex.Items
{
    public class TransferItemListDivider : RecyclerView.ItemDecoration
    {
        Paint _paintDivider;
        Paint _paintBackground;
        List<ViewInfo> _viewInfos;

        public TransferItemListDivider(Context context)
        {
            _paintDivider = new Paint();
            _paintDivider.Color = new Color(ContextCompat.GetColor(context, Resource.Color.InventoryDiviverLine));
            _paintDivider.StrokeWidth = 1;

            _paintBackground = new Paint();
            _paintBackground.Color = new Color(ContextCompat.GetColor(context, Resource.Color.InventoryBackground));
            _paintBackground.StrokeWidth = 1;
        }

        public override void OnDrawOver(Android.Graphics.Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(canvas, parent, state);

            var layoutManager = parent.GetLayoutManager();

            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;

            var childCount =  parent.ChildCount;
            // The ViewInfo list is only rebuilt after GetItemOffsets clears it; until then it
            // grows as needed to cover the current child count.
            if (_viewInfos == null)
            {
                _viewInfos = new List<ViewInfo>();
            }
            // Entries left over from a frame with more children stay, with null views.
            for (int i = _viewInfos.Count; i < childCount; i++)
            {
                _viewInfos.Add(new ViewInfo());
            }

            for (int i = 0; i < childCount; i++)
            {
                var child = parent.GetChildAt(i);
                var viewInfo = _viewInfos[i];
                viewInfo.View = child;
                viewInfo.ViewHolder = parent.GetChildViewHolder(child);
            }

                 //Sort the views by their locations along the y axis
                _viewInfos.Sort(CompareViewInfos);


            // After the sort, entries with a null View come last, so the first childCount entries
            // are the live children from top to bottom and i + 1 is the row just beneath.
            for (int i = 0; i < childCount; i++)
            {
                var child = _viewInfos[i].View;
                var viewHolder = _viewInfos[i].ViewHolder;

                // The line sits on the last decorated pixel, the one reserved by GetItemOffsets,
                // and moves with the child's vertical translation.
                var top = layoutManager.GetDecoratedBottom(child) - 1 + (int)child.TranslationY;
                RecyclerView.ViewHolder nextViewHolder = null;
                if (i + 1 < childCount)
                {
                    nextViewHolder = _viewInfos[i + 1].ViewHolder;
                }

                // The line fades with its row; for example, a child at alpha 0.5 draws at
                // (int)(0.5*255) = 127.
                _paintDivider.Alpha = (int)(child.Alpha * 255);
                _paintBackground.Alpha = _paintDivider.Alpha;

                // The bottom child has no next holder, so it never shows background and falls to
                // the full divider unless it is a sketches row.
                var showBackground = nextViewHolder is ItemViewHolder || nextViewHolder is InventorySubtotalViewHolder || nextViewHolder is InventoryNoteViewHolder;

                var itemViewHolder = viewHolder as ItemViewHolder;
                var noteViewHolder = viewHolder as InventoryNoteViewHolder;
                var headerViewHolder = viewHolder as InventoryHeaderViewHolder;
                var sketchViewHolder = viewHolder as InventorySketchesViewHolder;

                // Item and note rows above another content row get a full-width background line
                // under a divider that starts at the holder's left margin, so the divider looks
                // inset.
                if (itemViewHolder != null && showBackground)
                {
                    canvas.DrawLine(left, top, right, top, _paintBackground);
                    canvas.DrawLine(itemViewHolder.GetLineLeftMargin(left), top, right, top, _paintDivider);
                }
                else if (noteViewHolder != null && showBackground)
                {
                    canvas.DrawLine(left, top, right, top, _paintBackground);
                    canvas.DrawLine(noteViewHolder.GetLineLeftMargin(left), top, right, top, _paintDivider);
                }
                else if (headerViewHolder is InventoryHeaderViewHolder && showBackground)
                {
                    canvas.DrawLine(left, top, right, top, _paintBackground);
                }
                else if (sketchViewHolder is InventorySketchesViewHolder)
                {
                    //No line                        
                }
                else
                {
                    // Any non-sketches row followed by a header, by nothing, or by another type
                    // gets a full-width divider.
                    canvas.DrawLine(left, top, right, top, _paintDivider);
                }
            }

            foreach (var viewHolder in _viewInfos)
            {
                // Drops the view references so the decoration holds no views between frames.
                viewHolder.View = null;
                viewHolder.ViewHolder = null;
            }
        }

        /// <summary>
        /// Reserves 1px at the bottom of every row, and clears the list so the next draw rebuilds
        /// it.
        /// </summary>
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            _viewInfos = null;
            outRect.Bottom = 1;
        }

        /// <summary>
        /// Orders entries by Y ascending and places entries without a View after all those that
        /// have one.
        /// </summary>
        private int CompareViewInfos(ViewInfo a, ViewInfo b)
        {
            if(a?.View != null && b?.View == null) {
                return -1;
            }

            if (a?.View == null && b?.View != null)
            {
                return 1;
            }

            if (a?.View == null && b?.View == null)
            {
                return 0;
            }

            return a.View.GetY().CompareTo(b.View.GetY());
        }

        private class ViewInfo
        {
            public View View { get; set; }
            public RecyclerView.ViewHolder ViewHolder { get; set; }
        }
    }
}
