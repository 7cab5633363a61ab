/*
 * Drives the inventory list in simple entry mode. List positions map onto an optional sketch block
 * followed by sections laid out as header, subfolder row, line items and subtotal.
 * GetCountForSection, FlattenSection, GetItem and GetItemViewType share that order, so changing
 * one means changing all. The bind methods show headers and items without quantity, unit, coverage
 * or calc columns, pass the caller's click handlers to item and note rows, and summarize
 * subfolders as one priced row. UpdateSectionParents links each non-level section to the section
 * whose group id equals its LevelId.
 */
using Android.Graphics;
using Android.Support.V4.Provider;
using Android.Views;
using Shared.Models;
using Shared.Project;
using Shared.Project.ItemEntry;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared;
using static Shared.Util.CurrencyUtil;

namespace EldeRex.Items.Inventory
{
    /// <summary>
    /// Simple adapter behavior class to show items without regard to level/room structure.
    /// </summary>
    public class SimpleInventoryAdapterBehavior : InventoryAdapterBehavior
    {
        /// <summary>
        /// Items view adapter for showing an estimate with group/parent structure
        /// </summary>
        /// <param name="itemsListModel">
        /// Items list model to bind to this adapter
        /// </param>
        public SimpleInventoryAdapterBehavior(
            ItemsEntryListModel itemsListModel,
            ItemsEntryGroupingModel itemsGroupingModel,
            TranslatorModel translator)
            : this(itemsListModel, itemsGroupingModel, new List<InventorySection>(), translator)
        {
        }

        // Storing typfaces locally to trigger the line spacing change.
        Typeface _typefaceLight = Typeface.Create("sans-serif-light", TypefaceStyle.Normal);
        
        // members.
        private TranslatorModel _translator;

        /// <summary>
        /// Items view adapter for showing an estimate with group/parent structure
        /// </summary>
        /// <param name="itemsListModel">
        /// Items list model to bind to this adapter
        /// </param>
        public SimpleInventoryAdapterBehavior(
            ItemsEntryListModel itemsListModel,
            ItemsEntryGroupingModel itemsGroupingModel,
            List<InventorySection> sections,
            TranslatorModel translator)
            : base(itemsListModel, itemsGroupingModel, sections)
        {
            // Turns stored calc codes into display text when item rows are loaded.
            _translator = translator;
        }

        public override int GetCountForSection(InventorySection section)
        {
            // Example: one header, one subfolder row, 3 items and one subtotal take 6 rows.
            return section.HeaderCount + section.ItemCount + section.SubfolderCount + section.SubtotalCount;
        }

        public override TransferItemListItem GetItem(int listPosition)
        {
            var section = GetSection(listPosition, out int sectionStart);

            // Start after the header and the subfolder rows
            int itemPosition = Math.Max(listPosition - sectionStart - section.HeaderCount - section.SubfolderCount, 0);

            // Positions past the section's items, such as its subtotal row, return null; the bind
            // methods check for null before using the result.
            return itemPosition < section.Items.Count
                ? section.Items[itemPosition]
                : null;
        }

        public override List<object> FlattenSection(InventorySection section)
        {
            var items = new List<object>();

            if (section.HeaderCount > 0)
            {
                items.Add(section.Header);
            }

            if (section.SubfolderCount > 0)
            {
                // The subfolder row sits between the header and the items, the same order
                // GetItemViewType tests.
                items.Add(section.Subfolder);
            }

            if (section.ItemCount > 0)
            {
                items.AddRange(section.Items);
            }

            if (section.SubtotalCount > 0)
            {
                items.Add(section.Subtotal);
            }

            return items;
        }

