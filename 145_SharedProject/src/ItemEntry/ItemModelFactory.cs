namespace Shared.Project.ItemEntry
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO.Abstractions;
    using Cryptography;
    using ItemSearch.SuperItems;
    using Managers;
    using Jalterel.Core.Calculations;
    using IoC;
    using Jalterel.Core.Pricelist;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.ProjDoc;
    using global::Xm8Operations;
    using Macros;
    using Shared.Caching;
    using Shared.Interfaces;
    using Shared.RefSearch;
    using Shared.SyncQueue.Interfaces.Estimate;
    using Shared.SyncQueue.Interfaces.Shared;
    using Shared.Project.ItemEntry.SuggestedItems;
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// Provides a reusable way to create models that will be reused throughout
    /// Items Entry in AM.
    /// </summary>
    public class ItemModelFactory
    {
        /// <summary>
        /// All models built here share this estimate data, so one factory serves one estimate.
        /// </summary>
        private readonly EstData _estData;
        private readonly IXm8ItemEntryOperations _itemEntryOps;
        private readonly IXm8EstimateOperations _estimateOps;
        private readonly string _attachmentPath;
        private readonly AttachmentCache _attachments;
        private readonly IFileSystem _fileSystem;
#if false // Only the list model, which stays out of the build, is kept here.
        private ItemsEntryListModel _itemsEntryListModel;
#endif
        private CopyPasteModel _copyPasteModel;
        /// <summary>
        /// Shared by every CommonItemsModel this factory creates, so cached results outlive any
        /// single model.
        /// </summary>
#if false // Only the common items model, which stays out of the build, uses the cache.
        private readonly ConcurrentDictionary<CommonItemsParameters, SuggestedItemsCachedResult> _commonItemsCache;
#endif

        /// <summary>
        ///     Gets the model that notifies things when an item in Sketch is selected.
        /// </summary>
        public SketchSelectionNotifier SketchSelectionNotifier { get; private set; }

        /// <summary>
        /// Reads the selected groups from Sketch right away, so the notifier is current before any
        /// model is created.
        /// </summary>
        public ItemModelFactory(
            EstData estData,
            SketchSelectionNotifier sketchSelectionNotifier,
            IXm8ItemEntryOperations itemEntryOps,
            IXm8EstimateOperations estimateOps,
            string attachmentPath,
            AttachmentCache attachments)
        {
            _estData = estData;
            SketchSelectionNotifier = sketchSelectionNotifier;
            _itemEntryOps = itemEntryOps;
            _estimateOps = estimateOps;
            // Needs the notifier and the item entry operations assigned above; moving it earlier
            // would use null fields.
            SketchSelectionNotifier.UpdateSelectedGroups(_itemEntryOps.GetSelectedGroupsFromSketch());
            _attachmentPath = attachmentPath;
            _attachments = attachments;
            // Note files go through a CryptoFileSystem rather than the plain disk, and every
            // ItemNotesModel from this factory uses this one instance.
            _fileSystem = new CryptoFileSystem();
#if false // Only the common items model, which stays out of the build, uses the cache.
            _commonItemsCache = new ConcurrentDictionary<CommonItemsParameters, SuggestedItemsCachedResult>();
#endif
        }

#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public ItemsEntryGroupingModel CreateItemsEntryGroupingModel(IItemsGroupFlattener flattener)
        {
            return new ItemsEntryGroupingModel(
                _itemEntryOps,
                _estimateOps.Translator,
                SketchSelectionNotifier,
                flattener);
        }

        public ItemsEntryListModel CreateItemsEntryListModel()
        {
            // Replaces the stored list model on every call, while the copy and paste model is
            // reused, so lists created later share clipboard state.
            _itemsEntryListModel = new ItemsEntryListModel(_estData, SketchSelectionNotifier, _itemEntryOps, _estimateOps, CreateCopyPasteModelIfNeeded());
            return _itemsEntryListModel;
        }

#endif
#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public AddItemModel CreateAddItemModel()
        {
            // The notifier is passed twice, presumably as two different interfaces it implements;
            // any replacement must fill both roles.
            return new AddItemModel(SketchSelectionNotifier, SketchSelectionNotifier, _itemEntryOps, _estimateOps, CreateRecentlyUsedItemsModel());
        }

        public PLItemSearchModel CreatePLItemSearchModel()
        {
            return new PLItemSearchModel(_itemEntryOps, SketchSelectionNotifier);
        }

#endif
        public RelatedItemsModel CreateRelatedItemsModel()
        {
            return new RelatedItemsModel(_itemEntryOps, SketchSelectionNotifier);
        }

#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public MacroListModel CreateMacroListModel()
        {
            return new MacroListModel(_itemEntryOps);
        }

        public MacroDetailModel CreateMacroDetailModel(MacroDoc macroDoc)
        {
            return new MacroDetailModel(macroDoc, _itemEntryOps, _estimateOps);
        }

#endif
#if false // ApplyMacroModel needs the sketch operations, which this factory is not given.
        public ApplyMacroModel CreateApplyMacroModel()
        {
            return new ApplyMacroModel(_itemEntryOps, SketchSelectionNotifier, SketchSelectionNotifier);
        }

#endif
#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public ItemNoteDownloadModel CreateItemNoteDownloadModel()
        {
            return new ItemNoteDownloadModel(_attachments, _itemEntryOps);
        }

        /// <summary>
        /// The item's RefItemID is the parent whose note attachments are loaded, and notes are
        /// stored under this estimate's project GUID.
        /// </summary>
        public ItemNotesModel CreateItemNotesModel(AddItemModel addItemModel, TransferItemDoc item)
        {
            return new ItemNotesModel(
                addItemModel,
                item.RefItemID,
                _itemEntryOps,
                _attachments,
                _fileSystem,
                _attachmentPath,
                _estData.EstimateDoc.Info.ProjectGUID);
        }

#endif
        /// <summary>
        /// Returns null when the repository has no super item for the id; callers, including
        /// CreateItemDetailModel, must accept a null attributes model.
        /// </summary>
        public ItemAttributesModel CreateItemAttributesModel(string itemId)
        {
            var superItem = IoCContainer.Instance.Resolve<ISuperItemRepository>().GetFrom(itemId);
            if (superItem == null)
            {
                return null;
            }

            return new ItemAttributesModel(superItem, itemId);
        }

#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public ItemDetailModel CreateItemDetailModel(AddItemModel addItemModel, TransferItemDoc item, bool isAddMode)
        {
            var itemNotesModel = CreateItemNotesModel(addItemModel, item);
            // Keyed by PricelistEvolutionItemId, not RefItemID.
            var attributesModel = CreateItemAttributesModel(item.PricelistEvolutionItemId);
            return new ItemDetailModel(addItemModel, item, _itemEntryOps, _estimateOps, isAddMode, SketchSelectionNotifier, SketchSelectionNotifier, itemNotesModel, attributesModel);
        }

        public BulkEditItemDetailModel CreateBulkEditItemDetailModel(AddItemModel addItemModel, List<TransferItemDoc> selectedItems, bool isAddMode)
        {
            return new BulkEditItemDetailModel(addItemModel, selectedItems, _itemEntryOps, _estimateOps, SketchSelectionNotifier, SketchSelectionNotifier, isAddMode);
        }

#endif
        public ReferenceSearchModel CreateReferenceSearchModel(ItemsData refSearchData, string refSearchPath)
        {
            return new ReferenceSearchModel(_itemEntryOps, refSearchData, refSearchPath, SketchSelectionNotifier);
        }

        public ItemAdvancedPropertiesModel CreateItemAdvancedPropertiesModel(TransferItemDoc item)
        {
            return new ItemAdvancedPropertiesModel(item, _itemEntryOps, _estimateOps);
        }

#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public CommonItemsModel CreateCommonItemsModel()
        {
            return new CommonItemsModel(_itemEntryOps, SketchSelectionNotifier, _estimateOps.Translator, _commonItemsCache);
        }

        public XactContentsModel CreateXactContentsModel()
        {
            return new XactContentsModel(_itemEntryOps, _estimateOps);
        }

#endif
        public ChooseMacroListModel CreateChooseMacroListModel()
        {
            return new ChooseMacroListModel(_itemEntryOps);
        }

#if false // The model it creates stays out of the build (see Shared.Project.csproj).
        public CreateEditMacroModel CreateCreateEditMacroModel()
        {
            return new CreateEditMacroModel(_itemEntryOps, _estimateOps);
        }

#endif
        public SimilarItemsModel CreateSimilarItemsModel(IEnumerable<ItemSearch.PLItem> searchResults)
        {
            return new SimilarItemsModel(searchResults, _itemEntryOps);
        }

        public RecentlyUsedItemsModel CreateRecentlyUsedItemsModel()
        {
            return new RecentlyUsedItemsModel(_itemEntryOps);
        }

        /// <summary>
        /// Creates the model lazily once and then returns the same instance for the life of the
        /// factory.
        /// </summary>
        public CopyPasteModel CreateCopyPasteModelIfNeeded()
        {
            if (_copyPasteModel == null)
            {
                _copyPasteModel = new CopyPasteModel();
            }

            return _copyPasteModel;
        }
    }
}
