/*
 * Manages the item detail screen for one item (ItemDetailModel) or several items at once
 * (BulkEditItemDetailModel), and exposes it through live data together with section view models
 * that are refreshed from the same model. Each load pushes the model and a snapshot of its
 * starting values onto a back stack. Changing category, selector or item id replaces the top model
 * but keeps that first snapshot, so HasItemChanged compares the current state with the item as it
 * was when first opened. SetModel is the one path that publishes a model: it stores it, refreshes
 * the sections, then posts title, category/selector, color and icon. Save, add and delete branch
 * on the model type and report their outcome through event live data; FinishEditingItem pops the
 * top entry and republishes the one below it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Arch.Lifecycle;
using Android.Graphics;
using Core.Sys;
using Shared.Logging;
using Shared.Project;
using Shared.Project.ItemEntry;
using Shared.Res;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class EditItemViewModel : ViewModel, IRetainTransferItemStorage
    {
        /// <summary>
        /// Unit written onto custom items by LoadCustomItemDetailModel before their starting values
        /// are captured.
        /// </summary>
        string DefaultUnit = "EA";

        public ILiveData<AbstractItemDetailModel> ItemModel => _itemModel;
        public ILiveData<string> Title => _title;
        public ILiveData<Color> ItemColor => _itemColor;
        public ILiveData<int> ItemColorResource => _itemColorResource;
        public ILiveData<int> ItemIcon => _itemIcon;

        public ILiveData<List<int>> OnItemsChanged => _onItemsChanged;
        public ILiveData<TransferItemDoc> OnItemChanged => _onItemChanged;
        public ILiveData<IAddItemResult> OnItemAdded => _onItemAdded;
        public ILiveData<IDeleteItemResult> OnItemDeleted => _onItemDeleted;
        public ILiveData<string> OnItemLoadError => _onItemLoadError;
        public ILiveData<string> CatSel => _catSel;

        private bool _fromSuggestedItems;
        private bool _fromRecommendedItems;

        /// <summary>
        /// These flags read the current model directly, so a model must already be loaded through
        /// one of the Load methods; IsCustomItem and HasAttributes are false for bulk models
        /// because only ItemDetailModel carries those values.
        /// </summary>
        public bool IsAdding => _itemModel.GetValue().IsAddMode;
        public bool IsEditing => !_itemModel.GetValue().IsAddMode;
        public bool IsBulkItem => _itemModel.GetValue() is BulkEditItemDetailModel;
        public bool IsSingleItem => _itemModel.GetValue() is ItemDetailModel;
        public bool ShowDepreciation => _itemModel.GetValue().ShowDepreciation;
        public bool IsCustomItem => _itemModel.GetValue() is ItemDetailModel single && single.IsCustomItem;
        public bool HasAttributes => _itemModel.GetValue() is ItemDetailModel single && single.ItemAttributesModel != null;

        /// <summary>
        /// Gives the bulk model's own count, 1 for a single item, and 0 for any other model type.
        /// </summary>
        public int NumberOfItems
        {
            get
            {
                if (_itemModel.GetValue() is BulkEditItemDetailModel bulk)
                {
                    return bulk.NumberOfItems;
                }
                if (IsSingleItem)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// The section view models are created once and reused; UpdateSubViewModels hands them each
        /// new model instead of replacing them.
        /// </summary>
        public ItemDetailsViewModel SingleDetailsViewModel { get; private set; } = new ItemDetailsViewModel();
        public BulkItemDetailsViewModel BulkDetailsViewModel { get; private set; } = new BulkItemDetailsViewModel();
        public ItemPricingViewModel PricingViewModel { get; private set; } = new ItemPricingViewModel();
        public ItemDepreciationViewModel DepreciationViewModel { get; private set; } = new ItemDepreciationViewModel();
        public ItemNotesViewModel NotesViewModel { get; private set; } = new ItemNotesViewModel();
        public ItemAttributesViewModel AttributesViewModel { get; private set; } = new ItemAttributesViewModel();

        private readonly MutableLiveData<AbstractItemDetailModel> _itemModel = new MutableLiveData<AbstractItemDetailModel>();
        private readonly MutableLiveData<string> _title = new MutableLiveData<string>();
        private readonly MutableLiveData<Color> _itemColor = new MutableLiveData<Color>();
        private readonly MutableLiveData<int> _itemColorResource = new MutableLiveData<int>();
        private readonly MutableLiveData<int> _itemIcon = new MutableLiveData<int>();
        private readonly MutableLiveData<string> _catSel = new MutableLiveData<string>();

        private readonly SingleLiveEvent<List<int>> _onItemsChanged = new SingleLiveEvent<List<int>>();
        private readonly SingleLiveEvent<TransferItemDoc> _onItemChanged = new SingleLiveEvent<TransferItemDoc>();
        private readonly SingleLiveEvent<IAddItemResult> _onItemAdded = new SingleLiveEvent<IAddItemResult>();
        private readonly SingleLiveEvent<IDeleteItemResult> _onItemDeleted = new SingleLiveEvent<IDeleteItemResult>();
        private readonly SingleLiveEvent<string> _onItemLoadError = new SingleLiveEvent<string>();

        /// <summary>
        /// Each entry pairs a model with the values it had when first loaded; the top entry is the
        /// item currently being edited, and entries below it are items to return to.
        /// </summary>
        private Stack<ItemStorage> _itemBackStack = new Stack<ItemStorage>();

        private class ItemStorage
        {
            public AbstractItemDetailModel ItemModel { get; set; }
            public Ixdalor.Helpers.Items.ItemValues OriginalValues { get; set; }
        }

        /// <summary>
        /// The source flags are stored here for LogItemAdded to use later. One item takes the
        /// single-item path; any other count, zero included, builds one bulk model over the whole
        /// list.
        /// </summary>
        public void LoadItemDetailModel(List<TransferItemDoc> items, bool addMode, bool fromSuggestedItems, bool fromRecommendedItems = false)
        {
            _fromSuggestedItems = fromSuggestedItems;
            _fromRecommendedItems = fromRecommendedItems;

            if (items.Count == 1)
            {
                var item = items[0];
                LoadItemDetailModel(item, addMode);
                return;
            }

            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);
            var bulkItemDetails = ModelManager.CurrentProjectModel.ItemModelFactory.CreateBulkEditItemDetailModel(addItemModel, items, addMode);

            // The snapshot is pushed before the model is published so HasItemChanged already has a
            // baseline to compare against.
            PushItemOnBackstack(bulkItemDetails, CreateItemValues(bulkItemDetails));

            SetModel(bulkItemDetails);
        }

        /// <summary>
        /// Only single items can change category and selector; a bulk model is left untouched. The
        /// replacement keeps the top entry's original snapshot, so the new category counts as an
        /// edit rather than a fresh start.
        /// </summary>
        public void LoadItemDetailModelWithCategorySelector(bool keepEdits, string category, string selector)
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                var newModel = model.CreateModelWithNewCatSel(category, selector, keepEdits, false);
                ReplaceItemOnBackstack(newModel);
                SetModel(newModel);
                // Posted after SetModel so observers receive the rebuilt TransferItem once the
                // screen already shows the new model.
                _onItemChanged.PostValue(newModel.TransferItem);
            }
        }

        /// <summary>
        /// When the requested id cannot be loaded, the model is rebuilt from the current item's own
        /// Cat and Sel, so the screen still gets a usable model while the error is reported
        /// separately through _onItemLoadError.
        /// </summary>
        public void LoadItemDetailModelWithItemId(bool keepEdits, string itemId)
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                var newModel = model.CreateModelWithId(itemId, out var error, keepEdits, false);
                if (error != null)
                {
                    newModel = model.CreateModelWithNewCatSel(model.TransferItem.Cat, model.TransferItem.Sel, keepEdits, false);
                    _onItemLoadError.PostValue(error);
                }

                ReplaceItemOnBackstack(newModel);
                SetModel(newModel);
                _onItemChanged.PostValue(newModel.TransferItem);
            }
        }

        /// <summary>
        /// Writes the result of TempItemForCalc into the item's Calc, then republishes the same
        /// model instance so the sections and observers refresh from the new value.
        /// </summary>
        public void UpdateCalc()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                model.TransferItem.Calc = model.TempItemForCalc();
                SetModel(model);
                _onItemChanged.PostValue(model.TransferItem);
            }
        }

        /// <summary>
        /// Returns the new model so the caller can work with it; it is also already on the back
        /// stack and published.
        /// </summary>
        public AbstractItemDetailModel LoadItemDetailModel(TransferItemDoc item, bool addMode)
        {
            var itemModel = GetItemDetailModel(item, addMode);

            PushItemOnBackstack(itemModel, CreateItemValues(itemModel));

            SetModel(itemModel);

            return itemModel;
        }

        /// <summary>
        /// Custom flag, description and DefaultUnit are set before the snapshot is taken, so they
        /// become part of the starting values and do not show up as changes.
        /// </summary>
        public void LoadCustomItemDetailModel(TransferItemDoc item, bool addMode, string description)
        {
            var itemModel = GetItemDetailModel(item, addMode);
            itemModel.IsCustomItem = true;
            itemModel.Description = description;
            itemModel.Unit = DefaultUnit;

            PushItemOnBackstack(itemModel, CreateItemValues(itemModel));

            SetModel(itemModel);
        }

        /// <summary>
        /// The model is stored first because the Post methods read it back from _itemModel; the
        /// sections are updated before any screen-level value is posted.
        /// </summary>
        private void SetModel(AbstractItemDetailModel detailModel)
        {
            _itemModel.SetValue(detailModel);
            UpdateSubViewModels(detailModel);

            PostTitle();
            PostCatSel();
            PostItemColor();
            PostItemIcon();
        }

        /// <summary>
        /// Details, notes and attributes only accept single items, and the bulk details section
        /// only bulk ones; whichever does not match keeps its previous model. Pricing and
        /// depreciation take either kind.
        /// </summary>
        private void UpdateSubViewModels(AbstractItemDetailModel detailModel)
        {
            if (detailModel is ItemDetailModel singleModel)
            {
                SingleDetailsViewModel.UpdateItemModel(singleModel);
                NotesViewModel.UpdateItemModel(singleModel);
                AttributesViewModel.UpdateItemModel(singleModel);
            }
            else if (detailModel is BulkEditItemDetailModel bulkModel)
            {
                BulkDetailsViewModel.UpdateItemModel(bulkModel);
            }

            PricingViewModel.UpdateItemModel(detailModel);
            DepreciationViewModel.UpdateItemModel(detailModel);
        }

        private void PostCatSel()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                _catSel.PostValue(model.CatSel);
            }
        }

        /// <summary>
        /// A single item is titled by its category/selector, a bulk model by the BULK_EDIT_TITLE
        /// text for its item count.
        /// </summary>
        private void PostTitle()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                _title.PostValue(model.CatSel);
            }

            if (_itemModel.GetValue() is BulkEditItemDetailModel bulkModel)
            {
                _title.PostValue(bulkModel != null ? RS.BULK_EDIT_TITLE(bulkModel.NumberOfItems) : RS.ITEMS);
            }
        }

        /// <summary>
        /// A single item gets a Color converted from its category color value; any other model gets
        /// a color resource id on a separate live data, so the view must observe both to stay
        /// correct.
        /// </summary>
        private void PostItemColor()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                _itemColor.PostValue(ItemUtil.IntToHexColor(model.CategoryColor));
            }
            else
            {
                _itemColorResource.PostValue(Resource.Color.color_navy_blue_two);
            }
        }

        /// <summary>
        /// The icon follows the single item's category type; other model types post null.
        /// </summary>
        private void PostItemIcon()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                _itemIcon.PostValue(ItemUtil.PriceListCategoryToIcon(model.CategoryType));
            }
            else
            {
                _itemIcon.PostValue(null);
            }
        }

        /// <summary>
        /// In add mode the model is built on a newly created TransferItemDoc that has been assigned
        /// from the passed one, not on the passed instance itself; in edit mode the passed document
        /// is used directly.
        /// </summary>
        private ItemDetailModel GetItemDetailModel(TransferItemDoc item, bool addMode)
        {
            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);

            if (addMode)
            {
                var transferItem = TransferItemDoc.Create();
                transferItem.Assign(item);
                item = transferItem;
            }

            return ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemDetailModel(addItemModel, item, addMode);
        }

        /// <summary>
        /// After saving, the RefGrpID of every affected item is posted so observers know which
        /// groups to refresh; a bulk model posts one id per item.
        /// </summary>
        public void SaveItem()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                model.Save(false, true);
                _onItemsChanged.PostValue(new List<int>{ model.TransferItem.RefGrpID });
            }

            if (_itemModel.GetValue() is BulkEditItemDetailModel bulkModel)
            {
                bulkModel.ApplyChanges(false);
                _onItemsChanged.PostValue(bulkModel.TransferItems.Select(item => item.RefGrpID).ToList());
            }
        }

        /// <summary>
        /// The work runs on a background task; the caller learns the outcome only through
        /// _onItemAdded and _onItemsChanged.
        /// </summary>
        public void AddItem()
        {
            Task.Run(() =>
            {
                var singleModel = _itemModel.GetValue() as ItemDetailModel;
                if (singleModel != null)
                {
                    AddSingleItem(singleModel);
                }

                var bulkModel = _itemModel.GetValue() as BulkEditItemDetailModel;
                if (bulkModel != null)
                {
                    AddBulkItem(bulkModel);
                }
            });

        }

        /// <summary>
        /// The added-items list is empty when Save fails and holds the one item when it succeeds.
        /// The add is logged either way, but changed groups are posted only on success.
        /// </summary>
        private void AddSingleItem(ItemDetailModel singleItem)
        {
            var success = singleItem.Save(out var refItemIds, false, true);

            var itemList = !success
                ? new List<TransferItemDoc>()
                : new List<TransferItemDoc> { singleItem.TransferItem };

            var preferences = Preferences.Instance;

            LogItemAdded(LineItemInputMethod.AddButton, singleItem?.TransferItem, singleItem.IsCustomItem);

            if (success)
            {
                _onItemsChanged.PostValue(singleItem.SelectedGroups.ToList());
            }

            _onItemAdded.PostValue(new AddItemResult
            {
                AddSuccess = success,
                AddedItems = itemList,
                TransferItemToAdd = singleItem.TransferItem,
                AddedRefItemIds = refItemIds
            });
        }

        /// <summary>
        /// If ApplyChanges returns null, nothing is posted to _onItemAdded, although every item has
        /// already been logged. TransferItemToAdd is always null for bulk adds.
        /// </summary>
        private void AddBulkItem(BulkEditItemDetailModel bulkItem)
        {
            var bulkSaveResult = bulkItem.ApplyChanges(true);

            bulkItem.TransferItems.ForEach(itemFromList => LogItemAdded(LineItemInputMethod.Selection, itemFromList, false));

            if (bulkSaveResult != null)
            {
                if (bulkSaveResult.Success)
                {
                    _onItemsChanged.PostValue(bulkItem.AddItemModel.CurrentlySelectedGroups.ToList());
                }

                _onItemAdded.PostValue(new AddItemResult
                {
                    AddSuccess = bulkSaveResult.Success,
                    AddedItems = bulkItem.TransferItems.ToList(),
                    TransferItemToAdd = null,
                    AddedRefItemIds = bulkSaveResult.ParentItemsForAttachments,
                    ErrorIds = bulkSaveResult.ErrorIds
                });
            }
        }

        /// <summary>
        /// Logs the item's code, or an empty string when there is no document. The source is
        /// derived from the flags stored at load time, and HasAttributes reads whichever model is
        /// current.
        /// </summary>
        private void LogItemAdded(LineItemInputMethod inputMethod, TransferItemDoc transferItemDoc, bool isCustomItem)
        {
            var preferences = Preferences.Instance;
            ItemsLogger.AddedLineItem(inputMethod, transferItemDoc?.GetCode() ?? string.Empty, preferences.InstanceId, preferences.InstanceName, null, isCustomItem, HasAttributes, LineItemSource.FromSuggestedRecommended(_fromSuggestedItems, _fromRecommendedItems), null);
        }

        /// <summary>
        /// For each item, its notes are removed before the item itself is deleted; for a bulk model
        /// all notes go first and the items are then deleted in one call.
        /// </summary>
        public void DeleteItem()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                DeleteNotes(model.TransferItem);
                DeleteSingleItem(model);
            }

            if (_itemModel.GetValue() is BulkEditItemDetailModel bulkModel)
            {
                foreach (var bulkItem in bulkModel.TransferItems)
                {
                    DeleteNotes(bulkItem);
                }

                DeleteBulkItem(bulkModel);
            }
        }

        private void DeleteSingleItem(ItemDetailModel singleItem)
        {
            if (singleItem.DeleteItem())
            {
                _onItemDeleted.PostValue(new DeleteItemResult
                {
                    DeleteSuccess = true,
                    ErrorMessage = null
                });
            }
            else
            {
                // On failure DeleteSuccess is false, and ErrorMessage describes the failure.
                _onItemDeleted.PostValue(new DeleteItemResult
                {
                    DeleteSuccess = false,
                    ErrorMessage = RS.ERROR_UNABLE_TO_DELETE_ITEM(singleItem.CatSel)
                });
            }
        }

        /// <summary>
        /// The whole batch is deleted through a list model from the project's factory. ErrorMessage
        /// is always null here, so a failed bulk delete carries only DeleteSuccess false.
        /// </summary>
        private void DeleteBulkItem(BulkEditItemDetailModel bulkItem)
        {
            var itemModelFactory = ModelManager.CurrentProjectModel.ItemModelFactory;
            var success = itemModelFactory.CreateItemsEntryListModel().DeleteItems(bulkItem.TransferItems, itemModelFactory);
            _onItemDeleted.PostValue(new DeleteItemResult { DeleteSuccess = success, ErrorMessage = null });
        }

        /// <summary>
        /// Builds a notes model for the given document and removes each of its notes; the
        /// null-conditional calls make this do nothing when no factory or notes model is available.
        /// </summary>
        private void DeleteNotes(TransferItemDoc transferItem)
        {
            var itemModelFactory = ModelManager.CurrentProjectModel.ItemModelFactory;
            var addItemModel = itemModelFactory?.CreateAddItemModel(false);
            var modelNotes = itemModelFactory?.CreateItemNotesModel(addItemModel, transferItem);
            modelNotes?.NoteDocs.ForEach(modelNotes.RemoveNote);
        }

        /// <summary>
        /// Drops the current entry and republishes the one below it, if any. When the stack becomes
        /// empty, the current model stays published as it is.
        /// </summary>
        public void FinishEditingItem()
        {
            if (_itemBackStack.Any())
            {
                _itemBackStack.Pop();
            }

            if (_itemBackStack.TryPeek(out var item))
            {
                SetModel(item?.ItemModel);
            }
        }

        /// <summary>
        /// After clearing, HasItemChanged returns false until a later load pushes a new snapshot.
        /// </summary>
        public void ClearItemHistory()
        {
            _itemBackStack.Clear();
        }

        /// <summary>
        /// Swaps the top model while carrying over its original values. With an empty stack there
        /// is nothing to carry over, so the new model's own values become the baseline.
        /// </summary>
        private void ReplaceItemOnBackstack(AbstractItemDetailModel item)
        {
            Ixdalor.Helpers.Items.ItemValues values;
            if (_itemBackStack.Any())
            {
                values = _itemBackStack.Pop().OriginalValues;
            }
            else
            {
                values = CreateItemValues(item);
            }

            PushItemOnBackstack(item, values);
        }

        private void PushItemOnBackstack(AbstractItemDetailModel item, Ixdalor.Helpers.Items.ItemValues originalValues)
        {
            _itemBackStack.Push(new ItemStorage
            {
                ItemModel = item,
                OriginalValues = originalValues
            });
        }

        /// <summary>
        /// Null falls back to the current model; a model that is neither a single nor a bulk item
        /// yields null.
        /// </summary>
        private Ixdalor.Helpers.Items.ItemValues CreateItemValues(AbstractItemDetailModel detailModel = null)
        {
            detailModel = detailModel ?? _itemModel.GetValue();
            if (detailModel is ItemDetailModel model)
            {
                return Ixdalor.Helpers.Items.ItemValues.From(model);
            }
            else if (detailModel is BulkEditItemDetailModel bulkModel)
            {
                return Ixdalor.Helpers.Items.ItemValues.From(bulkModel);
            }

            return null;
        }

        /// <summary>
        /// Compares the current model with the top entry's original values. For example, load item
        /// A (snapshot A), then switch to category B: the top entry still holds A, so B is checked
        /// against A. Returns false with no loaded model of either type or an empty stack.
        /// </summary>
        public bool HasItemChanged()
        {
            if (_itemModel.GetValue() is ItemDetailModel model)
            {
                if (_itemBackStack.TryPeek(out var originalStorage))
                {
                    return originalStorage.OriginalValues.HasChangesFrom(model);
                }
            }
            else if (_itemModel.GetValue() is BulkEditItemDetailModel bulkModel)
            {
                if (_itemBackStack.TryPeek(out var originalStorage))
                {
                    return originalStorage.OriginalValues.HasChangesFrom(bulkModel);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Stack.TryPeek, which .NET Framework 4.8's Stack lacks (the view model's back stack calls it): the top item, and
    /// false when the stack is empty.
    /// </summary>
    static class StackTryPeekExtension
    {
        /// <summary>
        /// When the stack is empty, result is default(T), which is null for reference types such as
        /// the back stack's entries.
        /// </summary>
        public static bool TryPeek<T>(this System.Collections.Generic.Stack<T> stack, out T result)
        {
            result = stack.Count > 0 ? stack.Peek() : default(T);
            return stack.Count > 0;
        }
    }
}