        /// <summary>
        /// Skips the sketch rows when SketchesItem exists, then walks sections subtracting each
        /// one's row count. Within the section found, it tests the header, subfolder, item and
        /// subtotal ranges in that order.
        /// </summary>
        public override int GetItemViewType(int originalPosition)
        {
            int position = originalPosition;

            // Add the sketch block first
            if (SketchesItem != null)
            {
                // Positions before GetStartingSectionPosition belong to the sketch block and
                // return TypbrimeReles. Later positions are shifted back by that amount so section
                // counting starts at 0.
                int startingSection = GetStartingSectionPosition();

                if (position < startingSection)
                {
                    return ItemInventoryAdapter.TypbrimeReles;
                }

                position -= startingSection;
            }

            for (int i = 0; i < Sections.Count; i++)
            {
                int count = GetCountForSection(Sections[i]);

                // Example without a sketch block: section A has a header, a subfolder row, 2 items
                // and a subtotal (5 rows). Position 7 skips A and leaves 2; if B has a header and
                // a subfolder row, it reaches B's first item.
                if (position < count)
                {
                    var section = Sections[i];
                    if (position < section.HeaderCount)
                    {
                        return section.Header.IsSubSection ?
                               ItemInventoryAdapter.TypeSubSectionHeader
                             : ItemInventoryAdapter.TypeSectionHeader;
                    }

                    position -= section.HeaderCount;

                    if (position < section.SubfolderCount)
                    {
                        return ItemInventoryAdapter.TypeSubFolders;
                    }

                    position -= section.SubfolderCount;

                    if (position < section.ItemCount)
                    {
                        return IsNoteLineItem(section.Items[position].TransferItem) ? 
                               ItemInventoryAdapter.TypeNote
                             : ItemInventoryAdapter.TypeItem;

                    }

                    position -= section.ItemCount;

                    if (position < section.SubtotalCount)
                    {
                        return ItemInventoryAdapter.TypeSubtotal;
                    }

                    position -= section.SubtotalCount;
                }
                else
                {
                    position -= count;
                }
            }

            // Only positions beyond all sketch and section rows reach here, and they are reported
            // as items.
            return ItemInventoryAdapter.TypeItem;
        }

        private bool IsNoteLineItem(Ixrerio.Busi.Transfer.TransferItemDoc item)
        {
            return item.Type == TransferItemType.Note;
        }

        /// <summary>
        /// Binds a header with every column label hidden; only the folder price can show, and only
        /// while the folder is collapsed.
        /// </summary>
        public override void OnBindHeaderViewHolder(InventoryHeaderViewHolder headerView, int position, bool showCalc, bool showCoverage, Action<InventoryHeaderViewHolder, View, int> onClick)
        {
            InventoryGroupHeader forPosition = GetHeader(position);

            if (forPosition != null)
            {
                headerView.PriceTextView.Visibility = ViewStates.Visible;

                headerView.LoadViewFromHeader(forPosition, onClick);

                headerView.SetGroupHeaderSelected(forPosition.Selectable && ItemsListModel.SelectedGroups.Contains(forPosition.GroupId));

                //HANDLE SHOW/HIDING LABELS IN HEADER 
                headerView.Coverage.Visibility = ViewStates.Gone;
                headerView.Quantity.Visibility = ViewStates.Gone;
                headerView.UnitPrice.Visibility = ViewStates.Gone;
                headerView.Total.Visibility = ViewStates.Gone;
                headerView.Calc.Visibility = ViewStates.Gone;
                
                // This last assignment overrides the Visible set before LoadViewFromHeader, so an
                // expanded folder hides its price.
                headerView.PriceTextView.Visibility = forPosition.Expanded ? ViewStates.Gone : ViewStates.Visible;
            }
        }
        
