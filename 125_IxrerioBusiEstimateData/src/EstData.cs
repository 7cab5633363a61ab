#pragma warning disable 0436
using ComponentsDoc = Ixrerio.Data.ProjDoc.ComponentsDoc;
using RS = Ixrerio.Data.Res.RS;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.XPath;
using Core.Busi.SmartObjects;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Trail;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Core.Busi;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys.Drawing;
using Core.Trail;
using Sketch.Interface;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Core.Busi;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys.Drawing;
using Core.Trail;
using Sketch.Interface;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
	public partial class EstData : EstimateDoc, IJewelryInformationProvider
	{
	}
}
#pragma warning restore 0436

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData
    {
        public const int LinItemSketchAlgorithmCreated = -2;
        public const int LinItemListCreated = 0;

        public const string GROUP_PATH_DELIMITER = "  -  ";

        private const string SUB_COV_INDENT = "\u00A0\u00A0\u00A0\u00A0\u00A0";
        private const int MAX_UPGRADE_NOTE_DESC_LENGTH = 30;

        public const int SKETCH_CLASS_CARPET = 489;
        public const int SKETCH_CLASS_CARPET_PAD = 519;
        public const int SKETCH_CLASS_TILE_FLOORING = 758;
        public const int SKETCH_CLASS_WOOD_FLOORING = 768;
        public const int SKETCH_CLASS_VINYL_FLOORING = 787;
        public const int SKETCH_CLASS_SIDING = 997;

        public const int SKETCH_GROUP_LAMINATE = 778;

        [CanBeNull]
        private CoverageOptionsDoc _coverageOptions;

        private GroupMarks _estItemsGroupMarks;
        private bool _newCurrentLinTrItem;
        private TransferItemDoc _currentLinTrItem;
        private bool _changed;
        private Session _freqSession;
        private CSEstUIExchange _uiExchange;
        private IEwd2Communicate _ewd2Communicate;
        private CSEDPLExchange _dataExchange;
        private SketchClient _sketchClient;
        private IDocument _sketchDocument;
        private SearchCriteriaCache _searchCriteriaCache;
        private bool _tamSet;
        private bool _isTAM;
        private bool _customColumnsSet;
        private bool _isCustomColumns;
        private Dictionary<string, List<LifeExpectancyItem>> _deprList;
        private static Dictionary<string, double> _catLifeExpectancy;
        private string _superUserCode;
        private string _superUserName;
        public bool DontShowChangeActDueToUpgradeMsg;
        private bool? _purchasedXactContents;
        private bool? _contentsCollaborationIsAvailable;

        [CanBeNull]
        private EstimateUISettingsDoc _uiSettings;

        private List<int> _bscCompIDs;
        private IXssCache _xssAccessCache;
        private static Func<Uri, System.IO.Stream> _getResourceStream;

        public bool CollapseSptEvent(int oldSptID, int newSptID)
        {
            // Collapsing an event into itself is refused; otherwise the event would be removed
            // while still referenced.
            if (newSptID == oldSptID)
            {
                return false;
            }

            SumAssemblyDoc sumAsm;
            if(GetFirstSumAsmUsingSpt(oldSptID, out sumAsm))
            {
                // A do-while is used because GetFirstSumAsmUsingSpt has already found the first
                // assembly; the loop continues while a later one uses the old ID.
                do
                {
                    sumAsm.SptRef = newSptID;
                }
                while (GetNextSumAsmUsingSpt(oldSptID, sumAsm, out sumAsm));
            }
            // The old event is removed only after every assembly has been repointed.
            RemoveSupportingEvent(oldSptID);

            return true;
        }

        public bool IsSptBeingReferenced(int sptID)
        {
            SumAssemblyDoc sumAsm;
            return GetFirstSumAsmUsingSpt(sptID, out sumAsm);
        }

        /// <summary>
        /// Directly deletes a specified sptID from SptEvents. Does not check for any other objects that
        /// reference the SptID
        /// </summary>
        /// <param name="sptID"></param>
        /// <returns></returns>
        public bool SPT_DirectDel(int sptID)
        {
            if (RemoveSupportingEvent(sptID))
            {
                return true;
            }

            return false;
        }

        public bool ModifySptEvent(int sptID, [NotNull] SuppEventDoc existingSuppEvent)
        {
            SuppEventsDoc suppEvents = SupportingEvents;
            int index;
            // The match is looked up before the event is overwritten, so index reflects the
            // incoming event's position as it stands at call time.
            bool found = suppEvents.Find(existingSuppEvent, out index);
            //copy the division if the new suppEvent doesn't exist the division might not be set
            string div = existingSuppEvent.Div;

            SuppEventDoc suppEvent;
            if (!suppEvents.Get(sptID, out suppEvent))
            {
                return false;
            }

            //copy the passed in parameter into the Spt doc but keep the same ID
            int id = suppEvent.ID;
            suppEvent.Assign(existingSuppEvent);
            suppEvent.ID = id;

            // Reprice items with supporting event if any components' unit price has been changed.
            // Fix for incorrect BSC when these components are used in BSC apply items.

            // Find existing spt event in estimate.
            SumAssemblyDoc sumAsm;
            SumActivityDoc sumActDoc = null;
            string act;
            SumItemDoc sumItemDoc = null;

            if (GetFirstSumAsmUsingSpt(sptID, out sumAsm))
            {
                do
                {
                    sumAsm.GetSumActivity(out sumActDoc);

                    act = sumActDoc.Act;

                    sumAsm.GetSumItem(out sumItemDoc);
                    int sumItemID = sumItemDoc.ID;

                    // Save current unit price of item
                    double prevUnitPrice = SUM_GetActUnitPrice(sumActDoc, true);

                    // Reprice activity with item assemblies and re-calc L&B
                    TransferItemDoc transferItemDoc = TransferItemDoc.Create();
                    transferItemDoc.GetFromSum(this, sumItemDoc);
                    TransferItemActivityDoc itemActDoc = transferItemDoc.FindActivity(act);
                    itemActDoc.RepriceFromComponents(QuickLookup.UnitPriceDecPlaces);
                    // Labour burden is recomputed only for labour-division events; material and
                    // equipment keep the repriced amounts as they are.
                    if (div == "L")
                    {
                        itemActDoc.RecomputeLabBurForProjItemAct(this);
                    }

                    // Save activity
                    sumActDoc.LabBase = itemActDoc.LabBase;
                    sumActDoc.LabMarkup = itemActDoc.LabMarkup;
                    sumActDoc.LabBurden = itemActDoc.LabBurden;

                    sumActDoc.MatCS = itemActDoc.MatCS;
                    sumActDoc.MatNCS = itemActDoc.MatNCS;
                    sumActDoc.Equ = itemActDoc.Equipment;

                    // Flagging the unit price as modified marks the activity as repriced from
                    // components.
                    sumActDoc.UnitPriceModified = true;

                    // Update quick lookup with new unit price
                    double newUnitPrice = SUM_GetActUnitPrice(sumActDoc, true);
                    AddSumUnitDiffToQuickLookup(sumItemID, prevUnitPrice, newUnitPrice);
                } while (GetNextSumAsmUsingSpt(sptID, sumAsm, out sumAsm));
            }

            // When the incoming event matched an existing one, that entry is collapsed into sptID,
            // so its references move to the edited event.
            if (found && !CollapseSptEvent(index, sptID))
            {
                return false;
            }

            return true;

        }

        public void ChangeSptEventsToMatchRepairedBy(RepairedBy repairedBy)
        {
            SuppEventsDoc suppEvents = SupportingEvents;

            SuppEventDivDoc repairedBySuppEvents;
            SuppEventDivDoc nonRepairedBySuppEvents;

            if (repairedBy == RepairedBy.Contractor)
            {
                repairedBySuppEvents = suppEvents.ContractorLabSuppEvents;
                nonRepairedBySuppEvents = suppEvents.HomeownerLabSuppEvents;
            }
            else
            {
                repairedBySuppEvents = suppEvents.HomeownerLabSuppEvents;
                nonRepairedBySuppEvents = suppEvents.ContractorLabSuppEvents;
            }

            // Need to make a change to the SPT in nonRepaired - change to
            // a SPT in repaired.  However, since we're changing SPTs, any
            // SUMASMs pointing to the "old" SPT needs to point to the new
            // SPT also.

            SuppEventDoc nonRepairedBySuppEvent;
            // Each pass takes the first entry again because the entry just handled is removed, so
            // the loop ends only when the source list is empty.
            if (repairedBySuppEvents.GetFirst(out nonRepairedBySuppEvent))
            {
                do
                {
                    // A copy is added to the other list so it receives its own ID there; the
                    // original ID is captured before removal so references can be moved.
                    SuppEventDoc repairedBySuppEvent = new SuppEventDoc(nonRepairedBySuppEvent);

                    int oldID = 0;
                    bool found = repairedBySuppEvents.Exists(nonRepairedBySuppEvent, out oldID);

                    repairedBySuppEvents.Remove(nonRepairedBySuppEvent);
                    nonRepairedBySuppEvents.Add(repairedBySuppEvent);

                    if (found)
                    {
                        int newID = repairedBySuppEvent.ID;
                        // Every summary assembly pointing at the old ID is repointed so no
                        // assembly keeps a reference to the removed event.
                        ReplaceAllSuppEventIDs(oldID, newID);
                    }
                } while (repairedBySuppEvents.GetFirst(out nonRepairedBySuppEvent));
            }
        }

        private void PerformActionOnSumAsmWithSptID(int sptID, [NotNull] ActionOnSumAsmWithSptIDFunc actionFunc, object inData, out object outData)
        {
            outData = null;

            // get all the summary assemblies and see if anybody is using this spt event
            // if so, run the action on it
            // not the smartest way of doing it, but oh well
            SumItemsDoc sumItems = SumItems;
            SumItemDoc sumItem;
            if (sumItems.GetFirst(out sumItem))
            {
                do
                {
                    SumActivitiesDoc sumActs = sumItem.SumActivities;
                    SumActivityDoc sumAct;
                    if (sumActs.GetFirst(out sumAct))
                    {
                        do
                        {
                            SumAssembliesDoc sumAsms = sumAct.SumAssemblies;
                            SumAssemblyDoc sumAsm;
                            if (sumAsms.GetFirst(out sumAsm))
                            {
                                do
                                {
                                    if (sumAsm.SptRef == sptID)
                                    {
                                        // The callback returns true to stop the whole search;
                                        // nothing after the first such match is visited.
                                        if (actionFunc(sumAsm, inData, out outData))
                                        {
                                            return;
                                        }
                                    }
                                } while (sumAsms.GetNext(ref sumAsm));
                            }
                        } while (sumActs.GetNext(ref sumAct));
                    }
                } while (sumItems.GetNext(ref sumItem));
            }
        }

        private void ReplaceAllSuppEventIDs(int oldID, int newID)
        {
            object outData;
            PerformActionOnSumAsmWithSptID(oldID, ReplaceSptID, newID, out outData);
        }

        private static bool ReplaceSptID([NotNull] SumAssemblyDoc sumAsm, [NotNull] object inData, [CanBeNull] out object outData)
        {
            outData = null;
            int newSptID = (int) inData;
            sumAsm.SptRef = newSptID;
            // Returning false keeps the traversal going, so every assembly using the old ID is
            // repointed.
            return false;
        }

        /// <summary>
        /// Return the labor efficiency marked globally, or that of the first component used
        /// together with the supporting event.
        /// </summary>
        /// <param name="sptID"></param>
        /// <param name="div"></param>
        /// <returns></returns>
        public LaborEfficienciesType GetFirstLaborEfficienciesUsedForSpt(int sptID, string div)
        {
            //No global enforcement for Material or Equipment.
            if (div == "M" || div == "E")
            {
                return LaborEfficienciesType.DontApply;
            }

            if (Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.DontApply)
            {
                return LaborEfficienciesType.DontApply;
            }

            // Use the labor efficiency of the first component tied to the spt
            object possibleLeUsed;
            PerformActionOnSumAsmWithSptID(sptID, GetLaborEfficienciesUsedFotSpt, null, out possibleLeUsed);
            // No matching assembly leaves outData null, which maps to None.
            return possibleLeUsed == null ? LaborEfficienciesType.DontApply : (LaborEfficienciesType)possibleLeUsed;
        }

        private bool GetLaborEfficienciesUsedFotSpt([NotNull] SumAssemblyDoc sumAsm, [CanBeNull] object inData, [NotNull] out object outData)
        {
            // An assembly whose component cannot be found still stops the search and reports None.
            outData = LaborEfficienciesType.DontApply;
            int cmpID = sumAsm.CmpRef;
            ComponentDoc cmp;
            if (Get(cmpID, out cmp))
            {
                outData = cmp.LaborEfficiency;
            }

            // Returning true stops at the first assembly using the event, so only the first
            // component's labour efficiency is reported.
            return true;
        }

        public bool CollapseComponent(int oldCmpID, int newCmpID)
        {
            // Collapsing a component into itself is refused, since removing the old one would then
            // delete the target.
            if (newCmpID == oldCmpID)
            {
                return false;
            }

            // get all the combined quantities containing this component
            // and link it to the other component
            QuickLookup objQuickLookup = QuickLookup;
            int sumLinkIDCount = objQuickLookup.GetCmpNumSumLinks(oldCmpID);
            int[] sumLinkIDs = new int[sumLinkIDCount];

            // make an array out of the sumLinks we're going to be removing from the quick lookup
            // otherwise the totals get messed up as we modify the activity and reprice
            for (int i = 0; i < sumLinkIDCount; i++)
            {
                sumLinkIDs[i] = objQuickLookup.GetCmpNthSumLink(oldCmpID, i);
            }

            for (int i = 0; i < sumLinkIDCount; i++)
            {
                int sumLinkID = sumLinkIDs[i];

                SumItemDoc sumItem;
                Get(sumLinkID, out sumItem);

                SumActivitiesDoc sumActivities = sumItem.SumActivities;
                SumActivityDoc sumActivity;
                if (sumActivities.GetFirst(out sumActivity))
                {
                    do
                    {
                        SumAssembliesDoc sumAssemblies = sumActivity.SumAssemblies;
                        SumAssemblyDoc sumAssembly;
                        if (sumAssemblies.GetFirst(out sumAssembly))
                        {
                            do
                            {
                                if (sumAssembly.CmpRef == oldCmpID)
                                {
                                    sumAssembly.CmpRef = newCmpID;

                                    // switch the sumLinks even though the components are not supposed to
                                    // be BSC at the same time - there might be other rules in this class
                                    // about extended component attributes and such
                                    objQuickLookup.RemoveCmpSumLink(oldCmpID, sumLinkID);
                                    objQuickLookup.AddCmpSumLink(newCmpID, sumLinkID);
                                }
                            }
                            while (sumAssemblies.GetNext(ref sumAssembly));
                        }
                    }
                    while (sumActivities.GetNext(ref sumActivity));
                }
            }
            // The old component is removed only after every reference points to the new one.
            RemoveComponent(oldCmpID);

            return true;
        }

        public bool IsCmpBeingReferenced(int cmpID)
        {
            int numRefs = QuickLookup.GetCmpNumSumLinks(cmpID);
            return numRefs > 0;
        }

        public bool SublimitsSupportedForCoverageType(int covID)
        {
            return Coverage.SublimitsSupportedForCoverageType(GetCoverageTypeFromID(covID));
        }

        public bool CMP_DirectDel(int compID)
        {
            ComponentsDoc compsDoc = Components;
            ComponentDoc comp;
            if (!compsDoc.Get(compID, out comp))
            {
                return false;
            }

            // a component is a qualifying BSC component if and only if the following is true
            // the BSC is applied and the applies is set on TRUE (not unknown) and the indicator
            // for a singular LE exists
            bool isBscComponent = false;
            if (comp.BscAppliesUserAnswer && comp.BscApplies)
            {
                isBscComponent = true;
            }
            string compCode = comp.Code;
            bool isSingular = comp.BscApplies && comp.LaborEfficiency == LaborEfficienciesType.Single;

            if (RemoveComponent(compID))
            {
                // remove it as the ideal component if it exists
                if (isSingular)
                {
                    SetIdealComponentToApplyBSC(compCode, null, null, isBscComponent);
                }
                return true;
            }
            return false;
        }

        public void ChangeComponentsToMatchRepairedBy(RepairedBy repairedBy)
        {
            ComponentsDoc components = Components;

            ComponentDivDoc repairedByComponents;
            ComponentDivDoc nonRepairedByComponents;

            if (repairedBy == RepairedBy.Contractor)
            {
                repairedByComponents = components.ContractorLabComponents;
                nonRepairedByComponents = components.HomeownerLabComponents;
            }
            else
            {
                repairedByComponents = components.HomeownerLabComponents;
                nonRepairedByComponents = components.ContractorLabComponents;
            }

            // Need to make a change to the component in nonRepaired - change to
            // a component in repaired.  However, since we're changing components, any
            // items IDs pointing to the "old" Comp needs to point to the new
            // comp also.

            ComponentDoc nonRepairedByComponent;
            // Same pattern as the supporting events: take the first entry, move a copy, repoint
            // references, and repeat until the source list is empty.
            if (repairedByComponents.GetFirst(out nonRepairedByComponent))
            {
                do
                {
                    ComponentDoc repairedByComponent = new ComponentDoc(nonRepairedByComponent);

                    int oldID = 0;
                    bool found = repairedByComponents.Exists(nonRepairedByComponent, out oldID);

                    repairedByComponents.Remove(nonRepairedByComponent);
                    nonRepairedByComponents.Add(repairedByComponent);

                    if (found)
                    {
                        int newID = repairedByComponent.ID;
                        // The quick lookup links are moved together with the CmpRef values so
                        // usage counts stay consistent.
                        ReplaceAllComponentIDs(oldID, newID);
                    }
                } while (repairedByComponents.GetFirst(out nonRepairedByComponent));
            }
        }

        private void ReplaceAllComponentIDs(int oldID, int newID)
        {
            QuickLookup quickLookup = QuickLookup;

            // get all the summary assemblies and see if anybody is using this component
            // if so, point it to the new component
            // not the smartest way of doing it, but oh well
            SumItemsDoc sumItems = SumItems;
            SumItemDoc sumItem;
            if (sumItems.GetFirst(out sumItem))
            {
                do
                {
                    SumActivitiesDoc sumActs = sumItem.SumActivities;
                    SumActivityDoc sumAct;
                    if (sumActs.GetFirst(out sumAct))
                    {
                        do
                        {
                            int sumID = sumItem.ID;

                            SumAssembliesDoc sumAsms = sumAct.SumAssemblies;
                            SumAssemblyDoc sumAsm;
                            if (sumAsms.GetFirst(out sumAsm))
                            {
                                do
                                {
                                    if (sumAsm.CmpRef == oldID)
                                    {
                                        sumAsm.CmpRef = newID;

                                        // switch the sumLinks even though the components are not supposed to
                                        // be BSC at the same time - there might be other rules in this class
                                        // about extended component attributes and such
                                        quickLookup.RemoveCmpSumLink(oldID, sumID);
                                        quickLookup.AddCmpSumLink(newID, sumID);
                                    }
                                } while (sumAsms.GetNext(ref sumAsm));
                            }
                        } while (sumActs.GetNext(ref sumAct));
                    }
                } while (sumItems.GetNext(ref sumItem));
            }
        }

        /// <summary>
        /// Sums the component's usage over every summary item that links to it; no activity filter
        /// is applied.
        /// </summary>
        public double GetTotalComponentQtyAsUsedInProjAccum(int cmpID, GroupMarks groupMarks, Dictionary<int, TransferItemDoc> transferItemCache)
        {
            double accQty = 0;

            var qlCmpsDoc = QuickLookup.QLCmps;

            int numLinks = qlCmpsDoc.GetNumSumLinks(cmpID);

            for (int iLink = 0; iLink < numLinks; iLink++)
            {
                int sumLinkID = qlCmpsDoc.GetNthSumLink(cmpID, iLink);

                accQty += GetTotalComponentQtyAsUsedInProjAccum(sumLinkID, cmpID, null, groupMarks, transferItemCache);
            }

            return accQty;
        }

        public double GetTotalComponentQtyAsUsedInProjAccum(int sumID, int cmpID, string act, GroupMarks groupMarks, Dictionary<int, TransferItemDoc> transferItemCache)
        {
            double accQty = 0;

            var qlSumsDoc = QuickLookup.QLSums;

            int numLinks = qlSumsDoc.GetNumLinLinks(sumID);

            QLLinItem curLink;

            // Disregard Item if not there
            ComponentDoc inputCmpDoc;
            // An unknown component ID yields 0 rather than failing.
            if (!Get(cmpID, out inputCmpDoc))
            {
                return accQty;
            }

            bool unitPriceIsZero = SysMath.IsZero(GetComponentUnitPrice(inputCmpDoc));

            for (int iLink = 0; iLink < numLinks; iLink++)
            {
                curLink = qlSumsDoc.GetNthLinLink(sumID, iLink);

                // Check for groupmarks (if it is not there then we are to include everything)
                if (groupMarks != null && !groupMarks.IsMarked(curLink.GrpID))
                {
                    continue;
                }

                TransferItemDoc trItem;

                // The cache is keyed by summary item ID, not line item ID, so every line link of
                // one summary item after the first reuses the first transfer item; only the
                // quantity is reset below.
                if (transferItemCache == null || !transferItemCache.TryGetValue(sumID, out trItem))
                {
                    // Detach LinItem and get the quantity for the component at this given ID
                    trItem = TransferItemDoc.Create();
                    trItem.GetFromLinObj(this, curLink.LinID, null, ItemFlags.Calculation | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components);

                    if (transferItemCache != null)
                    {
                        // A PaidIfIncurred item is left out of the cache and also skipped here, so
                        // it adds nothing to this total; this happens only while the named state
                        // flag is unavailable.
                        if (!((ICoreState)Xm8State).IsAvailable(AvailableEnum.RetireHardcodedDefaultThatSupEventPayoutsDontGoTowardRecoveringPayoutUnder130AboveACV) && trItem.PaidIfIncurred)
                        {
                            // we don't want to pollute the cache. Callers will deal with PaidIfIncurred case correctly
                            continue;
                        }
                        transferItemCache.Add(sumID, trItem);
                    }
                }

                IDRefList replacements;
                ItemReplacedByType irbType;
                QuickLookup.QLLins.GetReplacedBy(curLink.LinID, out replacements, out irbType);

                // Items with a price note, and items replaced by something added to the estimate,
                // contribute nothing.
                if (trItem.PriceNote.Length == 0 && irbType != ItemReplacedByType.UpgradedDoNotUseForSettlement)
                {
                    // The cached transfer item is shared, so its quantity is overwritten with this
                    // link's quantity before use.
                    trItem.Qty = curLink.Qty;

                    // If the unit price is zero then we want to go through the calculation
                    // as if it was a BSC (did not factor in its own labor).
                    if (unitPriceIsZero)
                    {
                        accQty +=  GetBaseComponentQty(trItem, cmpID, act);
                    }
                    else
                    {
                        accQty += GetTotalComponentQtyAsUsedInProjAccum(trItem, cmpID, act);
                    }
                }
            }

            return accQty;
        }

        public double GetBaseComponentQty([NotNull] TransferItemDoc trItem, int cmpID, string act)
        {
            double accQty = 0;

            TransferItemActivityDoc trItemAct;
            if (trItem.ItemActivities.GetFirst(out trItemAct))
            {
                do
                {
                    // If we weren't given an activity assume we are taking them all (used for a Spt calc)
                    // Check for the activity we were given (used for the sptLookup Table in ExportToCalcHelper)
                    if (string.IsNullOrEmpty(act) || act == trItemAct.Act)
                    {
                        TransferItemAssembliesDoc trItemAsms = trItemAct.ItemAssemblies;
                        TransferItemAssemblyDoc trItemAsm;
                        if (trItemAsms.GetFirst(out trItemAsm))
                        {
                            do
                            {
                                // See if cmpID matches
                                if (cmpID == trItemAsm.Component.RefID)
                                {
                                    accQty = accQty + trItemAsm.GetQty(trItem.Qty);
                                }
                            }
                            while (trItemAsms.GetNext(ref trItemAsm));
                        }
                    }
                }
                while (trItem.ItemActivities.GetNext(ref trItemAct));
            }

            // The sign follows the item's credit flag, as in the ratio-based path.
            return trItem.CreditItem ? -accQty : accQty;
        }

        public double GetTotalComponentQtyAsUsedInProjAccum(int sumID, int cmpID, string act, GroupMarks groupMarks, bool initialSettlementOnly)
        {
            double accQty = 0;

            var qlSumsDoc = QuickLookup.QLSums;

            int numLinks = qlSumsDoc.GetNumLinLinks(sumID);

            QLLinItem curLink;
            TransferItemDoc trItem = null;

            //disregard Item if not there
            ComponentDoc inputCmpDoc;
            if (!Get(cmpID, out inputCmpDoc))
            {
                return 0;
            }

            bool unitPriceIsZero = SysMath.IsZero(GetComponentUnitPrice(inputCmpDoc));

            for (int iLink = 0; iLink < numLinks; iLink++)
            {
                curLink = qlSumsDoc.GetNthLinLink(sumID, iLink);

                //check for initial settlement
                if (initialSettlementOnly && !curLink.ItemAccumulatesInInitialSettlement)
                {
                    continue;
                }

                //check for groupmarks (if it is not there then we are to include everything)
                if (groupMarks != null && !groupMarks.IsMarked(curLink.GrpID))
                {
                    continue;
                }

                // One transfer item is built from the first included link and reused for the rest,
                // with only its quantity updated; every later link is priced with the first link's
                // activities.
                if (trItem == null)
                {
                    //Detach LinItem and get the quantity for the component at this given ID
                    trItem = TransferItemDoc.Create();
                    trItem.GetFromLinObj(this, curLink.LinID, null, ItemFlags.Calculation | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components);
                }
                else
                {
                    trItem.Qty = curLink.Qty;
                }

                // If the unit price is zero then we want to go through the calculation
                // as if it was a BSC (did not factor in its own labor).
                if (unitPriceIsZero)
                {
                    accQty = accQty + GetBaseComponentQty(trItem, cmpID, act);
                }
                else
                {
                    accQty = accQty + GetTotalComponentQtyAsUsedInProjAccum(trItem, cmpID, act);
                }
            }

            return accQty;
        }

        public double GetTotalComponentQtyAsUsedInProjAccum([NotNull] TransferItemDoc trItem, int cmpID, string act)
        {
            double accQty = 0;

            TransferItemActivitiesDoc trItemActs = trItem.ItemActivities;

            TransferItemActivityDoc trItemAct;

            // With an activity given, an item lacking it contributes 0; with none given, all
            // activities are summed.
            if (!string.IsNullOrEmpty(act))
            {
                if (trItemActs.Get(act, out trItemAct))
                {
                    accQty = accQty + GetTotalComponentQtyAsUsedInProjAccum(trItemAct, cmpID, trItem.Qty, trItem.Homeowner,
                                                                            trItem.CreditItem);
                }
            }
            else if (trItemActs.GetFirst(out trItemAct))
            {
                do
                {
                    accQty = accQty + GetTotalComponentQtyAsUsedInProjAccum(trItemAct, cmpID, trItem.Qty, trItem.Homeowner, trItem.CreditItem);
                }
                while (trItemActs.GetNext(ref trItemAct));
            }

            return accQty;
        }

        public double GetTotalComponentQtyAsUsedInProjAccum([NotNull] TransferItemActivityDoc itemAct, int cmpID, double itemQty, bool isHomeowner, bool isCredit)
        {
            double accQty = 0.0;

            // The unit price needs to be repriced unrounded so the reverse of the unit price can be
            // calculated (labor repricing calls method that calculates reverse of the unit price)

            // clone so we don't modify the original
            TransferItemActivityDoc itemActClone = itemAct.Clone();
            // The clone is repriced without rounding so that the labour repricing, which works
            // back from the unit price, starts from exact figures; the original activity is left
            // as it is and serves as the numerator of every ratio below.
            itemActClone.RepriceFromComponents(null);
            itemActClone.RecomputeLabBurForProjItemActUnrounded(this);

            // calculate the relative quantity for the given component
            TransferItemAssembliesDoc trItemAsms = itemAct.ItemAssemblies;
            TransferItemAssemblyDoc trItemAsm;
            if (trItemAsms.GetFirst(out trItemAsm))
            {
                do
                {
                    int useCmpID = trItemAsm.Component.RefID;
                    if (cmpID == useCmpID)
                    {
                        // Without a supporting event the yield factor is 0, so the yield comes
                        // from the direct yield alone.
                        double yieldFactor = trItemAsm.SuppEvent == null ? 0.0 : trItemAsm.GetSptRate();
                        double yield = Monetary.Calculate.Yield(trItemAsm.DirectYield, yieldFactor);
                        double yieldedQty = 0.0;

                        // A zero yield leaves yieldedQty at 0, so the matching assembly adds
                        // nothing rather than dividing by zero.
                        if (yield != 0.0)
                        {
                            yieldedQty = itemQty / yield;

                            string div = trItemAsm.Component.Div;

                            if (div == "L" || div == "H")
                            {
                                double labTotalForAct = itemActClone.GetLabTotal(isHomeowner);
                                // Each ratio divides the original activity's amount by the clone's
                                // repriced amount, so the yielded quantity is scaled by how far
                                // the stored price departs from the component-based price. For
                                // example, item quantity 10 and yield 2 give 5; with a stored
                                // labour total of 90 against a repriced 100 the result is 4.5. A
                                // zero denominator gives a ratio of 0, never a division by zero.
                                double labRatio = labTotalForAct == 0 ? 0.0 : itemAct.GetLabTotal(isHomeowner) /
                                                 labTotalForAct;
                                yieldedQty = yieldedQty * labRatio;
                            }
                            else if (div == "M")
                            {
                                TransferMaterialComponentDoc cmp = new TransferMaterialComponentDoc();
                                cmp.CloneReferenceFrom(trItemAsm.Component);
                                // Contractor-supplied and non-contractor-supplied material are
                                // priced separately, so each is compared against its own total.
                                if (!cmp.ContractorSupplied)
                                {
                                    double matNCSForAct = itemActClone.MatNCS;
                                    double matRatio = matNCSForAct == 0 ? 0.0 : itemAct.MatNCS/matNCSForAct;
                                    yieldedQty = yieldedQty*matRatio;
                                }
                                else
                                {
                                    double matCSForAct = itemActClone.MatCS;
                                    double matRatio = matCSForAct == 0 ? 0.0 : itemAct.MatCS/matCSForAct;
                                    yieldedQty = yieldedQty*matRatio;
                                }
                            }
                            else if (div == "E")
                            {
                                double equForAct = itemActClone.Equipment;
                                double equRatio = equForAct == 0 ? 0.0 : itemAct.Equipment/equForAct;
                                yieldedQty = yieldedQty*equRatio;
                            }
                        }

                        accQty += yieldedQty;
                    }
                }
                while (trItemAsms.GetNext(ref trItemAsm));
            }

            // return with the proper sign
            return isCredit ? -accQty : accQty;
        }

        public bool SummaryItemBSCIsAvailable([NotNull] SumItemDoc sumItem)
        {
            return SummaryItemBSCIsAvailable(sumItem, true);
        }

        public bool SummaryItemBSCIsAvailable([NotNull] SumItemDoc sumItem, bool onlyIfApplied)
        {
            // Credit, homeowner and price-noted items never take BSC. The BSCDontApply flag is
            // honoured only when onlyIfApplied is true.
            if (sumItem.IsCredit || sumItem.IsHomeowner || sumItem.PriceNote.Length > 0 || (sumItem.BSCDontApply && onlyIfApplied != false))
            {
                return false;
            }

            int sumID = sumItem.ID;

            // When onlyIfApplied is false, exclusion and quantity are not checked; otherwise the
            // item must not be fully excluded and must have a total quantity above zero.
            return !onlyIfApplied || (!IsSummaryItemCompletelyExcluded(null, sumID) && SysMath.CompareDoubles(GetSumItemTotalQty(sumID), 0) > 0);
        }

        public List<ComponentDoc> GetBSCList(bool onlyIfApplied)
        {
            List<ComponentDoc> bscList = new List<ComponentDoc>();

            // With no labour efficiency set, no component can be an applied BSC, so the empty list
            // is returned without scanning.
            if (onlyIfApplied && Prm.LaborEfficienciesTypeValue == LaborEfficienciesType.DontApply)
            {
                return bscList;
            }

            ContractorLabComponentsDoc cmpContLabs = Components.ContractorLabComponents;
            ComponentDoc comp;
            if (cmpContLabs.GetFirst(out comp))
            {
                do
                {
                    //check if comp is being applied for BSC
                    if (onlyIfApplied && (!comp.BscApplies || comp.LaborEfficiency != LaborEfficienciesType.Single))
                    {
                        continue;
                    }

                    int compID = comp.ID;

                    //get all the items using the comp

                    int numItemsUsedBy = QuickLookup.GetCmpNumSumLinks(compID);

                    if (numItemsUsedBy == 0)
                    {
                        continue;
                    }

                    for (int iItemLink = 0; iItemLink < numItemsUsedBy; iItemLink++)
                    {
                        int itemID = QuickLookup.GetCmpNthSumLink(compID, iItemLink);
                        SumItemDoc sumItem;
                        if (!Get(itemID, out sumItem))
                        {
                            continue;
                        }

                        //check if the item is available for labor efficiency
                        if (!SummaryItemBSCIsAvailable(sumItem, onlyIfApplied))
                        {
                            continue;
                        }

                        //the complete estimate or one of its activities are using the cmp for BSC
                        //add it to the bsc cmp combox

                        bscList.Add(comp);
                        // One qualifying item is enough, so each component is added at most once.
                        break;

                    } // for (int iItemLink ...

                } while (cmpContLabs.GetNext(ref comp));
            }

            return bscList;
        }

        /// <summary>
        /// Only includes applied BSCs.
        /// Includes lists that will be empty, this is considered a partial list (ignored).
        /// Contains a sorted list of {labor comp codes, [item user keys List]}
        /// Localization of Activites or Categories will occur when the BSC_FACTORED_IN_SELECT_ITEMS message is constructed.
        /// </summary>
        /// <returns></returns>
        public SysSortedList<string, List<string>> GetUsedItemKeysForAppliedBrokenOutBSCs()
        {
            // get list of applied bsc comps
            List<ComponentDoc> bscList = GetBSCList(true);

            int numBscs = bscList.Count;

            // Null, not an empty list, is returned when no BSC is applied.
            if (numBscs == 0)
            {
                return null;
            }

            SysSortedList<string, List<string>> usedItemKeysForBscCmps = new SysSortedList<string, List<string>>();

            // for each applied bsc comp
            for (int iBsc = 0; iBsc < numBscs; iBsc++)
            {
                ComponentDoc bsc = bscList[iBsc];
                int bscCmpID = bsc.ID;
                string bscCmpCode = bsc.Code;

                // get list of items that use it
                int numItemsUsedBy = QuickLookup.GetCmpNumSumLinks(bscCmpID);

                for (int iItemLink = 0; iItemLink < numItemsUsedBy; iItemLink++)
                {
                    int itemID = QuickLookup.GetCmpNthSumLink(bscCmpID, iItemLink);

                    SumItemDoc sumItem;
                    if (!Get(itemID, out sumItem))
                    {
                        continue;
                    }

                    // The key is built from category, selection and activity, so different summary
                    // items with the same three values share one key.
                    string userKey = Item.BuildCode(sumItem.Cat, sumItem.Sel, sumItem.Act);

                    if (SummaryItemBSCIsAvailable(sumItem))
                    {
                        List<string> itemsList;
                        // make sure each item is unique in the x-ref list (sometimes an item uses a bsc comp multiple times
                        if (usedItemKeysForBscCmps.TryGetValue(bscCmpCode, out itemsList))
                        {
                            if (!itemsList.Contains(userKey))
                            {
                                itemsList.Add(userKey);
                            }
                        }
                        else
                        {
                            itemsList = new List<string> {userKey};

                            usedItemKeysForBscCmps.Add(bscCmpCode, itemsList);
                        }
                    }

                }

            }

            return usedItemKeysForBscCmps;
        }

        public BscApplyType GetBscApplyType([NotNull] ComponentDoc laborCmp)
        {
            // The order matters: non-labour components or no labour efficiency give NotApplicable
            // before BscApplies is looked at, and any efficiency other than FactoredIn counts as
            // Yes.
            if (laborCmp.Div != "L" || LaborEfficienciesType == LaborEfficienciesType.DontApply)
            {
                return BscApplyType.NotApplicable;
            }
            if (!laborCmp.BscApplies)
            {
                return BscApplyType.DoNotApply;
            }

            if (laborCmp.LaborEfficiency != LaborEfficienciesType.FactoredIn)
            {
                return BscApplyType.Yes;
            }

            return BscApplyType.FactorIntoUnitCosts;
        }

        public string GetBscApplyTextForDisplay([NotNull] ComponentDoc laborCmp)
        {
            BscApplyType bscApplytype = GetBscApplyType(laborCmp);
            switch (bscApplytype)
            {
                case BscApplyType.NotApplicable:
                    return RS.EWD2_NOT_APPLICABLE;
                case BscApplyType.FactorIntoUnitCosts:
                    return RS.BSC_FACTORED_IN;
                case BscApplyType.DoNotApply:
                    return RS.EWD2_DONT_APPLY;
                case BscApplyType.Yes:
                    return RS.YES;
            }
            // An unrecognised apply type shows as an empty string.
            return string.Empty;
        }

        public string GetTradeCodeFromSummaryItem([NotNull] SumItemDoc sumItem)
        {
            string actCode = sumItem.Act;

            // rename labor minimum ('&' to '+')
            if (actCode == "&")
            {
                actCode = "+";
            }

            SumActivitiesDoc sumAct = sumItem.SumActivities;
            SumActivityDoc actLookup;
            if (sumAct.GetFirst(out actLookup))
            {
                // we need to find the proper activity first though
                while (actLookup.Act != actCode && sumAct.GetNext(ref actLookup))
                {
                }

                return GetTradeCodeFromSumActivityDoc(actLookup);
            }
            // An item with no activities has no trade code.
            return "";
        }
    }
}
