/*
 * Answers coverage and sublimit questions for an estimate and rewrites coverage references when
 * one coverage is merged into another. Lookups go through the coverages collection under
 * Adm.CoverageLossInfo, either by ID or by walking it with GetFirst/GetNext. They return 0, an
 * empty string, null, Unknown or a default type when a coverage or sublimit is not found, instead
 * of throwing. Coverage lists merge the estimate's own coverages with coverage entries from the
 * profile lists, and the async variants finish that merge in a callback. Collapsing re-points sum
 * items, parameters, group item notes, the payment tracker, permits and fees, and labor minimums
 * before it removes the old coverage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : Data.ProjDoc.EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Finds the sublimit by its trimmed name within the given coverage and returns its ID, or
        /// 0 when either is missing, so 0 means "no sublimit". A null name throws on Trim.
        /// GetNewSublimitIdByName depends on the 0 result when a merged coverage lacks a matching
        /// sublimit.
        /// </summary>
        public int GetSubCovID(int covID, string/*!*/ subCovName)
        {
            Data.ProjDoc.CoverageDoc cov;
            Data.ProjDoc.SubLimitDoc sublimit;
            if (Get(covID, out cov) && cov.SubLimits.Get(subCovName.Trim(), out sublimit))
            {
                return sublimit.ID;
            }
            return 0;
        }

        /// <summary>
        /// Returns the sublimit's Feature text, which serves as its name, or "" when the coverage
        /// or sublimit ID is not found; GetSubCovID takes this same text back to an ID.
        /// </summary>
        public string/*!*/ GetSubCovName(int covID, int subCovID)
        {
            Data.ProjDoc.CoverageDoc cov;
            Data.ProjDoc.SubLimitDoc subCov;
            if (Get(covID, out cov) && cov.SubLimits.GetByID(subCovID, out subCov))
            {
                return subCov.Feature;
            }
            return "";
        }

        public double GetSubCovAggregateLimit(int covID, int subCovID)
        {
            return GetSubCovLimit(covID, subCovID, false);
        }

        public double GetSubCovSingleLimit(int covID, int subCovID)
        {
            return GetSubCovLimit(covID, subCovID, true);
        }

        /// <summary>
        /// Picks SingleAmount when returnSingleAmt is true and AggregateAmount otherwise; a missing
        /// coverage or sublimit gives 0, which callers cannot tell apart from a real zero limit.
        /// </summary>
        public double GetSubCovLimit(int covID, int subCovID, bool returnSingleAmt)
        {
            Data.ProjDoc.CoverageDoc cov;
            Data.ProjDoc.SubLimitDoc subCov;
            if (Get(covID, out cov) && cov.SubLimits.GetByID(subCovID, out subCov))
            {
                return (returnSingleAmt) ? subCov.SingleAmount : subCov.AggregateAmount;
            }
            return 0;
        }

        /// <summary>
        /// Returns the coverage's live sublimit collection, or null when the coverage ID is
        /// unknown, so callers must check for null.
        /// </summary>
        public Data.ProjDoc.SubLimitsDoc GetAvailableSubCovs(int covID)
        {
            Data.ProjDoc.CoverageDoc cov;
            if (Get(covID, out cov)) return cov.SubLimits;
            return null;
        }

        /// <summary>
        /// Collects coverage IDs referenced by the embedded list's sum items, then item notes, then
        /// minimums, each ID once in order of first appearance. When additional coverages are
        /// excluded, each additional coverage ID is replaced by its associated coverage ID before
        /// the duplicate check.
        /// </summary>
        public List<int>/*!*/ GetCoveragesUsed(bool includeAddlCoverages)
        {
            List<int> retVal = new List<int>();

            if (NumberOfCoverages == 0) // if no coverages created
            {
                return retVal;
            }

            // if we are not getting additional coverages
            // build a dictionary of the additional coverages hashed against their 
            // associated coverages
            Dictionary<int, int> addlCovIDs = (includeAddlCoverages) ?
                                              null : Adm.CoverageLossInfo.Coverages.GetAdditionalCoverageIDs();

            // SUM ITEMS
            Data.ProjDoc.SumItemsDoc sumItems = EmbeddedPL.SumItems;
            Data.ProjDoc.SumItemDoc sumItem;
            // GetFirst/GetNext walk the collection in place through the ref item, and GetNext
            // returns false after the last one.
            if (sumItems.GetFirst(out sumItem))
            {
                do
                {
                    AddCoverage(sumItem.CoverageID, includeAddlCoverages, addlCovIDs, ref retVal);
                }
                while (sumItems.GetNext(ref sumItem));
            }

            // ITEM NOTES
            Data.ProjDoc.ItemNoteDoc itemNote;
            // Item notes are walked with the document's own GetFirstItemNote/GetNextItemNote pair
            // rather than a collection, with both flags false.
            if (GetFirstItemNote(false, false, out itemNote))
            {
                do
                {
                    AddCoverage(itemNote.CoverageID, includeAddlCoverages, addlCovIDs, ref retVal);
                }
                while (GetNextItemNote(itemNote, false, false, out itemNote));
            }

            // MINIMUMS
            Data.ProjDoc.MinimumDoc min;
            Data.ProjDoc.MinimumsDoc mins = EmbeddedPL.Minimums;
            // Minimums carry a CoverageID like sum items and feed the same de-duplicating
            // AddCoverage.
            if (mins.GetFirst(out min))
            {
                do
                {
                    AddCoverage(min.CoverageID, includeAddlCoverages, addlCovIDs, ref retVal);
                }
                while (mins.GetNext(ref min));
            }

            return retVal;
        }

        //--------------------------------------------------------------------------------------
        /// <summary>
        /// Adds the givencoverageID to the list if it does not already exist in there. 
        /// </summary>
        private static void AddCoverage(
            int covID,
            bool includeAddlCoverages,
            Dictionary<int, int> addlCovIDs,
            ref List<int>/*!*/covIDs)
        {
            // if we shouldn't add additional coverages, see if this is an additional coverage
            // if it is, use the associated coverage instead
            int associatedCovID;
            // The dictionary is only built when additional coverages are excluded, so the null
            // check covers the other case. For example, if the map holds 7→3, an entry for
            // coverage 7 is recorded as 3, and a later 3 is then skipped as a duplicate.
            if (!includeAddlCoverages && addlCovIDs != null && addlCovIDs.TryGetValue(covID, out associatedCovID))
            {
                covID = associatedCovID;
            }

            // add it to the list if it doesn't already exist in there
            if (!covIDs.Contains(covID))
            {
                // Contains is a linear scan, so the list stays free of duplicates and keeps
                // insertion order.
                covIDs.Add(covID);
            }
        }

        //--------------------------------------------------------------------------------------
        public string/*!*/ GetDisplayCovName(int covID, int subCovID)
        {
            Data.ProjDoc.CoverageDoc cov;
            // Unknown coverage IDs give an empty string rather than a partial name.
            if (!Get(covID, out cov))
            {
                return "";
            }

            string displayCovName = cov.Name;
            displayCovName = Translator.CoverageDescToDisplay(displayCovName);
            // A subCovID of 0 or less gives the coverage name alone; otherwise the sublimit
            // feature, when found, is appended after " - ".
            if (subCovID > 0)
            {
                Data.ProjDoc.SubLimitsDoc subCovs = cov.SubLimits;
                Data.ProjDoc.SubLimitDoc subCov;
                // If the sublimit ID is not found, the translated coverage name is returned alone;
                // when it is found, a name A with feature B becomes "A - B".
                if (subCovs.GetByID(subCovID, out subCov))
                    displayCovName = displayCovName + " - " + subCov.Feature;
            }
            return displayCovName;
        }

        //--------------------------------------------------------------------------------------
        public List<Data.CoverageDataRow> GetCoveragesUsedInEstimate(bool includeSubCoverages,
                                                                    bool includeEmpties,
                                                                    bool includeAddlCoverages)
        {
            // The three-flag overload reuses includeAddlCoverages as includeUpgradeAddlCoverages,
            // so asking for additional coverages here also returns the upgrade ones.
            return GetCoveragesUsedInEstimate(includeSubCoverages, includeEmpties, includeAddlCoverages, includeAddlCoverages);
        }

        /// <summary>
        /// returns list of possible coverages for this estimated listed by name.
        /// Returns the known coverage and the sublimit coverages if <paramref name="includeSubCoverages"/> is true
        /// Returns the possible 'upgrades' ( additional coverages) if <paramref name="includeAddlCoverages"/> is true
        /// Always returns the known additional coverage in the list.
        /// </summary>
        /// <param name="includeUpgradeAddlCoverages">Include data rows representing the additional coverages available
        /// when a coverage has an associated additional coverage.  For example when a coverage is associated with an
        /// additional coverage the "Upgrade" coverage will still be returned when this option is true.</param>
        public List<Data.CoverageDataRow>/*!*/ GetCoveragesUsedInEstimate(
            bool includeSubCoverages,
            bool includeEmpties,
            bool includeAddlCoverages,
            bool includeUpgradeAddlCoverages)
        {
            // Rows come out in coverage ID order. Each kept coverage adds its own row, then its
            // sublimit rows when requested, then its additional coverage rows when requested.
            // Sublimit and additional rows get the SUB_COV_INDENT prefix so they display under
            // their coverage.
            List<Data.CoverageDataRow> retVal = new List<Data.CoverageDataRow>();

            Data.ProjDoc.CoveragesDoc covs = Adm.CoverageLossInfo.Coverages;
            Data.ProjDoc.CoverageDoc cov;
            if (covs.GetFirst(false, out cov)) // not sorted by name -- gets by ID
            {
                do
                {
                    string covName = cov.Name;
                    // Coverages with empty names are skipped unless includeEmpties is set; in that
                    // case they get a constructed name below.
                    if (covName.Length > 0 || includeEmpties)
                    {
                        // special handling for empty coverages -- insert the name the UI will show from the ID and Type
                        int covID = cov.ID;
                        // For example, coverage 5 with no name becomes "(5) " followed by the
                        // description of its base type.
                        if (covName.Length == 0)
                            covName = GetCoverageDescContructedFromIdAndType(covID, cov.Type);

                        // DATA.TXT Compat
                        string newCovName = covName;
                        newCovName = Translator.CoverageDescToDisplay(newCovName);

                        retVal.Add(new Data.CoverageDataRow(covID,
                                                          newCovName,
                                                          cov.Type,
                                                          false));
                        if (includeSubCoverages)
                        {
                            Data.ProjDoc.SubLimitsDoc subCovs = cov.SubLimits;
                            // Each sublimit row keeps the parent coverage's ID and type and adds
                            // the sublimit's own ID, so FindCoverageInList can tell sublimit rows
                            // apart.
                            retVal.AddRange(
                                from sublimit in subCovs.Cast<Data.ProjDoc.SubLimitDoc>()
                                let subFeature = sublimit.Feature
                                let name = SUB_COV_INDENT + Translator.CoverageDescToDisplay(subFeature)
                                // DATA.TXT Compat
                                select new Data.CoverageDataRow(covID, name, cov.Type, false, sublimit.ID)
                                );
                        }

                        Data.ProjDoc.CoverageDoc addlCov = null;
                        // Additional coverages are enumerated for the current primary coverage ID
                        // through GetFirstAdditionalCoverage/GetNextAdditionalCoverage.
                        if (includeAddlCoverages && covs.GetFirstAdditionalCoverage(covID, out addlCov))
                        {
                            do
                            {
                                // When upgrades are excluded, a row is added only when the primary
                                // coverage's AdditionalCoverageType is Mandatory. The test reads
                                // cov, not addlCov.
                                if (includeUpgradeAddlCoverages || cov.AdditionalCoverageType == AdditionalCovType.Mandatory)
                                {
                                    string addlCovName = addlCov.Name; // e.g. "Earthquake"
                                    // Additional rows use the additional coverage's own ID and
                                    // type and pass true as the fourth argument, while coverage
                                    // and sublimit rows pass false.
                                    retVal.Add(new Data.CoverageDataRow(addlCov.ID, SUB_COV_INDENT + Translator.CoverageDescToDisplay(addlCovName), addlCov.Type, true));
                                }
                            }
                            while (covs.GetNextAdditionalCoverage(covID, ref addlCov));
                        }
                    }
                }
                while (covs.GetNext(false, ref cov));
            }

            return retVal;
        }

        /// <summary>
        /// Returns a data row based on the coverage id and sublimit id from a transfer
        /// </summary>
        public Data.CoverageDataRow GetCoverageasUsedByItem(TransferItemDoc trItem)
        {
            Data.ProjDoc.CoveragesDoc covs = Adm.CoverageLossInfo.Coverages;
            Data.ProjDoc.CoverageDoc cov;
            // Returns null when the transfer item's coverage is unknown. It also returns null when
            // a positive sublimit ID does not exist under it, since that branch falls through to
            // the end.
            if (covs.GetByID(trItem.KnownCoverageID, out cov))
            {
                string covName;
                if (trItem.KnownSubLimitCoverageID > 0)
                {
                    Data.ProjDoc.SubLimitDoc subCov;
                    if (cov.SubLimits.GetByID(trItem.KnownSubLimitCoverageID, out subCov))
                    {
                        string subName = subCov.Feature;
                        covName = SUB_COV_INDENT + Translator.CoverageDescToDisplay(subName);
                        // The sublimit row is indented like those from GetCoveragesUsedInEstimate
                        // and carries the coverage's IsAdditionalCoverage flag.
                        return new Data.CoverageDataRow(trItem.KnownCoverageID, covName, cov.Type, cov.IsAdditionalCoverage, trItem.KnownSubLimitCoverageID);
                    }
                }
                else
                {
                    covName = cov.Name;
                    covName = Translator.CoverageDescToDisplay(covName);
                    return new Data.CoverageDataRow(trItem.KnownCoverageID, covName, cov.Type, cov.IsAdditionalCoverage);
                }
            }

            
            return null;
        }

        public string/*!*/ GetCoverageDescContructedFromIdAndType(int covID, CovBaseType baseType)
        {
            // Builds the fallback label for unnamed coverages as "(ID) type description", used by
            // GetCoveragesUsedInEstimate.
            return (string.Format("({0}) {1}", covID, Data.Coverage.GetDescriptionFromType(baseType)));
        }

        //--------------------------------------------------------------------------------------
        public static int FindCoverageInList(List<Data.CoverageDataRow>/*!*/ list,
                                             int covID,
                                             int subCovID)
        {
            // Returns the index of the first row with the coverage ID and, unless subCovID is 0,
            // the same sublimit ID; -1 when none match. With rows [(3, no sub), (3, sub 2)], a
            // search for (3, 2) gives 1 and a search for (3, 0) gives 0, because 0 accepts any row
            // of that coverage.
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                Data.CoverageDataRow cvDR = list[i];

                if (cvDR.CoverageID == covID)
                    if (subCovID == 0 || cvDR.SubCoverageID == subCovID)
                        return i;
            }

            return -1;
        }


        public List<Data.CoverageData> GetCoveragesAvailableToEstimate()
        {
            // A null filter means no name filter.
            return GetCoveragesAvailableToEstimate(null);
        }

        /// <summary>
        /// Estimate coverages with non-empty names come first in ID order, filtered by exact name
        /// when a filter is given. Coverage codes from the Coverage profile list are then appended
        /// when their code has not been seen. The filter does not apply to that second step.
        /// </summary>
        public List<Data.CoverageData> GetCoveragesAvailableToEstimate(string filterForCovName)
        {
            List<string> coverageNamesFound = new List<string>();
            List<Data.CoverageData> coveragesAvailableToEstimate = new List<Data.CoverageData>();

            Data.ProjDoc.CoveragesDoc covs = Adm.CoverageLossInfo.Coverages;
            Data.ProjDoc.CoverageDoc cov;
            if (covs.GetFirst(false, out cov)) // will grab them in ID order
            {
                do
                {
                    if (cov.Name.Length > 0)
                    {
                        if (filterForCovName == null || cov.Name == filterForCovName)
                        {
                            coveragesAvailableToEstimate.Add(new Data.CoverageData(cov.Name, cov.Type));
                        }
                        // Names are recorded even when the filter drops the coverage, so the
                        // profile list cannot add that name back.
                        coverageNamesFound.Add(cov.Name);
                    }
                }
                while (covs.GetNext(false, ref cov));
            }

            // This is the synchronous profile-list fetch; each item's Code is the coverage name
            // and its Desc holds the numeric base type.
            List<ProfileListsSelectionItem> items = Xm8Tables.Core.ProfileLists.GetSelectionItems(ProfileListType.Coverage);
            foreach (var item in items)
            {
                string covName = item.Code;
                if (!coverageNamesFound.Contains(covName))
                {
                    int covType;
                    SysConvert.StringToInt(item.Desc, out covType);
                    // The integer parsed from Desc is cast straight to CovBaseType with no range
                    // check.
                    Data.CovBaseType covBaseType = (Data.CovBaseType)covType;
                    coveragesAvailableToEstimate.Add(new Data.CoverageData(covName, covBaseType));
                    coverageNamesFound.Add(covName);
                }
            }

            return coveragesAvailableToEstimate;
        }

        public void GetCoveragesAvailableToEstimateAsync(Action<List<Data.CoverageData>> OnCoveragesComplete)
        {
            // Passes no name filter and an empty options-code filter, so only profile items with
            // an empty code are held back by that filter.
            GetCoveragesAvailableToEstimateAsync(null, string.Empty, OnCoveragesComplete);
        }

        /// <summary>
        /// Builds the estimate part synchronously and finishes in the profile-list callback. The
        /// result reaches the caller only through OnCoveragesComplete, not by return value. A
        /// coverage with a CoverageOptionsCode contributes one entry under that code in place of
        /// its name, and both strings are then marked as seen.
        /// </summary>
        public void GetCoveragesAvailableToEstimateAsync(string filterForCovName, string/*!*/ covOptCodeFilter, Action<List<Data.CoverageData>> OnCoveragesComplete)
        {
            List<string> coverageNamesFound = new List<string>();
            List<Data.CoverageData> coveragesAvailableToEstimate = new List<Data.CoverageData>();

            Data.ProjDoc.CoveragesDoc covs = Adm.CoverageLossInfo.Coverages;
            Data.ProjDoc.CoverageDoc cov;
            if (covs.GetFirst(false, out cov)) // will grab them in ID order
            {
                do
                {
                    string covName = cov.Name;
                    if (covName.Length > 0)
                    {
                        if (filterForCovName == null || covName == filterForCovName)
                        {
                            if (!string.IsNullOrEmpty(cov.CoverageOptionsCode))
                            {
                                Data.CoverageData data = new Data.CoverageData(cov.CoverageOptionsCode, cov.Type);
                                // Several coverages can share an options code; List.Contains keeps
                                // a second entry out only when CoverageData equality matches it.
                                if (!coveragesAvailableToEstimate.Contains(data)) coveragesAvailableToEstimate.Add(data);
                            }
                            else
                            {
                                coveragesAvailableToEstimate.Add(new Data.CoverageData(covName, cov.Type));
                            }
                        }
                        coverageNamesFound.Add(covName);
                        if (!string.IsNullOrEmpty(cov.CoverageOptionsCode))
                        {
                            coverageNamesFound.Add(cov.CoverageOptionsCode);
                        }
                    }
                }
                while (covs.GetNext(false, ref cov));
            }

            // Both lists are captured by the lambda, so items from the profile list are appended
            // after the estimate's entries and then handed to the callback.
            Xm8Tables.Core.ProfileLists.GetSelectionItemsAsync(ProfileListType.Coverage, (IEnumerable<ProfileListsSelectionItem> returnedList) =>
            {
                foreach (var item in returnedList)
                {
                    string covName = item.Code;
                    // Besides names already seen, the item whose code equals covOptCodeFilter is
                    // also skipped.
                    if (!coverageNamesFound.Contains(covName) && covName != covOptCodeFilter)
                    {
                        int covType;
                        SysConvert.StringToInt(item.Desc, out covType);
                        Data.CovBaseType covBaseType = (Data.CovBaseType)covType;
                        coveragesAvailableToEstimate.Add(new Data.CoverageData(covName, covBaseType));
                        coverageNamesFound.Add(covName);
                    }
                }

                // The callback receives the same list instance that the estimate loop filled.
                OnCoveragesComplete(coveragesAvailableToEstimate);
            });
        }

        //--------------------------------------------------------------------------------------
        public List<string> GetSublimitCoverages()
        {
            Data.ProjDoc.CoveragesDoc covs = Adm.CoverageLossInfo.Coverages;
            // Scans coverages in GetCoverageIDs(false) order and uses only the first
            // OtherStructures coverage; null when the estimate has none.
            List<int> covIDs = covs.GetCoverageIDs(false);
            Data.ProjDoc.CoverageDoc cov;

            foreach (int covID in covIDs)
            {
                if (covs.GetByID(covID, out cov) && cov.Type == CovBaseType.OtherStructures)
                {
                    return GetSublimitCoverages(covID);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the distinct Code values from the sublimit profile list chosen for the coverage,
        /// in list order.
        /// </summary>
        public List<string> GetSublimitCoverages(int covID)
        {
            List<string> subCovList = new List<string>();

            ProfileListType profileListType = GetSubLimitProfileListType(covID);
            // For an unknown coverage ID the list type is Unknown, and the result is whatever the
            // profile lists return for it.
            var subCovs = Xm8Tables.Core.ProfileLists.GetSelectionItems(profileListType);
            foreach (var subCov in subCovs)
            {
                string name = subCov.Code;
                if (!subCovList.Contains(name))
                {
                    subCovList.Add(name);
                }
            }

            return subCovList;
        }

        /// <summary>
        /// Async twin of GetSublimitCoverages(int); the de-duplicated names are only available
        /// inside OnComplete.
        /// </summary>
        public void GetSublimitCoveragesAsync(int covID, Action<List<string>> OnComplete)
        {
            List<string> names = new List<string>();
            ProfileListType profileListType = GetSubLimitProfileListType(covID);
            Xm8Tables.Core.ProfileLists.GetSelectionItemsAsync(profileListType, (IEnumerable<ProfileListsSelectionItem> list) =>
            {
                foreach (var subCov in list)
                {
                    string name = subCov.Code;
                    if (!names.Contains(name)) names.Add(name);
                }

                OnComplete(names);
            });
        }

        /// <summary>
        /// Commercial policies always use SubCoverageComm whatever the coverage type. Otherwise
        /// OtherStructures maps to AgreedSubLimit and every other type to EQSubLimit. An unknown
        /// coverage ID gives Unknown.
        /// </summary>
        public ProfileListType GetSubLimitProfileListType(int covID)
        {
            var coverages = Adm.CoverageLossInfo.Coverages;
            Data.ProjDoc.CoverageDoc cov;
            ProfileListType type = ProfileListType.Unknown;
            if (coverages.GetByID(covID, out cov))
            {
                if (Adm.CoverageLossInfo.IsCommercialTypePolicy)
                {
                    type = ProfileListType.SubCoverageComm;
                }
                else
                {
                    Data.CovBaseType covType = cov.Type;
                    if (covType == Data.CovBaseType.OtherStructures)
                        type = ProfileListType.AgreedSubLimit;
                    else
                        type = ProfileListType.EQSubLimit;
                }
            }
            return type;
        }

        /// <summary>
        /// Returns a list containing all ProfileListsSelectionItems that belong to
        /// the ProfileList that has been assigned to the given coverage.
        /// </summary>
        /// <param name="covID">the int ID of the coverage whose profile list you want</param>
        /// <returns>A List of all ProfileListSelectionItems</returns>
        public List<ProfileListsSelectionItem> GetAddlCoverageItems(int covID)
        {
            // The profile list is returned as fetched, without de-duplication; GetAddlCoverages
            // de-duplicates by code.
            ProfileListType type = GetAdditionalCoverageType(covID);

            return Xm8Tables.Core.ProfileLists.GetSelectionItems(type);
        }

        public void GetAddlCoverageItemsAsync(int covID, Action<IEnumerable<ProfileListsSelectionItem>> OnComplete)
        {
            ProfileListType type = GetAdditionalCoverageType(covID);
            // The callback is passed straight through to the profile-list fetch.
            Xm8Tables.Core.ProfileLists.GetSelectionItemsAsync(type, OnComplete);
        }

        public List<string> GetAddlCoverages(int covID)
        {
            var addlCovs = GetAddlCoverageItems(covID);
            List<string> covs = new List<string>();

            foreach (var addlCov in addlCovs)
            {
                string code = addlCov.Code;
                // Keeps each code once, in first-seen order.
                if (!covs.Contains(code)) covs.Add(code);
            }

            return covs;
        }

        public ProfileListType GetAdditionalCoverageType(int covID)
        {
            Data.ProjDoc.CoverageDoc cov;
            // Only BuildingAndPersonalProperty, Contents and OtherStructures have additional
            // coverage lists, with separate commercial variants. Other types and unknown IDs fall
            // through to Unknown.
            if (Get(covID, out cov))
            {
                if (Adm.CoverageLossInfo.IsCommercialTypePolicy)
                {
                    if (cov.Type == Data.CovBaseType.BuildingAndPersonalProperty)
                        return ProfileListType.AddlCoverageStructuralComm;
                    else if (cov.Type == Data.CovBaseType.Contents)
                        return ProfileListType.AddlCoverageContentsComm;
                    else if (cov.Type == Data.CovBaseType.OtherStructures)
                        return ProfileListType.AddlCoverageOtherStructuresComm;
                }
                else
                {
                    if (cov.Type == Data.CovBaseType.BuildingAndPersonalProperty)
                        return ProfileListType.AddlCoverageStructural;
                    else if (cov.Type == Data.CovBaseType.Contents)
                        return ProfileListType.AddlCoverageContents;
                    else if (cov.Type == Data.CovBaseType.OtherStructures)
                        return ProfileListType.AddlCoverageOtherStructures;
                }
            }

            return ProfileListType.Unknown;
        }

        public Data.CovBaseType GetCoverageTypeFromID(int covID)
        {
            Data.ProjDoc.CoverageDoc cov;
            // An unknown ID returns BuildingAndPersonalProperty, so callers cannot tell a missing
            // coverage from a real one of that type.
            if (Get(covID, out cov))
            {
                return cov.Type;
            }

            return Data.CovBaseType.BuildingAndPersonalProperty;
        }

        //--------------------------------------------------------------------------------------
        public void DeleteAdditionalAssocCov(int id)
        {
            // clean up any additional coverages this primary created first
            Data.ProjDoc.CoverageDoc cov, prevCov = null;
            // Walks backward from the last coverage and fetches the previous one before any
            // removal, so removing the current coverage does not break the walk. The loop ends
            // when GetPrev leaves prevCov null.
            if (Adm.CoverageLossInfo.Coverages.GetLast(out cov))
            {
                do
                {
                    Adm.CoverageLossInfo.Coverages.GetPrev(cov, out prevCov);
                    if (cov.AssociatedCoverageID == id)  // add. cov associated to this
                    {
                        Adm.CoverageLossInfo.Coverages.Remove(cov.ID);
                        // A removed coverage that was the last used one resets the last-used
                        // coverage to 0 here, since there is no target coverage.
                        ClearCoverageFromLastUsed(cov.ID, 0);
                    }
                    cov = prevCov;
                }
                while (cov != null);
            }
        }

        //--------------------------------------------------------------------------------------
        private void ClearCoverageFromLastUsed(int covID, int intoCovID)
        {
            Data.ProjDoc.CoveragesDoc covsDoc = Adm.CoverageLossInfo.Coverages;
            // Only acts when the removed coverage is the last used one. It then points that field
            // at intoCovID and clears the last-used sublimit, because a sublimit ID has no meaning
            // under another coverage.
            if (covsDoc.LastUsedCov == covID)
            {
                covsDoc.LastUsedCov = intoCovID;
                covsDoc.LastUsedSub = 0;
            }
        }

        //--------------------------------------------------------------------------------------
        public string/*!*/ GetCovDisplayName(int coverageID)
        {
            Data.ProjDoc.CoverageDoc cov;
            // An unknown coverage ID gives an empty string.
            if (Get(coverageID, out cov))
            {
                return GetCovDisplayName(cov);
            }

            return string.Empty;
        }

        public Data.CoverageOptionsDoc CoverageOptions
        {
            get
            {
                // Lazy load: a null value starts LoadCoverageOptionsAsync with an empty callback.
                // The getter returns _coverageOptions as it stands right after starting the load,
                // which is still null unless the load has already finished.
                if (_coverageOptions == null)
                {
                    LoadCoverageOptionsAsync((result) => { });
                }
                return _coverageOptions;
            }
            set
            {
                _coverageOptions = value;
            }
        }

        public void LoadCoverageOptionsAsync(Action<bool> onComplete)
        {
            // With ENABLE_PL_OPTIONS unavailable nothing is loaded and onComplete gets true, so
            // _coverageOptions stays as it was.
            if (!Xm8State.IsAvailable(AvailableEnum.ENABLE_PL_OPTIONS))
            {
                SysAction.RunAction(onComplete, true);
                return;
            }

            Xm8State.Xm8Tables.ProfileData.GetAsync(Ixrerio.Interface.ITables.ProfileDataTypes.CoverageOptions, delegate(byte[] bytes)
            {
                // Clearing first means a fetch that returns no bytes leaves null while still
                // reporting success; bytes that fail to load also leave null and report false.
                _coverageOptions = null;
                bool loaded = true;
                if (bytes != null)
                {
                    _coverageOptions = new Data.CoverageOptionsDoc();
                    loaded = _coverageOptions.Load(bytes, true);
                    if (!loaded)
                    {
                        _coverageOptions = null;
                    }
                }
                SysAction.RunAction(onComplete, loaded);
            });
        }

        //--------------------------------------------------------------------------------------
        public string/*!*/ GetCovDisplayName(Data.ProjDoc.CoverageDoc/*!*/ cov)
        {
            string associatedCovCodeName = "";
            Data.ProjDoc.CoverageDoc associatedCov;

            // The options-based prefix is used only for additional coverages when
            // ENABLE_PL_OPTIONS is available. Every other case goes to the else branch, where
            // non-additional coverages get no prefix.
            if (Xm8State.IsAvailable(AvailableEnum.ENABLE_PL_OPTIONS) && cov.IsAdditionalCoverage)
            {
                if (Get(cov.AssociatedCoverageID, out associatedCov))
                {
                    // Reads the CoverageOptions property, which can start a load and can still be
                    // null at this point. The associated coverage's Site, when non-empty, is put
                    // before the combined name with " - ".
                    associatedCovCodeName = Data.CoverageOptionsDoc.GetCombinedCoverageNameForAdditionalUpgrade(CoverageOptions, associatedCov.CoverageOptionsCode, cov.IsAdditionalUpgradeCoverage);
                    // change the display string for vendor entered coverage options to include the site code
                    if (associatedCov.Site.Length > 0)
                    {
                        associatedCovCodeName = associatedCov.Site + " - " + associatedCovCodeName;
                    }
                }
            }
            else
            {
                // Without options, an additional coverage is prefixed with its associated
                // coverage's translated name.
                associatedCovCodeName = (cov.IsAdditionalCoverage) ? Translator.CoverageDescToDisplay(GetCovNameFromID(cov.AssociatedCoverageID)) : string.Empty;
            }

            string covName = cov.Name;
            covName = Translator.CoverageDescToDisplay(covName);

            // An empty prefix gives the translated name alone; otherwise the prefix and name are
            // combined through the ITEM_AVAILABLE_UPDATED resource.
            if (associatedCovCodeName.Length > 0)
            {
                return RS.ITEM_AVAILABLE_UPDATED(associatedCovCodeName, covName);
            }
            else
            {
                return covName;
            }
        }

        //===================================================================================
        // Matches:

        public void CollapseCoverage(int covIDToRemove, int intoCovID)
        {
            // Update Sum Items
            Data.ProjDoc.SumItemsDoc sumItems = this.SumItems;
            Data.ProjDoc.SumItemDoc sumItem;
            // Sum items are only rewritten when intoCovID is positive; the later steps below run
            // without that check.
            if (intoCovID > 0 && sumItems.GetFirst(out sumItem))
            {
                do
                {
                    if (sumItem.CoverageID == covIDToRemove)
                    {
                        sumItem.CoverageID = intoCovID;
                        if (sumItem.SublimitCoverage > 0)
                        {
                            // Sublimits are mapped by name. Sublimit 4 named N under the old
                            // coverage becomes the target's sublimit named N, or 0 if the target
                            // has none. This must run before the old coverage is removed below,
                            // because the name is read from it.
                            sumItem.SublimitCoverage = GetNewSublimitIdByName(sumItem.SublimitCoverage, covIDToRemove, intoCovID);
                        }
                    }
                }
                while (sumItems.GetNext(ref sumItem));
            }

            // Update Parameters
            if (Prm.SalvageCoverageID == covIDToRemove)
            {
                // The salvage coverage is re-pointed even when intoCovID is 0.
                Prm.SalvageCoverageID = intoCovID;
            }

            // Update Groups/Items
            CollapseCoverage(RootGroup, covIDToRemove, intoCovID);

            // Update Bin Items
            CollapseCoverageInPaymentTracker(covIDToRemove, intoCovID);

            // Update Permits and Fees
            CollapseCoverageInPermitsAndFees(covIDToRemove, intoCovID);

            // Update Labor and Minimums
            CollapseCoverageInLaborMinimums(covIDToRemove, intoCovID);

            // Removal comes after every reference has been re-pointed, since the sublimit name
            // lookups above still need the old coverage.
            Adm.CoverageLossInfo.Coverages.Remove(covIDToRemove);

            ClearCoverageFromLastUsed(covIDToRemove, intoCovID);

            // Marks the estimate as modified after the merge.
            _changed = true;
        }

        /// <summary>
        /// Rewrites the group's own CoverageID and the coverage on each item's note, then recurses
        /// depth-first into every sub-group. Items without a note are left alone.
        /// </summary>
        private void CollapseCoverage(/*!*/ Data.ProjDoc.GroupingDoc/*!*/ grpDoc, int covIDToRemove, int intoCovID)
        {
            if (grpDoc.CoverageID == covIDToRemove)
            {
                grpDoc.CoverageID = intoCovID;
            }

            Data.ProjDoc.ItemsDoc itemsColl = grpDoc.Items;
            Data.ProjDoc.ItemDoc itemDoc;
            Data.ProjDoc.ItemNoteDoc itemNoteDoc;
            if (itemsColl.GetFirst(out itemDoc))
            {
                do
                {
                    if (itemDoc.GetNote(out itemNoteDoc) &&
                        itemNoteDoc.CoverageID == covIDToRemove)
                    {
                        itemNoteDoc.CoverageID = intoCovID;
                        if (itemNoteDoc.SublimitCoverage > 0)
                        {
                            // Same by-name sublimit mapping as for sum items; with no match in the
                            // target the sublimit becomes 0.
                            itemNoteDoc.SublimitCoverage = GetNewSublimitIdByName(itemNoteDoc.SublimitCoverage, covIDToRemove, intoCovID);
                        }
                    }
                }
                while (itemsColl.GetNext(ref itemDoc));
            }

            Data.ProjDoc.GroupingDoc subGrpDoc;
            if (grpDoc.GetFirst(out subGrpDoc))
            {
                do
                {
                    CollapseCoverage(subGrpDoc, covIDToRemove, intoCovID);
                }
                while (grpDoc.GetNext(ref subGrpDoc));
            }
        }

        private int GetNewSublimitIdByName(int sublimitID, int covIDToRemove, int intoCovID)
        {
            // A sublimit missing under the old coverage gives "" here, which normally finds no
            // match and yields 0.
            string name = GetSubCovName(covIDToRemove, sublimitID);
            return GetSubCovID(intoCovID, name);
        }

        private void CollapseCoverageInPaymentTracker(int covIDToRemove, int intoCovID)
        {
            // Nothing is rewritten when the payment tracker has not been generated.
            if (!PaymentTracker.Generated) return;

            CollapseCoverageInPaymentTracker(PaymentTracker, covIDToRemove, intoCovID);
        }

        private void CollapseCoverageInPaymentTracker(/*!*/ Data.ProjDoc.PaymentTrackerDoc paymentTracker, int covIDToRemove, int intoCovID)
        {
            CollapseCoverageInPaymentTracker(paymentTracker.Worksheet, covIDToRemove, intoCovID);
            CollapseCoverageInPaymentTracker(paymentTracker.Payments, covIDToRemove, intoCovID);
            // Worksheet and payments are re-pointed to intoCovID, while the deducts overload
            // receives only the removed coverage ID.
            CollapseCoverageInPaymentTracker(paymentTracker.Deducts, covIDToRemove);
        }

        private static void CollapseCoverageInPaymentTracker(/*!*/ Data.ProjDoc.PTWorksheetDoc/*!*/ ws, int covIDToRemove, int intoCovID)
        {
            Data.ProjDoc.PTHeaderDoc header;
            Data.ProjDoc.PTItemDoc item = null;
            // Visits every item under every worksheet header and moves items on the removed
            // coverage to intoCovID. Headers without items are skipped by the inner GetFirst
            // check.
            if (ws.GetFirst(out header))
            {
                do
                {
                    if (header.GetFirst(out item))
                    {
                        do
                        {
                            if (item.CoverageID == covIDToRemove)
                            {
                                item.CoverageID = intoCovID;
                            }
                        }
                        while (header.GetNext(ref item));
                    }
                }
                while (ws.GetNext(ref header));
            }
        }
    }
}
