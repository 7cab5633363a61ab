/*
 * Turns a recognized object class into a transfer item, and goes the other way from an item to the
 * classes mapped to it. Lookup tries three sources in order: mapped category/selector codes from
 * the class map, then a text search of the price list filtered to contents items of the wanted
 * clean-or-replace type, then a miscellaneous item built from the translated class text. A
 * TranslatorModel, set up once from the item entry state, supplies the display descriptions used
 * to decide whether a price list item is a cleaning item.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shared.Data;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Pricelist.Extensions;
using Shared.ItemSearch;
using Shared.Managers;
using Shared.Models;
using Shared.PriceListDownload;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry.ObjectRecognition
{
    public class ObjectRecognitionClassMapper
    {
        /// <summary>
        /// Cap on results pulled by one price list search; only the first matching one is used.
        /// </summary>
        private const int MaxSearchDocs = 100;
        readonly ObjectRecognitionClassMap _classMap;
        readonly IXm8ItemEntryOperations _itemEntryOperations;
        readonly TransferItemHelper _transferItemHelper;
        readonly TranslatorModel _translatorModel;

        public ObjectRecognitionClassMapper(ObjectRecognitionClassMap classMap, IXm8ItemEntryOperations itemEntryOperations, TransferItemHelper transferItemHelper)
        {
            _classMap = classMap;
            _itemEntryOperations = itemEntryOperations;
            _transferItemHelper = transferItemHelper;
            _translatorModel = new TranslatorModel(_itemEntryOperations.EDPL.ED.Xm8State)
            {
                IsPricelistNonEnglishBased = _itemEntryOperations.IsPriceListNonEnglishBased
            };
        }

        /// <summary>
        /// Each step returns null to hand over to the next, so a document comes back unless the
        /// price list search throws.
        /// </summary>
        public TransferItemDoc TransferItemForObjectClass(string normalizedObjectClass, string translatedObjectClass, ObjectRecognitionItemType type)
        {
            return SearchMappingForItem(normalizedObjectClass, type) ??
                   SearchPriceListForItem(translatedObjectClass, type) ??
                   GetMiscTransferItemDoc(translatedObjectClass);
        }

        TransferItemDoc SearchMappingForItem(string normalizedObjectClass, ObjectRecognitionItemType type)
        {
            // Entries arrive highest occurrence first; the first code pair that resolves with no
            // error text wins, and pairs that fail are skipped without notice.
            foreach (var mapEntry in _classMap.EntriesForNormalizedClass(normalizedObjectClass, type))
            {
                var transferItemDoc =
                    _itemEntryOperations.GetTransferItemFromCatSel(mapEntry.CategoryCode, mapEntry.SelectorCode, null, out var error);

                if (transferItemDoc != null && string.IsNullOrEmpty(error))
                {
                    return transferItemDoc;
                }
            }

            return null;
        }

        private TransferItemDoc GetMiscTransferItemDoc(string translatedObjectClass)
        {
            var theTransferItemHelper = _transferItemHelper.GetMiscTransferItemDoc(translatedObjectClass, false);
            theTransferItemHelper.DescModified = true;
            return theTransferItemHelper;
        }

        TransferItemDoc SearchPriceListForItem(string translatedObjectClass, ObjectRecognitionItemType type)
        {
            // With no translated text there is nothing to search, and the misc fallback takes
            // over.
            if (translatedObjectClass == null)
            {
                return null;
            }

            var prefs = Managers.FactoryManager.PreferenceFactory.Create();

            // The search database file lives in the preferences database folder; the using block
            // disposes it on every exit, including the throws below.
            using (var itemSearch = new PriceListDownloadFactory(Path.Combine(prefs.DatabaseDir, "itemSearch.db"))
                .ItemSearchDatabase(_itemEntryOperations.PriceListName, prefs.CultureCode, true))
            {
                // Two distinct errors: no search table for this price list in any culture, versus
                // none in the one opened here. Either propagates out of
                // TransferItemForObjectClass, so the misc fallback is not reached.
                if (!itemSearch.PriceListExistsForAnyCulture())
                {
                    throw new ItemSearchTableNotFoundException(RS.ERROR_PL_ITEM_SEARCH_CONVERSION);
                }

                if (!itemSearch.PriceListExists())
                {
                    throw new ItemSearchTableNotFoundException(RS.ERROR_PL_ITEM_SEARCH_BUILDING);
                }

                // Runs the search without cancellation, then reads the results from
                // CurrentSearchItems.
                itemSearch.UpdateSearch(translatedObjectClass, CancellationToken.None, MaxSearchDocs);

                var plItem = itemSearch.CurrentSearchItems?.FirstOrDefault(searchItem => IsItemRightType(searchItem, type));
                if (plItem == null)
                {
                    return null;
                }

                // Unlike the mapping path, the variant code is passed on and any error text is
                // discarded, so a null document can be returned and the caller moves on to the
                // misc item.
                plItem.TransCatSel.ExtractCodePieces(out var itemCat, out var itemSel, out var itemVar);

                var transferItemDoc = _itemEntryOperations.GetTransferItemFromCatSel(itemCat, itemSel, itemVar, out _);
                
                return transferItemDoc;
            }
        }

        private bool IsItemRightType(PLItem item, ObjectRecognitionItemType type)
        {
            return item.IsContents && DetermineItemType(item) == type;
        }

        public IEnumerable<string> ObjectClassesForTransferItem(TransferItemDoc item)
        {
            return _classMap.ClassesForCatSel(item.Cat, item.Sel);
        }

        /// <summary>
        /// Clean when the category code is itself a cleaning category; otherwise when the display
        /// description, lowercased, contains the localized clean action word followed by a space.
        /// If that word were "Clean", "Clean sofa" counts but "Cleaner" does not. Anything else is
        /// Replace.
        /// </summary>
        private ObjectRecognitionItemType DetermineItemType(PLItem item)
        {
            item.TransCatSel.ExtractCodePieces(out var cat, out var sel, out var itemVar);

            var isClean = PLCategoryTypeHelper.IsCategoryCodeCleanType(cat);

            if (!isClean)
            {
                isClean =
                    _translatorModel.ItemDescToDisplay(cat, sel, item.ItemDescription)
                                    .ToLower()
                                    .Contains(RS.CLEAN_ACT.ToLower() + " ");
            }

            return !isClean ? ObjectRecognitionItemType.Replace : ObjectRecognitionItemType.Clean;
        }
    }
}
