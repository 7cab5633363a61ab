using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NodaTime;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public abstract partial class EstDataBase
    {
        private CachedEstimateAmounts _estimateAmounts = new CachedEstimateAmounts();
        protected String _gmtOffset = String.Empty;
        protected Boolean _tzApply = true;

        protected EstDataBase()
        {
        }

        public struct VarInfo
        {
            public String Variable;
            public int Start;
            public int Length;
            public bool NeedsSpace;
        };

        #region Priceable Line Item Upgrades for ItemPriceable
        public bool SUM_IsUpgradedItemContainsItemWithoutPWI(GroupMarks grpMarks, int sumID)
        {
            var sumIDList = new List<int>();
            sumIDList.Add(sumID);
            IEnumerable<int> linIds = GetLINIdsForSumIDsInMarkedGrps(grpMarks, sumIDList);

            foreach (int linID in linIds)
            {
                ITransferContainerWithItem trCorwItem = CreateNewTransferContainerWithItem();
                trCorwItem.Item.GetFromLinObj(trCorwItem.Container, GetGeneralDataProvider().GetTranslator(), Estimate, linID, null, ItemFlags.LinFill);

                if (LIN_IsUpgradedItemContainingItemWithoutPWI(trCorwItem.Item))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsSummaryItemCompletelyExcluded(GroupMarks groupMarks, int sumID)
        {
            if (groupMarks != null)
            {
                double sumIDTotalQty, sumIDTaxAmount;
                GetSumItemTotalQtyAndAmt(sumID, out sumIDTotalQty, out sumIDTaxAmount);

                // With group marks, a positive total quantity means some of the summary still
                // counts, so it is not treated as excluded, whatever the individual lines say.
                if (sumIDTotalQty > 0)
                {
                    return false;
                }
            }

            int numLinLinks = GetSumNumLinLinks(sumID);
            for (int i = 0; i < numLinLinks; i++)
            {
                QLLinItem linLink = GetSumNthLinLink(sumID, i);
                if (groupMarks == null || groupMarks.IsMarked(linLink.GrpID))
                {
                    // If at least one of the summary's line items does not accumulate, return false.
                    if (linLink.ItemAccumulates || linLink.ItemAccumulatesInInitialSettlement)
                    {
                        return false;
                    }
                    // If at least one of the summary's line items is not excluded, return false.
                    IItemDoc item;
                    Estimate.Get(linLink.LinID, out item);
                    // A line counts as excluded if its availability is Excluded or the active
                    // estimate filter excludes it. A line that is neither keeps the summary.
                    if (item.Availability != ItemAvailabilityType.Excluded && (!Estimate.EstFilter.Active || !item.FilterExcluded))
                    {
                        return false;
                    }
                }
            }
            // Also true when there are no links, or when no link falls in a marked group.
            return true;
        }

        public bool IsSummaryItemUpgradedOrUpgrade(GroupMarks groupMarks, int sumID, bool checkForUpgrade)
        {
            int numLinLinks = GetSumNumLinLinks(sumID);
            for (int i = 0; i < numLinLinks; i++)
            {
                QLLinItem linLink = GetSumNthLinLink(sumID, i);
                if (groupMarks == null || groupMarks.IsMarked(linLink.GrpID))
                {
                    IItemDoc item;
                    Estimate.Get(linLink.LinID, out item);
                    if (checkForUpgrade && ItemDocExtensions.IsUpgradeItem(item.Availability))
                    {
                        return true;
                    }
                    if (IsUpgradedItem(item.ID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool DoesSummaryCompletelyAccumulateInInitialSettlement(GroupMarks groupMarks, int sumID)
        {
            return IsSummaryItemCompletelySettlementType(groupMarks, sumID, true);
        }

        public bool IsSummaryItemCompletelySettlementType(GroupMarks groupMarks, int sumID, bool initialSettlement)
        {
            int numLinLinks = GetSumNumLinLinks(sumID);
            for (int i = 0; i < numLinLinks; i++)
            {
                QLLinItem linLink = GetSumNthLinLink(sumID, i);
                if (groupMarks == null || groupMarks.IsMarked(linLink.GrpID))
                {
                    IItemDoc linItem;
                    // Lines that cannot be found are skipped, so missing lines never make the
                    // summary fail the test. An empty summary returns true.
                    if (Estimate.Get(linLink.LinID, out linItem))
                    {
                        if (LIN_DoesItemAccumulateInInitialSettlement(linItem.ID) != initialSettlement)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public bool IsSummaryItemCompleteMarkedForReplacement(int sumID)
        {
            int numLinLinks = GetSumNumLinLinks(sumID);
            for (int i = 0; i < numLinLinks; i++)
            {
                QLLinItem linLink = GetSumNthLinLink(sumID, i);
                IItemDoc linItem;
                if (Estimate.Get(linLink.LinID, out linItem))
                {
                    if (!linItem.MarkedForReplacement)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool ResetActivityUsedByItem()
        {
            // This is true if any summary item in the embedded price list uses the "R" activity.
            return Estimate.EmbeddedPL.SumItems.Items.Any(sumItemDoc => sumItemDoc.Act == "R");
        }
        #endregion
        #region Component functions.

        public void SetIdealComponentToApplyBSC(string cmpLabCode, int? userSetID, List<IComponentDoc> components, bool componentUnset)
        {
            int nFirst = Estimate.EmbeddedPL.Components.ContractorLabComponents.GetFirstIndexFromCode(cmpLabCode);
            if (nFirst < 0)
            {
                return;
            }

            // Double.MaxValue acts as "no candidate yet", so any real cost replaces it.
            const double k_dLarge = Double.MaxValue;

            double dMinExtCostWithoutLab = k_dLarge, dMinExtCostWithLab = k_dLarge;
            IComponentDoc pSelectCompWithoutLab = null, pSelectCompWithLab = null;
            bool bUserHasMadeChoice = false;

            // ContractorLabComponents is expected to hold all entries with the same code
            // contiguously, starting at nFirst. The loop stops at the first different code, so any
            // later entries with this code are never seen.
            foreach (IContractorLabComponentDoc contractorLabComponent in Estimate.EmbeddedPL.Components.ContractorLabComponents.Items.Skip(nFirst))
            {
                if (contractorLabComponent.Code != cmpLabCode)
                {
                    break;
                }

                // Add the component to a list of component where the code matched.
                if (components != null)
                {
                    components.Add(contractorLabComponent);
                }

                // A user selection makes exactly one component of this code apply, the one whose
                // ID matches, and records it as the user's answer. No automatic cheapest pick
                // happens in that case, because bUserHasMadeChoice stays false but both selections
                // stay null.
                if (userSetID.HasValue)
                {
                    contractorLabComponent.BscApplies =
                        contractorLabComponent.BscAppliesUserAnswer = (contractorLabComponent.ID == userSetID.Value);
                }
                else
                {
                    // Once any component carries a user answer, automatic selection stops for the
                    // rest of the list and the method returns before changing BscApplies on the
                    // chosen ones.
                    if (contractorLabComponent.BscAppliesUserAnswer)
                    {
                        bUserHasMadeChoice = true;
                    }
                    else if (contractorLabComponent.BscApplies)
                    {
                        contractorLabComponent.BscApplies = false;
                        // componentUnset is a by-value parameter, so this assignment only affects
                        // the DoNotApply check below and is not seen by the caller.
                        componentUnset = true;
                    }

                    // The extended cost is (Base + LabMarkup) × BscQty, rounded to 2 places. For
                    // example, (10 + 2.5) × 3 gives 37.50.
                    double dLineQty = SysMath.Round((contractorLabComponent.Base + contractorLabComponent.LabMarkup) *
                                                    contractorLabComponent.BscQty, 2);
                    if (!bUserHasMadeChoice) // Go through options even if 1 has componentApplied to set override option if we need to.
                    {
                        // Components hooked only to all-zero items compete in the "with" slot;
                        // every other component competes in the "without" slot.
                        if (LaborComponentOnlyHookedToAllZeroItems(contractorLabComponent.ID))
                        {
                            if (dLineQty < dMinExtCostWithLab)
                            {
                                dMinExtCostWithLab = dLineQty;
                                pSelectCompWithLab = contractorLabComponent;
                            }
                        }
                        else
                        {
                            if (dLineQty < dMinExtCostWithoutLab)
                            {
                                dMinExtCostWithoutLab = dLineQty;
                                pSelectCompWithoutLab = contractorLabComponent;
                            }
                        }
                    }
                }
            }

            if (bUserHasMadeChoice)
            {
                return;
            }

            // If we don't have to 0-set choices automatically, and the pref doesn't say to turn it off if there aren't any with material costs,
            //   just bail.
            if (!componentUnset && Estimate.Prm.DefaultBSCChoice == BSCComponentChoice.DoNotApply)
            {
                return;
            }

            // The cheapest component not tied only to all-zero items is preferred. The all-zero
            // one is used only when no other candidate exists.
            if (pSelectCompWithoutLab != null)
            {
                pSelectCompWithoutLab.BscApplies = true;
            }
            else if (pSelectCompWithLab != null)
            {
                pSelectCompWithLab.BscApplies = true;
            }
        }
        #endregion summary

        #region Miscellaneous summary functions
        /// <summary>
        /// Expand the variables found in the description, replacing them with the values given.
        /// </summary>
        public String ExpandSummaryDesc(List<VarInfo> vars, String desc, String surface, String waste,
                                                 String age, String deprCondition, TagCollection tags)
        {
            int varsLength = vars.Count;
            VarInfo[] varsArray = new VarInfo[varsLength];
            vars.CopyTo(varsArray);

            // Process the variables backwards so we don't screw up any indexes.
            for (int i = varsLength - 1; i > -1; --i)
            {
                VarInfo info = varsArray[i];
                String replace;
                switch (info.Variable)
                {
                    case "V": // Surface description
                        replace = surface;
                        break;
                    case "W": // Waste
                        replace = waste;
                        break;
                    case "A": // Age
                        replace = age;
                        break;
                    case "U":
                        replace = deprCondition;
                        break;
                    default:
                        replace = GetTagReplaceText(info.Variable, tags);
                        break;
                }

                // Variables are replaced from last to first so that the Start offsets recorded for
                // earlier variables stay valid after a later replacement changes the string
                // length. For example, with "{V} x {A}", replacing {A} at 6 first leaves {V} still
                // at 0.
                desc =
                    desc.Substring(0, info.Start) + ((info.NeedsSpace) ? " " : "") + replace +
                    ((desc.Length > (info.Start + info.Length)) ? desc.Substring(info.Start + info.Length) : "");
            }

            return desc;
        }

        /// <summary>
        /// The price list item test doesn't test for the same things, so this function needs to be here in EstDataBase.
        /// </summary>
        public static bool IsSystemNote(IItemDoc item)
        {
            // Any sketch algorithm type above zero marks the item as a system note, whatever its
            // auto-created type.
            if (item.SketchAlgorithmType > 0)
            {
                return true;
            }

            switch (item.ItemAutoCreated)
            {
                case ItemAutoCreatedType.MILItemNote:
                case ItemAutoCreatedType.MILRetiredItemNote:
                case ItemAutoCreatedType.CustomItemNote:
                case ItemAutoCreatedType.ExcelMILItemNote:
                case ItemAutoCreatedType.PriceVerifiedNote:
                case ItemAutoCreatedType.WebItemSourceNote:
                case ItemAutoCreatedType.SollaTroMILItemNote:
                case ItemAutoCreatedType.OrigDescItemNote:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if a line item is to be included in Estimate->Filter, based on the item tag condition in the filter.
        /// </summary>
        /// <param name="trItem">Item to check.</param>
        /// <param name="tagSettings">Settings containing info about all selected tag filters.</param>
        /// <returns>True if the item is to be included.</returns>
        public static Boolean IsIncludedInTagFilter(ITransferItemDoc trItem, TagFilterCollection tagSettings)
        {
            // The starting value is the identity for the operator: true for AND, false for OR. An
            // empty filter list therefore includes everything under AND and nothing under OR.
            Boolean includeItem = tagSettings.FilterAnd;

            foreach (TagFilter tf in tagSettings.Items)
            {
                Tag t = trItem.Tags.FirstOrDefault(theTag => theTag.Name == tf.TargetName);

                if (t != null)
                {
                    Object tagValue;

                    switch (t.Type)
                    {
                        case TagTypeEnum.Date:
                        case TagTypeEnum.DateTime:
                            tagValue = t.GetValueDateTime();
                            break;
                        case TagTypeEnum.Number:
                        case TagTypeEnum.Currency:
                            tagValue = t.GetValueNumber();
                            break;
                        default:
                            tagValue = t.GetValueString();
                            break;
                    }

                    if (tagSettings.FilterAnd)
                    {
                        // And operator, we want all true's.
                        includeItem = includeItem && tf.IsValueValidForFilter(tagValue);

                        if (!includeItem)
                        {
                            // Found a false, don't need to search anymore.
                            break;
                        }
                        // Else keep searching for more true's.
                    }
                    else
                    {
                        // Or operator, we want one true.
                        if (tf.IsValueValidForFilter(tagValue))
                        {
                            // Found a true, don't need to search anymore.
                            return true;
                        }
                        // Else keep searching for another true.
                    }
                }
                else
                {
                    // An item missing a filtered tag fails that condition. Under OR the loop still
                    // continues, so a later match can still include it.
                    includeItem = false;
                }
            }

            return includeItem;
        }

        /// <summary>
        /// Return true if this is an availability type, (or ItemAvailabilityMode), where items accumulate (are counted in the estimate).
        /// </summary>
        protected static Boolean DoesAvailabiltyTypeAccumulate(ItemAvailabilityType availability)
        {
            // The Excluded and three "potential" availability types do not count toward totals.
            // Every other type, including ones added later, does.
            if (availability != ItemAvailabilityType.Excluded &&
                availability != ItemAvailabilityType.ItemPotentiallyReplacesAnother &&
                availability != ItemAvailabilityType.ItemPotentiallyAdded &&
                availability != ItemAvailabilityType.PotentialItemRemoved)

            {
                return true;
            }
            return false;
        }
        #endregion

        #region Class functions.

        public virtual Status ExtractElement(int grpID, ref GroupingElement grpElt)
        {
            // Zero is not a valid group ID here, so it is denied without a lookup.
            if (grpID == 0)
            {
                return Status.ErrorUnknown;
            }

            IGroupingDoc grpDoc;
            if (!Estimate.Get(grpID, out grpDoc))
            {
                return Status.ErrorUnknown;
            }

            return ExtractElement(grpDoc, ref grpElt);
        }

        public virtual Status ExtractElement(IGroupingDoc grp, ref GroupingElement element)
        {
            element.ID = grp.ID;
            IGroupingDoc parent;
            // Root groups with no parent get ParentID 0.
            element.ParentID = Estimate.GetParentOfGroupingDoc(grp, out parent) ? parent.ID : 0;
            element.Code = grp.Code;
            element.GroupType = (int)grp.Type;
            element.Description = grp.Desc;
            element.IncludeSubTree = false;
            element.IsFiltered = grp.FilterExcluded;

            return Status.OK;
        }

        #endregion Class functions.

        #region Summary and LineItem helper functions

        /// <summary>
        /// Evaluate a calc string for an H2 variable to create descriptive text.
        /// </summary>
        /// <param name="calc">calc string to evaluate.</param>
        /// <param name="grpID">id of associated group to retrieve values; zero will use head group.</param>
        protected String GetSurfaceReplaceText(String calc, int grpID)
        {
            String surfaceTypeName;
            int firstVarPos;
            // With no variable in the calc, the generic surface-area text is used and nothing is
            // evaluated.
            if (!FirstVariable(calc, out firstVarPos))
            {
                surfaceTypeName = RS.ED2_SURFACE_AREA;
            }
            else
            {
                double surfaceArea;
                String errorDesc;
                bool unused;
                var evalData = new EvalEstData(this, grpID, 0, false);
                if (!evalData.Eval(calc, out surfaceArea, out errorDesc, out unused, false))
                {
                    return "";
                }

                String varString = Dim.Vars[firstVarPos].Var;
                double refArea;

                if (!evalData.Eval(varString, out refArea, out errorDesc, out unused, false))
                {
                    return "";
                }

                int compareResult = SysMath.CompareDoubles(surfaceArea, refArea);

                String varName = Dim.Vars[firstVarPos].Name;

                // If the evaluated area is larger than the first variable's own value, the text
                // reads "more than"; if smaller, "part of"; if equal, it uses the variable's name
                // on its own.
                if (compareResult > 0)
                {
                    surfaceTypeName = RS.ED2_MORE_THAN(varName);
                }
                else if (compareResult < 0)
                {
                    surfaceTypeName = RS.ED2_PART_OF(varName);
                }
                else
                {
                    surfaceTypeName = RS.ED2_DESC_VAR(varName);
                }
            }

            return surfaceTypeName;
        }

        /// <summary>
        /// Evaluate a calc string for a W variable to create descriptive text.
        /// </summary>
        /// <param name="calc">Calc string to evaluate.</param>
        /// <returns>Descriptive text for Waste Factor.</returns>
        protected String GetWasteReplaceText(String calc)
        {
            String rawCalc;
            double wastePercent;
            SplitCalculation(calc, out rawCalc, out wastePercent);

            // This is done to round to get the right percent to the user.
            wastePercent = (SysMath.CompareDoubles(wastePercent, 1.0) > 0) ? (wastePercent - 1.0) * 100 : 0.0;

            return wastePercent.ToString();
        }

        /// <summary>
        /// Retrieve the surface type, waste factor, age and depreciation settings for the given line.
        /// </summary>
        /// <param name="sumItemID">The ref_linklist id of the item.</param>
        /// <param name="needCalc">Do we need to evaluate the calc string of the given line item. Certain tags may not need this.</param>
        /// <param name="needAge">Do we need to get the Age?</param>
        /// <param name="needDepr">Do we need to get the Depreciation Condition</param>
        /// <param name="tagVars">Refernce tags that we need to get all of the line item tags for.</param>
        /// <param name="useGroupMarks">Do we want to use the group marks.</param>
        /// <param name="grpID">Id of the group containing the first line item of the summary.</param>
        /// <param name="calc">Calculation string.</param>
        /// <param name="age">Age</param>
        /// <param name="DeprecCondition">Depreciation condition.</param>
        /// <param name="tags">Tag lists for summary.</param>
        public void GetCommonLineItemValues(int sumItemID, bool needCalc, bool needAge, bool needDepr, List<String> tagVars,
                                                     bool useGroupMarks, out int? grpID, out String calc, out double? age, out DeprecCondition? DeprecCondition,
                                                     out TagCollection tags)
        {
            grpID = null;
            calc = null;
            age = null;
            DeprecCondition = null;
            tags = null;

            QuickLookupSum qlSum = QuickLookup.GetQLSum(sumItemID);
            if (qlSum == null)
            {
                return;
            }
            // The first linked line sets the reference values. Later lines null out any value that
            // differs, so a summary only shows values common to every line.
            bool firstLine = true;
            // Don't need if values are -1 (same), unless we need all of the data.
            bool needCalcSame = needCalc;
            bool needAgeSame = needAge;
            bool needDepreciationSame = needDepr;

            bool needTagValues = (tagVars.Count > 0);

            IEnumerable<int> linIDs;
            if (!useGroupMarks)
            {
                linIDs = qlSum.GetAllLinIds();
            }
            else
            {
                linIDs = qlSum.GetLinIDsInGroups(EstItemsGroupMarks);
            }

            if (linIDs == null || (!linIDs.Any()))
            {
                return;
            }

            List<String> tagFound = new List<string>();
            // Links that resolve to null are skipped, so firstLine may never clear and every
            // output stays null apart from initialised ones.
            foreach (QLLinItem qlLinItem in linIDs.Select(qlSum.GetLinLink).Where(qlLinItem => qlLinItem != null))
            {
                if (firstLine)
                {
                    grpID = needCalc ? qlLinItem.GrpID : (int?)null;
                    calc = needCalc ? qlLinItem.Calc : null;
                    age = needAge ? qlLinItem.Age : (double?)null;
                    DeprecCondition = needDepr ? qlLinItem.DeprecCondition : (DeprecCondition?)null;

                    // We need to gather the reference tags in order to get all the tags of the first line item of the summary
                    //  since the tags come sorted and the tags not sorted. Need to do this on the first pass since tags are
                    // the only values we need to consider.
                    IItemDoc item;
                    if (needTagValues && Estimate.Get(qlLinItem.LinID, out item))
                    {
                        IItemSummaryRefDoc itemSummaryRef;
                        item.GetSummaryRef(out itemSummaryRef);
                        tags = (itemSummaryRef != null) ? itemSummaryRef.Tags : new TagCollection();
                    }
                    else
                    {
                        tags = new TagCollection();
                    }

                    firstLine = false;
                }
                else
                {
                    if (needCalcSame && qlLinItem.Calc != calc)
                    {
                        calc = null;
                        grpID = null;
                        needCalcSame = false;
                    }

                    // age.Value is safe here because needAgeSame implies needAge, so the first
                    // line assigned a non-null age.
                    if (needAgeSame && SysMath.CompareDoubles(qlLinItem.Age, age.Value) != 0)
                    {
                        age = null;
                        needAgeSame = false;
                    }

                    if (needDepreciationSame && qlLinItem.DeprecCondition != DeprecCondition.Value)
                    {
                        DeprecCondition = null;
                        needDepreciationSame = false;
                    }

                    IItemDoc item;
                    if (needTagValues && Estimate.Get(qlLinItem.LinID, out item))
                    {
                        IItemSummaryRefDoc itemSummaryRef;
                        item.GetSummaryRef(out itemSummaryRef);
                        if (itemSummaryRef != null)
                        {
                            foreach (Tag tag in itemSummaryRef.Tags)
                            {
                                String tagName = tag.Name.ToUpper();
                                // Each tag name is compared only once. If a later line lacks the
                                // tag or has a different value, the tag is marked as found, and if
                                // it differs it is removed so it does not show a value that is not
                                // shared.
                                if (tagVars.Contains(tagName) && !tagFound.Contains(tagName))
                                {
                                    Tag tagFromTags;
                                    // If the tag does not exist in the summary remove the tag from tag reference or ignore it.
                                    if (!tags.GetTagByNameIgnoreCase(tagName, out tagFromTags))
                                    {
                                        tagFound.Add(tagName);
                                    }
                                    else if (!tagFromTags.Equals(tag))
                                    {
                                        tags.RemoveTag(tag.Name);
                                        tagFound.Add(tagName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Paid when incurred and print settings
        protected bool IsUpgradedFromNonPWIItem(bool isSummary, ITransferItemDoc trItem)
        {
            if (isSummary)
            {
                return SUM_IsUpgradedItemContainsItemWithoutPWI(EstItemsGroupMarks, trItem.RefSumItemID);
            }
            return LIN_IsUpgradedItemContainingItemWithoutPWI(trItem);
        }

        public bool IsNonSFPWI()
        {
            return GetGeneralDataProvider().IsAvailable(AvailableEnum.PaidIfIncurred) &&
                   !GetGeneralDataProvider().IsAvailable(AvailableEnum.SFPaidIfIncurred);
        }

        public bool ShouldAllActivitiesPrint()
        {
            bool activitiesSelected = Estimate.Setting.PrintActivities.Select;
            if (GetGeneralDataProvider().IsAvailable(AvailableEnum.ShowLineItemTags))
            {
                // When line-item tags are available, activities are restricted only if a print
                // filter is also selected.
                return !(Estimate.Setting.PrintFilters.FilterSelected && activitiesSelected);
            }
            return !activitiesSelected;
        }

        public bool ShouldAllCategoriesPrint()
        {
            bool useFullFilter = Estimate.Setting.PrintOpts.UseFullFilter;
            bool categorySelected = Estimate.Setting.PrintCategories.CategorySelect;
            // When full filtering is on, all categories print unless both the filter and a
            // category are selected. When it is off, they print unless a category is selected.
            return (!useFullFilter || !Estimate.Setting.PrintFilters.FilterSelected || !categorySelected) &&
                   (useFullFilter || !categorySelected);
        }

        public bool ShouldAllCoveragesPrint(bool isContents)
        {
            if (Estimate.Setting.PrintOpts.UseFullFilter)
            {
                // With full filtering on, all coverages print for non-contents reports with no
                // filter selected, or when no coverage is selected.
                return !(Estimate.Setting.PrintFilters.FilterSelected || isContents) || !Estimate.Setting.CoverageTypes.CoverageSelect;
            }
            return !Estimate.Setting.CoverageTypes.CoverageSelect;
        }

        public int LIN_GetChangeNumFromSessionID(int lastModifiedSessionID)
        {
            ISessionDoc session;
            if (!Estimate.Get(lastModifiedSessionID, out session))
            {
                return 0;
            }

            int changeNum = 0;
            foreach (IProjectSnapshotDoc snapshot in Estimate.ProjectSnapshots.Items)
            {
                // Only uploaded, system-created snapshots count. The change number is the snapshot
                // taken during the session, or one past the last snapshot before it if none falls
                // inside.
                if (!snapshot.UserCreated && snapshot.Uploaded)
                {
                    // This assumes the snapshots are in chronological order, since the last
                    // qualifying snapshot seen sets the fallback value.
                    if (session.StartTime <= snapshot.DateTime && snapshot.DateTime <= session.EndTime)
                    {
                        changeNum = snapshot.ChangeNum;
                        break;
                    }
                    changeNum = snapshot.ChangeNum + 1;
                }
            }
            return changeNum;
        }
        #endregion

        #region ItemsChanged event
        public event EventHandler<ItemsChangedEventArgs> ItemsChanged;
        #endregion ItemsChanged event

        #region Sequential Line Numbers
        /// <summary>
        /// Resequences the line numbers in Estimate.ProjInfo as well as items, minimums, and closeout breakdowns.
        /// </summary>
        public void ResequenceLineNumbers()
        {
            // This runs before the minimums are numbered, because those take numbers after
            // LastLineNumber as left by the item resequencing.
            UIExchangeResequenceLineNumbers();
            Estimate.Resequence();

            ResequenceLaborMinimumLineNumbers();
        }

        private void ResequenceLaborMinimumLineNumbers()
        {
            List<IMinimumDoc> noAdjustAmounts = new List<IMinimumDoc>();

            // Minimums with a non-zero adjusted labour amount are numbered first, and
            // zero-adjusted ones follow. Both groups continue from LastLineNumber after the item
            // resequencing.
            foreach (IMinimumDoc minDoc in Estimate.EmbeddedPL.Minimums.Items)
            {
                if (!SysMath.IsZero(QuickLookup.GetLaborMinAdjustedAmount(minDoc.ID)))
                {
                    minDoc.LineNumber = ++Estimate.Info.LastLineNumber;
                }
                else
                {
                    noAdjustAmounts.Add(minDoc);
                }
            }

            foreach (IMinimumDoc minDoc in noAdjustAmounts)
            {
                minDoc.LineNumber = ++Estimate.Info.LastLineNumber;
            }
        }
        #endregion Sequential Line Numbers

        /// <summary>
        /// Save the FEMA docs to their respective storage places.
        /// </summary>
        public void SaveFemaDocs()
        {
            Estimate.ClaimInfo.PrelimDamageAssessment.CopyTo(Estimate.ClaimInfo.PrelimDmgAssessment);
            Estimate.ClaimInfo.NoticeOfLoss.PropertyLocation = Estimate.ClaimInfo.NoticeOfLoss.PropertyAddress.FullyFormatted(false,
                                                               Country.GetName(Estimate.ClaimInfo.NoticeOfLoss.PropertyAddress.Country));
            Estimate.ClaimInfo.NoticeOfLoss.ECAdjuster = Estimate.ClaimInfo.NoticeOfLoss.ECAdjusterDoc.Name;
            Estimate.ClaimInfo.NoticeOfLoss.ForwardedAdjuster =
                Estimate.ClaimInfo.NoticeOfLoss.ForwardedAdjusterDoc.Name;
        }

        public String ExpandSummaryDesc(String oldDesc, int sumItemID, bool useGroupMarks)
        {
            List<VarInfo> vars;
            // We need to see what tags exists in order to figure out what to calculate.
            List<String> tagVars;
            bool needCalc, needAge, needDepr;
            // A description with no brace variables is returned unchanged, without looking up any
            // line data.
            if (!WhatDescTagsExist(oldDesc, out vars, out needCalc, out needAge, out needDepr, out tagVars))
            {
                return oldDesc;
            }

            int? grpID;
            String calc;
            double? age;
            DeprecCondition? DeprecCondition;
            TagCollection tags;

            GetCommonLineItemValues(sumItemID, needCalc, needAge, needDepr, tagVars, useGroupMarks,
                                    out grpID, out calc, out age, out DeprecCondition, out tags);

            // We only need to generate the surface and waste data if there is calc data, and this requires a call to EvalStr.
            String surface = (grpID.HasValue && (!String.IsNullOrEmpty(calc))) ? GetSurfaceReplaceText(calc, grpID.Value) : "";
            String waste = vars.Any(info => info.Variable.Equals("W")) && !String.IsNullOrEmpty(calc) ? GetWasteReplaceText(calc) : "";
            String ageText = age.HasValue
                                 ? age.Value.ToString("N2")
                                 : "";
            String DeprecConditionText = DeprecCondition.HasValue ? DeprecConditionMethods.GetName(DeprecCondition.Value) : "";
            return ExpandSummaryDesc(vars, oldDesc, surface, waste, ageText, DeprecConditionText, tags);
        }

        #region Utility Functions
        private static bool WhatDescTagsExist(String desc, out List<VarInfo> vars, out bool needCalc, out bool needAge, out bool needDepr, out List<String> tagVars)
        {
            vars = new List<VarInfo>();
            tagVars = new List<string>();
            needCalc = needAge = needDepr = false;
            // We need to see what tags exists in order to figure out what to calculate.
            String tempVar;
            int tempPos = -1;
            int tempLen;
            Boolean tempBool;

            // Each search starts one past the previous match's opening brace. The first pass
            // starts at 0 because tempPos starts at -1.
            while (GetDescVar(desc, tempPos + 1, out tempVar, out tempPos, out tempLen, out tempBool))
            {
                vars.Add(new VarInfo { Variable = tempVar, Start = tempPos, Length = tempLen, NeedsSpace = tempBool });
                switch (tempVar)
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
                    default: // Processing Tag data.
                        tagVars.Add(tempVar);
                        break;
                }
            }

            return (vars.Count > 0);
        }

        /// <summary>
        /// Search for variable in string containing "{var}".
        /// </summary>
        /// <param name="desc">String to be parsed.</param>
        /// <param name="var">Variable between "{" and "}".</param>
        /// <param name="pos">Position of the variable found.</param>
        /// <param name="varLen">Length of the variable after parse.</param>
        /// <param name="needsSpace">If we need to replace a tag with a null, whether we need a space to replace tag.</param>
        /// <returns>True if we found a variable.</returns>
        protected static bool GetDescVar(String desc, out String var, out int pos, out int varLen, out Boolean needsSpace)
        {
            return GetDescVar(desc, 0, out var, out pos, out varLen, out needsSpace);
        }

        private static bool GetDescVar(String desc, int start, out String var, out int pos, out int varLen, out Boolean needsSpace)
        {
            int descLength = desc.Length;
            for (int i = start; i < descLength; ++i)
            {
                if (desc[i] == '{')
                {
                    needsSpace = false;
                    var = "";

                    // Check to make sure this is not "{\" for waste factor calcs since we don't care about that one.
                    if (i + 1 < descLength && desc[i + 1] != '\\')
                    {
                        // Scans to the first closing brace. Backslashes are dropped from the name
                        // and only set NeedsSpace, so "{\W}" never reaches here but "{W\}" yields
                        // "W" with NeedsSpace true.
                        for (int j = i + 1; j < descLength; ++j)
                        {
                            char currentChar = desc[j];
                            if (currentChar == '}') // End found.
                            {
                                pos = i;
                                varLen = j - i + 1;
                                // Names are upper-cased so that "{v}" and "{V}" match the same
                                // switch case, and tag names compare against upper-cased tag names
                                // elsewhere.
                                var = var.ToUpper();

                                return true;
                            }

                            if (currentChar == '\\')
                            {
                                needsSpace = true;
                            }
                            else
                            {
                                var += currentChar;
                            }
                        }
                    }
                }
            }

            // On failure, pos is set to start and var to null. Callers must stop looping on false
            // and not use these outputs.
            needsSpace = false;
            var = null;
            pos = start;
            varLen = 0;

            return false;
        }
        #endregion Utility Functions
    }

    public static class EstimateFilterUtils
    {
        /// <summary>
        /// Converts a comma delimited string to a list of strings split by the commas.
        /// </summary>
        public static List<string> StringToStringList(string data)
        {
            // Empty pieces are dropped, so "a,,b" gives ["a","b"] and an empty string gives an
            // empty list. A null string throws.
            return data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static string StringListToString(IEnumerable<string> data)
        {
            var arrayTemp = data.ToArray();
            return string.Join(",", arrayTemp);
        }

        public static List<int> StringToIntList(string data)
        {
            var arrayTemp = ArrayConversions.StringToIntArray(data);
            if (arrayTemp != null)
            {
                return arrayTemp.ToList();
            }

            // A null result from the conversion gives an empty list rather than null.
            return new List<int>();
        }

        public static string IntListToString(IEnumerable<int> data)
        {
            var arrayTemp = ArrayConversions.IntArrayToString(data.ToArray());    // Same method works for List types.
            if (!String.IsNullOrEmpty(arrayTemp))
            {
                return arrayTemp;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// An evaluator for estimate data.
    /// </summary>
    public class EvalEstData
    {
        internal EstDataBase _estData;
        internal int _grpID, _itemID;
        internal Jalterel.Core.Project.Busi.Transfer.ITransferItemDoc _transferItemDoc;

        public EvalEstData(EstDataBase estData, int grpID, int itemID, bool allowMissingSupplied, Jalterel.Core.Project.Busi.Transfer.ITransferItemDoc trItem = null)
            : this(estData, grpID, itemID, allowMissingSupplied, false, trItem)
        {
        }

        public EvalEstData(EstDataBase estData, int grpID, int itemID, bool allowMissingSupplied, bool treatMissingVarAsOK, Jalterel.Core.Project.Busi.Transfer.ITransferItemDoc trItem = null)
        {
            _estData = estData;
            _grpID = grpID;
            _itemID = itemID;
            _transferItemDoc = trItem;  //Passed in from the calling function if we want to create a transfer item first.
            _handler = new EvalEstDataHandler(this, allowMissingSupplied, treatMissingVarAsOK);
        }

        private EvalEstDataHandler _handler;
        public EvalEstDataHandler Handler { get { return _handler; } }

        public bool Eval(string expr, out double retResult,
                         out string errorStr, out bool missingSupplied, bool userEntered)
        {
            errorStr = "";
            retResult = 0.0;
            missingSupplied = false;

            // An empty or DEFAULT expression counts as success with a result of 0.
            if (expr.Length == 0 || expr == Jalterel.Core.ResourceStrings.Data.RS.DEFAULT)
            {
                return true;
            }

            try
            {
                _handler.MissingSupplied = false;
                double result = (double)Evaluator.Calculate(expr, _handler);

                // Results above 9,999,999.99 are rejected, so quantities stay under ten million.
                if (result > 9999999.99)
                {
                    errorStr = RS.EWD2_CANT_REACH_TEN_MILLION;
                    return false;
                }

                missingSupplied = _handler.MissingSupplied;
                retResult = result;
                return true;
            }
            catch (EvaluatorErrorException e)
            {
                // For user input, an illegal implied-multiply message takes priority over the
                // evaluator's own error text.
                if (userEntered)
                {
                    if (EvalMethods.ContainsIllegalImpliedMultiply(expr, out errorStr))
                    {
                        return false;
                    }
                }

                errorStr = e.ErrorString;
                return false;
            }
        }
    }
}
