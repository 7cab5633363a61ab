/*
 * Builds the item-entry models for one estimate. Each model is wired from the same estimate data,
 * operation interfaces, notifier and attachment settings that the constructor captures. A few
 * objects are created once and shared by everything built here: one transfer-item helper, one
 * copy-paste model created on first demand, and two suggested-items caches, one for regular and
 * one for contents-only lookups. Most Create methods return a new instance on each call, and
 * creating a contents search model also cancels the token handed to the previous one. Composite
 * builders such as CreateItemDetailModel call the simpler ones to assemble their parts.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Core.Sys.XactDocs;
using Shared.Cryptography;
using Shared.IoC;
using Shared.Interfaces;
using Shared.ItemSearch;
using Shared.ItemSearch.SuperItems;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Errors;
using Shared.Project.ItemEntry.ObjectRecognition;
using Shared.Project.ItemEntry.SuggestedItems;
using Shared.Project.Macros;
using Shared.RefSearch;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project.ItemEntry
{
    public class ItemModelFactory
    {
        private EstData _estData;
        private global::Xm8Operations.IXm8ItemEntryOperations _itemEntryOps;
        private global::Xm8Operations.IXm8EstimateOperations _estimateOps;
        private global::Xm8Operations.ISketchOperations _sketchOperations;
        private string _attachmentPath;

        public IItemsEntryNotifier ItemsEntryNotifier { get; private set; }
        private Caching.AttachmentCache _attachments;
        private System.IO.Abstractions.IFileSystem _fileSystem;

        private CopyPasteModel _copyPasteModel;
        private TransferItemHelper _transferItemHelper;
        private ItemsEntryListModel _itemsEntryListModel;

        /// <summary>
        /// Shared by every regular suggested-items model this factory creates, so cached results
        /// outlive any one view model. Contents-only lookups use the separate cache below, so the
        /// two result sets never mix.
        /// </summary>
        private ConcurrentDictionary<string, SuggestedItemsCachedResult> _suggestedItemsCache;
        private ConcurrentDictionary<string, SuggestedItemsCachedResult> _contentsSuggestedItemsCache;

        /// <summary>
        /// Holds the source for the most recently created contents search model; each
        /// CreateXactContentsSearchModel call cancels it and replaces it.
        /// </summary>
        private CancellationTokenSource _xactContentsSearchCts;

        public ItemModelFactory(EstData estData, ItemsEntryNotifier itemsEntryNotifier,
            global::Xm8Operations.IXm8ItemEntryOperations itemEntryOps, global::Xm8Operations.IXm8EstimateOperations estimateOps,
            global::Xm8Operations.ISketchOperations sketchOperations, string attachmentPath, Caching.AttachmentCache attachments)
        {
            _estData = estData;
            ItemsEntryNotifier = itemsEntryNotifier;
            _itemEntryOps = itemEntryOps;
            _estimateOps = estimateOps;
            _sketchOperations = sketchOperations;

            // The notifier starts with the sketch's current group selection, so models built later
            // see that selection without waiting for a change notification.
            itemsEntryNotifier.UpdateSelectedGroups(_sketchOperations.GetSelectedGroups());

            _attachmentPath = attachmentPath;
            _attachments = attachments;
            // Every notes model built here receives this same file-system instance for copying and
            // deleting voice-note files.
            _fileSystem = new CryptoFileSystem();

            _suggestedItemsCache = new ConcurrentDictionary<string, SuggestedItemsCachedResult>();
            _contentsSuggestedItemsCache = new ConcurrentDictionary<string, SuggestedItemsCachedResult>();
            // This one helper is passed to most of the models below, while
            // CreateTransferItemHelper builds a separate one instead.
            _transferItemHelper = new TransferItemHelper(itemEntryOps, sketchOperations);
        }

        public ItemsEntryGroupingModel CreateItemsEntryGroupingModel(IItemsGroupFlattener flattener)
        {
            return new ItemsEntryGroupingModel(_itemEntryOps, _sketchOperations, _estimateOps.Translator,
                ItemsEntryNotifier, flattener);
        }

        public ItemsEntryListModel CreateItemsEntryListModel()
        {
            // The created model is also kept in a field. The root group is selectable only while
            // no sketch is loaded, so SketchLoaded true gives canSelectRootGroup false.
            _itemsEntryListModel = new ItemsEntryListModel(_estData, ItemsEntryNotifier, _itemEntryOps, _estimateOps,
                _sketchOperations, CreateCopyPasteModelIfNeeded(), _transferItemHelper,
                canSelectRootGroup: !_estData.SketchLoaded);
            return _itemsEntryListModel;
        }

        public AddItemModel CreateAddItemModel(bool isContents = false)
        {
            // The notifier fills two constructor parameters. A new recently-used model is built on
            // each call and gets the same contents flag as the add-item model.
            return new AddItemModel(ItemsEntryNotifier, ItemsEntryNotifier, _itemEntryOps, _estimateOps,
                CreateRecentlyUsedItemsModel(isContents), _transferItemHelper);
        }

        public PLItemSearchModel CreatePLItemSearchModel(bool contentsItemsOnly = false)
        {
            // The contents-only restriction applies when the caller asks for it or when the
            // estimate reports itself as a contents instance. For example, passing false on a
            // contents instance still yields true.
            return new PLItemSearchModel(_itemEntryOps, _transferItemHelper,
                contentsItemsOnly || _estimateOps.IsAvailable(Jalterel.Core.Project.AvailableEnum.IsXactContentsInstance));
        }

        public RelatedItemsModel CreateRelatedItemsModel()
        {
            return new RelatedItemsModel(_itemEntryOps, ItemsEntryNotifier);
        }

        public MacroListModel CreateMacroListModel()
        {
            return new MacroListModel(_itemEntryOps);
        }

        public MacroDetailModel CreateMacroDetailModel(MacroDoc macroDoc)
        {
            return new MacroDetailModel(macroDoc, _itemEntryOps, _estimateOps);
        }

        public ApplyMacroModel CreateApplyMacroModel()
        {
            return new ApplyMacroModel(_itemEntryOps, _sketchOperations, ItemsEntryNotifier, ItemsEntryNotifier);
        }

        public ItemNoteDownloadModel CreateItemNoteDownloadModel()
        {
            return new ItemNoteDownloadModel(_attachments, _itemEntryOps);
        }

        public ItemNotesModel CreateItemNotesModel(AddItemModel addItemModel, TransferItemDoc item)
        {
            return new ItemNotesModel(addItemModel, item.RefItemID, _itemEntryOps, _attachments, _fileSystem,
                _attachmentPath, _estData.ToKeyPlus(), _transferItemHelper);
        }

        public ItemAttributesModel CreateItemAttributesModel(string itemId)
        {
            // The repository is resolved from the IoC container on each call. An id with no
            // matching SuperItem gives a null model, which CreateItemDetailModel passes on
            // unchanged.
            SuperItem superItem = IoCContainer.Instance.Resolve<ISuperItemRepository>().GetFrom(itemId);
            return superItem != null
                ? new ItemAttributesModel(superItem, itemId)
                : null;
        }

        public ItemDetailModel CreateItemDetailModel(AddItemModel addItemModel, TransferItemDoc item, bool isAddMode)
        {
            // Notes are looked up by the item's RefItemID, while attributes use its
            // PricelistEvolutionItemId, so the two parts are keyed by different identifiers.
            var itemNotesModel = CreateItemNotesModel(addItemModel, item);
            var itemAttributesModel = CreateItemAttributesModel(item.PricelistEvolutionItemId);
            return new ItemDetailModel(addItemModel, item, _itemEntryOps, _estimateOps, _sketchOperations,
                isAddMode, ItemsEntryNotifier, ItemsEntryNotifier, itemNotesModel, itemAttributesModel,
                _transferItemHelper);
        }

        public BulkEditItemDetailModel CreateBulkEditItemDetailModel(AddItemModel addItemModel,
            List<TransferItemDoc> selectedItems, bool isAddMode)
        {
            return new BulkEditItemDetailModel(addItemModel, selectedItems, _itemEntryOps, _estimateOps,
                _sketchOperations, ItemsEntryNotifier, ItemsEntryNotifier, isAddMode, _transferItemHelper);
        }

        public ReferenceSearchModel CreateReferenceSearchModel(ItemsData refSearchData, string refSearchPath)
        {
            return new ReferenceSearchModel(_itemEntryOps, refSearchData, refSearchPath, ItemsEntryNotifier);
        }

        public ItemAdvancedPropertiesModel CreateItemAdvancedPropertiesModel(TransferItemDoc item)
        {
            return new ItemAdvancedPropertiesModel(item, _itemEntryOps, _estimateOps);
        }

        public SuggestedItemsViewModel CreateSuggestedItemsViewModel()
        {
            // The final false marks this as the regular lookup rather than the contents-only one,
            // which matches the cache passed in.
            var suggestedItemsModel = new SuggestedItemsModel(_itemEntryOps, ItemsEntryNotifier, ItemsEntryNotifier, _suggestedItemsCache, _transferItemHelper, false);
            return new SuggestedItemsViewModel(suggestedItemsModel, _sketchOperations, _estimateOps.Translator);
        }

        public SuggestedItemsViewModel CreateContentsOnlySuggestedItemsViewModel()
        {
            var suggestedItemsModel = new SuggestedItemsModel(_itemEntryOps, ItemsEntryNotifier, ItemsEntryNotifier, _contentsSuggestedItemsCache, _transferItemHelper, true);
            return new SuggestedItemsViewModel(suggestedItemsModel, _sketchOperations, _estimateOps.Translator);
        }

        public ObjectRecognitionClassMapper CreateObjectRecognitionClassMapper(
            ObjectRecognitionClassMap classMap)
        {
            return new ObjectRecognitionClassMapper(classMap: classMap, itemEntryOperations: _itemEntryOps, transferItemHelper: _transferItemHelper);
        }

        public XactContentsSearchModel CreateXactContentsSearchModel()
        {
            // Cancelling before replacing means only the newest search model holds a live token,
            // and any earlier model sees its token cancelled. On the first call the source is
            // null, so the cancel is skipped.
            _xactContentsSearchCts?.Cancel();
            _xactContentsSearchCts = new CancellationTokenSource();
            return new XactContentsSearchModel(_itemEntryOps, _estimateOps, _sketchOperations,
                _xactContentsSearchCts.Token);
        }

        public XactContentsFilterModel CreateXactContentsFilterModel()
        {
            return new XactContentsFilterModel(_itemEntryOps);
        }

        public ChooseMacroListModel CreateChooseMacroListModel()
        {
            return new ChooseMacroListModel(_itemEntryOps);
        }

        public CreateEditMacroModel CreateCreateEditMacroModel()
        {
            return new CreateEditMacroModel(_itemEntryOps, _estimateOps);
        }

        public TransferItemHelper CreateTransferItemHelper()
        {
            // Returns a fresh helper rather than the shared _transferItemHelper field, so the
            // result is separate from the one the factory's models use.
            return new TransferItemHelper(_itemEntryOps, _sketchOperations);
        }

        public SimilarItemsModel CreateSimilarItemsModel(IEnumerable<PLItem> searchResults)
        {
            return new SimilarItemsModel(searchResults, _itemEntryOps);
        }

        public RecentlyUsedItemsModel CreateRecentlyUsedItemsModel(bool isConents=false)
        {
            return new RecentlyUsedItemsModel(_itemEntryOps, isConents);
        }

        public CopyPasteModel CreateCopyPasteModelIfNeeded()
        {
            // Created on the first call and reused afterward, so every list model built by this
            // factory shares one copy-paste model.
            if (_copyPasteModel == null)
            {
                _copyPasteModel = new CopyPasteModel();
            }

            return _copyPasteModel;
        }
    }
}
