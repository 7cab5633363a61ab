/*
 * Part of the estimate document class EstData, with helpers for summary items, their line items
 * and item descriptions. The upgrade helpers map the line items being replaced to their summary
 * IDs and group them per grouping or per summary line. Callers then check those groupings for
 * legal, identical or depreciation-bearing selections. The pricing helpers add up activity prices
 * and labor-component quantities for one summary item. The description helpers find `{X}`
 * variables, take values common to all line items or from a single item, and substitute them. A
 * current-line-item property holds a one-shot "new" flag, and coverage lookups walk a grouping's
 * items.
 */
using RS = Ixrerio.Data.Res.RS;
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Data.Estimation;
using Core.Busi;
using Core.Interface.ITables;
using Core.Sys;
using Token = Core.Sys.Evaluator.Token;
using TokenType = Core.Sys.Evaluator.TokenType;

using Ixrerio.Busi;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;

using Ixrerio.Data;
using Data = Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SystemDoc;

using Ixrerio.Interface.ITables;
using Core.Data.Res;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
    //--------------------------------------------------------

    public partial class EstData : Ixrerio.Data.ProjDoc.EstimateDoc, IJewelryInformationProvider
    {
        #region IEstServices
        #endregion IEstServices

        #region Summary/Desc Service methods

        #region Import/Upgrade stuff
        /// <summary> Return a list of IDRefLists (the list of LineItems IDs) for each
        /// item in a group which replaces the given lineItemIDs. Does not add empty
        /// lists.
        /// If a specific summary is given, only items from that summary will be added
        /// to the list.
        /// If the summaryID is 0, then any summaryID can be in the list.
        /// </summary>
        [NotNull]
        public SysSortedList<int, IDRefList> SUM_GetReplacesIDs([NotNull] GroupMarks grpIDs, int sumID, [NotNull] IDRefList replacesLinIDs)
        {
            // Key is a grouping ID when sumID is 0. Otherwise the key is the single line item of
            // sumID in that grouping. Each value holds the replaced line item IDs found in that
            // grouping.
            SysSortedList<int, IDRefList> replacesIDsForSum = new SysSortedList<int, IDRefList>();
            List<int> replacesSumIDs = new List<int>();
            // Converts every replaced line item to its summary ID, so the grouping lookups below
            // can match any line item that belongs to the same summaries.
            foreach (int linID in replacesLinIDs)
            {
                replacesSumIDs.Add(GetSumIDFromLinID(linID));
            }
            // A sumID of 0 builds one entry per grouping. Otherwise it builds one entry per
            // matching summary line. Grouping IDs and summary-line IDs are never mixed in one
            // result.
            if (sumID == 0)
            {
                // Here we are getting the list for a group
                // The group sumIDs must not be in the list of replacesSumIDs
                for (int gi = grpIDs.Count, gIx = 0; gIx < gi; ++gIx)
                {
                    int grpID = grpIDs[gIx];
                    // Groupings whose lookup returns an empty list are skipped. The result
                    // therefore only holds groupings that actually contain replaced items.
                    IDRefList retList = GetLINIdsForSUMIDsInGrpNoRepeats(grpID, replacesSumIDs);
                    if (retList.Count > 0)
                    {
                        replacesIDsForSum.Add(grpID, retList);
                    }
                }
            }
            else
            {
                // here we are getting the lists for a particular summary
                // the list sumIDs must be the only sumID in the group
                List<int> curSumList = new List<int>() { sumID };
                // curSumList holds only sumID, so the first lookup in each pass finds this
                // summary's own line item in the grouping.
                for (int gi = grpIDs.Count, gIx = 0; gIx < gi; ++gIx)
                {
                    int grpID = grpIDs[gIx];
                    IDRefList retList = GetLINIdsForSUMIDsInGrpNoRepeats(grpID, curSumList);
                    // Finds the replaced items in the same grouping. A grouping is only kept when
                    // it has replaced items and exactly one line item of sumID. Zero or several
                    // line items of sumID leave the grouping out.
                    IDRefList retReplaceList = GetLINIdsForSUMIDsInGrpNoRepeats(grpID, replacesSumIDs);

                    if (retReplaceList.Count > 0)
                    {
                        // OK to test for just 1 item here since we have removed repeteated
                        // summary items
                        if (retList.Count == 1)
                        {
                            // Keyed by the summary's line item ID rather than the grouping ID.
                            // SUM_IsLegalSetoOfAssociatedUpgradeItems later maps this key back to
                            // its grouping through GetGroupingIDForItem.
                            replacesIDsForSum.Add(retList[0], retReplaceList);
                        }
                    }
                }
            }

            // Can be empty when no grouping qualifies. It is never null.
            return replacesIDsForSum;
        }

        /// <summary>Takes an Id matrix of lineItem IDs (each group could have several replaced items</summary>
        public IDRefList SUM_GetItemIDListFromReplacesIDs(SysSortedList<int, IDRefList> replacesIDs)
        {
            // Flattens every entry's line IDs into one list, in the order the map enumerates. An
            // ID that appears under two keys is added twice, and an empty map gives an empty list.
            IDRefList returnList = new IDRefList();
            foreach (KeyValuePair<int, IDRefList> idPair in replacesIDs)
            {
                IDRefList linIDs = idPair.Value;
                returnList.AddRange(linIDs);
            }
            return returnList;
        }

        /// <summary>Returns true if the items to be replaced are comprised of identical summary item types</summary>
        public bool SUM_ContainsIdenticalUpgrades(SysSortedList<int, IDRefList> replacesIDs)
        {
            // With one entry there is nothing to compare. An empty map also returns true, because
            // the loop below never runs.
            if (replacesIDs.Count == 1)
            {
                return true;
            }

            IDRefList referenceList = null;
            foreach (KeyValuePair<int, IDRefList> idPair in replacesIDs)
            {
                IDRefList linIDs = idPair.Value;

                // Each entry's line items are turned into their summary IDs, in the same order.
                // The entries are then compared as summary-ID lists, not as line-ID lists.
                IDRefList summaryIDsForLineItems = new IDRefList();
                foreach (int linID in linIDs)
                {
                    int sumID = GetSumIDFromLinID(linID);
                    summaryIDsForLineItems.Add(sumID);
                }

                // The first entry becomes the reference. Every later entry must match it by
                // IDRefList.Compare, or the method returns false at the first mismatch.
                if (referenceList == null)
                {
                    referenceList = summaryIDsForLineItems;
                }
                else if (!summaryIDsForLineItems.Compare(referenceList))
                {
                    return false;
                }
            }
            // test to see if all group lists are the same
            return true;
        }

        /// <summary>
        /// True only if 
        /// 1) in summary doc, no items are selected in 2 or more groups, 
        /// 2) in estimate doc, no groups (in the estimate) have selected summary items in 2 or more summary subdocs
        /// False otherwise
        /// </summary>
        public bool SUM_IsLegalSetoOfAssociatedUpgradeItems(
            int curSumID, SysSortedList<int, IDRefList> replacesIDs, out int firstErrorGrpID)
        {
            // Stays 0 when the method returns true. On failure it holds the grouping of the first
            // entry that fails the line-item check.
            firstErrorGrpID = 0;

            foreach (KeyValuePair<int, IDRefList> idPair in replacesIDs)
            {
                IDRefList linIDs = idPair.Value;

                int sumLineID;
                int grpID;
                // curSumID 0 means the keys came from SUM_GetReplacesIDs called with sumID 0, so
                // they are grouping IDs and no summary line is passed on. Otherwise the keys are
                // summary line IDs, and their grouping has to be looked up.
                if (curSumID == 0)
                {
                    // estimate selecting summaries
                    sumLineID = 0;
                    grpID = idPair.Key;
                }
                else
                {
                    // summary selecting refLines
                    sumLineID = idPair.Key;
                    grpID = GetGroupingIDForItem(sumLineID);
                }

                // If there are more than one of these for any item in one of the groups, then
                // this selection (combination) is illegal.
                if (!LIN_IsLegalSetoOfAssociatedUpgradeItems(sumLineID, linIDs))
                {
                    // Stops at the first illegal entry. Entries after it are not checked.
                    firstErrorGrpID = grpID;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as any entry's replaced line items pass
        /// LIN_ContainsItemWithDepreciationOrPWI, and false for an empty map.
        /// </summary>
        public bool SUM_ContainsItemWithDepreciationOrPWI(SysSortedList<int, IDRefList> replacesIDs)
        {
            foreach (KeyValuePair<int, IDRefList> idPair in replacesIDs)
            {
                IDRefList linIDs = idPair.Value;  // list of items being replaced

                // check that none of them contains an item with depreciation or (has no PWI work)
                if (LIN_ContainsItemWithDepreciationOrPWI(linIDs))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects sumID's line items in the marked groupings and returns true on the first one
        /// that LIN_IsUpgradedItemContainingItemWithoutPWI flags.
        /// </summary>
        public bool SUM_IsUpgradedItemContainsItemWithoutPWI(GroupMarks grpMarks, int sumID)
        {
            // this method should only be called when sumID corresponds to an upgraded item

            List<int> sumIds = new List<int>() { sumID };
            IDRefList linIds = GetLINIdsForSumIDsInMarkedGrps(grpMarks, sumIds);

            foreach (int linID in linIds)
            {
                // Each line item gets a fresh TransferItemDoc filled from this estimate, so the
                // check reads that line item's own values.
                TransferItemDoc trItem = TransferItemDoc.Create();
                trItem.GetFromLinObj(this, linID);

                // check that none of them contains an item without PWI
                if (LIN_IsUpgradedItemContainingItemWithoutPWI(trItem))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Import/Upgrade stuff

        #region PrintMather methods

        /// <summary>
        /// Adds labor, material, equipment and the activity's price into one activity total,
        /// passing UnitPriceDecPlaces as the decimal places. When checkForCredit is true and the
        /// summary item is a credit, the total is passed through Calculate.CreditAmount.
        /// </summary>
        public double SUM_GetActUnitPrice([NotNull] SumActivityDoc actDoc, bool checkForCredit)
        {
            double actPrice = 0;
            bool bPriceCredit = false;

            SumItemDoc sumItem;
            // If the summary item can't be found, the price stays 0 and no credit is applied.
            // SUM_GetActLaborTotal below then throws InvalidOperationException for the same
            // activity.
            if (actDoc.GetSumItem(out sumItem))
            {
                // Homeowner items price the activity with HomeAdj; all other items use Mkt.
                actPrice = sumItem.IsHomeowner ? actDoc.HomeAdj : actDoc.Mkt;

                if (checkForCredit)
                {
                    bPriceCredit = sumItem.IsCredit;
                }
            }

            double returnPrice = Calculate.ItemActTotal(
                SUM_GetActLaborTotal(actDoc),
                Calculate.Mat(actDoc.MatCS, actDoc.MatNCS),
                actDoc.Equ, actPrice,
                QuickLookup.UnitPriceDecPlaces);

            if (!bPriceCredit)
            {
                return returnPrice;
            }

            return Calculate.CreditAmount(returnPrice);
        }

        /// <summary>
        /// Homeowner items return LabBase as it stands. Other items combine LabBase with LabMarkup
        /// and LabBurden through Calculate.Lab.
        /// </summary>
        public static double SUM_GetActLaborTotal(SumActivityDoc actDoc)
        {
            SumItemDoc sumItem;
            if (actDoc.GetSumItem(out sumItem))
            {
                // Throws when the activity has no summary item, so callers must only pass
                // activities that are attached to one.
                return sumItem.IsHomeowner
                    ? actDoc.LabBase
                    : Calculate.Lab(actDoc.LabBase, actDoc.LabMarkup, actDoc.LabBurden);
            }
            else
            {
                throw new InvalidOperationException("Unable to get the summary item in SumActivityDoc.LaborTotal");
            }
        }

        /// <summary>
        /// Sums every activity's unit price and then applies the credit once for the whole summary
        /// item.
        /// </summary>
        public double SUM_GetUnitPrice(SumItemDoc sumItem)
        {
            // An item with any price note is priced at 0, and its activities are not visited.
            if (sumItem.PriceNote.Length > 0)
            {
                return 0;
            }

            double price = 0;
            SumActivitiesDoc sumActivities = sumItem.SumActivities;
            SumActivityDoc sumActivityDoc;
            if (sumActivities.GetFirst(out sumActivityDoc))
            {
                do
                {
                    // checkForCredit is false here so that no activity is credited on its own. The
                    // credit is applied only once, to the total below.
                    price += SUM_GetActUnitPrice(sumActivityDoc, false);
                }
                while (sumActivities.GetNext(ref sumActivityDoc));
            }
            if (sumItem.IsCredit)
            {
                price = Calculate.CreditAmount(price);
            }
            return price;
        }

        /// <summary>
        /// Sums the project quantities of the "L" and "H" division components across the item's
        /// activities and assemblies. labCount is set to the number of assemblies that were
        /// counted.
        /// </summary>
        public double SUM_GetLaborHours([NotNull] SumItemDoc sumItem, [CanBeNull] string act, [CanBeNull] GroupMarks marks, bool initialSettlementOnly,
             out int labCount)
        {
            labCount = 0;

            // An item bid from a search result returns 0 hours, and labCount stays 0.
            if (sumItem.SearchResultItem.ItemID != 0)
            {
                return 0.0; // We just bid this from a search result
            }

            double retVal = 0.0;

            SumActivityDoc actDoc;
            if (sumItem.SumActivities.GetFirst(out actDoc))
            {
                do
                {
                    // A null act takes every activity. Otherwise only activities whose Act equals
                    // act exactly are counted.
                    if (act == null || actDoc.Act == act)
                    {
                        SumAssemblyDoc sumAsDoc;
                        if (actDoc.SumAssemblies.GetFirst(out sumAsDoc))
                        {
                            do
                            {
                                ComponentDoc cmpDoc;
                                if (Get(sumAsDoc.CmpRef, out cmpDoc))
                                {
                                    string div = cmpDoc.Div;
                                    // Assemblies whose component can't be found are skipped, as
                                    // are components in any other division. Neither adds hours nor
                                    // counts toward labCount.
                                    if (div == "L" || div == "H")
                                    {
                                        retVal += GetTotalComponentQtyAsUsedInProjAccum(
                                             sumItem.ID, sumAsDoc.CmpRef, actDoc.Act, marks, initialSettlementOnly);
                                        labCount++;
                                    }
                                }
                            }
                            while (actDoc.SumAssemblies.GetNext(ref sumAsDoc));
                        }
                    }
                }
                while (sumItem.SumActivities.GetNext(ref actDoc));
            }

            // A credit item negates the total hours, while labCount stays positive. For example, 3
            // hours over 2 assemblies returns -3 with labCount 2.
            if (sumItem.IsCredit)
            {
                retVal = -retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Returns true if any summary item's Act is exactly "R", and false when SumItems is empty.
        /// </summary>
        public bool ResetActivityUsedByItem()
        {
            foreach (SumItemDoc sumItem in SumItems)
            {
                if (sumItem.Act == "R")
                {
                    return true;
                }
            }
            return false;
        }
        #endregion PrintMatcher methods

        #endregion Summary/Desc Service methods

        #region desc/summary parsing
        /// <summary>
        /// Expands the variables in an item description using the values of the variables
        /// associated with the line items of the summary item.
        ///M: must use all groups
        /// </summary>
        public string ExpandSummaryDesc([NotNull] string oldDesc, int sumItemID, bool useGroupMarks)
        {
            List<VarInfo> vars;
            List<string> tagVars;
            bool needCalc;
            bool needAge;
            bool needDepr;
            // A description with no `{...}` variable is returned unchanged, without looking at any
            // line item.
            if (!WhatDescTagsExist(oldDesc, out vars, out needCalc, out needAge, out needDepr, out tagVars))
            {
                return oldDesc;
            }

            // Get the variable info from the line items
            int? grpID;
            string calc;
            double? age;
            DeprecUse? deprUse;
            TagCollection tags;
            // Finds the group, calc, age, depreciation use and tags that are the same on every
            // line item of the summary item. A value that differs between line items comes back
            // null.
            GetCommonLineItemValues(sumItemID, needCalc, needAge, needDepr, tagVars, useGroupMarks, 
                out grpID, out calc, out age, out deprUse, out tags);

            // Do the replacement for common variables
            string surface = grpID.HasValue && !string.IsNullOrEmpty(calc)
                                 ? GetSurfaceReplaceText(calc, grpID.Value)
                                 : "";
            // Surface text needs both a common grouping and a common calc. Waste text is built
            // only when a W variable is actually present, and it also needs a common calc. A
            // missing value becomes an empty string, so its variable is replaced with nothing.
            string waste = (vars.Any(info => info.Variable.Equals("W"))) && !string.IsNullOrEmpty(calc)
                                    ? GetWasteReplaceText(calc)
                                    : "";
            // "N2" formats with two decimals, so an age of 3.5 becomes "3.50" (with
            // culture-dependent separators).
            string ageText = age.HasValue ? age.Value.ToString("N2") : "";
            string deprUseText = deprUse.HasValue ? DeprecUseMethods.GetName(deprUse.Value) : "";

            // Hands the variable positions recorded from oldDesc to the substitution overload,
            // which replaces them from last to first.
            return ExpandSummaryDesc(vars, oldDesc, surface, waste, ageText, deprUseText, tags);
        }

        /// <summary> Gets the values for the most common variables from the line items in a summary item.
        /// The values gotten are the same as for the first line item unless all the line items have 
        /// the same value for a particular variable the value for that variable will be empty.
        /// TagVars will not test for and set common values for special variables (S,W,A, and U).
        /// These variables are not tags and are handled differently.
        /// </summary>
        public void GetCommonLineItemValues(int sumItemID, bool needCalc, bool needAge, bool needDepr, [NotNull] List<string> tagVars, bool useGroupMarks,
            out int? grpID, out string calc, out double? age, out DeprecUse? deprecUse, out TagCollection tags)
        {
            // Now we need to go through all the line items for the summary item to see which variables can be filled in
            grpID = null;
            // Every output starts null. It stays null when there is no quick lookup or no line
            // items, and it goes back to null when the line items disagree.
            calc = null;
            age = null;
            deprecUse = null;
            tags = null;

            // Get the info from the lineItems

            // Check to see if there is an item (do this only once)
            bool firstTime = true;

            // Initialize the state of the common variables
            bool checkCalc = needCalc;
            bool checkAge = needAge;
            bool checkDepr = needDepr;
            // Each check flag turns off once a mismatch is found, so later line items can't set
            // that value again.
            bool checkTags = tagVars.Count > 0;

            // Returns with all outputs null when no quick lookup exists for the summary item.
            QuickLookupSum quickLookupSum = QuickLookup.GetQLSum(sumItemID);
            if (quickLookupSum == null)
            {
                // The estimate may not have a quickLookup if we are in a markMulti
                // situation and sumID refers to an upgraded item
                return;
            }

            // With useGroupMarks only line items in EstItemsGroupMarks are considered. Otherwise
            // every line item of the summary is.
            IEnumerable<int> linIds;
            if (useGroupMarks)
            {
                linIds = quickLookupSum.GetLinIDsInGroups(EstItemsGroupMarks);
            }
            else
            {
                linIds = quickLookupSum.GetAllLinIds();
            }

            if (linIds == null || !linIds.Any())
            {
                return;
            }

            // Holds upper-case tag names that are already known to differ, so they are not
            // compared again.
            List<string> tvNoMatch = new List<string>();

            foreach (int linID in linIds)
            {
                QLLinItem linLink = quickLookupSum.GetLinLink(linID);

                if (linLink == null)
                {
                    continue;
                }

                // The first line item that has a link seeds every requested value. Line IDs
                // without a link are skipped, and the first linked one takes their place.
                if (firstTime)
                {
                    // Get the info from the first item
                    grpID = needCalc ? linLink.GrpID : (int?)null;
                    // grpID is only taken when calc is needed, because it is used only to evaluate
                    // the calc for surface text.
                    calc = needCalc ? linLink.Calc : null;
                    age = needAge ? linLink.Age : (double?)null;
                    deprecUse = needDepr ? linLink.DeprecUse : (DeprecUse?)null;

                    ItemDoc linItem;
                    // Tags start as the first line item's summary-reference tags. They fall back
                    // to an empty collection when no tags are requested or no summary reference
                    // exists.
                    if (checkTags && Get(linLink.LinID, out linItem))
                    {
                        ItemSummaryRefDoc itemSumRef;
                        linItem.GetSummaryRef(out itemSumRef);
                        tags = itemSumRef != null ? itemSumRef.Tags : new TagCollection();
                    }
                    else
                    {
                        tags = new TagCollection();
                    }
                    firstTime = false;
                }
                else
                {
                    // A differing calc clears grpID too, since surface text needs both. For
                    // example, calcs "A" then "B" leave both null.
                    if (checkCalc && linLink.Calc != calc)
                    {
                        calc = null;
                        grpID = null;
                        checkCalc = false;
                    }
                    // Ages are compared with SysMath.CompareDoubles. age.Value is safe here
                    // because checkAge is only true after the first item set a value.
                    if (checkAge && SysMath.CompareDoubles(linLink.Age, age.Value) != 0)
                    {
                        age = null;
                        checkAge = false;
                    }
                    if (checkDepr && linLink.DeprecUse != deprecUse.Value)
                    {
                        deprecUse = null;
                        checkDepr = false;
                    }
                    // Only tags present on a later line item are compared with the seed
                    // collection. Tags that a later item lacks are left in the collection.
                    if (checkTags)
                    {
                        ItemDoc linItem;
                        if (Get(linLink.LinID, out linItem))
                        {
                            ItemSummaryRefDoc itemSumRef;
                            linItem.GetSummaryRef(out itemSumRef);
                            if (itemSumRef != null)
                            {
                                var lineTags = itemSumRef.Tags;
                                foreach (Tag tagCopy in lineTags)
                                {
                                    string upperTagName = tagCopy.Name.ToUpper();
                                    // Only requested variables are compared, and a name is checked
                                    // only until it first mismatches.
                                    if (tagVars.Contains(upperTagName) && !tvNoMatch.Contains(upperTagName))
                                    {
                                        Tag confirmationTag;
                                        // A tag the first item lacks has nothing to remove.
                                        // Recording it as a mismatch is enough, and its text will
                                        // come out empty.
                                        if (!tags.GetTagByNameIgnoreCase(upperTagName, out confirmationTag))
                                        {
                                            // Variable doesn't exist in first item!
                                            tvNoMatch.Add(upperTagName);
                                        }
                                        else if (!confirmationTag.Equals(tagCopy))
                                        {
                                            // Removing the differing tag makes its variable expand
                                            // to an empty string later.
                                            tags.RemoveTag(tagCopy.Name);
                                            tvNoMatch.Add(upperTagName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This does the actual variable substitution
        /// </summary>
        [NotNull]
        public string ExpandSummaryDesc(
            [NotNull] List<VarInfo> vars, [NotNull] string desc,
            [NotNull] string surface, [NotNull] string waste, [NotNull] string age, [NotNull] string deprUse,
            [CanBeNull] TagCollection tags)
        {
            // Works on a copy of vars so that the caller's list is left as it is.
            int varCount = vars.Count;
            VarInfo[] backVars = new VarInfo[varCount];
            vars.CopyTo(backVars);
            // Goes from the last variable to the first. Replacing a later variable never moves the
            // Start of an earlier one. For "x{V}y{A}", {A} at 5 is replaced before {V} at 1, so
            // position 1 is still correct.
            for (int i = varCount - 1; i > -1; i--)
            {
                VarInfo info = backVars[i];
                string text;
                switch (info.Variable)
                {
                    case "V": text = surface;
                        break;
                    case "W": text = waste;
                        break;
                    case "A": text = age;
                        break;
                    case "U": text = deprUse;
                        break;
                    default: text = GetTagReplaceText(info.Variable, tags);
                        break;
                }
                // Keeps the text before the variable, adds a space when the variable had a
                // backslash, inserts the value, and keeps any text after the closing brace.
                desc = desc.Substring(0, info.Start) + (info.NeedsSpace ? " " : "") + text
                       + (desc.Length > info.Start + info.Length
                              ? desc.Substring(info.Start + info.Length)
                              : "");
            }

            return desc;
        }
        #endregion desc/summary parsing

        #region itemsChanged event
        public event EventHandler<ItemsChangedEventArgs> ItemsChanged;
        #endregion itemsChanged event

        #region CurrentLineItem
        /// <summary>
        /// Setting this, even to the same object, raises the "new" flag that IsNewCurrentLinTrItem
        /// reports.
        /// </summary>
        [NotNull]
        public TransferItemDoc CurrentLinTrItem
        {
            get { return _currentLinTrItem; }
            set
            {
                _currentLinTrItem = value;
                _newCurrentLinTrItem = true;
            }
        }

        /// <summary>
        /// Reads and clears the flag together. The first call after a set returns true, and later
        /// calls return false until the property is set again.
        /// </summary>
        public bool IsNewCurrentLinTrItem()
        {
            bool newValue = _newCurrentLinTrItem;
            _newCurrentLinTrItem = false;
            return newValue;
        }
        #endregion CurrentLineItem

        #region private mehtods

        /// <summary>
        /// Returns the index into Dim.Vars of the first variable in str whose upper-case name
        /// matches an entry's Var. Variables that match no entry are skipped.
        /// </summary>
        private static bool FirstVariable([NotNull] string str, out int which)
        {
            which = -1;
            if (str.Length == 0)
            {
                return false;
            }

            // Uses a handler that accepts any variable name, so parsing doesn't fail on names
            // outside Dim.Vars.
            List<Token> tokens = Evaluator.Parse(str, new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.NoFlags));
            foreach (Token token in tokens)
            {
                if (token.Type == TokenType.Variable)
                {
                    string varName = token.Reference.ToUpper();
                    for (int index = 0; index < Dim.Vars.Length; ++index)
                    {
                        Dim.VarStruct dataType = Dim.Vars[index];
                        if (varName == dataType.Var)
                        {
                            which = index;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This removes the RoomNames from the variables in a calculation.
        /// </summary>
        [NotNull]
        public static string RemoveRoomNamesFromCalc([NotNull] string calc)
        {
            // Parses once and then edits calc in place. Token StartPositions refer to the original
            // string, so each edit has to be adjusted for the characters removed before it.
            EvalHandlerAllVarsLegalHandler legalVarHandler = new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.NoFlags);
            List<Token> tokens = Evaluator.Parse(calc, legalVarHandler);

            // Counts how many characters have been removed so far. Each later token's original
            // position is shifted left by this amount.
            int shrinkageCount = 0;
            foreach (Token token in tokens)
            {
                if (token.Type == TokenType.Variable)
                {
                    string reference = token.Reference;
                    int dotIndex = reference.IndexOf('.');
                    int tokenLength = reference.Length;
                    // Only a dot that has text on both sides is stripped, and only up to the first
                    // dot. "A.B.C" becomes "B.C", while ".X" and "X." are left unchanged.
                    if (dotIndex > 0 && dotIndex != tokenLength - 1)
                    {
                        // This variable contains a roomname, so we must remove it.
                        dotIndex = dotIndex + 1; // We don't want to remove the '.', just the roomname.
                        string newReference = reference.Substring(dotIndex);
                        // For "Bed.F+Den.F", the first token (0, length 5) becomes "F" and the
                        // count becomes 4. The second token, originally at 6, is edited at 2,
                        // which gives "F+F".
                        calc = calc.Substring(0, token.StartPosition - shrinkageCount) + newReference
                               + calc.Substring(token.StartPosition + tokenLength - shrinkageCount);
                        shrinkageCount += tokenLength - newReference.Length;
                    }
                }
            }
            return calc;
        }

        /// <summary>
        /// Produces display text for a transfer item. A description copied from the catalog entry
        /// is only translated, while an edited description is translated and then has its variables
        /// expanded.
        /// </summary>
        public void ExpandDescAndTranslate([NotNull] TransferItemDoc trItem, [NotNull] out string dispDesc)
        {
            // When the description still equals the catalog description, no variables are
            // expanded.
            if ((trItem.CatDoc != null) && (trItem.CatDoc.Desc == trItem.Desc))
            {
                // when an item is created by pressing enter, its description is the same as the original catdoc.
                dispDesc =
                    Xm8State.Translator.CatDescToDisplay(trItem.Cat, trItem.CatDoc.Desc);
            }
            else
            {
                // Translation runs first, so the variables are expanded in the display text.
                ExpandDesc(trItem.RefGrpID, Translator.ItemDescToDisplay(trItem.Cat, trItem.Sel, trItem.Desc),
                           trItem.Calc, trItem.Age, trItem.DeprecUse, trItem.Tags, out dispDesc);
            }
        }

        /// <summary>
        /// Fills every `{X}` variable with one item's own calc, age, depreciation use and tags.
        /// This differs from ExpandSummaryDesc, which uses values common to all line items.
        /// </summary>
        public void ExpandDesc(int grpID, [NotNull] string old, [NotNull] string calc, double age,
                                      DeprecUse deprecUse, [CanBeNull] TagCollection tags, [NotNull] out string expanded)
        {
            expanded = old;

            // A calc equal to RS.DEFAULT leaves the description unexpanded.
            if (calc == RS.DEFAULT)
            {
                return;
            }

            // Surface and waste text are built at most once, on first use, however many times V or
            // W appears.
            string surface = null;
            string waste = null;

            string name;
            int pos;
            int varLen;
            bool needsSpace;
            // Each pass rescans from index 0. Replacing the token removes its braces, so the next
            // pass finds the following variable.
            while (GetDescVar(expanded, out name, out pos, out varLen, out needsSpace))
            {
                string replaceText;
                switch (name)
                {
                    case "V":
                        {
                            if (surface == null)
                            {
                                surface = GetSurfaceReplaceText(calc, grpID);
                            }
                            replaceText = surface;
                            break;
                        }
                    case "W":
                        {
                            if (waste == null)
                            {
                                waste = GetWasteReplaceText(calc);
                            }
                            replaceText = waste;
                            break;
                        }
                    case "A":
                        {
                            replaceText = age.ToString("N2");
                            break;
                        }
                    case "U":
                        {
                            replaceText = DeprecUseMethods.GetName(deprecUse);
                            break;
                        }
                    default:
                        replaceText = GetTagReplaceText(name, tags);
                        break;
                }

                // The substitution keeps the backslash rule of ExpandSummaryDesc: one space before
                // the value when the variable contained a backslash.
                if (replaceText != null)
                {
                    expanded = expanded.Substring(0, pos) + (needsSpace ? " " : "") + replaceText
                               + (expanded.Length > pos + varLen ? expanded.Substring(pos + varLen) : "");
                }
            }
        }

        /// <summary>
        /// Searches from the start of desc.
        /// </summary>
        private static bool GetDescVar(
            [NotNull] string desc, out string var, out int pos, out int varLen, out bool needsSpace)
        {
            return GetDescVar(desc, 0, out var, out pos, out varLen, out needsSpace);
        }

        /// <summary>
        /// Finds the first `{name}` at or after start. pos is the index of '{' and varLen includes
        /// both braces. The name is upper-cased and has every backslash removed; any backslash sets
        /// needsSpace.
        /// </summary>
        private static bool GetDescVar(
            [NotNull] string desc, int start, out string var, out int pos, out int varLen, out bool needsSpace)
        {
            int len = desc.Length;
            // A '{' with no closing '}' after it is passed over, and the outer loop goes on from
            // the next character.
            for (int i = start; i < len; i++)
            {
                char ch = desc[i];
                if (ch == '{')
                {
                    needsSpace = false;
                    // check to see if this is an escaped delim -- {\
                    var = "";
                    // "{\" is an escaped brace and is not a variable. A '{' as the last character
                    // is not one either.
                    if (i + 1 < len && desc[i+1] != '\\')
                    {
                        for (int j = i + 1; j < len; j++)
                        {
                            char ch2 = desc[j];
                            if (ch2 == '}')
                            {
                                pos = i;
                                varLen = j - i + 1;
                                var = var.ToUpper();
                                return true;
                            }

                            // For "{V\}" the name is "V" and needsSpace is true, so the value is
                            // inserted with a leading space.
                            if (ch2 == '\\')
                            {
                                needsSpace = true;
                            }
                            else
                            {
                                var += ch2;
                            }
                        }
                    }
                }
            }
            needsSpace = false;
            var = null;
            // On failure pos is set to start and the name is null.
            pos = start;
            varLen = 0;
            return false;
        }

        /// <summary>
        /// Records every variable's name, position, length and space flag from desc. It sets flags
        /// for the values that need line-item data and collects every other name as a tag name. It
        /// returns false when desc has no variable.
        /// </summary>
        private static bool WhatDescTagsExist(
            [NotNull] string desc, out List<VarInfo> vars, out bool needCalc, out bool needAge, out bool needDepr,
            out List<string> tagVars)
        {
            vars = new List<VarInfo>();
            tagVars = new List<string>();
            needCalc = needAge = needDepr = false;
            string variable;
            // Starting at -1 makes the first search begin at index 0. Each later search starts one
            // past the last '{'.
            int position = -1;
            int varLength;
            bool needsSpace;
            // For "{A} {U}" the first hit is at 0 with length 3. The next search starts at 1 and
            // finds {U} at 4.
            while (GetDescVar(desc, position + 1, out variable, out position, out varLength, out needsSpace))
            {
                vars.Add(new VarInfo { Variable = variable, Start = position, Length = varLength, NeedsSpace = needsSpace });

                // V and W both need the calc. A, U and any other name map to age, depreciation use
                // and tags in turn. A repeated tag name is added to tagVars again.
                switch (variable)
                {
                    case "V":
                        needCalc = true;
                        break;
                    case "W":
                        needCalc = true;
                        break;
                    case "A":
                        needAge = true;
                        break;
                    case "U":
                        needDepr = true;
                        break;
                    default:
                        tagVars.Add(variable);
                        break;
                }
            }
            return vars.Count > 0;
        }

        /// <summary>
        /// Describes how the calc relates to its first known dimension variable. It evaluates both
        /// in the grouping and compares them.
        /// </summary>
        private string GetSurfaceReplaceText([NotNull] string calc, int grpID)
        {
            string surfaceString;

            int varPos;
            // A calc with no variable from Dim.Vars gets the generic surface-area text.
            if (!FirstVariable(calc, out varPos))
            {
                surfaceString = RS.ED2_SURFACE_AREA;
            }
            else
            {
                double calcValue;
                string error;
                bool isBlank;
                // If either evaluation fails, the text is empty and the variable expands to
                // nothing.
                EvalEstData eval = new EvalEstData(this, grpID, 0, false);
                if (!eval.Eval(calc, out calcValue,out error, out isBlank, false))
                {
                    return "";
                }

                // Evaluates the matched variable alone, so its value can be compared with the
                // whole calc.
                string varValue = Dim.Vars[varPos].Var;
                double varValueValue;
                if (!eval.Eval(varValue, out varValueValue,out error, out isBlank, false))
                {
                    return "";
                }

                // Create the adjustmentText for the surface
                int comp = SysMath.CompareDoubles(calcValue, varValueValue);
                // For example, a calc worth 120 whose variable is worth 100 gives ED2_MORE_THAN. A
                // calc worth 50 gives ED2_PART_OF, and an equal value gives ED2_DESC_VAR, each
                // with the variable's Name.
                string varName = Dim.Vars[varPos].Name;

                if (comp > 0)
                {
                    surfaceString = RS.ED2_MORE_THAN(varName);
                }
                else if (comp < 0)
                {
                    surfaceString = RS.ED2_PART_OF(varName);
                }
                else
                {
                    surfaceString = RS.ED2_DESC_VAR(varName);
                }
            }
            return surfaceString;
        }

        /// <summary>
        /// Turns the factor that SplitCalculation takes from the calc into a percentage above 1.
        /// </summary>
        private string GetWasteReplaceText([NotNull] string calc)
        {
            string varString;
            double dTVal;
            SplitCalculation(calc, out varString, out dTVal);
            // For a factor of 1.15 the result is about 15. Factors of 1 or less give 0.
            if (SysMath.CompareDoubles(dTVal, 1) > 0)
            {
                dTVal = (dTVal - 1) * 100;
            }
            else
            {
                dTVal = 0;
            }
            return SysConvert.DoubleToString(dTVal);
        }

        /// <summary>
        /// Looks up the tag by name, ignoring case. A null collection or a missing tag gives an
        /// empty string, never null.
        /// </summary>
        [NotNull]
        private static string GetTagReplaceText([NotNull] string var, [CanBeNull]TagCollection tags)
        {
            if (tags == null)
            {
                return string.Empty;   
            }

            Tag varTag;
            if (!tags.GetTagByNameIgnoreCase(var, out varTag))
            {
                return string.Empty;    
            }

            return varTag.GetValue().ToString();
        }
        #endregion private mehtods

        #region Methods for notes

        /// <summary>
        /// Returns the note unchanged when the item ID can't be found.
        /// </summary>
        [NotNull]
        public string ExpandNote([NotNull] string rawNote, int noteItmID)
        {
            ItemDoc item;
            if (Get(noteItmID, out item))
            {
                return ExpandNote(rawNote, item);
            }
            return rawNote;
        }

        /// <summary>
        /// Only notes that are attached and contain '{' are expanded. They take their values from
        /// the item they attach to, and only when that item is a summary reference line.
        /// </summary>
        [NotNull]
        public string ExpandNote([NotNull] string rawNote, [NotNull] ItemDoc noteItem)
        {
            if (noteItem.Attached)
            {
                // now if there are variables in this rawNote, we must get the calc and age 
                // from the summary item to which this note is attached

                if (rawNote.Contains("{"))
                {
                    ItemDoc attachedToItem;
                    // if we find the item and it's a lineItem (not a blank)
                    if (noteItem.GetItemAttachedTo(out attachedToItem) && attachedToItem.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                    {
                        return ExpandNoteFromSumRefLineItem(rawNote, attachedToItem);
                    }
                }
            }
            return rawNote;
        }

        /// <summary>
        /// Unlike ExpandNote, this accepts the summary reference line itself or an item attached to
        /// one. It follows the attachment only one level.
        /// </summary>
        [NotNull]
        public string ExpandNoteFromLineItem([NotNull] string rawNote, int itemID)
        {
            ItemDoc item;
            if (rawNote.Contains("{") && Get(itemID, out item))
            {
                if (item.Type != Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                {
                    // Reuses item for the attached-to item. When nothing is attached or the target
                    // isn't a summary reference, the note is returned as it is.
                    item.GetItemAttachedTo(out item);
                    if (item == null || item.Type != Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                    {
                        return rawNote;
                    }
                }
                return ExpandNoteFromSumRefLineItem(rawNote, item);
            }
            return rawNote;
        }

        /// <summary>
        /// Expands with the line item's grouping and with the calc, age, depreciation use and tags
        /// from its summary reference.
        /// </summary>
        [NotNull]
        private string ExpandNoteFromSumRefLineItem([NotNull] string rawNote, [NotNull] ItemDoc item)
        {
            ItemSummaryRefDoc sumReflinItem;
            // An item with no summary reference leaves the note unexpanded.
            if (item.GetSummaryRef(out sumReflinItem))
            {
                string text;
                ExpandDesc(
                    item.GrpID, rawNote, sumReflinItem.Calc, sumReflinItem.Age, sumReflinItem.DepreciationUse,
                    sumReflinItem.Tags, out text);
                return text;
            }

            return rawNote;
        }
        #endregion Methods for notes

        #region look for items attached to other items

        /// <summary>
        /// Gets the first item in a grouping which attaches to the coverage
        /// </summary>
        public bool GetFirstCoverageItem(
            int coverageID, [CanBeNull] int? sublimitID, [NotNull] GroupingDoc grp, out ItemDoc item)
        {
            // Walks the grouping's items in order and stops at the first one whose coverage
            // matches.
            ItemsDoc items = grp.Items;

            if (items.GetFirst(out item))
            {
                do
                {
                    int itemCoverageId, itemSublimitId;
                    GetCoverageIDs(item, out itemCoverageId, out itemSublimitId);
                    // The coverage ID must match. A null sublimitID accepts any sublimit, while a
                    // given one must equal the item's sublimit.
                    if (itemCoverageId == coverageID && !(sublimitID.HasValue && itemSublimitId != sublimitID.Value))
                    {
                        return true;
                    }
                }
                while (items.GetNext(ref item));
            }
            return false;
        }

        /// <summary>
        /// Gets the next item in a grouping which attaches the coverage
        /// </summary>
        public bool GetNextCoverageItem(
            int coverageID, [CanBeNull] int? sublimitID,[NotNull] GroupingDoc grp, [NotNull] ItemDoc prevItem, out ItemDoc nextItem)
        {
            // Continues the search begun by GetFirstCoverageItem after prevItem, using the same
            // coverage and sublimit rule. Call it repeatedly with the last found item to visit
            // every match.
            ItemsDoc items = grp.Items;
            if (items.GetNext(prevItem, out nextItem))
            {
                do
                {
                    int itemCoverageId, itemSublimitId;
                    GetCoverageIDs(nextItem, out itemCoverageId, out itemSublimitId);
                    if (itemCoverageId == coverageID && !(sublimitID.HasValue && itemSublimitId != sublimitID.Value))
                    {
                        return true;
                    }
                }
                while (items.GetNext(ref nextItem));
            }
            return false;
        }

        /// <summary>
        /// Returns the coverage ID attached to an item.
        /// The itemID can be a grouping id
        /// </summary>
        public int GetCoverageID(int itemID)
        {
            ItemDoc item;
            if (!Get(itemID, out item))
            {
                // An ID that isn't found gives coverage 0 instead of an error.
                return 0;
            }
            return GetCoverageID(item);
        }
        #endregion look for items attached to other items

        #region Subclasses
        #endregion Subclasses
    }
}
