/*
 * Builds a side-by-side comparison of search-result items. Each item becomes a CompareItem whose
 * feature rows line up with one shared master list of feature names, and one item serves as the
 * baseline the others are scored against. Init builds the master Features list first, then the
 * optional original item, then the Items collection, and finally, possibly after an asynchronous
 * feature-data lookup, makes the original item its own baseline. Each CompareItem gets callbacks
 * into this view model, so picking a baseline re-scores every item and an add/replace click raises
 * AddOrReplaceItem. The view model can also attach an image to the estimate as a note line item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Core.Sys.MVVM;
using Core.MP.Model;
using Ixrerio.Busi.EstimateData;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class RefreshGridMessage { }

    /// <summary>
    /// Pairs a DeprecUse value with its display name, captured once at construction. ToString asks
    /// DeprecUseMethods for the name again rather than returning DisplayValue.
    /// </summary>
    public class UseItem
    {
        public UseItem(DeprecUse use)
        {
            UseEnum      = use;
            DisplayValue = DeprecUseMethods.GetName(use);
        }

        public DeprecUse UseEnum {get; private set;}

        [NotNull]
        public string DisplayValue {get; private set;}

        public override string ToString()
        {
            return DeprecUseMethods.GetName(UseEnum);
        }
    }

    public class ItemFeatureComparisonViewModel : Core.Sys.MVVM.ViewModelBase<ViewModelBaseEventArgs>
    {

        #region DELEGATES

        /// <summary>
        /// Raised with the CompareItem whose add/replace action fired, and for the baseline when an
        /// image is attached with no grid row selected. AttachImageToSelectedItem expects the
        /// handler to add a line item and cause a LineItemsAddedMessage.
        /// </summary>
        public event Action<CompareItem> AddOrReplaceItem;

        #endregion



        #region PROPERTIES

        /// <summary>
        /// Falls back to AlwaysSayCancel when nothing was assigned. Without a real dialog delegate,
        /// the add-then-attach path in AttachImageToSelectedItem is therefore always cancelled.
        /// </summary>
        public AskOkCancelQuestionDelegate AskOkCancelQuestion
        {
            get { return _askOkCancelQuestion ?? ( _askOkCancelQuestion = AlwaysSayCancel ); }
            set { _askOkCancelQuestion = value; }
        }

        AskOkCancelQuestionDelegate _askOkCancelQuestion;

        /// <summary>
        /// Answers every question with Cancel right away and builds an OK/Cancel model only to
        /// satisfy the callback signature. A null callback is ignored.
        /// </summary>
        static void AlwaysSayCancel(string text, MessageBoxModel.MessageBoxDialogClosed closedEvent )
        {
            if( closedEvent != null )
                closedEvent( Result.Cancel, new MessageBoxModel( MessageType.OKCancel, text ) );
        }

        /// <summary>
        /// Reads through _estData, which the constructor allows to be null, so this throws if no
        /// estimate data was supplied.
        /// </summary>
        public string CultureCode => _estData.Xm8State.CultureCode;

        GalaSoft.MvvmLight.Messaging.Messenger Messenger => EstimateMessenger.GetMessenger(_estData);

        /// <summary>
        /// SingleOrDefault throws if more than one item is flagged. SetBaseline keeps at most one
        /// flag set, by reference identity. OriginalItem is not in Items, so it never appears here
        /// even while it is the baseline.
        /// </summary>
        public CompareItem Baseline => Items.SingleOrDefault( i => i.IsCompareBaseline );

        /// <summary>
        /// Raised again by SetBaseline, since a change of baseline can change this value without
        /// any property setter firing.
        /// </summary>
        public bool AttachToItemButtonEnabled => SelectedItem != null || Items.Any( i => i.IsCompareBaseline );

        /// <summary>
        /// Re-queried from the provider on every read. The grid's add row counts as no selection,
        /// and with the default NullSelectedItemProvider this is always null.
        /// </summary>
        public InventoryGridRow SelectedItem
        {
            get
            {
                var selectedItem = SelectedItemProvider.GetSelectedItem();

                if( selectedItem == null || selectedItem.IsAddRow )
                    return null;

                return selectedItem;
            }
        }

        /// <summary>
        /// Pushes the new mode into every item already in Items. Items created later copy the mode
        /// in CompareItemFromSearchResultItem, so Init sets it before building items.
        /// </summary>
        public ItemComparisonAddReplaceLinkMode AddReplaceMode
        {
            get { return _addReplaceMode; }
            set
            {
                _addReplaceMode = value;
                OnChange( () => AddReplaceMode );

                foreach( var item in Items )
                    item.AddReplaceMode = value;
            }
        }

        private bool _baselineRowVisible = true;
        /// <summary>
        /// Set to false by InitItemsAsync when the items span more than one category/selector pair.
        /// </summary>
        public bool BaselineRowVisible
        {
            get {   return _baselineRowVisible; }
            set
            {
                _baselineRowVisible = value;
                OnChange(() => BaselineRowVisible);
            }
        }

        /// <summary>
        /// Gets or sets the original item (the item selected in the search result grid before FC)
        /// </summary>
        [CanBeNull]
        public CompareItem OriginalItem
        {
            get { return _originalItem; }
            private set
            {
                _originalItem = value;
                OnChange(() => OriginalItem);
                OnChange(()=>HasOriginalItem);
            }
        }


        /// <summary>
        /// Callers need to call OnChange for this property whenever OriginalItem changes, which the
        /// private setter does.
        /// </summary>
        public bool HasOriginalItem => OriginalItem != null;

        /// <summary>
        /// Gets the set of items displayed in the grid
        /// </summary>
        [NotNull]
        public ObservableCollection<CompareItem> Items { get; private set; }

        /// <summary>
        /// Gets or sets the other features that we're going to compare
        /// </summary>
        [NotNull]
        public ObservableCollection<FeatureGridEntry> Features { get; private set; }


        /// <summary>
        /// Supplies the grid selection for SelectedItem. When no provider is set, a
        /// NullSelectedItemProvider is created lazily, and it reports no selection.
        /// </summary>
        public VelroFenContentsSelectedItemProvider SelectedItemProvider
        {
            get { return _selectedItemProvider ?? ( _selectedItemProvider = new NullSelectedItemProvider() ); }
            set { _selectedItemProvider = value; }
        }

        /// <summary>
        /// Localized labels for the view, read from the resource class on each access.
        /// </summary>
        public string StrPrint => RS.PRINT;

        public string StrAttachToItem => RS.ATTACH_TO_ITEM;

        public string StrItemFeatureComparison => RS.ITEM_FEATURE_COMPARISON;

        #endregion


        /// <summary>
        /// Creates a new ItemFeatureComparisonViewModel
        /// </summary>
        public ItemFeatureComparisonViewModel()
            : this( null )
        { }

        /// <summary>
        /// Creates a new ItemFeatureComparisonViewModel
        /// </summary>
        /// <param name="estData"></param>
        public ItemFeatureComparisonViewModel([CanBeNull] EstData estData)
        {
            // May be null. The design-time path and pure comparison work without it, but
            // CultureCode, Messenger, the feature lookup in InitItemsAsync and image attachment
            // all dereference it.
            _estData = estData;

            Items    = new ObservableCollection<CompareItem>();

            // Fills the view with sample features and items so the designer has something to
            // render. None of this runs at run time.
            if( IsInDesignMode )
            {
                var featureInfos = new FeatureInfos();

                var feature1 = new FeatureInfo { Description = "Hard Drive" };
                feature1.Values.Add( new FeatureValue { Value = "100 GB", Score = 1 } );
                feature1.Values.Add( new FeatureValue { Value = "200 GB", Score = 2 } );
                feature1.Values.Add( new FeatureValue { Value = "300 GB", Score = 3 } );

                var feature2 = new FeatureInfo { Description = "Screen Size" };
                feature2.Values.Add( new FeatureValue { Value = "12\"", Score = 1 } );
                feature2.Values.Add( new FeatureValue { Value = "15\"", Score = 2 } );
                feature2.Values.Add( new FeatureValue { Value = "17\"" + Environment.NewLine + "Screen", Score = 3 } );

                var feature3 = new FeatureInfo { Description = "Screen Resolution" };
                feature3.Values.Add( new FeatureValue { Value = "480p", Score = 1 } );
                feature3.Values.Add( new FeatureValue { Value = "720p", Score = 2 } );
                feature3.Values.Add( new FeatureValue { Value = "1080p", Score = 3 } );

                featureInfos.Add( feature1 );
                featureInfos.Add( feature2 );
                featureInfos.Add( feature3 );

                var originalItem = new SearchResultItem
                {
                    Description = "Old Laptop",
                    Price       = 600,
                    Vendor      = "New Egg"
                };
                originalItem.Attributes.Add( "Hard Drive", "100 GB" );
                originalItem.Attributes.Add( "Screen Size", "12\"" );
                originalItem.Attributes.Add( "Screen Resolution", "480p" );

                var list = new List<SearchResultItem>();

                var laptop1 = new SearchResultItem
                {
                    ImageURL = "https://images.example/images/146/1d7/371/1450-26563717-A.jpg",
                    ImageThumbnailURL = "https://images.example/thumbnails/146/1d7/371/1450-26563717-A.jpg",
                    Description = "Acer Aspire 15.6\" Laptop PC (V5-571-6868-US) with 500GB Hard Drive",
                    Price = 500,
                    Vendor = "Tiger Direct",
                };
                laptop1.Attributes.Add( "Hard Drive", "100 GB" );
                laptop1.Attributes.Add( "Screen Size", "15\"" );
                laptop1.Attributes.Add( "Screen Resolution", "720p" );

                var laptop2 = new SearchResultItem
                {
                    ImageURL = "https://images.example/images/3ae/1aa/3de/1711-25031528-A.jpg",
                    ImageThumbnailURL = "https://images.example/thumbnails/3ae/1aa/3de/1711-25031528-A.jpg",
                    Description = "Laptop 2",
                    Price = 800,
                    Vendor = "Walmart",
                };
                laptop2.Attributes.Add( "Hard Drive", "200 GB" );
                laptop2.Attributes.Add( "Screen Size", "15\"" );
                laptop2.Attributes.Add( "Screen Resolution", "1080p" );

                var laptop3 = new SearchResultItem
                {
                    ImageURL = "https://images.example/images/235/26a/24/1707-26412324-A.jpg",
                    ImageThumbnailURL = "https://images.example/thumbnails/235/26a/24/1707-26412324-A.jpg",
                    Description = "Laptop 3",
                    Price = 900,
                    Vendor = "PC Laptops",
                };
                laptop3.Attributes.Add( "Hard Drive", "300 GB" );
                laptop3.Attributes.Add( "Screen Size", "17\"" + Environment.NewLine + "Screen" );
                laptop3.Attributes.Add( "Screen Resolution", "1080p" );

                // Two items are added twice, so the designer has more entries than the four that
                // InitItemsAsync keeps when an original item is present.
                list.Add( laptop1 );
                list.Add( laptop2 );
                list.Add( laptop3 );
                list.Add( laptop1 );
                list.Add( laptop2 );

                Init( originalItem, list, featureInfos, ItemComparisonAddReplaceLinkMode.Replace );

                // Marks the first sample item as baseline without going through SetBaseline, so no
                // feature comparison is run for the designer.
                Items[0].IsCompareBaseline = true;
            }
        }



        #region INIT

        /// <summary>
        /// The order of steps matters. Features must exist before any CompareItem is built, because
        /// each item's feature rows are aligned to that list. The original item joins the feature
        /// union so its attributes get rows too. A null originalItem is removed later by
        /// InitFeaturesList, and Union also drops repeated items.
        /// </summary>
        public void Init([CanBeNull] SearchResultItem originalItem, [NotNull]IEnumerable<SearchResultItem> items, [CanBeNull] FeatureInfos featureInfos, ItemComparisonAddReplaceLinkMode mode = ItemComparisonAddReplaceLinkMode.None)
        {
            _featureInfos = featureInfos;

            // Materialized once, so the sequence is enumerated only once even though it is used
            // both for the feature list and for the items.
            var listItems = items.ToList();

            AddReplaceMode = mode;

            InitFeaturesList( listItems.Union( new[] {originalItem} ) );

            SetOriginalItem( originalItem );

            // The callback runs after _featureInfos may have been replaced by the lookup. It
            // compares the original item against itself so it shows as the baseline with the final
            // feature data.
            InitItemsAsync( listItems, () =>
                                       {
                                           if( OriginalItem != null )
                                           {
                                               OriginalItem.IsCompareBaseline = true;
                                               OriginalItem.CompareFeaturesTo( OriginalItem, _featureInfos );
                                           }
                                       } );
        }

        /// <summary>
        /// Rebuilds Items from the search results. The completion action runs either right away or
        /// from the feature-data callback. For example, an empty list gives no category/selector
        /// keys, so onComplete runs synchronously.
        /// </summary>
        void InitItemsAsync(List<SearchResultItem> items, Action onComplete)
        {
            Items.Clear();

            // Keeps only non-category entries, up to five, or four when an original item takes a
            // column.
            if( IsInDesignMode )
            {
                // inits the design-time pane to show 5 items, so we have enough to test out the scrollbar and resizing
                var maxVisibleItems = OriginalItem == null ? 5 : 4;
                items = items.Where( i => i.DrillDownType != SearchResultItem.DrillDownEnum.IsCategory ).Take( maxVisibleItems ).ToList();
            }

            foreach( var i in items )
            {
                var cp = CompareItemFromSearchResultItem( i );
                Items.Add( cp );
            }

            if( IsInDesignMode )
                Items.First().IsCompareBaseline = true;
            
            // Tags the first and last columns for the view. A single item gets First, not Last,
            // because the first branch is checked first.
            for( var count = 0; count < Items.Count; count++ )
            {
                if( count == 0 )
                    Items[count].Position = CompareItem.ItemPosition.First;
                else if( count == Items.Count - 1 )
                    Items[count].Position = CompareItem.ItemPosition.Last;
                else
                    Items[count].Position = CompareItem.ItemPosition.Normal;
            }


            // Builds one "category,selector" key per item, with trailing '+' and '-' removed. For
            // example, a category ending in "+" and the same category with no suffix give the same
            // key, so they count as one pair.
            var distinctCatSel = items.Select( i => String.Format( "{0},{1}", TrimCatSel( i.Category ), TrimCatSel( i.Selector ) ) ).Distinct().ToList();

            if( distinctCatSel.Count > 1 )
                BaselineRowVisible = false;

            // Fetches feature data only when all items share one category/selector and there are
            // no more than two known features. Otherwise the features already passed to Init are
            // kept.
            if( distinctCatSel.Count == 1 && ( _featureInfos == null || _featureInfos.Count <= 2 ) )
            {
                // only one category/selector, so do an XactMILSearch to get the features

                var catsel = distinctCatSel.FirstOrDefault();

                if( catsel == null )
                    return;

                // RemoveEmptyEntries means an empty category or selector yields fewer than two
                // parts. A comma inside either yields more than two. In both cases the lookup is
                // skipped and onComplete runs directly.
                var arr = catsel.Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries );

                if( arr.Length == 2 )
                {
                    var cat = arr[0];
                    var sel = arr[1];

                    // now ask for the features of those items
                    var milSearchMgr    = GlobalXCMILSearch.MILSearch;
                    // Needs non-null estimate data, since the search country is read from its
                    // state.
                    var country         = _estData.Xm8State.XCSearchOptions.XCMILSearchCountry;

                    // The callback stores the fetched infos before onComplete, so the completion
                    // action compares with the new data.
                    RefineSearchViewModel.GetFeatureDataByCatSelAsync( milSearchMgr, cat, sel, country, infos =>
                                                                                                        {
                                                                                                            _featureInfos = infos;
                                                                                                            onComplete.RunAction();
                                                                                                        } );
                }
                else
                    onComplete.RunAction();
            }
            else
                onComplete.RunAction();
        }

        /// <summary>
        /// Throws on a null category or selector, because TrimEnd is called on the string itself.
        /// </summary>
        private static string TrimCatSel(string catOrSel)
        {
            return catOrSel.TrimEnd( '+', '-' );
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Takes one of two paths. With no grid row selected but a baseline chosen, it asks the
        /// user, adds the baseline as a new line item, then attaches the image to that line. With a
        /// row selected, it attaches at once and sends a refresh message for that row. With
        /// neither, nothing happens.
        /// </summary>
        public void AttachImageToSelectedItem(byte[] imgData)
        {
            if( _estData == null )
                throw new InvalidOperationException( "No EstData object was provided. Unable to attach the desired image." );

            // add a new line item before attaching

            if( SelectedItem == null && Baseline != null )
            {
                AskOkCancelQuestion( RS.XC_ADD_SELECTED_ITEM, (r, model) =>
                {
                    if( r == Result.OK )
                    {
                        // Registers before raising AddOrReplaceItem so a LineItemsAddedMessage
                        // sent during that call is not missed. The handler unregisters this
                        // recipient from the messenger on first delivery, then uses the first new
                        // item id.
                        Messenger.Register<LineItemsAddedMessage>( this, message =>
                                                                         {
                                                                             Messenger.Unregister( this );

                                                                             var newId       = message.NewItemIds.First();
                                                                             var transferDoc = GetItem( newId );
                                                                             AttachImageToItem( transferDoc, imgData );
                                                                         } );

                        OnAddOrReplaceItem( Baseline );
                    }
                } );
            }
            else if( SelectedItem != null )
            {
                var transferDoc = GetItem( SelectedItem.Id );
                AttachImageToItem( transferDoc, imgData );

                var idxs = new List<int>();
                idxs.Add( SelectedItem.Id );
                // Asks the estimate views to refresh the single row that received the attachment.
                EstimateMessenger.GetMessenger(_estData).Send( new XCRefreshMessage( true, idxs ) );
            }
        }

        /// <summary>
        /// Loads the line item by id from the estimate and copies it into a new TransferItemDoc.
        /// AttachImageToItem uses it only for its group and item reference ids.
        /// </summary>
        private TransferItemDoc GetItem(int id)
        {
            ItemDoc itemDoc;
            _estData.Get( id, out itemDoc );
            var transferDoc = TransferItemDoc.Create();
            transferDoc.GetFromLinObj( _estData, itemDoc );
            return transferDoc;
        }

        /// <summary>
        /// Builds a separate note-type transfer item to carry the image rather than changing
        /// itemDoc. The image bytes are stored as an estimate attachment under the file name from
        /// GetImageFile, and the note is inserted at itemDoc's group and item reference ids using
        /// the next free line id.
        /// </summary>
        private void AttachImageToItem(TransferItemDoc itemDoc, byte[] imgData)
        {
            // now attach the selected image to that newly created line item
            var transferItemDoc = TransferItemDoc.Create();
            transferItemDoc.Type = Jalterel.Core.Project.TransferItemType.Note;
            var imgFile = transferItemDoc.ItemImage.GetImageFile( true );

            _estData.SetAttachment( imgFile, imgData );

            transferItemDoc.ItemImage.Desc      = "Item Feature Comparison";
            transferItemDoc.ItemImage.TakenBy   = _estData.Xm8State.UserCode;
            transferItemDoc.ItemImage.DateTaken = new XWDateTime( true );
            transferItemDoc.Attached            = true;

            _estData.LIN_InsertItemIgnoreSplit( itemDoc.RefGrpID, itemDoc.RefItemID, _estData.NextAvailLinID, transferItemDoc, 0, LinInsertSource.First, false );
        }

        /// <summary>
        /// Copies the event to a local first, so a handler removed by another thread between the
        /// null check and the call does not cause a null call.
        /// </summary>
        private void OnAddOrReplaceItem(CompareItem item)
        {
            var handler = AddOrReplaceItem;
            handler?.RunAction( item );
        }

        /// <summary>
        /// A missing original item, or one with an empty description, clears OriginalItem, so
        /// HasOriginalItem is false and no extra column is shown. Otherwise the item is built like
        /// any other and marked as the original, placed last.
        /// </summary>
        private void SetOriginalItem(SearchResultItem originalItem)
        {
            if( originalItem == null || string.IsNullOrEmpty( originalItem.Description ) )
            {
                OriginalItem = null;
                return;
            }

            OriginalItem    = CompareItemFromSearchResultItem( originalItem );
            OriginalItem.Position   = CompareItem.ItemPosition.Last;
            OriginalItem.IsOriginal = true;
        }

        /// <summary>
        /// Builds the view item for one search result. Its feature rows are aligned to Features,
        /// empty image URLs become null Uris, and its add/replace and baseline actions are wired
        /// back to this view model. The Uri constructor throws on a non-empty URL that is not
        /// absolute.
        /// </summary>
        CompareItem CompareItemFromSearchResultItem(SearchResultItem searchResult)
        {
            var features    = this.GetSearchResultFeaturesList( searchResult );
            var img         = !string.IsNullOrEmpty( searchResult.ImageURL ) ? new Uri( searchResult.ImageURL ) : null;
            var imgThumb         = !string.IsNullOrEmpty(searchResult.ImageThumbnailURL) ? new Uri(searchResult.ImageThumbnailURL) : null;

            var cp = new CompareItem
                    {
                        SearchResultItem    = searchResult,
                        ToolTip             = searchResult.Description,
                        Header              = searchResult.Description,
                        Image               = img,
                        ThumbnailImage      = imgThumb,
                        Uri                 = searchResult.URL,
                        Features            = features,
                        AddReplaceMode      = this.AddReplaceMode,
                    };

            // Row types are set on the item's own list so that first and last borders match the
            // master list row for row.
            SetFeaturesRowType( cp.Features );

            cp.SetAddOrReplaceAction( AddOrReplace );

            cp.SetBaselineAction( SetBaseline );

            return cp;
        }

        private void AddOrReplace(CompareItem item)
        {
            this.OnAddOrReplaceItem( item );
        }

        /// <summary>
        /// Moves the baseline flag to exactly one item, chosen by reference, then re-scores every
        /// item against it. A call that arrives while one is already running returns at once.
        /// </summary>
        void SetBaseline(CompareItem sender, CompareItem baseline)
        {
            if( _settingBaseline )
                return;

            _settingBaseline = true;

            foreach( var ci in Items )
                ci.IsCompareBaseline = ReferenceEquals( ci, baseline );

            // Every item, the baseline included, is compared, so the baseline's own marks are
            // reset against itself.
            foreach( var ci in Items )
                ci.CompareFeaturesTo( baseline, _featureInfos );

            OnChange( () => AttachToItemButtonEnabled );

            _settingBaseline = false;
        }

        /// <summary>
        /// Returns exactly one entry per row of Features, in the same order. Price and Vendor come
        /// first, as in the master list, and item attributes are sorted with the same key the
        /// master list uses.
        /// </summary>
        [NotNull]
        List<FeatureGridEntry> GetSearchResultFeaturesList(SearchResultItem searchResult)
        {
            // get a list of FeatureGridEntry objects for this item, which contains the item's Price, Vendor and Attr objects 

            var itemFeatures = new List<FeatureGridEntry> 
                               { 
                                   new FeatureGridEntry { Name = "Price", Value = SysString.FormatCurrency( searchResult.Price, 2 ), IsBetterThanOriginal = false, IsWorseThanOriginal = false }, 
                                   new FeatureGridEntry { Name = "Vendor", Value = searchResult.Vendor, IsBetterThanOriginal = false, IsWorseThanOriginal = false } 
                               };

            var testFeatures    = from a in searchResult.Attributes orderby GetSortScore( a.Desc ), a.Desc select new FeatureGridEntry { Name = a.Desc, Value = a.Val };


            itemFeatures.AddRange( testFeatures );


            /*
             * Now we need to make sure the list of features have the same entries as the master list ('Features')
             * and in the same sequence.  This is important because the GridView fills in L-R, so we need to make
             * sure that feature X here is on the same line as feature X in each of the other items.
             */

            var itemList = new List<FeatureGridEntry>();
            var i = 0;
            // Walks the master list and the item's sorted features together. An item entry is
            // taken only when its name matches the current master row; otherwise a blank
            // placeholder keeps the row. For example, master [Price, Vendor, A, B, C] and item
            // [Price, Vendor, C] give Price, Vendor, blank, blank, C.
            foreach( var feature in Features )
            {
                if( i < itemFeatures.Count && feature.Name == itemFeatures[i].Name )
                    itemList.Add( itemFeatures[i++] );
                else
                    itemList.Add( new FeatureGridEntry { Name = feature.Name } );
            }

            return itemList;
        }

        /// <summary>
        /// Builds the master row list from the attributes of every non-null item, after the fixed
        /// Price and Vendor rows. Items must be built afterwards, because
        /// GetSearchResultFeaturesList reads this list.
        /// </summary>
        void InitFeaturesList(IEnumerable<SearchResultItem> items)
        {
            // get a list of only the Attributes in each item, return them in order, sorted by the Description of each attribute
            //  Note: we want to sort the attribute by the FeatureInfos order
            var features = from f in items.Where( i => i != null ) 
                           from a in f.Attributes
                           orderby GetSortScore( a.Desc ), a.Desc
                           select new FeatureGridEntry { Name = a.Desc, Value = a.Val };

            // Replaced with a new collection rather than cleared, and the Features setter raises
            // no change notice, so a bound view may keep showing the old instance.
            Features = new ObservableCollection<FeatureGridEntry> 
            { 
                new FeatureGridEntry { Name = "Price", Value = "Price" }, 
                new FeatureGridEntry { Name = "Vendor", Value = "Vendor" } 
            };

            // Duplicates are removed with FeatureGridEntry's own comparer, so the same attribute
            // coming from several items gives one row.
            var lst = features.Distinct( FeatureGridEntry.EqualityComparer ).ToList();
            Features.AddRange( lst );

            SetFeaturesRowType( Features );
        }

        /// <summary>
        /// The first entry gets FirstRow and the last gets LastRow. A one-entry list gets only
        /// FirstRow, because the first branch is checked first.
        /// </summary>
        void SetFeaturesRowType(IList<FeatureGridEntry> features)
        {
            for( var i = 0; i < features.Count; i++ )
            {
                if( i == 0 )
                    features[i].RowType = FeatureGridEntry.GridRowType.FirstRow;
                else if( i == features.Count - 1 )
                    features[i].RowType = FeatureGridEntry.GridRowType.LastRow;
                else
                    features[i].RowType = FeatureGridEntry.GridRowType.NormalRow;
            }
        }

        /// <summary>
        /// Used as the primary sort key for attribute rows, ahead of the description. It returns 0
        /// when no feature infos are loaded.
        /// </summary>
        int GetSortScore(string featureDescription)
        {
            if( _featureInfos == null )
                return 0;

            var fe = _featureInfos.GetByDescription(featureDescription);

            return 0;
        }

        #endregion



        CompareItem _originalItem;
        FeatureInfos _featureInfos;

        VelroFenContentsSelectedItemProvider _selectedItemProvider;

        ItemComparisonAddReplaceLinkMode _addReplaceMode;

        private readonly EstData _estData;
        bool _settingBaseline = false;

        /// <summary>
        /// Default provider that reports no selection, so SelectedItem is null until a real
        /// provider is assigned.
        /// </summary>
        class NullSelectedItemProvider : VelroFenContentsSelectedItemProvider
        {
            public InventoryGridRow GetSelectedItem()
            {
                return null;
            }
        }



    }
}