        /// <summary>
        /// Numeric columns stay hidden whatever showCalc and showCoverage say. The caller's
        /// listener and selector callback are attached to the row.
        /// </summary>
        public override void OnBindItemViewHolder(ItemViewHolder itemView, int position, bool showSelectionsWithHighLight, string currencySymbol, int singleSelectRefId, bool showCalc, bool showCoverage, ItemViewHolder.IOnItemClickListener listener, Action<ItemViewHolder, int> onSelectorClicked)
        {
            TransferItemListItem forPosition = GetItem(position);

            if (forPosition != null)
            {
                bool hasSoundNote = ItemsListModel.HasSound(forPosition.TransferItem.RefItemID);
                bool hasTextNote = ItemsListModel.HasNote(forPosition.TransferItem.RefItemID);
                bool pastedItem = ItemsListModel.PastedItems.Contains(forPosition.TransferItem.RefItemID);
                bool hasImages = false; //does not exist in DB yet?  Images could be a displayed icon

                itemView.IsHighlightedSelectionState = showSelectionsWithHighLight && forPosition.TransferItem.RefItemID == singleSelectRefId;
                itemView.LoadViewFromItem(forPosition.TransferItem, currencySymbol, _translator.CalcToDisplay(forPosition.TransferItem.Calc), forPosition.Selected, hasImages, pastedItem, hasSoundNote, hasTextNote);
                itemView.ItemTitle.SetTypeface(_typefaceLight, TypefaceStyle.Normal);

                itemView.Coverage.Visibility = ViewStates.Gone;
                itemView.Quantity.Visibility = ViewStates.Gone;
                itemView.UnitPrice.Visibility = ViewStates.Gone;
                itemView.Unit.Visibility = ViewStates.Gone;
                itemView.Calc.Visibility = ViewStates.Gone;

                // The normal paint is copied before the selected stroke changes, giving stroke
                // widths 2 and 4 with otherwise equal settings.
                itemView.CategoryBackground.BackgroundPaint = new Android.Graphics.Paint(itemView.CategoryBackground.BackgroundSelectedPaint) { StrokeWidth = 2 };
                itemView.CategoryBackground.IconColor = itemView.CategoryBackground.IconSelectedColor;
                itemView.CategoryBackground.BackgroundSelectedPaint.StrokeWidth = 4;

                itemView.SetItemClickListener(listener);
                itemView.OnSelectorClicked = onSelectorClicked;
            }
        }

        public override void OnBindSubfolderViewHolder(SubFolderViewHolder subFolderView, int position)
        {
            // GetSubfolderItem supplies the row data. Its Price is formatted to 2 decimals with
            // null passed as the currency symbol, then placed in the localized subfolders label.
            var item = GetSubfolderItem(position);

            if (item != null)
            {
                subFolderView.TitleTextView.Text = RS.SUBFOLDERSWITHPRICE(Shared.Util.CurrencyUtil.GetFormattedCurrency(item.Price, null, 2));
            }
        }

        public override void OnBindSubtotalViewHolder(InventorySubtotalViewHolder subtotalViewHolder, string currencySymbol, int position)
        {
            var section = GetSection(position);

            if (section != null)
            {
                // Shows the upper-cased subtotal label with the section's group name and its total
                // price formatted to 2 decimals.
                subtotalViewHolder.TitleTextView.Text = RS.GTA_SUBTOTAL.ToUpper() + ": " + section.Subtotal.GroupName;
                subtotalViewHolder.TotalPriceTextview.Text = Shared.Util.CurrencyUtil.GetFormattedCurrency(section.Subtotal.TotalPrice, currencySymbol, 2);
            }
        }

        public override void OnBindNoteViewHolder(InventoryNoteViewHolder viewHolder, int position, bool showSelectionsWithHighLight, int singleSelectRefId, IInventoryNoteClickListener clickListener)
        {
            TransferItemListItem forPosition = GetItem(position);

            if (forPosition != null)
            {
                viewHolder.IsHighlightedSelectionState = showSelectionsWithHighLight && forPosition.TransferItem.RefItemID == singleSelectRefId;
                viewHolder.LoadViewFromItem(forPosition.TransferItem, forPosition.Selected);
                // The caller's note click listener is attached so note rows can handle taps.
                viewHolder.SetNoteClickListener(clickListener); 
            }
        }

        public override void OnBindSketchesViewHolder(InventorySketchesViewHolder viewHolder, View.IOnClickListener clickListener)
        {
            // The sketch block is drawn only when SketchesItem exists; otherwise the holder is
            // left unchanged.
            if (SketchesItem != null)
            {
                viewHolder.LoadViewFromItem(SketchesItem, clickListener);
            }
        }

        /// <summary>
        /// Sets each non-level section's header Parent to the first section whose header GroupId
        /// equals that section's LevelId, or to FirstOrDefault's default when none matches. Level
        /// sections keep their Parent.
        /// </summary>
        public override void UpdateSectionParents()
        {
            foreach (var section in Sections)
            {
                if (!section.Header.IsLevel)
                {
                    var parent = Sections.Where(sec => sec.Header.GroupId == section.LevelId).FirstOrDefault();

                    // Don't blow out references, just update the lms on the header
                    section.Header.Parent = parent;
                }
            }
        }
    }
}
