/*
 * Static helpers for item-entry screens. They add one or many transfer items through an
 * AddItemModel, then report the result with centered toasts or with a snackbar whose undo action
 * deletes the reference item ids the add returned. Listener interfaces (items added, group change,
 * undo) are called on the passed Context only when it implements them, so any Context is accepted.
 * Other helpers map price-list categories and search types to integer ids and colors through
 * lookup tables with fallbacks. The rest resolve an item's icon Uri from its image URL or an image
 * cache, copy the bundled reference database on first use, and convert items to and from strings.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.RefSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared.Utilities;
using Color = Android.Graphics.Color;
using Paint = Android.Graphics.Paint;
using Path = System.IO.Path;
using static Shared.Project.ItemEntry.AddItemModel;
using Uri = Android.Net.Uri;
using Shared.Logging;
using Shared.IoC;
using Shared.Caching;
using Shared.Networking.Errors;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using EldeRex.Estimate.Interfaces;
using Shared.Data;
using Shared.Res;
using System.IO;
using Shared.Project;
using EldeRex.AndroidShared;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Core.Data;
using Preferences = EldeRex.AndroidShared.Preferences;

namespace EldeRex.Items
{
    public static class ItemUtil
    {
        /// <summary>
        /// Public constant; nothing in this class reads it.
        /// </summary>
        public const string CalculatorErrorDialogTag = "CalculatorErrorDialog";
        public const int SelectedIcon = 2131165462;
        /// <summary>
        /// Read by PriceListCategoryToIcon, and by SearchTypeToIcon for its ContentsHandling
        /// fallback. The three entries in _searchTypeToColorMap reuse the values of the matching
        /// category entries here, so a search result and an item of that category get the same id.
        /// </summary>
        private static readonly Dictionary<PLCategoryType, int> _plCategoryTypeColor = new Dictionary<PLCategoryType, int>()
        {
            { PLCategoryType.AmazonItem, 2131165416 },
            { PLCategoryType.Appliances, 2131165421 },
            { PLCategoryType.Concrete, 2131165440 },
            { PLCategoryType.Cleaning, 2131165437 },
            { PLCategoryType.ContentsHandling, 2131165450 },
            { PLCategoryType.Demolition, 2131165455 },
            { PLCategoryType.DoorsWindows, 2131165470 },
            { PLCategoryType.MobileHome, 2131165524 },
            { PLCategoryType.EbayItem, 2131165473 },
            { PLCategoryType.ElectricalLighting, 2131165475 },
            { PLCategoryType.Equipment, 2131165477 },
            { PLCategoryType.ExteriorFinishes, 2131165485 },
            { PLCategoryType.ExteriorAddons, 2131165484 },
            { PLCategoryType.Fencing, 2131165488 },
            { PLCategoryType.FinishCarpentry, 2131165432 },
            { PLCategoryType.Fire, 2131165494 },
            { PLCategoryType.FloorCovering, 2131165498 },
            { PLCategoryType.Furniture, 2131165502 },
            { PLCategoryType.Hardware, 2131165507 },
            { PLCategoryType.HVAC, 2131165511 },
            { PLCategoryType.Insulation, 2131165516 },
            { PLCategoryType.Labor, 2131165523 },
            { PLCategoryType.PaintWallpaper, 2131165540 },
            { PLCategoryType.PermitsFees, 2131165559 },
            { PLCategoryType.Plumbing, 2131165565 },
            { PLCategoryType.PRM, 2131165574 },
            { PLCategoryType.Remediation, 2131165577 },
            { PLCategoryType.Roofing, 2131165581 },
            { PLCategoryType.RoughCarpentry, 2131165586 },
            { PLCategoryType.Specialty, 2131165603 },
            { PLCategoryType.Steel, 2131165616 },
            { PLCategoryType.Temporary, 2131165620 },
            { PLCategoryType.TileMarble, 2131165625 },
            { PLCategoryType.WallCeilingFinishes, 2131165627 },
            { PLCategoryType.UserEnteredMISC, 2131165539 },
            { PLCategoryType.EarthworkLandscape, 2131165472 }
        };

        /// <summary>
        /// Read only by SearchTypeToIcon and covers exactly three search types; any other type
        /// takes that method's fallback.
        /// </summary>
        private static readonly Dictionary<SearchType, int> _searchTypeToColorMap = new Dictionary<SearchType, int>
        {
            { SearchType.Amazon, 2131165416 },
            { SearchType.Ebay, 2131165473 },
            { SearchType.XactContentsItems, 2131165450 }
        };

        /// <summary>
        /// Picks both the snackbar text built by SnackbarActionMessage and the undo callback built
        /// by SnackbarUndo.
        /// </summary>
        public enum SnackbarMessageType
        {
            ItemPasted,
            ItemAdded,
            MacroAdded
        }
        
        /// <summary>
        /// Read only by GetDrawableResIdFromPLCategoryType. It has no AmazonItem or EbayItem key,
        /// so those two categories always take that method's fallback value.
        /// </summary>
        private static readonly Dictionary<PLCategoryType, int> _plCategoryTypeToDrawableResId = new Dictionary<Shared.Data.PLCategoryType, int>()
        {
            { Shared.Data.PLCategoryType.Appliances, 2131165297 },
            { Shared.Data.PLCategoryType.ContentsHandling, 2131165302 },
            { Shared.Data.PLCategoryType.Concrete, 2131165300 },
            { Shared.Data.PLCategoryType.Cleaning, 2131165301 },
            { Shared.Data.PLCategoryType.DoorsWindows, 2131165304 },
            { Shared.Data.PLCategoryType.Demolition, 2131165303 },
            { Shared.Data.PLCategoryType.MobileHome, 2131165319 },
            { Shared.Data.PLCategoryType.ElectricalLighting, 2131165307 },
            { Shared.Data.PLCategoryType.Equipment, 2131165308 },
            { Shared.Data.PLCategoryType.ExteriorFinishes, 2131165309 },
            { Shared.Data.PLCategoryType.ExteriorAddons, 2131165310 },
            { Shared.Data.PLCategoryType.Fencing, 2131165311 },
            { Shared.Data.PLCategoryType.FinishCarpentry, 2131165298 },
            { Shared.Data.PLCategoryType.Fire, 2131165312 },
            { Shared.Data.PLCategoryType.FloorCovering, 2131165313 },
            { Shared.Data.PLCategoryType.Hardware, 2131165315 },
            { Shared.Data.PLCategoryType.HVAC, 2131165316 },
            { Shared.Data.PLCategoryType.Insulation, 2131165317 },
            { Shared.Data.PLCategoryType.Labor, 2131165318 },
            { Shared.Data.PLCategoryType.PaintWallpaper, 2131165321 },
            { Shared.Data.PLCategoryType.PermitsFees, 2131165323 },
            { Shared.Data.PLCategoryType.Plumbing, 2131165324 },
            { Shared.Data.PLCategoryType.PRM, 2131165325 },
            { Shared.Data.PLCategoryType.Remediation, 2131165320 },
            { Shared.Data.PLCategoryType.Roofing, 2131165326 },
            { Shared.Data.PLCategoryType.RoughCarpentry, 2131165327 },
            { Shared.Data.PLCategoryType.Specialty, 2131165299 },
            { Shared.Data.PLCategoryType.Steel, 2131165328 },
            { Shared.Data.PLCategoryType.Temporary, 2131165329 },
            { Shared.Data.PLCategoryType.TileMarble, 2131165330 },
            { Shared.Data.PLCategoryType.WallCeilingFinishes, 2131165333 },
            { Shared.Data.PLCategoryType.UserEnteredMISC, 2131165320 },
            { Shared.Data.PLCategoryType.EarthworkLandscape, 2131165305 },
            { Shared.Data.PLCategoryType.Furniture, 2131165314 }
        };

        /// <summary>
        /// Returns an ItemsData opened on a writable copy of the bundled database under
        /// RefSearchDir. The asset is copied only when the file is absent, so a file left by an
        /// earlier run is reused as is and never refreshed here.
        /// </summary>
        public static ItemsData GetRefSearchData(Activity activity)
        {
            var refDir = Preferences.Instance.RefSearchDir;
            // Makes sure the folder exists before File.Open creates the file in it;
            // Directory.CreateDirectory does nothing when the folder already exists.
            if (!File.Exists(refDir))
                Directory.CreateDirectory(refDir);
            var refFile = Path.Combine(refDir, "xsdata.sqlite");

            if (!File.Exists(refFile))
            {
                // Both streams are disposed by the using blocks once CopyTo finishes, so the file
                // is flushed and closed before ItemsData opens it.
                using (Stream outputStream = File.Open(refFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                using (var assetStream = activity.Assets.Open(Path.Combine(Shared.Project.ItemEntry.ReferenceSearchModel.RefSearchFolder, "xsdata.sqlite")))
                {
                    assetStream.CopyTo(outputStream);
                }
            }
            return new ItemsData(refFile);
        }

        /// <summary>
        /// Adds a single item synchronously on the calling thread and returns whether it was added.
        /// On success it notifies the context's listeners and then shows a snackbar with undo; on
        /// failure it shows an error toast.
        /// </summary>
        public static bool AddItem(TransferItemDoc item,
            Shared.Project.ItemEntry.AddItemModel addItemModel,
            Context context,
            View snackBarLayout)
        {
            TransferItemDoc establishedItem = item;
            var addedRefItemIds = new List<int>();
            var addedItems = new List<TransferItemDoc>();
            // A null return from AddItemWithValidation means success. The out ids are the
            // reference items created for this add, and the snackbar's undo later deletes them.
            var addSuccess = addItemModel.AddItemWithValidation(establishedItem, out var refItemIds) == null;
            if (addSuccess)
            {
                addedItems.Add(establishedItem);
                addedRefItemIds.AddRange(refItemIds);
            }
            else
            {
                // The raw code is translated for display before it is put into the failure toast.
                var itemCode = ModelManager.TranslatorModel.ItemCodeToDisplay(establishedItem.GetCode());
                ShowItemErrorMessage(context, itemCode);
            }
            // Overwrites the out array with the collected ids, so after a failure the snackbar
            // path receives an empty array.
            refItemIds = addedRefItemIds.ToArray();

            if (addSuccess)
            {
                (context as IOnItemsAddedListener)?.OnItemsAdded(new List<string> { item.GetCode() });
                // Passes the model's currently selected group ids to IItemChangeListener, if the
                // context implements it.
                AddedItemsToGroups(context, addItemModel.CurrentlySelectedGroups.ToList());
            }

            // Runs on both outcomes; ShowItemSnackbar itself chooses between the undo snackbar and
            // the error toast from addSuccess.
            ShowItemSnackbar(SnackbarMessageType.ItemAdded, establishedItem, addSuccess, addedItems, refItemIds,
                context, snackBarLayout);

            return addSuccess;
        }

        /// <summary>
        /// Adds each item on a thread-pool thread but awaits each one before starting the next, so
        /// items are added in input order with only one add running at a time. Each success is
        /// logged with the Selection input method. Feedback and listener calls happen only after
        /// the whole loop, and only when the context is an Activity.
        /// </summary>
        public static async Task AddItemsAsync(IEnumerable<TransferItemDoc> items, Shared.Project.ItemEntry.AddItemModel addItemModel,
            Context context, View snackBarLayout, IItemAddedLogger itemAddedLogger)
        {
            var addedIds = new List<int>();
            var addedItems = new List<TransferItemDoc>();
            var failedItems = new List<TransferItemDoc>();
            foreach (var item in items)
            {
                // Declared outside the lambda so the out value written inside Task.Run can be read
                // after the await.
                int[] addedRefItemIDs = null;

                var err = await Task.Run(() => addItemModel.AddItemWithValidation(item, out addedRefItemIDs));
                if (err == null)
                {
                    addedItems.Add(item);
                    addedIds.AddRange(addedRefItemIDs);
                    itemAddedLogger?.LogItemAdded(LineItemInputMethod.Selection, item);
                }
                else
                {
                    failedItems.Add(item);
                }
            }

            // If the context is not an Activity, the items are still added, but no snackbar,
            // toast, listener call or group update follows. Example: three items, where the first
            // two succeed with ids {5, 6} and {7} and the third fails. The snackbar reads "2 ITEMS
            // added", its undo deletes 5, 6 and 7, and a toast names the third item's display
            // code.
            if (context is Activity)
            {
                // When every item fails, no snackbar is shown and no listener is told of any add.
                if (addedItems.Count > 0)
                {
                    ShowItemSnackbar(SnackbarMessageType.ItemAdded, addedItems, addedIds.ToArray(), context, snackBarLayout);
                    (context as IOnItemsAddedListener)?.OnItemsAdded(addedItems.Select(item => item.GetCode()).ToList());
                    AddedItemsToGroups(context, addItemModel.CurrentlySelectedGroups.ToList());
                }

                // One failure names the item; two or more show only the failure count.
                if (failedItems.Count == 1)
                {
                    var itemCode = ModelManager.TranslatorModel.ItemCodeToDisplay(failedItems[0].GetCode());
                    ShowItemErrorMessage(context, itemCode);
                }
                else if (failedItems.Count > 1)
                {
                    ShowItemsErrorMessage(context, failedItems.Count);
                }
            }
        }

        private static void AddedItemsToGroups(Context context, List<int> groupIds)
        {
            (context as IItemChangeListener)?.OnItemAdded(groupIds);
        }

        /// <summary>
        /// Single-item overload. On success the snackbar text names item.Code instead of a count,
        /// because a non-null code overrides the count in CreateItemAddedMsg. On failure it shows
        /// the error toast with item.Code as given, without translating it for display.
        /// </summary>
        public static void ShowItemSnackbar(SnackbarMessageType smt, ISketchTransferItemDoc item, bool addSuccess, 
            List<TransferItemDoc> addedItems, int[] addedRefItemIds, Context context, View snackBarLayout)
        {
            if (addSuccess)
            {
                UiDisplayUtil.ShowSnackBar(context,
                    snackBarLayout,
                    Shared.Res.RS.UNDO,
                    SnackbarUndo(smt, context, addedRefItemIds, addedItems),
                    SnackbarActionMessage(smt, addedRefItemIds.Length, item.Code));
            }
            else
            {
                ShowItemErrorMessage(context, item.Code);
            }
        }

        /// <summary>
        /// Count-only overload. No item list reaches SnackbarUndo, so undo deletes the ids but logs
        /// no removals, and for ItemAdded it hands an empty list to UndoItemsAdded.
        /// </summary>
        public static void ShowItemSnackbar(SnackbarMessageType smt, int count, int[] addedRefItemIds, Context context, View snackBarLayout)
        {
            UiDisplayUtil.ShowSnackBar(context,
                snackBarLayout,
                Shared.Res.RS.UNDO,
                SnackbarUndo(smt, context, addedRefItemIds),
                SnackbarActionMessage(smt, count));
        }

        /// <summary>
        /// The count shown is addedItems.Count, not the id count; one item can yield several
        /// reference ids.
        /// </summary>
        public static void ShowItemSnackbar(SnackbarMessageType smt, List<TransferItemDoc> addedItems, int[] addedRefItemIds, Context context, View snackBarLayout)
        {
            UiDisplayUtil.ShowSnackBar(context,
                snackBarLayout,
                Shared.Res.RS.UNDO,
                SnackbarUndo(smt, context, addedRefItemIds, addedItems),
                SnackbarActionMessage(smt, addedItems.Count));
        }

        /// <summary>
        /// Builds the snackbar's undo callback. The lambdas capture the id array and item list, and
        /// they resolve ModelManager.CurrentProjectModel when undo runs, not when the snackbar is
        /// built. Null arguments become empty collections so the lambdas need no null checks. A
        /// message type outside the three cases keeps the do-nothing action.
        /// </summary>
        private static Action<View> SnackbarUndo(SnackbarMessageType messageType, Context context, int[] addedRefItemIds = null, List<TransferItemDoc> addedItems = null)
        {
            addedRefItemIds = addedRefItemIds ?? new int[0];
            addedItems = addedItems ?? new List<TransferItemDoc>();
            Action<View> undoAction = undoView =>
            {
                /*do nothing*/
            };
            switch (messageType)
            {
                case SnackbarMessageType.ItemAdded:
                    undoAction = (undoView) =>
                    {
                        // Every case first deletes the captured reference ids through a new
                        // items-entry list model, then logs one removal per item code, using an
                        // empty string for a null item. ItemAdded then also tells IUndoItemAdd.
                        ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel().DeleteItems(addedRefItemIds);
                        addedItems?.ForEach(itemFromList => ItemsLogger.RemovedLineItem(itemFromList?.GetCode() ?? string.Empty));
                        (context as IUndoItemAdd)?.UndoItemsAdded(addedItems);
                    };
                    break;

                case SnackbarMessageType.ItemPasted:
                    undoAction = (undoView) =>
                    {
                        // Paste undo tells ISnackBarUndo to undo the paste instead of reporting
                        // the removed items.
                        ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel().DeleteItems(addedRefItemIds);
                        addedItems?.ForEach(itemFromList => ItemsLogger.RemovedLineItem(itemFromList?.GetCode() ?? string.Empty));
                        (context as ISnackBarUndo)?.UndoPaste();
                        
                    };
                    break;
                case SnackbarMessageType.MacroAdded:
                    undoAction = (undoView) =>
                    {
                        // Macro undo only deletes and logs; the context gets no callback.
                        ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel().DeleteItems(addedRefItemIds);
                        addedItems?.ForEach(itemFromList => ItemsLogger.RemovedLineItem(itemFromList?.GetCode() ?? string.Empty));
                    };
                    break;
            }
            return undoAction;
        }

        /// <summary>
        /// ItemAdded and MacroAdded share the "added" text, ItemPasted always uses a count, and any
        /// other value gives an empty string.
        /// </summary>
        private static string SnackbarActionMessage(SnackbarMessageType smt, int count, string itemCode = null)
        {
            string message = string.Empty;
            switch (smt)
            {
                case SnackbarMessageType.ItemAdded:
                case SnackbarMessageType.MacroAdded:
                    message = CreateItemAddedMsg(count, itemCode);
                    break;

                case SnackbarMessageType.ItemPasted:
                    // For example, a count of 3 gives "3", then the ITEMS resource string, then
                    // the PASTED resource string.
                    message = $"{count} {Shared.Res.RS.ITEMS} {Shared.Res.RS.PASTED}";
                    break;
            }

            return message;
        }
        /// <summary>
        /// Same format as the paste message, with the COPIED resource string; no method in this
        /// class calls it.
        /// </summary>
        public static string ItemsCopiedActionMessage(int count)
        {
            return $"{count} {Shared.Res.RS.ITEMS} {Shared.Res.RS.COPIED}";
        }

        private static void ShowItemErrorMessage(Context context, string itemCode)
        {
            // The failure text comes from a resource formatter that takes the item code; the toast
            // is long and centered.
            UiDisplayUtil.MakeCenteredToast(context, Shared.Res.RS.MSG_ITEM_ADD_FAILURE(itemCode), ToastLength.Long).Show();
        }

        public static void ShowItemsErrorMessage(Context context, int failedItemsCount)
        {
            UiDisplayUtil.MakeCenteredToast(context, Shared.Res.RS.MSG_ITEMS_ADD_FAILURE(failedItemsCount), ToastLength.Long).Show();
        }

        /// <summary>
        /// A non-null itemCode replaces the count. ("A1", 4) gives "A1 added", while (null, 4)
        /// gives "4 ITEMS added", where "added" and "ITEMS" stand for the resource strings.
        /// </summary>
        private static string CreateItemAddedMsg(int count, string itemCode)
        {
            var msg = $"{count} {Shared.Res.RS.ITEMS} {Shared.Res.RS.MSG_ADDED}";
            if (itemCode != null)
            {
                msg = $"{itemCode} {Shared.Res.RS.MSG_ADDED}";
            }
            return msg;
        }

        /// <summary>
        /// Used by TransferItemToPriceListCategoryIconId once an item has been reduced to a
        /// category.
        /// </summary>
        public static int PriceListCategoryToIcon(PLCategoryType category)
        {
            // Categories missing from the map fall back to the UserEnteredMISC entry, so this always returns
            // an id from the map.
            if (!_plCategoryTypeColor.TryGetValue(category, out var id))
            {
                id = _plCategoryTypeColor[PLCategoryType.UserEnteredMISC];
            }
            return id;
        }

        public static int SearchTypeToIcon(SearchType searchType)
        {
            if (!_searchTypeToColorMap.TryGetValue(searchType, out var id))
            {
                // Search types missing from their own map borrow the ContentsHandling entry.
                id = _plCategoryTypeColor[PLCategoryType.ContentsHandling];
            }

            return id;
        }

        /// <summary>
        /// Any SearchType other than the three listed throws a plain Exception, so callers must
        /// pass only those three.
        /// </summary>
        public static string GetSearchTypeName(SearchType searchType)
        {
            switch (searchType)
            {
                case SearchType.XactContentsItems:
                    return Ixrerio.Data.Res.RS.XACTCONTENTS;
                case SearchType.Ebay:
                    return Jalterel.Core.ResourceStrings.Data.RS.EBAY;
                case SearchType.Amazon:
                    return Jalterel.Core.ResourceStrings.Data.RS.AMAZON;
            }
            throw new Exception("Unexpected SearchType Used!");
        }

        /// <summary>
        /// Produces "(act) description", using the translator's display forms of the item's Act,
        /// and of its Cat, Sel and Desc together.
        /// </summary>
        public static string FullTransferItemDescription(TransferItemDoc transferItemDoc)
        {
            var transModel = ModelManager.TranslatorModel;
            return $"({transModel.ActCodeToDisplay(transferItemDoc.Act)}) {transModel.ItemDescToDisplay(transferItemDoc.Cat, transferItemDoc.Sel, transferItemDoc.Desc)}";
        }

        /// <summary>
        /// A non-blank ImageURL is parsed and returned directly, with no cache or network use.
        /// Otherwise the item's DefinitionGraphic is taken from the image cache, downloading it
        /// first when needed. A NetworkTaskException is logged at debug level and gives null, and
        /// an empty cache path also gives null. Other exceptions from the download propagate to the
        /// caller.
        /// </summary>
        public static async Task<Uri> ResolveTransferItemIconUri(TransferItemDoc transferItemDoc)
        {
            Uri imageUri = null;

            // if there is an image URL, prefer that
            var sImageUri = transferItemDoc.ImageURL;
            if (!string.IsNullOrWhiteSpace(sImageUri))
            {
                imageUri = Uri.Parse(sImageUri);
            }
            else
            {
                // Download the icon
                var cache = IoCContainer.Instance.Resolve<PriceListItemImageCache>();
                // Downloads only when the graphic is not yet cached; after that the path is read
                // from the cache in both cases.
                if (!cache.IsCached(transferItemDoc.DefinitionGraphic))
                {
                    try
                    {
                        await cache.Download(transferItemDoc.DefinitionGraphic, Ixrerio.Interface.ITables.GraphicsInfo.TypeEnum.PriceListItem);
                    }
                    catch (NetworkTaskException e)
                    {
                        IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Debug,
                            "Could not download item graphic: " + e.Message);
                        return null;
                    }
                }

                var pathFor = cache.PathFor(transferItemDoc.DefinitionGraphic);
                if (!string.IsNullOrWhiteSpace(pathFor))
                {
                    var imageFile = new Java.IO.File(pathFor);
                    if (imageFile != null)
                    {
                        imageUri = Uri.FromFile(imageFile);
                    }
                }
            }

            return imageUri;
        }

        public static Color IntToHexColor(int categoryColor)
        {
            // "x6" pads to at least six lowercase hex digits, so 255 becomes "#0000ff". A negative
            // value prints as eight two's-complement digits, which ParseColor reads as alpha plus
            // RGB, so -1 gives opaque white.
            return Color.ParseColor("#" + categoryColor.ToString("x6"));
        }

        /// <summary>
        /// This and the next two methods differ only in the key they hand to
        /// ItemColorInfo.GetMatchingColor; each then converts the integer through IntToHexColor.
        /// </summary>
        public static Color ItemCodeToHexColor(string catCode)
        {
            return IntToHexColor(ItemColorInfo.GetMatchingColor(catCode));
        }

        public static Color GetColorFromPLCategoryType(Shared.Data.PLCategoryType type)
        {
            return IntToHexColor(ItemColorInfo.GetMatchingColor(type));
        }

        public static Color TransferItemToHexColor(TransferItemDoc doc)
        {
            return IntToHexColor(ItemColorInfo.GetMatchingColor(doc));
        }

        /// <summary>
        /// Private step used only by the icon-id lookup below.
        /// </summary>
        private static PLCategoryType TransferItemToPriceListCategory(TransferItemDoc doc)
        {
            var plCatType = ItemColorInfo.GetMatchingType(doc);
            // A zero value from GetMatchingType is taken as "no match" and falls back to UserEnteredMISC.
            // Icon lookup then always has a known key.
            if (plCatType == 0)
            {
                plCatType = PLCategoryType.UserEnteredMISC;
            }

            return plCatType;
        }

        /// <summary>
        /// Two fallbacks apply in turn: a zero category becomes UserEnteredMISC, then a category
        /// missing from the icon map takes the UserEnteredMISC entry.
        /// </summary>
        public static int TransferItemToPriceListCategoryIconId(TransferItemDoc transferItemDoc)
        {
            return PriceListCategoryToIcon(TransferItemToPriceListCategory(transferItemDoc));
        }

        public static Color SearchTypeToHexColor(SearchType searchType)
        {
            // Colors come from ItemColorInfo, not from the integer maps in this class.
            return IntToHexColor(ItemColorInfo.GetColorForSearchType(searchType));
        }

        public static string SerializeTransferItemDoc(TransferItemDoc transferItemDoc)
        {
            // Let's make a copy, because assignment of db table into xactdoc seems breaky.
            var fakeWriteable = TransferItemDoc.Create();
            fakeWriteable.Assign(transferItemDoc);
            fakeWriteable.DetachedCopy();
            // SaveToString returns the text through its out parameter. The false flag matches the
            // one passed to LoadFromString in DeserializeTransferItemDoc.
            fakeWriteable.SaveToString(out var sXmlItem, false);

            return sXmlItem;
        }

        public static TransferItemDoc DeserializeTransferItemDoc(string itemString)
        {
            var newItem = TransferItemDoc.Create();
            // There is no error handling here, so malformed text fails however LoadFromString
            // handles it.
            newItem.LoadFromString(itemString, false);

            return newItem;
        }

        /// <summary>
        /// Uses a different table from PriceListCategoryToIcon, so the same category can give
        /// different ids from the two methods.
        /// </summary>
        public static int GetDrawableResIdFromPLCategoryType(PLCategoryType plCategoryType)
        {
            // An unmapped category falls back to 2131165320, the same id the map gives UserEnteredMISC and
            // Remediation.
            return _plCategoryTypeToDrawableResId.TryGetValue(plCategoryType,
                out int drawableResourceId)
                ? drawableResourceId
                : 2131165320;
        }
    }
}
