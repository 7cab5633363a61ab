using System;
using System.Collections.Generic;

using Ixrerio.Busi.Transfer;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using Core.Data;
using Core.Sys;
using Core.Data.Estimation;
using Core.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{


    /// <summary>
    /// <para>
    /// Summary operations. Summaries are sometimes referred to as sum items. They contain the
    /// Equipment and Material activities and the assemblies and components hooked to them.
    /// </para>
    /// </summary>

    public partial class EstData
    {

        #region Operations


        /// <summary>
        /// Try to locate a SumItem within the EstimateDoc. If a matching existing
        /// SumItem is found return its ID in parameter sumID, and return true.
        /// If a matching existing sumItem is not found, add a new one in
        /// the EstimateDoc, and return true in the sumID parameter.
        /// </summary>
        /// <param name="trItem">Transfer item.</param>
        /// <param name="sumID">sum ID returned.</param>
        /// <param name="reuseSumID">Reuse SumID.</param>
        /// <param name="fromReprice">From Reprice.</param>
        /// <param name="bscsNeedingEval">returns BscCode if more than one component attached</param>
        /// <param name="checkSummary">Do a check for an existing summary first. Set this
        /// to true if your code does not know that the summary doesn't exist.</param>
        /// <returns>Always true.</returns>
        public bool SUM_Add([NotNull] TransferItemDoc trItem, out int sumID, int reuseSumID, bool fromReprice, ref List<string> bscsNeedingEval, bool checkSummary = true)
        {
            int coverageID;
            int subLimitCoverageID;
            // Coverage IDs are resolved and stored on the transfer item before the lookup, because
            // ExistsInSummary and the new summary both read KnownCoverageID and
            // KnownSubLimitCoverageID.
            ResolveCoverageIDs(trItem, false, out coverageID, out subLimitCoverageID);
            trItem.KnownCoverageID = coverageID;
            trItem.KnownSubLimitCoverageID = subLimitCoverageID;
            
            // Check for an existing summary first
            sumID = 0;
            bool initialRemove = true;
            bool initialReplace = false;
            if (checkSummary && trItem.ExistsInSummary(this, ref sumID, fromReprice, false, true, ref initialRemove, out initialReplace))
            {
                // The ExistsInSummary call reports, through initialRemove and initialReplace,
                // which values of the existing summary may be overwritten; when both are true
                // nothing is copied.
                if (!initialRemove || !initialReplace)
                {
                    SumItemDoc sumItemDoc;
                    if (Get(sumID, out sumItemDoc))
                    {
                        // Corrosion mitigation values are taken from the transfer item only when
                        // the remove side is not in its initial state.
                        if (!initialRemove)
                        {
                            sumItemDoc.CorrosionMititgationRemoveRC = trItem.CorrosionMititgationRemoveRC;
                            sumItemDoc.CorrosionMititgationReplaceRC = trItem.CorrosionMititgationReplaceRC;
                        }
                        // The bid item is taken over only when the replace side is not in its
                        // initial state.
                        if (!initialReplace)
                        {
                            sumItemDoc.BidItem = trItem.BidItem;
                        }
                    }
                }
                
                // Even though the item already exists as a summary, it doesn't mean that
                // associated components are in the same order. They might be depending upon
                // when they were used the first time and therefore in a different order and
                // quantity.
                ResetComponentQuantities(sumID);
                // An existing summary is reused as it is; no activities or assemblies are added
                // again, only the component quantities are cleared so the summarize pass can
                // rebuild them.
                return true;
            }

            // Start building the summary item by filling in items that are not affected
            // by any other action like the creation of components or other new assets.
            SumItemDoc sumDoc = new SumItemDoc();

            // A reuseSumID above zero keeps the ID of a summary deleted just before, so lines that
            // point at it stay valid; zero or less takes the next free ID.
            sumID = (reuseSumID > 0) ? reuseSumID : NextAvailSumID;
            sumDoc.ID = sumID;

            // Write the current catalog category if necessary
            TransferCategoryDoc trCatDoc = trItem.CatDoc;
            string catCode = trItem.Cat;
            CategoriesDoc cats = Categories;
            CategoryDoc catDoc;
            // The catalog category is added to the project only once; an existing category with
            // the same code is left unchanged.
            if (!cats.Get(catCode, out catDoc))
            {
                catDoc = new CategoryDoc();
                trCatDoc.FillProjCat(catDoc);
                cats.Add(catDoc);
            }

            sumDoc.Cat = catCode;
            sumDoc.Sel = trItem.Sel;
            sumDoc.Act = trItem.Act;
            sumDoc.Sku = trItem.SKU;
            sumDoc.Desc = trItem.Desc;
            sumDoc.Unit = trItem.Unit;
            sumDoc.SketchTags = new TagCollection(trItem.PLItemTags);
            sumDoc.FromComponent = trItem.FromComponent;
            sumDoc.Div = trItem.Div;
            sumDoc.SearchResultItem = trItem.SearchResultItem;
            sumDoc.MILRetiredInfo = trItem.MILRetiredInfo;
            sumDoc.CustomItemID = trItem.CustomItemID;
            sumDoc.LanneraID = trItem.LanneraID;
            // A maximum depreciation of exactly zero is read as unset and becomes 100 percent; any
            // other value is kept.
            sumDoc.DepreciationMaxPercent = trItem.MaxDeprecPercent == 0.0 ? 100 : trItem.MaxDeprecPercent;
            sumDoc.LifeExpectancy = trItem.GetLifeExpectancy();
            sumDoc.PaidIfIncurred = trItem.PaidIfIncurred;
            sumDoc.PriceNote = trItem.PriceNote;
            sumDoc.XactInfoID = trItem.XactInfoID;
            sumDoc.WebURL = trItem.WebURL;
            sumDoc.Source = trItem.Source;
            sumDoc.ImageURL = trItem.ImageURL;
            sumDoc.Vendor = trItem.Vendor;
            sumDoc.ReportedCost = trItem.ReportedCost;
            sumDoc.CoverageID = trItem.KnownCoverageID;
            sumDoc.SublimitCoverage = trItem.KnownSubLimitCoverageID;
            sumDoc.Taxable = trItem.Taxable;
            sumDoc.TaxJobType = trItem.TaxJobType;
            sumDoc.OPable = trItem.RawOPable;
            sumDoc.BSCDontApply = trItem.DontApplyBSC;
            sumDoc.IsHomeowner = trItem.Homeowner;
            sumDoc.IsCredit = trItem.CreditItem;
            sumDoc.IsSubContractor = trItem.SubContractor;
            sumDoc.IsGreen = trItem.Green;
            sumDoc.XVACV = trItem.XVACV;
            sumDoc.ShowPrefix = trItem.ShowPrefix;
            sumDoc.SketchClass = trItem.SketchClass;
            sumDoc.SketchGroup = trItem.SketchGroup;
            sumDoc.DescModified = trItem.DescModified;
            sumDoc.UnitModified = trItem.UnitModified;
            sumDoc.EnteredThruConversion = trItem.EnteredThruConversion;
            sumDoc.WrittenBackToPL = trItem.WrittenBackToPL;
            sumDoc.SketchAlgorithmType = trItem.SketchAlgorithmType;
            sumDoc.OldSketchCreated = trItem.OldSketchCreated;
            sumDoc.ManagementInformationReviewed = trItem.ManagementInformationReviewed;
            sumDoc.TaskProjectGUID = trItem.TaskProjectGUID;
            sumDoc.Owner = trItem.Owner;
            sumDoc.Skipped = trItem.Skipped;
            sumDoc.SkippedUser = trItem.SkippedUser;
            sumDoc.CorrosionMititgationRemoveRC = trItem.CorrosionMititgationRemoveRC;
            sumDoc.CorrosionMititgationReplaceRC = trItem.CorrosionMititgationReplaceRC;
            sumDoc.BidItem = trItem.BidItem;

            // Only history comments are carried over; other modification records stay with the
            // transfer item.
            foreach (ModificationDoc modDoc in trItem.History)
            {
                if (modDoc.ModificationType == ModificationDoc.ModificationTypeEnum.HistoryComment)
                {
                    sumDoc.History.Add(modDoc);
                }
            }

            // Add any act assemblies from the Transfer Item
            TransferItemActivitiesDoc trActsDoc = trItem.ItemActivities;
            string docAct = trItem.Act;
            // For the "&" activity the "+" and "-" activities are taken as well; any other
            // activity takes only the transfer activity with the same code.
            bool doLookForPlusAndMinus = (docAct == "&");
            TransferItemActivityDoc trActDoc;
            // The do-while reads trActDoc before GetNext, so it only runs when GetFirst found an
            // activity.
            if (trActsDoc.GetFirst(out trActDoc)) do
            {
                SumActivityDoc actDoc = new SumActivityDoc();
                string actStr = trActDoc.Act;
                if (
                    (doLookForPlusAndMinus && (actStr == "+" || actStr == "-")) ||
                    (docAct == actStr)
                    )
                {
                    actDoc.Act = actStr;
                    actDoc.LabBase = trActDoc.LabBase;
                    actDoc.LabMarkup = trActDoc.LabMarkup;
                    actDoc.LabBurden = trActDoc.LabBurden;
                    actDoc.MatCS = trActDoc.MatCS;
                    actDoc.MatNCS = trActDoc.MatNCS;
                    actDoc.Equ = trActDoc.Equipment;
                    actDoc.Mkt = trActDoc.MarketConditions;
                    actDoc.HomeAdj = trActDoc.HomeownerAdjustment;
                    actDoc.PhaseID = trActDoc.PhaseID;
                    actDoc.UnitPriceModified = trActDoc.UnitPriceModified;
                    actDoc.SoftCostsModified = trActDoc.SoftCostsModified;
                    actDoc.TradeModified = trActDoc.TradeModified;
                    actDoc.Tags = trActDoc.Tags;
                    sumDoc.SumActivities.Add(actDoc);

                    // Add any assemblies from the activity
                    SUM_AddAssemblies(trActDoc, sumID, actDoc, fromReprice, ref bscsNeedingEval);
                }
            } while (trActsDoc.GetNext(ref trActDoc));

            // Now that everything is done, add the completed summary item to the database
            SumItems.Add(sumDoc);

            return true;
        }


        /// <summary>
        /// Add the components and supporting events of every assembly of a transfer
        /// activity to the summary activity.
        /// </summary>
        /// <param name="itemAct">Transfer activity holding the assemblies.</param>
        /// <param name="sumID">Summary ID the assemblies belong to.</param>
        /// <param name="sumAct">Summary activity receiving the assemblies.</param>
        /// <param name="fromReprice">From Reprice.</param>
        /// <param name="bscsNeedingEval">Collects labor codes whose BSC component must be chosen.</param>
        private void SUM_AddAssemblies([NotNull] TransferItemActivityDoc itemAct, int sumID, [NotNull] SumActivityDoc sumAct, bool fromReprice, ref List<string> bscsNeedingEval)
        {
            TransferItemAssembliesDoc trAsmsDoc = itemAct.ItemAssemblies;
            ComponentsDoc components = Components;
            SuppEventsDoc suppEvents = SupportingEvents;
            TransferItemAssemblyDoc trAsmDoc;
            if (trAsmsDoc.GetFirst(out trAsmDoc))
            {
                do
                {
                    TransferComponentDoc trCmpDoc = trAsmDoc.Component;
                    if (trCmpDoc != null)
                    {
                        SUM_AddComponent(trAsmDoc, trCmpDoc, components, fromReprice, suppEvents, sumID, sumAct, ref bscsNeedingEval);
                    }
                } while (trAsmsDoc.GetNext(ref trAsmDoc));
            }
        }


        /// <summary>
        /// Add a component, and the supporting event of its assembly, to the project unless
        /// an equal one already exists, then hook a summary assembly to the summary activity.
        /// </summary>
        /// <param name="trAsm">Transfer assembly.</param>
        /// <param name="cmp">Component of the transfer assembly.</param>
        /// <param name="components">Project components.</param>
        /// <param name="fromReprice">From Reprice.</param>
        /// <param name="suppEvents">Project supporting events.</param>
        /// <param name="sumID">Summary ID.</param>
        /// <param name="sumAct">Summary activity receiving the assembly.</param>
        /// <param name="bscsNeedingEval">Collects labor codes whose BSC component must be chosen.</param>
        private void SUM_AddComponent([NotNull] TransferItemAssemblyDoc trAsm, [NotNull] TransferComponentDoc cmp, [NotNull] ComponentsDoc components, bool fromReprice, [NotNull] SuppEventsDoc suppEvents, int sumID, [NotNull] SumActivityDoc sumAct, ref List<string> bscsNeedingEval)
        {
            ComponentDoc cmpDoc = new ComponentDoc();
            cmp.WriteToProj(cmpDoc);
            string div = cmp.Div;
            int cmpID;
            int sptID = 0;
            // An equal component already in the project is reused by ID; only a new one gets the
            // next free ID and may need a BSC decision.
            if (!components.Find(div, cmpDoc, out cmpID, fromReprice))
            {
                cmpID = NextAvailCmpID;
                cmpDoc.ID = cmpID;
                components.Add(cmp.Div, cmpDoc);

                // New labor components may compete with others of the same code for the BSC
                if (div == "L" || div == "H")
                {
                    // This cast assumes every transfer component of division "L" or "H" is a
                    // TransferLaborComponentDoc; any other type throws an InvalidCastException.
                    TransferLaborComponentDoc labCmp = (TransferLaborComponentDoc)cmp;
                    if (labCmp.LaborEfficiency == LaborEfficienciesType.BaseServiceCharge)
                    {
                        // The list is created on first need, so callers may pass null and receive
                        // null when no BSC choice is needed.
                        if (bscsNeedingEval == null)
                        {
                            bscsNeedingEval = new List<string>();
                        }
                        if (!bscsNeedingEval.Contains(cmpDoc.Code))
                        {
                            bscsNeedingEval.Add(cmpDoc.Code);
                        }
                    }
                }
            }

            TransferSupportingEventDoc trSptDoc = trAsm.SuppEvent;
            if (trSptDoc != null)
            {
                SuppEventDoc sptDoc = new SuppEventDoc();
                trSptDoc.FillProjSuppEvent(sptDoc);
                string sptCode = trSptDoc.Code;
                // A supporting event with an empty code is never stored and sptID stays zero; a
                // found event sets sptID to the existing ID.
                if (sptCode.Length > 0 && !suppEvents.Find(trSptDoc.Div, sptDoc, out sptID))
                {
                    sptID = NextAvailSptID;
                    sptDoc.ID = sptID;
                    suppEvents.Add(trSptDoc.Div, sptDoc);
                }
            }

            // A zero SptRef means the assembly has no supporting event; CalcSumAsmBaseQty then
            // uses a rate of zero.
            SumAssemblyDoc sumAsmDoc = new SumAssemblyDoc { CmpRef = cmpID, SptRef = sptID, DirectYield = trAsm.DirectYield };
            // The component-to-summary link is recorded for every assembly, including reused
            // components, so LaborComponentOnlyHookedToAllZeroItems sees all summaries that use a
            // component.
            QuickLookup.AddCmpSumLink(cmpID, sumID);
            sumAct.SumAssemblies.Add(sumAsmDoc);
        }


        /// <summary>
        /// Choose the labor component that carries the BSC for every code in the list.
        /// </summary>
        /// <param name="bscCodes">Labor codes; may be null.</param>
        public void SetIdealComponentToApplyBSC(List<string> bscCodes)
        {
            // A null list means no new BSC components were added, so nothing is chosen.
            if (bscCodes == null)
            {
                return;
            }
            foreach (string bscCode in bscCodes)
            {
                // No user choice and no components list are passed, so the automatic pick applies
                // per code.
                SetIdealComponentToApplyBSC(bscCode, null, null, false);
            }
        }


        /// <summary>
        /// Choose the labor component of a code that carries the BSC. A user choice wins;
        /// otherwise the cheapest component is picked, preferring components that are hooked
        /// to at least one summary item able to carry the BSC.
        /// </summary>
        /// <param name="cmpLabCode">Labor code.</param>
        /// <param name="userSetID">Component ID picked by the user, if any.</param>
        /// <param name="components">Receives the components of the code; may be null.</param>
        /// <param name="componentUnset">True if a component already lost its BSC.</param>
        public void SetIdealComponentToApplyBSC(string cmpLabCode, int? userSetID, List<ComponentDoc> components, bool componentUnset)
        {
            ComponentDoc cmpDoc;
            // Only the "L" division is searched here, even though SUM_AddComponent collects codes
            // for both "L" and "H" components.
            if (!Components.GetFirstFromDivAndCode("L", cmpLabCode, out cmpDoc))
            {
                return;
            }

            // Both minimums start at double.MaxValue so the first component always becomes a
            // candidate; a strict less-than keeps the earliest sibling when costs tie.
            double lowestCost = double.MaxValue;
            double lowestZeroItemsCost = double.MaxValue;
            ComponentDoc lowestCmp = null;
            ComponentDoc lowestZeroItemsCmp = null;
            bool userAnswered = false;
            do
            {
                if (components != null)
                {
                    components.Add(cmpDoc);
                }

                // With a user choice every sibling is rewritten, so exactly the chosen ID ends up
                // with the BSC and the user-answer flag, and no cost comparison is done.
                if (userSetID.HasValue)
                {
                    if (cmpDoc.ID == userSetID.Value)
                    {
                        cmpDoc.BscApplies = true;
                        cmpDoc.BscAppliesUserAnswer = true;
                    }
                    else
                    {
                        cmpDoc.BscApplies = false;
                        cmpDoc.BscAppliesUserAnswer = false;
                    }
                }
                else
                {
                    // Without a user choice, a sibling that holds an automatic BSC is cleared
                    // first so that at most one holder remains after the new pick.
                    if (cmpDoc.BscAppliesUserAnswer)
                    {
                        userAnswered = true;
                    }
                    else if (cmpDoc.BscApplies)
                    {
                        cmpDoc.BscApplies = false;
                        componentUnset = true;
                    }

                    // The BSC cost of a component is its base plus labour markup times its BSC
                    // quantity, rounded to cents; for example (40.00 + 6.00) * 1.5 gives 69.00.
                    double cost = SysMath.Round((cmpDoc.Base + cmpDoc.LabMarkup) * cmpDoc.BscQty, 2);
                    if (!userAnswered)
                    {
                        // A component hooked only to items that cannot carry the BSC competes in
                        // the zero-items pool; every other component competes in the regular
                        // pool.
                        if (LaborComponentOnlyHookedToAllZeroItems(cmpDoc.ID))
                        {
                            if (cost < lowestZeroItemsCost)
                            {
                                lowestZeroItemsCost = cost;
                                lowestZeroItemsCmp = cmpDoc;
                            }
                        }
                        else if (cost < lowestCost)
                        {
                            lowestCost = cost;
                            lowestCmp = cmpDoc;
                        }
                    }
                }
            } while (cmpDoc.GetNextSibling(out cmpDoc) && cmpDoc.Code == cmpLabCode);

            // A user answer found on any sibling blocks the automatic choice. Otherwise the
            // automatic choice runs when a component just lost its BSC or the default choice is
            // not manual, so a manual setting never leaves a code without a BSC holder after one
            // was cleared.
            if (!userAnswered && (componentUnset || Prm.DefaultBSCChoice != BSCComponentChoice.Manual))
            {
                // The regular pool wins; the zero-items pool is used only when every component of
                // the code is hooked only to items that cannot carry the BSC.
                if (lowestCmp != null)
                {
                    lowestCmp.BscApplies = true;
                }
                else if (lowestZeroItemsCmp != null)
                {
                    lowestZeroItemsCmp.BscApplies = true;
                }
            }
        }


        /// <summary>
        /// Determine if none of the summary items using the component can carry the BSC.
        /// </summary>
        /// <param name="cmpID">Component ID.</param>
        /// <returns>True if no summary item using the component can carry the BSC.</returns>
        private bool LaborComponentOnlyHookedToAllZeroItems(int cmpID)
        {
            // A component with no summary links counts as hooked only to zero items and returns
            // true.
            int sumLinkCount = QuickLookup.GetCmpNumSumLinks(cmpID);
            for (int sumLinkNdx = 0; sumLinkNdx < sumLinkCount; sumLinkNdx++)
            {
                int sumID = QuickLookup.GetCmpNthSumLink(cmpID, sumLinkNdx);
                SumItemDoc sumDoc;
                // A link whose summary can no longer be found is skipped, not counted as able to
                // carry the BSC.
                if (Get(sumID, out sumDoc) && SummaryItemBSCIsAvailable(sumDoc))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// <para>
        /// Clear components of comp sum link quantities that will be recalculated by
        /// the summarize action.
        /// </para>
        /// <para>
        /// This happens because we looked for a sum item that matched the item being
        /// summarized. If a match is found the components are used on the existing
        /// sum item. Preexisting comp summary links may be of greater quantity and if
        /// left unchanged may skew the unit cost.
        /// </para>
        /// </summary>
        /// <param name="sumID">Sum ID containing components to reset quantities.</param>
        private void ResetComponentQuantities(int sumID)
        {
            SumItemDoc sumDoc;

            if (!Get(sumID, out sumDoc))
            {
                return;
            }

            SumActivitiesDoc acts = sumDoc.SumActivities;
            SumActivityDoc actDoc;

            if (acts.GetFirst(out actDoc))
            {
                do
                {
                    SumAssembliesDoc sumAsmsDoc = actDoc.SumAssemblies;
                    SumAssemblyDoc sumAsmDoc;

                    if (sumAsmsDoc.GetFirst(out sumAsmDoc))
                    {
                        do
                        {
                            int cmpNdx = sumAsmDoc.CmpRef;
                            // CmpRef holds a component ID, which is passed on unchanged even
                            // though the local name speaks of an index.
                            QuickLookup.ResetCmpQuantity(cmpNdx);
                        } while (sumAsmsDoc.GetNext(ref sumAsmDoc));
                    }
                } while (acts.GetNext(ref actDoc));
            }
        }


        /// <summary>
        /// When CAT changes, tables are cleared, so we clear it here.
        /// </summary>
        /// <param name="sumID"></param>
        public void ModifyPCAReconTable(int sumID)
        {

            SumItemDoc sumDoc;
            if (!Get(sumID, out sumDoc))
            {
                return;
            }

            // Remove reconciliation numbers of the PCA.
            PCAReconsDoc recons = sumDoc.PCARecons;           
            recons.RemoveAll();
        }
        
        
        /// <summary>
        /// Operates like AddSumItem, but requires the sumID to exist and the
        /// transfer item provided are the source of the modification.
        /// </summary>
        /// <param name="trItem">Transfer Item</param>
        /// <param name="sumID">Summary ID</param>
        /// <param name="checkSummary">Check for existing summary using transfer item as reference</param>
        /// <returns> 
        ///    True if the modification works out; False if not.
        /// </returns>
        public bool SUM_Modification([NotNull] TransferItemDoc trItem, int sumID, bool checkSummary = true)
        {
            // A missing summary ID returns false before anything is deleted.
            if (!Get(sumID, out SumItemDoc sumItem))
            {
                return false;
            }

            // Get rid of the old summary item because it will be recycled.
            // Making a summary modification is just like deleting the old
            // item first and then summarizing it again. The trick to keeping
            // the same summary ID is to reuse the ID after it is deleted.

            // Delete components too because possibly the modification changed
            // the requirements for assembly quantities.
            SUM_DirectDel(sumID);

            // Add back in new summary using values from the transfer item
            // and the preserved summary ID.
            int reuseSumID = sumID;
            int theNewSumID;
            List<string> bscsNeedingEval = null;

            SUM_Add(trItem, out theNewSumID, reuseSumID, false, ref bscsNeedingEval, checkSummary);
            // BSC holders are chosen only after the summary is rebuilt, because the choice reads
            // the summary links just recorded.
            SetIdealComponentToApplyBSC(bscsNeedingEval);
            // Reconciliation numbers are cleared because they belong to the replaced summary
            // values.
            ModifyPCAReconTable(sumID);
            return true;
        }


        /// <summary>
        /// Determine if a summary item has any lines pointing at it.
        /// </summary>
        /// <param name="sumID">Sum ID</param>
        /// <returns>False if none are found</returns>
        public bool IsSummaryBeingReferenced(int sumID)
        {
            return (QuickLookup.GetSumNumLinLinks(sumID) > 0);
        }


        /// <summary>
        /// Determine if a summary item has a line that exclusively points into it.
        /// </summary>
        /// <param name="itemID">Line item ID.</param>
        /// <returns>True if the item is the only line pointing into the summary.</returns>
        public bool IsOnlySummaryUsage(int itemID)
        {
            ItemDoc itemDoc;
            if (!Get(itemID, out itemDoc))
            {
                return false;
            }
            ItemSummaryRefDoc sumRef;
            if (!itemDoc.GetSummaryRef(out sumRef))
            {
                return false;
            }

            // Go through the usages of the summary item and see if any
            // are not the specified item
            int sumID = sumRef.SumRef;
            QuickLookup ql = QuickLookup;
            // A summary with no line links returns true, since no other line uses it.
            int numAncestors = ql.GetSumNumLinLinks(sumID);
            for (int ancestorNdx = 0; ancestorNdx < numAncestors; ancestorNdx++)
            {
                QLLinItem ancestor = ql.GetSumNthLinLink(sumID, ancestorNdx);
                if (ancestor.LinID != itemID)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Get coverage ID from a Sum ID.
        /// </summary>
        /// <param name="sumID">Sum ID.</param>
        /// <returns>Coverage ID or zero if not found.</returns>
        public int GetCoverageIDFromSum(int sumID)
        {
            SumItemDoc sumItem;
            if (!Get(sumID, out sumItem))
            {
                return 0;
            }
            return sumItem.CoverageID;
        }


        /// <summary>
        /// Get sublimit coverage ID from a Sum ID.
        /// </summary>
        /// <param name="sumID">Sum ID.</param>
        /// <returns>Coverage ID or zero if not found.</returns>
        public int GetSubCoverageIDFromSum(int sumID)
        {
            SumItemDoc sumItem;
            if (!Get(sumID, out sumItem))
            {
                return 0;
            }
            return sumItem.SublimitCoverage;
        }


        /// <summary>
        /// Get a list of coverage IDs in some kind of order.
        /// </summary>
        /// <returns>Sorted list of coverage IDs.</returns>
        [NotNull]
        public SysSortedList<int, CovBaseType> GetCoverageIDsAndTypes()
        {
            SysSortedList<int, CovBaseType> coverageIDs = new SysSortedList<int, CovBaseType>();
            CoveragesDoc covsContainer = Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            CoverageDoc addCovDoc = null;
            if (covsContainer.GetFirst(false, out covDoc))
            {
                do
                {
                    int covID = covDoc.ID;
                    // The indexer overwrites, so a coverage ID seen twice keeps the type read
                    // last.
                    coverageIDs[covID] = covDoc.Type;
                    if (covsContainer.GetFirstAdditionalCoverage(covID, out addCovDoc))
                    {
                        do
                        {
                            coverageIDs[addCovDoc.ID] = addCovDoc.Type;
                        }
                        while (covsContainer.GetNextAdditionalCoverage(covID, ref addCovDoc));
                    }
                } while (covsContainer.GetNext(false, ref covDoc));
            }
            return coverageIDs;
        }


        /// <summary>
        /// Base quantity for calcs is (@C 1 / @C XY / SELRFP).
        /// </summary>
        /// <param name="sumAsm"></param>
        /// <returns></returns>
        public double CalcSumAsmBaseQty([NotNull] SumAssemblyDoc sumAsm)
        {
            double bd = sumAsm.DirectYield;
            SuppEventDoc se;

            double xy = 0;
            if (Get(sumAsm.SptRef, out se))
            {
                xy = se.GetRate(Prm.LaborEfficienciesTypeValue);
            }

            // SafeDivide guards the division by a zero yield, which can happen when there is no
            // supporting event and the rate stays zero.
            double base2 = SysMath.SafeDivide(1, Busi.Monetary.Calculate.Yield(bd, xy));

            return base2;
        }


        /// <summary>
        /// Determine if any of the lines pointing directly at the summary item are included in grp.
        /// </summary>
        /// <param name="grpID"></param>
        /// <param name="sumID"></param>
        /// <param name="matchSketchOnly"></param>
        /// <param name="firstLinID"></param>
        /// <returns></returns>
        public bool IsSumUsedInGrp(int grpID, int sumID, bool matchSketchOnly, out int firstLinID)
        {
            firstLinID = 0;

            GroupingDoc groupingDoc;
            if (Get(grpID, out groupingDoc))
            {
                ItemsDoc itemsDoc = groupingDoc.Items;
                ItemDoc itemDoc;
                if (itemsDoc.GetFirst(out itemDoc))
                {
                    do
                    {
                        ItemSummaryRefDoc sumRef;
                        if (itemDoc.GetSummaryRef(out sumRef))
                        {
                            // With matchSketchOnly true this test never matches, so the method
                            // always returns false and firstLinID stays zero.
                            if (sumRef.SumRef == sumID && !matchSketchOnly)
                            {
                                firstLinID = itemDoc.ID;
                                return true;
                            }
                        }
                    } while (itemsDoc.GetNext(ref itemDoc));
                }
            }

            return false;
        }


        /// <summary>
        /// Get a price attribute string about a transfer item
        /// </summary>
        /// <param name="trItem">Source item</param>
        /// <returns>string containing price attribute string</returns>
        public string GetPriceAttrString([NotNull] TransferItemDoc trItem)
        {
            string retVal = "";
            if (trItem.Homeowner)
            {
                // A homeowner item always gets 'N' in the first place, whatever its O&P setting.
                retVal += 'N'; // nop.
            }
            else if (((ICoreState)Xm8State).IsAvailable(AvailableEnum.OPAsMarkup))
            {
                retVal += (trItem.OPable) ? 'M' : 'N';
            }
            else
            {
                retVal += (trItem.OPable) ? 'O' : 'N';
            }
            // The string is four characters: O&P flag, tax flag ('T' or 'E'), homeowner flag ('H'
            // or 'C') and coverage type; for example an O&P-able, taxable, contractor, type C item
            // gives "OTCC".
            retVal += (trItem.Taxable) ? 'T' : 'E';
            retVal += (trItem.Homeowner) ? 'H' : 'C';
            switch (trItem.CoverageBaseType)
            {
                case CovBaseType.Contents:
                    retVal += 'C';
                    break;
                case CovBaseType.Structural:
                    retVal += 'D';
                    break;
                case CovBaseType.OtherStructures:
                    retVal += 'O';
                    break;
                default:
                    retVal += ' ';
                    break;
            }
            return retVal;
        }


        /// <summary>
        /// Get a price attribute string about a summary item
        /// </summary>
        /// <param name="sumItem">Source item</param>
        /// <returns>string containing price attribute string</returns>
        public string GetPriceAttrString([NotNull] SumItemDoc sumItem)
        {
            string retVal = "";
            if (sumItem.IsHomeowner)
            {
                retVal += 'N'; // nop.
            }
            else
            {
                retVal += (sumItem.OPable) ? 'O' : 'N';
            }
            retVal += (sumItem.Taxable) ? 'T' : 'E';
            retVal += (sumItem.IsHomeowner) ? 'H' : 'C';

            CoverageDoc covItem;
            // When the coverage ID is not found no coverage character is added, so the string is
            // only three characters long.
            if (Get(sumItem.CoverageID, out covItem)) switch (covItem.Type)
            {
                case CovBaseType.Contents:
                    retVal += 'C';
                    break;
                case CovBaseType.Structural:
                    retVal += 'D';
                    break;
                case CovBaseType.OtherStructures:
                    retVal += 'O';
                    break;
                default:
                    retVal += ' ';
                    break;
            }
            return retVal;
        }


        /// <summary>
        /// Determine if all of the activities of the summary item refer to line items
        /// that are all excluded. If the exclude is marked true, any assemblies on act &
        /// is used. By doing so, we choose the option to see items where some activities
        /// are marked excluded.
        /// </summary>
        /// <returns>True if not included.</returns>
        /// <param name="groupMarks">Group marks.</param>
        /// <param name="sumID">Summary ID.</param> 
        public bool IsSummaryItemCompletelyExcluded([CanBeNull] GroupMarks groupMarks, int sumID)
        {
            // If any assemblies are directly referencing the summary item without a
            // line item, return false regardless of availabilities.
            double totalQty, totalAmt;
            // Quantity or amount held directly by the summary, without a line item, makes it not
            // excluded; this is only checked when group marks are given.
            if (groupMarks != null)
            {
                QuickLookup.GetSumItemTotalQtyAndAmt(sumID, out totalQty, out totalAmt);
                if (totalQty > 0)
                {
                    return false;
                }
            }

            QuickLookup ql = QuickLookup;
            int linLinkCount = ql.GetSumNumLinLinks(sumID);
            for (int linLinkNdx = 0; linLinkNdx < linLinkCount; linLinkNdx++)
            {
                QLLinItem qlLin = ql.GetSumNthLinLink(sumID, linLinkNdx);

                // Only check lines who are in the requested group
                if (groupMarks == null || groupMarks.IsMarked(qlLin.GrpID))
                {
                    // A line that accumulates, or accumulates in the initial settlement, keeps the
                    // summary in view even when excluded.
                    if (qlLin.ItemAccumulates || qlLin.ItemAccumulatesInInitialSettlement)
                    {
                        return false;
                    }

                    ItemDoc itemDoc;
                    // The Get result is ignored, so a line link to a missing item leaves itemDoc
                    // unset and the next line would fail.
                    Get(qlLin.LinID, out itemDoc);
                    if (itemDoc.Availability != ItemAvailabilityType.Excluded)
                    {
                        return false;
                    }
                }
            }
            // A summary with no lines in the marked groups counts as completely excluded.
            return true;
        }


        /// <summary>
        /// Determine if any of the lines pointing directly at the summary item are included in grp.
        /// </summary>
        /// <param name="groupMarks"></param>
        /// <param name="sumID"></param>
        /// <param name="checkForUpgrade"></param>
        /// <returns></returns>
        public bool IsSummaryItemUpgradedOrUpgrade([CanBeNull] GroupMarks groupMarks, int sumID, bool checkForUpgrade)
        {
            QuickLookup ql = QuickLookup;
            int linLinkCount = ql.GetSumNumLinLinks(sumID);
            for (int linLinkNdx = 0; linLinkNdx < linLinkCount; linLinkNdx++)
            {
                QLLinItem qlLin = ql.GetSumNthLinLink(sumID, linLinkNdx);
                if (groupMarks == null || groupMarks.IsMarked(qlLin.GrpID))
                {
                    ItemDoc itemDoc;
                    Get(qlLin.LinID, out itemDoc);
                    // Upgrade items count only when checkForUpgrade is set; upgraded items always
                    // count.
                    if (checkForUpgrade && ItemDoc.IsUpgradeItem(itemDoc.Availability))
                    {
                        return true;
                    }
                    if (ql.IsUpgradedItem(itemDoc.ID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Determine if every line is an AddToIS which is qualified to show up on the
        /// ledger.
        /// </summary>
        /// <param name="groupMarks"></param>
        /// <param name="sumID"></param>
        /// <returns></returns>
        public bool DoesSummaryCompletelyAccumulateInInitialSettlement([CanBeNull] GroupMarks groupMarks, int sumID)
        {
            return IsSummaryItemCompletelySettlementType(groupMarks, sumID, true);
        }


        /// <summary>
        /// Determine if every line which belongs to the set of grpIDs has an accumulation
        /// reflected in the initial settlement.
        /// </summary>
        /// <param name="groupMarks"></param>
        /// <param name="sumID"></param>
        /// <param name="initialSettlement"></param>
        /// <returns></returns>
        public bool IsSummaryItemCompletelySettlementType([CanBeNull] GroupMarks groupMarks, int sumID, bool initialSettlement)
        {
            QuickLookup ql = QuickLookup;
            int linLinkCount = ql.GetSumNumLinLinks(sumID);
            for (int linLinkNdx = 0; linLinkNdx < linLinkCount; linLinkNdx++)
            {
                QLLinItem qlLin = ql.GetSumNthLinLink(sumID, linLinkNdx);
                if (groupMarks == null || groupMarks.IsMarked(qlLin.GrpID))
                {
                    ItemDoc itemDoc;
                    // Lines that cannot be found are skipped, so a summary with no readable lines
                    // returns true for either settlement type.
                    if (Get(qlLin.LinID, out itemDoc))
                    {
                        if (LIN_DoesItemAccumulateInInitialSettlement(itemDoc.ID) != initialSettlement)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Determine if every line belonging to the summary has a marked for replacement
        /// flag. This supports the status checkbox for the summary item in the line list
        /// on the Estimate Main screen for sum items.
        /// </summary>
        /// <param name="sumID">Summary ID.</param>
        /// <returns></returns>
        public bool IsSummaryItemCompleteMarkedForReplacement(int sumID)
        {
            QuickLookup ql = QuickLookup;
            int linLinkCount = ql.GetSumNumLinLinks(sumID);
            for (int linLinkNdx = 0; linLinkNdx < linLinkCount; linLinkNdx++)
            {
                QLLinItem qlLin = ql.GetSumNthLinLink(sumID, linLinkNdx);
                ItemDoc itemDoc;
                // A summary with no lines returns true.
                if (Get(qlLin.LinID, out itemDoc))
                {
                    if (!itemDoc.MarkedForReplacement)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Decide if the sum meets the filter requirements.
        /// </summary>
        /// <param name="sumID"></param>
        /// <param name="groupMarks"></param>
        /// <returns></returns>
        public bool IsSumInFilter(int sumID, [CanBeNull] GroupMarks groupMarks)
        {
            SumItemDoc sumDoc;
            if (!Get(sumID, out sumDoc))
            {
                return false;
            }
            return IsSumInFilter(sumDoc, groupMarks);
        }


        /// <summary>
        /// Decide if the sum meets the filter requirements.
        /// </summary>
        /// <param name="groupMarks"></param>
        /// <param name="sumItem"></param>
        /// <returns></returns>
        public bool IsSumInFilter([NotNull] SumItemDoc sumItem, [CanBeNull] GroupMarks groupMarks)
        {
            // If exclusion is allowed, don't filter it out
            bool showExcluded = UI.ShowExcluded;

            int sumID = sumItem.ID;

            // If a group marks pointer is passed, the line items pointing at the sum
            // must at be in the group criteria meaning that at least one line item must
            // be pointing at the summary. A summary item is never included in a grouping
            // directly.
            if (groupMarks != null && !LineItemsInMarkedRooms(sumID, groupMarks))
            {
                return false;
            }

            // If the exclusion flags of all lines pointed to by this summary are all
            // set to exclusion mode within a selected group of items, the display 
            // options determine if the summary item will show up as a footer.
            if (!showExcluded)
            {
                if (IsSummaryItemCompletelyExcluded(groupMarks, sumID)) return false;
            }

            return true;
        }


        /// <summary>
        /// Determine the unit price from the ItemDoc. The preference for unit price would be
        /// 1) override, 2) price in so, 3) zero
        /// </summary>
        /// <param name="iDoc"></param>
        /// <param name="act"></param>
        /// <returns></returns>
        public double GetUnitPrice([NotNull] ItemDoc iDoc, string act)
        {
            ItemSummaryRefDoc sumRef;
            if (!iDoc.GetSummaryRef(out sumRef))
            {
                return 0.0;
            }

            SumItemDoc sumDoc;
            SumActivityDoc actDoc;
            // Zero is returned when the line has no summary, the summary is gone, or it has no
            // activity with this code.
            if (Get(sumRef.SumRef, out sumDoc) && sumDoc.SumActivities.Get(act, out actDoc))
            {
                return SUM_GetActUnitPrice(actDoc, true);
            }
            return 0.0;
        }


        /// <summary>
        /// Get the age from the item doc, returns age in years if deprec type is special, else returns 0.
        /// </summary>
        /// <param name="itemDoc"></param>
        /// <returns></returns>
        public double GetDeprecAge([NotNull] ItemDoc itemDoc)
        {
            ItemSummaryRefDoc sumRef;
            if (!itemDoc.GetSummaryRef(out sumRef))
            {
                return 0.0;
            }
            // Age is reported only for special depreciation; every other type gives zero.
            if (sumRef.DepreciationType == DeprecType.CustomSchedule)
            {
                return sumRef.Age;
            }
            return 0.0;
        }


        /// <summary>
        /// Brute force method of getting life expectancy, but le's not available anywhere else.
        /// </summary>
        /// <param name="itemDoc"></param>
        /// <param name="act"></param>
        /// <returns></returns>
        public double GetLifeExpectancy([NotNull] ItemDoc itemDoc, string act)
        {
            ItemSummaryRefDoc sumRef;
            if (!itemDoc.GetSummaryRef(out sumRef))
            {
                return 0.0;
            }

            SumItemDoc sumDoc;
            SumActivityDoc actDoc;
            if (Get(sumRef.SumRef, out sumDoc) && (sumRef.DepreciationType == DeprecType.CustomSchedule) &&
                sumDoc.SumActivities.Get(act, out actDoc))
            {
                // Life expectancy is not stored on the summary, so a transfer item is rebuilt from
                // it to compute it; a result of zero or less gives zero, others are rounded to two
                // places.
                var trDoc = TransferItemDoc.Create();
                trDoc.GetFromSum(this, sumDoc, act);
                double le = trDoc.GetLifeExpectancy();
                if (le > 0)
                {
                    return SysMath.Round(le, 2);
                }
            }
            return 0.0;
        }


        /// <summary>
        /// Find all upgrade replacement items contained within a list of groups identified by
        /// the 'grpIDs' parameter. We may only need the first upgraded item from each group. In
        /// which case a first controlling flag is returned by this method.
        /// </summary>
        /// <param name="grpIDs"></param>
        /// <param name="covID"></param>
        /// <param name="curSumID"></param>
        /// <returns></returns>
        public IDRefList SUM_GetUpgradableItems([NotNull] GroupMarks grpIDs, int covID, int curSumID)
        {
            IDRefList linIDs = new IDRefList();
            IDRefList tmpSumIDs = new IDRefList();

            int grpCt = grpIDs.Count;
            for (int grpNdx = 0; grpNdx < grpCt; grpNdx++)
            {
                int grpID = grpIDs[grpNdx];

                // Group id assigned, locate line item associated with cursum id and grp id
                // if cursum zero, we don't need to do this test.
                int theLinID = GetFirstLinIDFromSumIDInGroup(grpID, curSumID);

                // only test if line id assigned.
                if (curSumID == 0 || theLinID != 0)
                {
                    IDRefList grpLinIDs = LIN_GetUpgradableItems(grpID, covID, theLinID, curSumID);

                    // Delete line IDs if their sum IDs appear more than once in the grpLinIDs
                    // tmplist. Make sure the tmplist knows about any new ids in the list.
                    foreach (int linID in grpLinIDs)
                    {
                        int linSumID = GetSumIDFromLinID(linID);
                        // Only the first line found for each summary is kept, across all groups,
                        // so each summary appears once in the result.
                        if (!tmpSumIDs.Contains(linSumID))
                        {
                            tmpSumIDs.Add(linSumID);
                            linIDs.Add(linID);
                        }
                    }
                }

            }


            // Sort by grip and assembly index
            linIDs.Sort(new SumComparer(this));

            return linIDs;
        }


        /// <summary>
        /// Find the first line item who is both pointing to the summary and are contained in at least one of
        /// the grpIDs.
        /// </summary>
        /// <param name="grpID"></param>
        /// <param name="curSumID"></param>
        /// <returns>Find the first line id or null.</returns>
        private int GetFirstLinIDFromSumIDInGroup(int grpID, int curSumID)
        {
            GroupMarks groups = new GroupMarks();
            groups.Mark(grpID);
            IDRefList linIDs = GetLINIdsForSumIDsInMarkedGrps(groups, new List<int>() { curSumID });
            int retVal;
            if (linIDs.Count > 0)
            {
                // Zero means no line of the summary was found in the group.
                retVal = linIDs[0];
            }
            else
            {
                retVal = 0;
            }
            return retVal;
        }


        /// <summary>
        /// Given a set of groups that point to a summary, return a replaces IDrefLists that
        /// is keyed by the line ID which replaces the line ids in the list. The goal is to
        /// make informed decisions about upgradability based upon whether the replaces classes
        /// represent the same set of line items. If none points to replaces, the line id replaces
        /// list will be is empty. 
        /// </summary>
        /// <param name="grpIDs"></param>
        /// <param name="sumID"></param>
        /// <returns></returns>
        public SysSortedList<int, IDRefList> SUM_GetReplacesIDs([NotNull] GroupMarks grpIDs, int sumID)
        {
            SysSortedList<int, IDRefList> lst = new SysSortedList<int, IDRefList>();
            IDRefList lins = GetLINIdsForSumIDsInMarkedGrps(grpIDs, new List<int>() { sumID });
            int count = lins.Count;
            for (int linNdx = 0; linNdx < count; linNdx++)
            {
                int linID = lins[linNdx];
                ItemDoc itemDoc;
                // The Get result is ignored, so a line ID that cannot be found leaves itemDoc
                // unset and reading Replaces would fail.
                Get(linID, out itemDoc);
                IDRefList replaces = itemDoc.Replaces;
                lst.Add(linID, replaces);
            }

            return lst;
        }

        #endregion
    }
}
