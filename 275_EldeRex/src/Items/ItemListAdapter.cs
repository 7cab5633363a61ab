/*
 * Shows a sectioned list in a RecyclerView made of headers, item rows, super-item rows and note
 * rows, and keeps a selection flag on each row. Every row lives in _items, with sections in
 * ascending SectionId order. Each section holds an optional header first and then its transfer
 * items, and the section methods rely on this order to find insertion points and to report whole
 * ranges to RecyclerView. GetItemViewType maps a row to a view type, OnCreateViewHolder inflates
 * the matching holder, and OnBindViewHolder dispatches on the holder's class to the Bind methods.
 * Every change to _items is followed by the Notify call for the same positions, so adapter
 * positions stay in step with the list.
 */
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Sys;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.ItemSearch.SuperItems;
using Shared.Project;
using Shared.Project.ItemEntry;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.Items.Inventory;
using EldeRex.Items.Search;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    /// <summary>
    /// The adapter also acts as the note click listener for every note holder it binds, so taps on
    /// a note icon come back to OnInventoryNoteIconClick.
    /// </summary>
    public class ItemListAdapter : RecyclerView.Adapter, IItemSelectionAdapter, IInventoryNoteClickListener
    {
        private readonly AddItemModel _addItemModel;
        private readonly ItemViewHolder.IOnItemClickListener _itemClickListener;
        private readonly IItemSelectionListener _itemSelectionListener;
        /// <summary>
        /// This is the single backing list, and an index here equals the adapter position. Every
        /// insert or removal must therefore be paired with a notify call at the same index.
        /// </summary>
        private readonly List<ListItem> _items = new List<ListItem>();
        /// <summary>
        /// The currency symbol is read once, when the adapter is constructed. A later currency
        /// change is not shown by rows bound through this adapter.
        /// </summary>
        private readonly string _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();

        public override int ItemCount
        {
            get
            {
                if( _items != null )
                {
                    return _items.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// This listener is passed into each header holder's constructor, so it must be set before
        /// headers are first created. A later assignment does not reach header holders that already
        /// exist.
        /// </summary>
        public View.IOnClickListener ClickListener { get; set; }
        public bool ForceNoDisplayCatSel { private get; set; }
        /// <summary>
        /// When true, the first item row of the whole list is bound highlighted;
        /// IsPositionFirstItem decides which row that is.
        /// </summary>
        public bool ShouldHighlightFirstItem { get; set; }

        /// <summary>
        /// This view also yields SuperItemListItem rows, because they are TransferItemListItem
        /// instances. It is re-evaluated over _items on each access.
        /// </summary>
        private IEnumerable<TransferItemListItem> _transferItemListItems => _items.OfType<TransferItemListItem>();

        public ItemListAdapter( AddItemModel addItemModel, ItemViewHolder.IOnItemClickListener itemClickListener, IItemSelectionListener itemSelectionListener )
        {
            _addItemModel = addItemModel;
            _itemClickListener = itemClickListener;
            _itemSelectionListener = itemSelectionListener;
        }

        #region Base Adapter Implementation

        /// <summary>
        /// Item and SuperItem rows share one layout and holder class; super rows differ only in
        /// what BindSuperItemViewHolder writes afterwards.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder( ViewGroup parent, int viewType )
        {
            switch( ( ItemViewType )viewType )
            {
                case ItemViewType.Item:
                case ItemViewType.SuperItem:
                    return new ItemViewHolder( LayoutInflater.From( parent.Context ).Inflate( Resource.Layout.ItemsListItem, parent, false ), true );

                case ItemViewType.Note:
                    return new InventoryNoteViewHolder( LayoutInflater.From( parent.Context ).Inflate( Resource.Layout.InventoryNote, parent, false ) );

                case ItemViewType.Header:
                    return new ItemListHeaderViewHolder( LayoutInflater.From( parent.Context )
                        .Inflate( Resource.Layout.ItemListHeaderView, parent, false ),
                        ClickListener );

                default:
                    throw new ArgumentException( "Unable to create ViewHolder of unknown Type", "viewType" );
            }
        }

        /// <summary>
        /// Binding dispatches on the holder's class rather than on the view type. An ItemViewHolder
        /// whose row is neither a super item nor a transfer item is left unbound.
        /// </summary>
        public override void OnBindViewHolder( RecyclerView.ViewHolder holder, int position )
        {
            ItemViewHolder itemViewHolder = holder as ItemViewHolder;
            if( itemViewHolder == null )
            {
                InventoryNoteViewHolder inventoryNoteViewHolder = holder as InventoryNoteViewHolder;
                if( inventoryNoteViewHolder == null )
                {
                    ItemListHeaderViewHolder itemListHeaderViewHolder = holder as ItemListHeaderViewHolder;
                    if( itemListHeaderViewHolder != null )
                    {
                        BindItemListHeaderViewHolder( itemListHeaderViewHolder, position );
                    }
                }
                else
                {
                    BindInventoryNoteViewHolder( inventoryNoteViewHolder, position );
                }
                return;
            }

            // This test must come before the TransferItemListItem test, because a super item row
            // also passes that test.
            if( _items[position] is SuperItemListItem )
            {
                BindSuperItemViewHolder( itemViewHolder, position );
                return;
            }

            ItemViewHolder itemViewHolder1 = itemViewHolder;
            if( _items[position] is TransferItemListItem )
            {
                BindItemViewHolder( itemViewHolder1, position );
            }
        }

        /// <summary>
        /// The common item fields are bound first, then the title and description are overwritten.
        /// The title becomes the super item's name, and the description shows the default item's
        /// display code followed by its display description in parentheses, so a code X with
        /// description Y reads "X (Y)".
        /// </summary>
        private void BindSuperItemViewHolder( ItemViewHolder itemViewHolder, int position )
        {
            BindItemViewHolder( itemViewHolder, position );
            var listItem = _items[position] as SuperItemListItem;
            if( listItem != null )
            {
                itemViewHolder.ItemTitle.Text = listItem.SuperItemName;
                var translatorModel = ModelManager.TranslatorModel;
                var superItemCode = translatorModel.ItemCodeToDisplay( listItem.DefaultItem.GetCode() );
                var superItemDesc = translatorModel.ItemDescToDisplay( listItem.DefaultItem.Cat, listItem.DefaultItem.Sel, listItem.DefaultItem.Desc );
                itemViewHolder.ItemDescription.Text = superItemCode + " (" + superItemDesc + ")";
                // Super item rows get a rounded rectangle behind their icon; the enum's first
                // value, Circle, is the shape ItemListIconView otherwise draws.
                itemViewHolder.CategoryBackground.IconBackgroundShape = ItemListIconView.BackgroundShape.RoundedRectangle;
            }
        }

        /// <summary>
        /// Writes per-row state into a possibly recycled holder: the category flag, the highlight,
        /// the click listener, and the selector callback, which routes back to OnSelectorClicked
        /// with the row position.
        /// </summary>
        private void BindItemViewHolder( ItemViewHolder itemViewHolder, int position )
        {
            itemViewHolder.ForceNoDisplayCatSel = ForceNoDisplayCatSel;
            itemViewHolder.IsHighlighted = ShouldHighlightFirstItem && IsPositionFirstItem( position );
            itemViewHolder.SetItemClickListener( _itemClickListener );
            itemViewHolder.OnSelectorClicked = OnSelectorClicked;
            var transferItemListItem = _items[position] as TransferItemListItem;
            if( transferItemListItem != null )
            {
                // The selection state comes from the list item and the added state from
                // _addItemModel, and the calc string is translated for display before it is passed
                // in.
                itemViewHolder.LoadViewFromItem( transferItemListItem.TransferItem, _currencySymbol, GetDisplayCalc( transferItemListItem.TransferItem.Calc ), transferItemListItem.Selected, _addItemModel.IsItemAdded(transferItemListItem.TransferItem), false, false, false );
            }
        }

        /// <summary>
        /// Converts a stored calc string to its display form through the translator held by
        /// _addItemModel.
        /// </summary>
        private string GetDisplayCalc( string calc )
        {
            return _addItemModel.Xm8EstOps.Translator.CalcToDisplay(calc);
        }

        /// <summary>
        /// Note rows get only a highlight and a selection state, and their clicks are reported back
        /// through this adapter's IInventoryNoteClickListener methods.
        /// </summary>
        private void BindInventoryNoteViewHolder( InventoryNoteViewHolder inventoryNoteViewHolder, int position )
        {
            var transferItemListItem = _items[position] as TransferItemListItem;
            if( transferItemListItem != null )
            {
                inventoryNoteViewHolder.IsHighlighted = ShouldHighlightFirstItem && IsPositionFirstItem( position );
                inventoryNoteViewHolder.LoadViewFromItem( transferItemListItem.TransferItem, transferItemListItem.Selected );
                inventoryNoteViewHolder.SetNoteClickListener( this );
            }
        }

        private void BindItemListHeaderViewHolder( ItemListHeaderViewHolder itemListHeaderViewHolder, int position )
        {
            var listItem = _items[position] as HeaderListItem;
            if( listItem != null )
            {
                itemListHeaderViewHolder.Update( listItem.Header );
            }
        }

        /// <summary>
        /// The returned ints are the ItemViewType values that OnCreateViewHolder switches on.
        /// SuperItem is tested before the note/item split because super item rows are also
        /// TransferItemListItem instances.
        /// </summary>
        public override int GetItemViewType( int position )
        {
            var listItem = _items[position];
            if( listItem is HeaderListItem )
            {
                return ( int )ItemViewType.Header;
            }

            if( listItem is SuperItemListItem )
            {
                return ( int )ItemViewType.SuperItem;
            }

            var transferItemListItem = listItem as TransferItemListItem;
            return ( transferItemListItem != null ) && ( transferItemListItem.TransferItem.Type == TransferItemType.Note )
                ? ( int )ItemViewType.Note
                : ( int )ItemViewType.Item;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces a section's contents. If the section exists and both the stored and the
        /// incoming section carry a header, the items are removed, the header row is swapped in
        /// place, and willHaveHeader is cleared so no second header is inserted. Otherwise the
        /// whole section is removed and rebuilt at the same start index, which stays correct
        /// because later sections only shift down.
        /// </summary>
        public void AddOrUpdateSection( ItemListSection section )
        {
            bool itemExists;
            int sectionIndex = FindSectionStartIndex( section.Id, out itemExists );

            bool willHaveHeader = section.Header != null;
            if( itemExists )
            {
                var existingSectionHeader = (_items[sectionIndex] as HeaderListItem)?.Header;
                if( willHaveHeader && ( section.Header.Equals( existingSectionHeader ) || ( existingSectionHeader != null ) ) )
                {
                    // To update a section we remove the non-header items and then broadcast an update event
                    RemoveTransferItemsFromSection( section.Id );
                    UpdateHeaderForSection( section.Id, section.Header );
                    willHaveHeader = false;
                }
                else
                {
                    RemoveSection( section.Id );
                }
            }

            // Example: take rows [H1, A, B, H3, C] with section ids 1, 1, 1, 3, 3 and a new
            // section 2 with a header and item X. The start index is 3, so the header goes in at 3
            // and X is appended after it at 4, giving [H1, A, B, H2, X, H3, C].
            if( willHaveHeader )
            {
                AddHeaderForSection( section, sectionIndex );
            }

            // Items are appended after the section's last row, which is either the header just
            // inserted or the header that was kept.
            AddTransferItemsToSection( section.Id, section.Items );
        }

        /// <summary>
        /// This assumes the section's rows are contiguous, so the first position and the removed
        /// count describe a single range for RecyclerView.
        /// </summary>
        public void RemoveSection( int sectionId )
        {
            var firstItemPos = _items.FindIndex( li => li.SectionId == sectionId );

            //then remove all objects with this id
            if( firstItemPos != -1)
            {
                var count = _items.Count;
                _items.RemoveAll( li => li.SectionId == sectionId );
                // The drop in list size is the number of rows removed.
                count -= _items.Count;
                NotifyItemRangeRemoved(firstItemPos, count);
            }
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Appends a plain item row at the end of the section; if the section has no rows yet, the
        /// row goes at the section's sorted position.
        /// </summary>
        public void AddTransferItemToSection( int sectionId, TransferItemDoc item )
        {
            var listItem = new TransferItemListItem( sectionId, item );
            AddTransferItemToSection_Internal( listItem, sectionId );
        }

        /// <summary>
        /// Works like the two-argument overload, but appends a super item row built from the search
        /// result.
        /// </summary>
        public void AddTransferItemToSection( int sectionId, TransferItemDoc item, SuperItemSearchResult superItemResult )
        {
            var listItem = new SuperItemListItem( sectionId, superItemResult, item );
            AddTransferItemToSection_Internal( listItem, sectionId );
        }

        /// <summary>
        /// pos is an absolute adapter index, not an offset within the section; any out-of-range
        /// value falls back to the end of the section.
        /// </summary>
        public void InsertTransferItemIntoSection( int sectionId, TransferItemDoc item, int pos )
        {
            // This count includes the header, so the start index plus this count is the index just
            // past the section's last row.
            int nonHeaderItemsInSection = GetTransferItemsAndHeaderCountForSection( sectionId );
            bool sectionExists;
            int sectionStart = FindSectionStartIndex( sectionId, out sectionExists );
            // Example: a section occupying rows 3 to 5 gives a start of 3 and a count of 3, so pos
            // 4 is kept while pos 2 or 7 becomes 6. For a section with no rows the count is 0, so
            // pos always becomes the section's insertion point.
            if( ( pos < sectionStart ) || ( pos >= sectionStart + nonHeaderItemsInSection ) )
            {
                pos = sectionStart + nonHeaderItemsInSection;
            }

            // Unlike AddTransferItemToSection, this path does not consult the selection listener
            // for the new row.
            _items.Insert( pos, new TransferItemListItem( sectionId, item ) );
            NotifyItemInserted( pos );
        }

        /// <summary>
        /// Removes only the first row in this section whose TransferItem equals item under ==. Rows
        /// in other sections are not searched.
        /// </summary>
        public void RemoveTransferItemFromSection( int sectionId, TransferItemDoc item )
        {
            if( ItemCount <= 0 )
            {
                return;
            }

            int startPos = _items.FindIndex( listItem => listItem.SectionId == sectionId );
            if( startPos == -1 )
            {
                return;
            }

            int endPos = _items.FindLastIndex( listItem => listItem.SectionId == sectionId );
            // The loop stops after one removal, so its index never runs past the shortened list.
            for( int i = startPos; i <= endPos; i++ )
            {
                var listItem = _items[i] as TransferItemListItem;
                if( ( listItem != null ) && ( listItem.TransferItem == item ) )
                {
                    _items.RemoveAt( i );
                    NotifyItemRemoved( i );
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the section's first row, which is a header only when the section has one, so
        /// callers must check the row type. The result is -1 when the section has no rows.
        /// </summary>
        public int GetHeaderIndex( int sectionId )
        {
            return _items.FindIndex( listItem => listItem.SectionId == sectionId );
        }

        public void RemoveHeaderFromSection( int sectionId )
        {
            int headerIndex = GetHeaderIndex( sectionId );
            if( headerIndex != -1 )
            {
                var listItem = _items[headerIndex] as HeaderListItem;
                if( listItem != null )
                {
                    _items.Remove( listItem );
                    NotifyItemRemoved( headerIndex );
                }
            }
        }

        /// <summary>
        /// Puts a new HeaderListItem at the same position and rebinds it. Nothing happens when the
        /// section's first row is not a header.
        /// </summary>
        public void UpdateHeaderForSection( int sectionId, ItemListHeaderData newHeaderData )
        {
            int headerIndex = GetHeaderIndex( sectionId );
            if( (headerIndex != -1) && ( _items[headerIndex] is HeaderListItem ) )
            {
                var newHeaderItem = new HeaderListItem
                {
                    Header = newHeaderData,
                    SectionId = sectionId
                };

                _items[headerIndex] = newHeaderItem;
                NotifyItemChanged( headerIndex );
            }
        }

        /// <summary>
        /// Returns null when the section has no rows or when its first row is not a header.
        /// </summary>
        public HeaderListItem GetHeaderFromSection( int sectionId )
        {
            var headerIndex = GetHeaderIndex( sectionId );
            if( headerIndex == -1 )
            {
                return null;
            }

            return _items[headerIndex] as HeaderListItem;
        }

        /// <summary>
        /// Counts every row of the section, header included.
        /// </summary>
        public int GetTransferItemsAndHeaderCountForSection( int sectionId )
        {
            return _items.Count( listItem => listItem.SectionId == sectionId );
        }

        public int GetTransferItemsCountForSection( int sectionId )
        {
            return _items.Count( listItem => ( listItem is TransferItemListItem ) && ( listItem.SectionId == sectionId ) );
        }

        /// <summary>
        /// Removes the section's item rows but keeps its header.
        /// </summary>
        public void RemoveTransferItemsFromSection( int sectionId )
        {
            //get index of first item with this id
            var firstItemPos = _items.FindIndex( li => ( li is TransferItemListItem ) && ( li.SectionId == sectionId ) );

            if( firstItemPos == -1 )
            {
                return;
            }

            var numItemsToRemove = GetTransferItemsCountForSection( sectionId );
            if( numItemsToRemove == 0 )
            {
                return;
            }

            //then remove all objects with this id
            _items.RemoveAll( li => ( li is TransferItemListItem ) && ( li.SectionId == sectionId ) );
            // A single range notification works because the item rows follow the header as one
            // block, and that block starts at the first removed position.
            NotifyItemRangeRemoved( firstItemPos, numItemsToRemove );
        }

        /// <summary>
        /// ReplaceItemsWithSuperItems returns rows with no section id yet. The internal add assigns
        /// the id and appends the rows one by one, so the section keeps the replacer's order.
        /// </summary>
        public void AddTransferItemsToSection( int sectionId, List<TransferItemDoc> transferItems )
        {
            var transferItemListItems = ReplaceItemsWithSuperItems( transferItems );
            // Each internal add already calls NotifyItemInserted for its own row.
            transferItemListItems.ForEach( ti => AddTransferItemToSection_Internal( ti, sectionId ) );
        }

        /// <summary>
        /// Groups items into super items, using the repository resolved from the IoC container and
        /// the current culture code. The replacer exposes a sequence where each index is either a
        /// super item or a plain item, and each becomes one row. Null or empty input returns an
        /// empty list without creating a replacer.
        /// </summary>
        public List<TransferItemListItem> ReplaceItemsWithSuperItems( List<TransferItemDoc> transferItems )
        {
            var listItems = new List<TransferItemListItem>();
            if( ( transferItems != null ) && transferItems.Any() )
            {
                var superItemReplacer = new SuperItemReplacer( IoCContainer.Instance.Resolve<ISuperItemRepository>(), Preferences.Instance.CultureCode );
                superItemReplacer.ReplaceItemsWithSuperItems( transferItems );

                for( var i = 0; i < superItemReplacer.ItemCount; i++ )
                {
                    if( superItemReplacer.GetItemTypeAtIndex( i ) == SuperItemReplacer.ItemType.SuperItem )
                    {
                        listItems.Add( new SuperItemListItem( superItemReplacer.GetSuperItemAt( i ) ) );
                    }

                    if( superItemReplacer.GetItemTypeAtIndex( i ) == SuperItemReplacer.ItemType.TransferItem )
                    {
                        listItems.Add( new TransferItemListItem( superItemReplacer.GetTransferItemAt( i ) ) );
                    }
                }
            }

            return listItems;
        }

        /// <summary>
        /// Finds the first item row of the whole adapter: row 0 when the list starts with an item,
        /// or row 1 when it starts with a header. Only the first header is considered, so with rows
        /// [H1, H2, A] row A at position 2 is not reported as first.
        /// </summary>
        private bool IsPositionFirstItem( int position )
        {
            var isFirst = false;
            if( ( position == 0 ) && _items[position] is TransferItemListItem )
            {
                isFirst = true;
            }
            else if( ( position == 1 ) && _items[0] is HeaderListItem )
            {
                isFirst = true;
            }

            return isFirst;
        }

        /// <summary>
        /// Appends the row after the section's current last row, or at the section's sorted
        /// insertion point when the section has no rows yet, and returns the index used.
        /// </summary>
        private int AddTransferItemToSection_Internal( TransferItemListItem listItem, int sectionId )
        {
            var lastIndexInSection = _items.FindLastIndex( curListItem => curListItem.SectionId == sectionId );
            int indexToAdd = lastIndexInSection + 1;
            if( lastIndexInSection == -1 )
            {
                //this method should be called after the header is added if there is one.
                //if the section id can't be found then no header is found and this is a section with no header
                bool sectionExists;
                indexToAdd = FindSectionStartIndex( sectionId, out sectionExists );
            }

            listItem.SectionId = sectionId;

            //check if item should be selected
            listItem.Selected = _itemSelectionListener?.IsItemSelected( listItem.TransferItem, indexToAdd ) ?? false;


            _items?.Insert( indexToAdd, listItem );
            NotifyItemInserted( indexToAdd );

            // The listener hears only about rows that start out selected, and it gets the total
            // number of selected item rows after the insert.
            if( listItem.Selected )
            {
                _itemSelectionListener?.OnItemSelectionStateChanged( listItem, _items.OfType<TransferItemListItem>( ).Count( i => i.Selected ) );
            }

            return indexToAdd;
        }

        /// <summary>
        /// A linear scan that relies on the rows being stored in ascending SectionId order. It
        /// returns the section's first row when the section exists, otherwise the index of the
        /// first row of a later section, otherwise the list end. Example: with ids [1, 1, 3, 3],
        /// searching 3 gives 2 and exists is true, searching 2 gives 2 and exists is false, and
        /// searching 5 gives 4.
        /// </summary>
        private int FindSectionStartIndex( int sectionId, out bool sectionAlreadyExists )
        {
            sectionAlreadyExists = false;
            foreach( var itemPlusIndex in _items.Select( ( value, index ) => new { value, index } ) )
            {
                if( sectionId == itemPlusIndex.value.SectionId )
                {
                    sectionAlreadyExists = true;
                    return itemPlusIndex.index;
                }

                if( sectionId < itemPlusIndex.value.SectionId )
                {
                    return itemPlusIndex.index;
                }
            }

            //no sections were found
            return _items.Count;
        }

        /// <summary>
        /// The caller passes in the index from FindSectionStartIndex, so the header lands before
        /// any later section.
        /// </summary>
        private void AddHeaderForSection( ItemListSection section, int headerIndex )
        {
            var headerItem = new HeaderListItem
            {
                Header = section.Header,
                SectionId = section.Id
            };
            _items.Insert( headerIndex, headerItem );
            NotifyItemInserted( headerIndex );
        }

        #endregion

        /// <summary>
        /// Rebinds every row; the select-all and deselect-all methods use this after changing many
        /// flags at once.
        /// </summary>
        public void NotifyItemsChanged()
        {
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Returns the transfer items of plain and super item rows alike, in display order.
        /// </summary>
        public List<TransferItemDoc> GetTransferItems()
        {
            if( _items == null )
            {
                return new List<TransferItemDoc>();
            }

            return _transferItemListItems.Select( listItem => listItem.TransferItem ).ToList();
        }

        /// <summary>
        /// Rebinds each row whose TransferItem code appears in itemCodes, issuing one
        /// NotifyItemChanged per matching position.
        /// </summary>
        public void NotifyItemsChangedByCodes( List<string> itemCodes )
        {
            var indexList = _items?
                .Select( ( item, index ) => new { item = item, index = index } )
                .Where( itemPlusIndex => itemCodes.Contains( ( itemPlusIndex.item as TransferItemListItem )?.TransferItem.GetCode() ) )
                .ToList();
            foreach( var itemPlusIndex in indexList )
            {
                NotifyItemChanged( itemPlusIndex.index );
            }
        }

        public bool IsAnyItemSelected()
        {
            var selectedItems = _transferItemListItems.Where(item => item.Selected);
            return selectedItems != null && selectedItems.Any();
        }

        public List<TransferItemDoc> GetSelectedItems()
        {
            return _transferItemListItems.Where(item => item.Selected).Select(item => item.TransferItem).ToList();
        }

        /// <summary>
        /// Returns the adapter positions of selected item rows; header rows count toward the
        /// numbering.
        /// </summary>
        public List<int> GetSelectedItemsIndexes()
        {
            if( _items == null )
            {
                return new List<int>();
            }

            var itemIndexes = Enumerable.Range( 0, _items.Count ).Where( index => (_items[index] as TransferItemListItem)?.Selected ?? false ).ToList( );
            return itemIndexes;
        }

        /// <summary>
        /// Marks every item row selected and rebinds all rows; the selection listener is not
        /// called.
        /// </summary>
        public void SelectAllItems()
        {
            _transferItemListItems.ForEach( item => item.Selected = true );
            NotifyItemsChanged();
        }

        /// <summary>
        /// Clears every item row's selection and rebinds all rows; the selection listener is not
        /// called.
        /// </summary>
        public void DeselectAllItems()
        {
            _transferItemListItems.ForEach( item => item.Selected = false );
            NotifyItemsChanged();
        }

        /// <summary>
        /// Rebinds all rows, so each item row asks _addItemModel.IsItemAdded again for its added
        /// state.
        /// </summary>
        public void ClearAddedItems( List<TransferItemDoc> items )
        {
            NotifyDataSetChanged();
        }

        #region IInventoryNoteClickListener

        public void OnInventoryNoteClick( InventoryNoteViewHolder holder, int position )
        {
        }

        /// <summary>
        /// Toggles the note row's selection and updates the holder directly instead of rebinding.
        /// It then reports the new total of selected item rows.
        /// </summary>
        public void OnInventoryNoteIconClick( InventoryNoteViewHolder holder, int position )
        {
            var listItem = _items[position] as TransferItemListItem;
            if( listItem != null )
            {
                bool isSelected = !listItem.Selected;
                listItem.Selected = isSelected;
                holder.SetSelectedState( isSelected );
                _itemSelectionListener?.OnItemSelectionStateChanged( listItem, _transferItemListItems.Count( item => item.Selected ) );
            }
        }

        #endregion

        /// <summary>
        /// Each item holder is handed this method in BindItemViewHolder. It toggles the row's flag,
        /// updates the holder in place and reports the total selected count, so turning off one of
        /// two selected rows reports 1.
        /// </summary>
        protected void OnSelectorClicked( ItemViewHolder viewHolder, int itemPosition )
        {
            var listitem = _items[itemPosition] as TransferItemListItem;
            if( listitem != null )
            {
                bool isSelected = !listitem.Selected;
                listitem.Selected = isSelected;
                viewHolder.SetSelectedState( isSelected );
                _itemSelectionListener?.OnItemSelectionStateChanged( listitem, _transferItemListItems.Count( item => item.Selected ) );
            }
        }

        /// <summary>
        /// These values double as RecyclerView view type ints: Header is 0, Item 1, Note 2 and
        /// SuperItem 3.
        /// </summary>
        private enum ItemViewType
        {
            Header,
            Item,
            Note,
            SuperItem
        }
    }
}
