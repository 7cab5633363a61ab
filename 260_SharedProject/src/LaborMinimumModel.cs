/*
 * Keeps the two lists a labor-minimums page works from: minimums already in the estimate's
 * embedded price list, and minimums offered by the loaded price list. Users can add price-list
 * minimums to the estimate, edit their amount or Apply flag, and remove them. Each such change is
 * made on the model item and on the matching MinimumDoc. The adjusted amount is then recalculated
 * through the estimate's QuickLookup and read back into the item. A list of used codes stays in
 * step with the estimate list so the same category and selector cannot be added twice. Members
 * that read _estData need a non-null EDPL, and if refreshNow is false the lists stay empty until
 * RefreshModel is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public class LaborMinimumModel
    {
        readonly List<LaborMinimumItem> _estimateMinimums = new List<LaborMinimumItem>();
        List<LaborMinimumItem> _priceListMinimums = new List<LaborMinimumItem>();
        /// <summary>
        /// Holds the Code of every estimate minimum. RefreshModel, AddLaborMinimum and
        /// RemoveLaborMinimum update it together with _estimateMinimums.
        /// </summary>
        readonly List<string> _usedMinimumCodes = new List<string>();
        EDPL _edpl;
        readonly EstData _estData;
        /// <summary>
        /// When a later refresh finds the price list not loaded, the document cached here from an
        /// earlier load is still used.
        /// </summary>
        PLDoc _plDoc;
        string _searchText;

        public LaborMinimumModel(EDPL edpl, bool refreshNow = true)
        {
            _edpl = edpl;
            if (_edpl != null)
            {
                _estData = edpl.ED;
            }
            _searchText = "";

            if (refreshNow)
            {
                RefreshModel();
            }
        }

        public bool PageVisited
        {
            get => _estData.EstimateDoc.Prm.LaborMinimumsPageVisited;
            set => _estData.EstimateDoc.Prm.LaborMinimumsPageVisited = value;
        }

        public string SearchText
        {
            get => _searchText;
            // Mapping null to "" keeps every IndexOf filter below valid, since IndexOf throws on a
            // null search string.
            set => _searchText = value ?? "";
        }

        public List<LaborMinimumItem> EstimateMinimums
        {
            get
            {
                // FindAll returns a new list, so while a search is active, adding to or removing
                // from the returned list does not touch the master list.
                if (!string.IsNullOrEmpty(SearchText))
                {
                    return SearchEstimateMinimums;
                }
                else
                {
                    return _estimateMinimums;
                }
            }
        }

        public List<LaborMinimumItem> PriceListMinimums
        {
            get
            {
                if (!string.IsNullOrEmpty(SearchText))
                {
                    return SearchPriceListMinimums;
                }
                else
                {
                    return _priceListMinimums;
                }
            }
        }

        /// <summary>
        /// With an empty SearchText, IndexOf("") returns 0, so every price-list minimum whose code
        /// is not yet used passes the filter.
        /// </summary>
        public List<LaborMinimumItem> UnusedPriceListMinimums => _priceListMinimums.FindAll(item =>
                                                                                                !_usedMinimumCodes.Contains(item.Code) &&
                                                                                                item.TranslatedDescription.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1
                                                                                          );

        public int NextItemIndex => _estimateMinimums.Count;

        public bool PriceListLoaded => _estData.PriceListAvailable && _edpl.PriceListLoaded;

        public bool NoMinimumsInPriceList => PriceListLoaded && _priceListMinimums.Count == 0;

        /// <summary>
        /// Estimate minimums match on their translated category, selector or description, while the
        /// price-list search below matches only the untranslated Description.
        /// </summary>
        private List<LaborMinimumItem> SearchEstimateMinimums => _estimateMinimums.FindAll(item => item.TranslatedCategory.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1 ||
                                                                          item.TranslatedSelector.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1 ||
                                                                          item.TranslatedDescription.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1

        );

        private List<LaborMinimumItem> SearchPriceListMinimums => _priceListMinimums.FindAll(item => item.Description.IndexOf(SearchText, 0,
            StringComparison.CurrentCultureIgnoreCase) != -1);

        public void RefreshModel()
        {
            _estimateMinimums.Clear();
            _priceListMinimums.Clear();
            _usedMinimumCodes.Clear();

            // Add each estmate minimum
            MinimumDoc estMin;
            // GetFirst and GetNext act as a cursor, so the do-while processes the first document
            // and then advances until GetNext returns false.
            if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out estMin))
            {
                do
                {
                    var item = new LaborMinimumItem(estMin, _estData.Translator, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased);
                    item.AdjustedValue = _estData.QuickLookup.GetLaborMinAdjustedAmount(item.ID);
                    _estimateMinimums.Add(item);
                    _usedMinimumCodes.Add(item.Code);
                } while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref estMin));
            }

            // The price-list side is rebuilt after the estimate side, although unused entries are
            // filtered against _usedMinimumCodes only later, in UnusedPriceListMinimums.
            RegenerateAvailableMinimums();
        }

        private void RegenerateAvailableMinimums()
        {
            // Remove any existing price list minimums
            _priceListMinimums.Clear();

            // With no price list available, the list stays empty rather than keeping entries from
            // an earlier load.
            if (!_estData.PriceListAvailable)
            {
                return;
            }

            if (_edpl.PriceListLoaded)
            {
                _plDoc = _edpl.PL.PLDoc;
            }

            //add minimums minimums
            if (_plDoc != null)
            {
                PlMinimumDoc plMinDoc = null;

                if (_plDoc.Minimums.GetFirst(out plMinDoc))
                {
                    do
                    {
                        //only if we haven't already added it
                        if (_priceListMinimums.FirstOrDefault(x => x.ID == plMinDoc.ID) == null)
                        {
                            _priceListMinimums.Add(new LaborMinimumItem(plMinDoc, _estData.Translator, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased));
                        }
                    } while (_plDoc.Minimums.GetNext(ref plMinDoc));
                }
            }
        }

        /// <summary>
        /// Nothing happens if the id is not in the estimate list. The item's base amount is set
        /// first, and the document amount, changed flag and adjusted value follow only when a
        /// MinimumDoc with that id is found.
        /// </summary>
        public void ModifyBaseAmount(int id, double newBaseAmount)
        {
            // Locate the existing minimum item by id
            if (!EstimateMinimumExists(id, out LaborMinimumItem minimumItem))
            {
                return;
            }

            minimumItem.BaseAmount = newBaseAmount;

            // find the doc minimum by id
            MinimumDoc estMin = null;
            if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out estMin))
            {
                do
                {
                    if (estMin.ID.Equals(id))
                    {
                        estMin.Amount = newBaseAmount;
                        _estData.Changed = true;
                        // Recalculating after the document amount is written lets the item read
                        // back the adjusted value for the new base.
                        _estData.QuickLookup.RecalculateLaborMinimumAdjustedAmount(id);
                        minimumItem.AdjustedValue = _estData.QuickLookup.GetLaborMinAdjustedAmount(id);
                        break;
                    }
                } while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref estMin));
            }
        }

        /// <summary>
        /// This marks the apply flag as user-modified and flags the estimate as changed. An
        /// unchanged value returns early, so neither flag is set.
        /// </summary>
        public void ModifyApply(int id, bool apply)
        {
            // Locate the existing minimum item in the master list
            if (!EstimateMinimumExists(id, out LaborMinimumItem minimumItem))
            {
                return;
            }

            // if the apply staus hasn't changed then we bail out
            if (apply == minimumItem.Apply)
            {
                return;
            }

            minimumItem.Apply = apply;

            // find the doc minimum by id
            MinimumDoc estMin = null;
            if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out estMin))
            {
                do
                {
                    if (estMin.ID.Equals(id))
                    {
                        estMin.Apply = apply;
                        // Records that the user set this flag, unlike the default true given when
                        // a minimum is added.
                        estMin.ApplyModified = true;
                        _estData.QuickLookup.RecalculateLaborMinimumAdjustedAmount(id);
                        minimumItem.AdjustedValue = _estData.QuickLookup.GetLaborMinAdjustedAmount(id);
                        _estData.Changed = true;
                        break;
                    }
                } while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref estMin));
            }
        }

        /// <summary>
        /// Searches the unfiltered master list, so the lookup does not depend on SearchText.
        /// </summary>
        public bool EstimateMinimumExists(int id, out LaborMinimumItem item)
        {
            // Look for the id in the list
            for (int i = 0; i < _estimateMinimums.Count; i++)
            {
                // If we found it then return the minimum item
                if (_estimateMinimums[i].ID.Equals(id))
                {
                    item = _estimateMinimums[i];
                    return true;
                }
            }

            item = null;
            return false;
        }

        public bool PriceListMinimumExists(int id, out LaborMinimumItem item)
        {
            // Look for the id in the list
            for (int i = 0; i < _priceListMinimums.Count; i++)
            {
                // If we found it then return the minimum item
                if (_priceListMinimums[i].ID.Equals(id))
                {
                    item = _priceListMinimums[i];
                    return true;
                }
            }

            item = null;
            return false;
        }

        public LaborMinimumItem GetPriceListMinimum(int id)
        {
            for (int i = 0; i < _priceListMinimums.Count; i++)
            {
                if (_priceListMinimums[i].ID.Equals(id))
                {
                    return _priceListMinimums[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Uses an exact, case-sensitive match on the translated description, the same strings
        /// GetPickerList returns; if two minimums share that text, the first wins.
        /// </summary>
        public LaborMinimumItem GetPriceListMinimum(string displayDesc)
        {
            foreach (LaborMinimumItem minimum in _priceListMinimums)
            {
                if (minimum.TranslatedDescription == displayDesc)
                {
                    return minimum;
                }
            }

            return null;
        }

        public string[] GetPickerList()
        {
            // Sorts case-insensitively under the current culture, so "drywall" and "Drywall" sort
            // together.
            return UnusedPriceListMinimums.Select(item => item.TranslatedDescription).OrderBy(item => item, StringComparer.CurrentCultureIgnoreCase).ToArray();
        }

        /// <summary>
        /// Returns null without changes if the code is already used. Otherwise the copied
        /// MinimumDoc gets a fresh ID from the estimate's minimums rather than the price-list ID,
        /// and Apply is set to true. The new item is created only after QuickLookup has added and
        /// recalculated the minimum, so its AdjustedValue is already computed.
        /// </summary>
        public LaborMinimumItem AddLaborMinimum(LaborMinimumItem priceListMinimumItem)
        {
            // if a code is already used... bail out
            if (_usedMinimumCodes.Contains(priceListMinimumItem.Code))
            {
                return null;
            }

            // Set the values of this minimum
            var estMinimum = new MinimumDoc();
            estMinimum.Amount = priceListMinimumItem.BaseAmount;
            estMinimum.Category = priceListMinimumItem.Category;
            estMinimum.Description = priceListMinimumItem.Description;
            estMinimum.Selector = priceListMinimumItem.Selector;
            estMinimum.OPable = priceListMinimumItem.OPable;
            estMinimum.Taxable = priceListMinimumItem.Taxable;
            estMinimum.PhaseID = priceListMinimumItem.PhaseID;
            estMinimum.ID = _estData.EstimateDoc.EmbeddedPL.Minimums.GetNextAvailableID();
            estMinimum.Apply = true;

            estMinimum.LineNumber = ++_estData.EstimateDoc.Info.LastLineNumber;

            //Add to the section document
            _estData.EstimateDoc.EmbeddedPL.Minimums.Add(estMinimum);

            //Add to the estdata structure with the adjustments
            _estData.QuickLookup.AddLaborMinimum(estMinimum.ID, estMinimum.Amount, estMinimum.Apply);
            _estData.QuickLookup.RecalculateLaborMinimumAdjustedAmount(estMinimum.ID);

            //Add to the used code list
            _usedMinimumCodes.Add(priceListMinimumItem.Code);

            //Create model and add to model master list
            var item = new LaborMinimumItem(estMinimum, _estData.Translator, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased);
            item.AdjustedValue = _estData.QuickLookup.GetLaborMinAdjustedAmount(item.ID);
            _estimateMinimums.Add(item);
            return item;
        }

        public void RemoveLaborMinimum(int rowIndex)
        {
            // The row index refers to the unfiltered master list, not a search result, and indexes
            // at or past its end are ignored.
            if (rowIndex >= _estimateMinimums.Count)
            {
                return;
            }

            LaborMinimumItem labor = _estimateMinimums[rowIndex];

            if (labor != null)
            {
                RemoveLaborMinimum(labor);
            }
        }

        /// <summary>
        /// Items that depend on the minimum are cleaned up before the document and its QuickLookup
        /// entry are removed. The model's own lists change only if a document with the item's ID
        /// was found, so a missing document leaves the item listed.
        /// </summary>
        public void RemoveLaborMinimum(LaborMinimumItem item)
        {
            var minId = item.ID;

            MinimumDoc minDoc;
            var processCompleted = false; //break out of loop 
            //First destroy the minimum doc in the SOW
            if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out minDoc))
            {
                do
                {
                    processCompleted = minDoc.ID.Equals(minId);
                    if (processCompleted)
                    {
                        _estData.CleanUpItemsUsingALaborMinForRemove(minId);
                        _estData.EstimateDoc.EmbeddedPL.Minimums.Remove(minDoc);
                        _estData.QuickLookup.RemoveLaborMinimum(minId);
                    }
                } while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref minDoc) && !processCompleted);
            }

            if (processCompleted)
            {
                _estimateMinimums.Remove(item);
                _usedMinimumCodes.Remove(item.Code);
            }
        }
    }
}
