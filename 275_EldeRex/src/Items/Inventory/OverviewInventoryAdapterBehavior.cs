/*
 * Drives the overview form of an estimate's inventory list by mapping flat list positions onto
 * sections. Each section is laid out as an optional header, its line items and an optional
 * subtotal, with no subfolder rows and no sketch block. GetCountForSection, FlattenSection,
 * GetItem and GetItemViewType all walk that same header, items, subtotal order, so they must
 * change together. The bind methods fill header, item, note and subtotal rows with prices, units
 * and labels, and set item and note click handlers to null. UpdateSectionParents hangs every
 * non-level section under the first section.
 */
using Android.Graphics;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using EldeRex.Items.Inventory;
using Shared.Project.ItemEntry;
using Shared.Models;
using Shared.Project;
using Shared.Res;
using System.Globalization;
using Android.Support.V4.Provider;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using EldeRex.AndroidShared;
using Shared.Networking;

namespace EldeRex.Items.Inventory
{
    public class OverviewInventoryAdapterBehavior : InventoryAdapterBehavior
    {
        /// <summary>
        /// View adapter for showing an estimate in the simple-entry mode
        /// </summary>
        /// <param name="itemsListModel">
        /// Items list model to bind to this adapter
        /// </param>
        public OverviewInventoryAdapterBehavior(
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
        /// View adapter for showing an estimate in the simple-entry mode
        /// </summary>
        /// <param name="itemsListModel">
        /// Items list model to bind to this adapter
        /// </param>
        public OverviewInventoryAdapterBehavior(
            ItemsEntryListModel itemsListModel,
            ItemsEntryGroupingModel itemsGroupingModel,
            List<InventorySection> sections,
            TranslatorModel translator)
            : base(itemsListModel, itemsGroupingModel, sections)
        {
            // Used during item binding to turn stored calc, unit and coverage codes into display
            // text.
            _translator = translator;
        }

        public override int GetCountForSection(InventorySection section)
        {
            // Example: a section with HeaderCount 1, ItemCount 3 and SubtotalCount 1 takes 5 list
            // rows.
            return section.HeaderCount + section.ItemCount + section.SubtotalCount;
        }

        public override TransferItemListItem GetItem(int listPosition)
        {
            var section = GetSection(listPosition, out int sectionStart);
            // The item index is listPosition minus sectionStart minus the header rows. Example:
            // with sectionStart 5, one header and listPosition 7, this returns Items[1].
            return section.Items[listPosition - sectionStart - section.HeaderCount];
        }

        public override List<object> FlattenSection(InventorySection section)
        {
            // The header is added only when HeaderCount is non-zero, so this list holds the same
            // rows that GetCountForSection reports.
            var items = new List<object>();

            if (section.HeaderCount > 0)
            {
                items.Add(section.Header);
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
        /// Finds the view type by walking sections in order and subtracting each one's row count
        /// until the position falls inside a section. It then tests the header, item and subtotal
        /// ranges within that section.
        /// </summary>
        public override int GetItemViewType(int originalPosition)
        {
            int position = originalPosition;

            // Overview doesn't show a separate sketch block so we don't have to check for it here

            for (int i = 0; i < Sections.Count; i++)
            {
                int count = GetCountForSection(Sections[i]);

                // Example: section A has 1 header, 3 items and 1 subtotal (5 rows), and section B
                // has 1 header and 2 items. Position 6 skips A, leaves 1, passes B's header and
                // lands on B's first item.
                if (position < count)
                {
                    var section = Sections[i];
                    if (position < section.HeaderCount)
                    {
                        // Headers flagged IsSubSection report a separate view type from top-level
                        // section headers.
                        return section.Header.IsSubSection ?
                               ItemInventoryAdapter.TypeSubSectionHeader
                             : ItemInventoryAdapter.TypeSectionHeader;
                    }

                    position -= section.HeaderCount;

                    if (position < section.ItemCount)
                    { 
                        // Note-type transfer items get the note row type; any other item type is a
                        // regular item row.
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

            // Reached only when the position lies past all section rows, including when Sections
            // is empty. Such rows are reported as plain items.
            return ItemInventoryAdapter.TypeItem;
        }

        /// <summary>
        /// Loads the header's text and click handler, and marks it selected only when it is
        /// selectable and its group id is among the model's selected groups. It then decides which
        /// price and column labels show.
        /// </summary>
        public override void OnBindHeaderViewHolder(InventoryHeaderViewHolder headerView, int position, bool showCalc, bool showCoverage, Action<InventoryHeaderViewHolder, View, int> onClick)
        {
            InventoryGroupHeader forPosition = GetHeader(position);

            if (forPosition != null)
            {
                headerView.LoadViewFromHeader(forPosition, onClick);
                headerView.SetGroupHeaderSelected(forPosition.Selectable && ItemsListModel.SelectedGroups.Contains(forPosition.GroupId));

                // The folder price shows only when the folder has no items or is collapsed; an
                // expanded folder with items hides it and shows column labels instead.
                headerView.PriceTextView.Visibility = !forPosition.HasItems || !forPosition.Expanded ? ViewStates.Visible : ViewStates.Gone;

                //HANDLE SHOW/HIDING LABELS IN HEADER 
                if (forPosition.Expanded && forPosition.HasItems) // HIDE WHEN A FOLDER WITH ITEMS
                {
                    // Coverage and calc follow the caller's flags, while the quantity, unit price
                    // and total labels always show for an expanded folder with items.
                    headerView.Coverage.Visibility = showCoverage ? ViewStates.Visible : ViewStates.Gone;
                    headerView.Quantity.Visibility = ViewStates.Visible;
                    headerView.UnitPrice.Visibility = ViewStates.Visible;
                    headerView.Total.Visibility = ViewStates.Visible;
                    headerView.Calc.Visibility = showCalc ? ViewStates.Visible : ViewStates.Gone;

                }
                else //HIDE WHEN AN EMPTY FOLDER
                {
                    // Collapsed folders also take this branch, so every column label is hidden.
                    headerView.Coverage.Visibility = ViewStates.Gone;
                    headerView.Quantity.Visibility = ViewStates.Gone;
                    headerView.UnitPrice.Visibility = ViewStates.Gone;
                    headerView.Total.Visibility = ViewStates.Gone;
                    headerView.Calc.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Looks up the item's sound, note and pasted flags in the list model and loads the base
        /// view. It then fills quantity, total, unit, coverage, unit price and calc, with coverage
        /// and calc visibility following the same flags as the header.
        /// </summary>
        public override void OnBindItemViewHolder(ItemViewHolder itemView, int position, bool showSelectionsWithHighLight, string currencySymbol, int singleSelectRefId, bool showCalc, bool showCoverage, ItemViewHolder.IOnItemClickListener listener, Action<ItemViewHolder, int> onSelectorClicked)
        {
            TransferItemListItem forPosition = GetItem(position);

            if (forPosition != null)
            {
                bool hasSoundNote = ItemsListModel.HasSound(forPosition.TransferItem.RefItemID);
                bool hasTextNote = ItemsListModel.HasNote(forPosition.TransferItem.RefItemID);
                bool pastedItem = ItemsListModel.PastedItems.Contains(forPosition.TransferItem.RefItemID);
                bool hasImages = false;             //does not exist in DB yet?  Images could be a displayed icon

                // The highlight applies only when highlighting is on and this row's RefItemID
                // equals the single selected id.
                itemView.IsHighlightedSelectionState = showSelectionsWithHighLight && forPosition.TransferItem.RefItemID == singleSelectRefId;
                itemView.LoadViewFromItem(forPosition.TransferItem, currencySymbol, _translator.CalcToDisplay(forPosition.TransferItem.Calc), forPosition.Selected, hasImages, pastedItem, hasSoundNote, hasTextNote);
                itemView.ItemTitle.SetTypeface(_typefaceLight, TypefaceStyle.Normal);

                // The extended price is computed with the current UI culture's currency decimal
                // digits. The unit price uses the unit-price decimal places stored in the estimate
                // document's Info.
                var itemTotal = forPosition.TransferItem.GetExtendedPrice(forPosition.TransferItem.Act, forPosition.TransferItem.Qty, CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits);
                var unitPrice = forPosition.TransferItem.GetUnitPrice(forPosition.TransferItem.Act, ((Ixrerio.Data.ProjDoc.ProjectDoc)ModelManager.CurrentProjectModel.EDPL.ED.EstimateDoc).Info.GetUnitPriceDecPlaces());

                itemView.Quantity.Text = forPosition.TransferItem.Qty + "";
                // Both prices are then formatted with 2 decimals and the caller's currency symbol.
                itemView.ItemPrice.Text = Shared.Util.CurrencyUtil.GetFormattedCurrency(itemTotal, currencySymbol, 2);
                itemView.Unit.Text = _translator.UnitCodeToDisplay(forPosition.TransferItem.Unit);
                itemView.Coverage.Text = _translator.CoverageDescToDisplay(forPosition.TransferItem.CoverageName).ToUpper();
                itemView.UnitPrice.Text = Shared.Util.CurrencyUtil.GetFormattedCurrency(unitPrice, currencySymbol, 2);
                itemView.UnitPrice.SetTypeface(_typefaceLight, TypefaceStyle.Normal);
                itemView.Calc.Text = _translator.CalcToDisplay(forPosition.TransferItem.Calc);

                itemView.TextNoteIndicator.Visibility = ViewStates.Gone;   //adding any icon indicators during the scrolling pass 
                itemView.VoiceNoteIndicator.Visibility = ViewStates.Gone; 
                
                itemView.Coverage.Visibility = showCoverage ? ViewStates.Visible : ViewStates.Gone;
                itemView.Quantity.Visibility = ViewStates.Visible;
                itemView.UnitPrice.Visibility = ViewStates.Visible;
                itemView.Unit.Visibility = ViewStates.Visible;
                itemView.Calc.Visibility = showCalc ? ViewStates.Visible : ViewStates.Gone;

                // The normal paint is copied from the selected paint before the selected stroke is
                // changed. The two end up with stroke widths 2 and 4 and otherwise the same
                // settings.
                itemView.CategoryBackground.BackgroundPaint = new Android.Graphics.Paint(itemView.CategoryBackground.BackgroundSelectedPaint) { StrokeWidth = 2 };
                itemView.CategoryBackground.IconColor = itemView.CategoryBackground.IconSelectedColor;
                itemView.CategoryBackground.BackgroundSelectedPaint.StrokeWidth = 4;

                // Null replaces the passed listener and selector callback, so a reused holder
                // drops any handlers set by an earlier bind, and item rows here get none.
                itemView.SetItemClickListener(null);
                itemView.OnSelectorClicked = null;
            }
        }

        /// <summary>
        /// Overview sections never count subfolder rows, so there is nothing to bind.
        /// </summary>
        public override void OnBindSubfolderViewHolder(SubFolderViewHolder subFolderView, int position)
        {
        }

        /// <summary>
        /// Looks up the section that owns the subtotal row and shows its upper-cased subtotal
        /// label, group name and total price with 2 decimals.
        /// </summary>
        public override void OnBindSubtotalViewHolder(InventorySubtotalViewHolder subtotalViewHolder, string currencySymbol, int position)
        {
            var section = GetSection(position);

            if (section != null)
            {
                subtotalViewHolder.TitleTextView.Text = RS.GTA_SUBTOTAL.ToUpper() + ": " + section.Subtotal.GroupName;
                subtotalViewHolder.TotalPriceTextview.Text = Shared.Util.CurrencyUtil.GetFormattedCurrency(section.Subtotal.TotalPrice, currencySymbol, 2);
            }
        }

        /// <summary>
        /// Uses the same highlight rule as item rows; the passed note click listener is not
        /// attached.
        /// </summary>
        public override void OnBindNoteViewHolder(InventoryNoteViewHolder viewHolder, int position, bool showSelectionsWithHighLight, int singleSelectRefId, IInventoryNoteClickListener clickListener)
        {
            TransferItemListItem forPosition = GetItem(position);

            if (forPosition != null)
            {
                viewHolder.IsHighlightedSelectionState = showSelectionsWithHighLight && forPosition.TransferItem.RefItemID == singleSelectRefId;
                viewHolder.LoadViewFromItem(forPosition.TransferItem, forPosition.Selected);
                viewHolder.SetNoteClickListener(null); //disable note links in the overview
            }
        }

        public override void OnBindSketchesViewHolder(InventorySketchesViewHolder viewHolder, View.IOnClickListener clickListener)
        {
            //overview has no sketches view
        }

        /// <summary>
        /// Every section whose header is not a level, apart from the first section itself, gets the
        /// first section as its header Parent and that section's GroupId as its LevelId. This
        /// happens even when the first section is not itself a level.
        /// </summary>
        public override void UpdateSectionParents()
        {
            // In the overview we automatically attach all sections to the first level. 
            // This doesn't tell us anything about what the parent level actually is, so I'm just
            // taking the first as the parent.
            if (!Sections.Any())
            {
                return; // no levels
            }

            // Example: sections [L, F1, F2] with only L a level give F1 and F2 Parent L and
            // LevelId equal to L's GroupId.
            InventorySection parent = Sections[0];
            foreach (var section in Sections)
            {
                if (!section.Header.IsLevel && parent != section)
                {
                    // Don't blow out references, just update the lms on the header
                    section.Header.Parent = parent;
                    section.Header.LevelId = parent.GroupId;
                }
            }
        }

        private bool IsNoteLineItem(Ixrerio.Busi.Transfer.TransferItemDoc item)
        {
            return item.Type == TransferItemType.Note;
        }
    }
}
