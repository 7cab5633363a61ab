/*
 * Builds a vendor-facing estimate summary document (VendorEstSummaryDoc) from an EstData estimate,
 * and can return it or save it to a file. Run first makes sure a ProjAB holds accumulated project
 * amounts. It then fills the document one section at a time: sales taxes, permits and fees, line
 * item detail, BSC, category summary and component summary, followed by the grand total, profit
 * and overhead. Each entry takes its figures from the accumulated ProjAmounts, each section total
 * comes from its ReportTotals, and money is rounded to two places. Every displayed code,
 * description and unit goes through the GetTranslated helpers, which use the Translator only when
 * a supported vendor culture was given.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings;
using Ixrerio.Busi;
using Ixrerio.Busi.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.ProjAccum;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;
using ExtPriceType = Ixrerio.Busi.ProjAccum.ExtPriceType;
using ExtPriceTaxType = Ixrerio.Busi.ProjAccum.ExtPriceTaxType;
using LCMChoice = Ixrerio.Data.LCMChoice;
using SysLang = Core.Sys.SysLang;
using LaborMinimumVirtualizor = Ixrerio.Busi.EstimateData.LaborMinimumVirtualizor;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;
using ErrorStatus = Ixrerio.Busi.Transfer.ErrorStatus;
using ItemAutoCreatedType = Ixrerio.Data.ProjDoc.ItemAutoCreatedType;
using RtfParser = Core.Sys.RtfParser;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using ProjAmountsIgnore = Ixrerio.Busi.ProjAccum.ProjAmountsIgnore;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using NotNullAttribute = Core.Sys.NotNullAttribute;
using SysMath = Jalterel.Core.Calculations.SysMath;
#endregion

namespace Ixrerio.Rpt.DataReports
{
    /// <summary>
    /// The document is created once, in the constructor, and Run appends to it, so calling Run
    /// twice on one instance adds every entry a second time.
    /// </summary>
    public class VendorSummaryXml
    {

        #region Members

        /// <summary>
        /// The source estimate; every section reads its ProjectDoc parameters, groups, items or
        /// sketch from it.
        /// </summary>
        private readonly EstData _estData;
        /// <summary>
        /// The answer base whose accumulated ProjAmounts supply all figures; it stays null until
        /// InitAB creates it, unless the second constructor supplied one.
        /// </summary>
        private Ixrerio.Rpt.ProjAB.ProjAB _projAB;
        /// <summary>
        /// The output document; InitDoc builds it with the BSC flag and the culture, and the
        /// Populate methods fill it.
        /// </summary>
        private VendorEstSummaryDoc _doc;
        #endregion

        #region Constructor

        
        /// <summary>
        /// Leaves _projAB null, so Run creates and accumulates a new answer base. _estData must be
        /// assigned before InitDoc, because InitDoc reads ShowBsc and Xm8State from it.
        /// </summary>
        public VendorSummaryXml(EstData estData, string vendorCulture)
        {
            _estData = estData;
            InitDoc(vendorCulture);
        }

        
        /// <summary>
        /// Takes an existing answer base, so InitAB skips creating one and Run never calls
        /// AccumulateProjAmounts on projAb; its amounts and its SuppressEmptyGrps setting are used
        /// as they are.
        /// </summary>
        public VendorSummaryXml(EstData estData, Ixrerio.Rpt.ProjAB.ProjAB projAb, string vendorCulture)
        {
            _estData = estData;
            _projAB = projAb;
            InitDoc(vendorCulture);
        }

        #endregion

        #region Properties

        
        /// <summary>
        /// Null unless InitDoc found a supported culture or a caller assigns one; when it is null,
        /// each GetTranslated helper returns its input text unchanged.
        /// </summary>
        public Interface.ITables.Translator Translator { get; set; }
        

        #endregion

        #region Private Properties

        
        /// <summary>
        /// Dereferences _projAB, so this property and everything that uses it works only after
        /// InitAB has run or a ProjAB came in through the constructor.
        /// </summary>
        private ProjAmounts ProjAmnts
        {
            get { return _projAB.ProjAmounts; }
        }

        
        private ReportTotals ReportTotals
        {
            get { return ProjAmnts.ReportTots; }
        }

        
        /// <summary>
        /// True when the estimate's labor cost model is LCMChoice.BSC; it sets the document's BSC
        /// flag and decides whether PopulateBscElement writes anything.
        /// </summary>
        private bool ShowBsc
        {
            get { return ((ProjectDoc) _estData.EstimateDoc).Prm.LaborCostModel == LCMChoice.BSC; }
        }

        #endregion

        #region Public methods

        
        /// <summary>
        /// Performs the full build, then returns the result of Save, passing false as its second
        /// argument.
        /// </summary>
        public bool Run(string fileName)
        {
            Run();
            return _doc.Save(fileName, false);
        }

        
        /// <summary>
        /// Returns the same _doc instance this object holds, now filled.
        /// </summary>
        public VendorEstSummaryDoc Run()
        {
            // The sketch is loaded before any line items are added, because SetStructure may read
            // a name from it. InitAB has to run before the Populate calls, since they all read
            // ProjAmnts.
            _estData.LoadSketchDocumentIfExists();
            InitAB();

            PopulateTaxesElement();
            PopulateFeeElement();
            PopulateLineItemDetailElement();
            PopulateBscElement();
            PopulateCategoryElement();
            PopulateComponentElement();

            // The grand total comes from ReportTotals, while profit and overhead are the
            // estimate's parameter values; all three are rounded to two places.
            _doc.GrandTotal = SysMath.Round(ReportTotals.GrandTotal, 2);
            _doc.Profit = SysMath.Round(((ProjectDoc) _estData.EstimateDoc).Prm.Profit, 2);
            _doc.Overhead = SysMath.Round(((ProjectDoc) _estData.EstimateDoc).Prm.Overhead, 2);

            return _doc;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// GetSupportedDefaultLanguage may replace vendorCulture through its out argument, and only
        /// when it succeeds are the document culture and a Translator set. An empty or unsupported
        /// culture leaves DOMCulture unset here and Translator null, so the output keeps the
        /// estimate's own text.
        /// </summary>
        private void InitDoc(string vendorCulture)
        {
            _doc = new VendorEstSummaryDoc(ShowBsc);
            if (!string.IsNullOrEmpty(vendorCulture) && SysLang.GetSupportedDefaultLanguage(vendorCulture, out vendorCulture))
            {
                _doc.DOMCulture = vendorCulture;
                Translator = new Interface.ITables.Translator(_estData.Xm8State);
                Translator.SetCulture(vendorCulture, null);
            }
        }
        
        #region Initialization

        private void InitAB()
        {
            // An answer base is built only when none was passed in. SuppressEmptyGrps is set
            // before AccumulateProjAmounts runs, and WasAccumed later reads the same setting to
            // skip groups whose item counts are zero.
            if (_projAB == null)
            {
                // create the answer base and accumulate the project
                _projAB = new Ixrerio.Rpt.ProjAB.ProjAB(_estData, ProjAmountsIgnore.IgnoreNone);
                _projAB.ProjAmounts.Settings.SuppressEmptyGrps = true;
                _projAB.AccumulateProjAmounts();
            }
        }

        #endregion

        #region Taxes

        /// <summary>
        /// Writes one tax entry per sales tax in the estimate and matches each tax to its report
        /// total by its position in the list. When there are no taxes, the Taxes section and
        /// TaxTotal are left untouched.
        /// </summary>
        private void PopulateTaxesElement()
        {
            SalesTaxesDoc taxes = ((ProjectDoc) _estData.EstimateDoc).Prm.SalesTaxes;

            if (!taxes.Items.Any())
                return;

            VenTaxesDoc venTaxes = _doc.Taxes;

            int taxIndex = 0;
            double taxTotal = 0;

            foreach (ISalesTaxDoc t in taxes.Items)
            {
                // taxIndex is the 0-based position of t in taxes.Items, which is the same
                // numbering GetTaxes passes to GetItemTaxAmount.
                double taxAmount = SysMath.Round(ReportTotals.GetSalesTaxAmountTotalByTax(taxIndex), 2);
                taxTotal += taxAmount;
                venTaxes.Append(new VenTaxDoc { DOMCulture = _doc.DOMCulture, Amount = taxAmount, Type = GetTranslatedTax(t.Type), Rate = t.Rate });
                taxIndex++;
            }
            // TaxTotal is the sum of the already rounded amounts, rounded once more; for example,
            // 10.123 and 5.456 become 10.12 and 5.46, giving 15.58.
            _doc.TaxTotal = SysMath.Round(taxTotal, 2);
        }

        #endregion

        #region Fees

        /// <summary>
        /// Writes one fee entry for each permit or fee that has an accumulated entry in the fee
        /// list, looked up by ID; fees without an entry are skipped. Nothing is written when the
        /// estimate has no permits or fees.
        /// </summary>
        private void PopulateFeeElement()
        {
            PermitsFeesDoc permitsFees = ((ProjectDoc) _estData.EstimateDoc).Prm.PermitsAndFees;

            if (!permitsFees.Items.Any())
                return;

            PermitAndFeeList feeList = ProjAmnts.PermitAndFeeList;

            VenFeesDoc fees = _doc.Fees;

            // for each fee doc,
            // if there is a corresponding number in the fee list,
            //     create a fee and add it to the fees element
            foreach (IPermitFeeDoc permitFeeDoc in permitsFees.Items)
            {
                PermitOrFeeInfo permitsOrFee = feeList[permitFeeDoc.ID];
                if (permitsOrFee != null)
                {
                    fees.Append(new VenFeeDoc
                        {
                            DOMCulture = _doc.DOMCulture,
                            Amount = SysMath.Round(permitsOrFee.ExtendedAmount, 2),
                            Name = GetTranslatedFee(permitFeeDoc.Description),
                            OAndPApplies = permitFeeDoc.ApplyAddons
                        });
                }
            }
            // FeeTotal is taken from ReportTotals and is not summed from the entries appended
            // above.
            _doc.FeeTotal = SysMath.Round(ReportTotals.PermitAndFeesTotal, 2);
        }

        #endregion

        #region Line Item Details

        /// <summary>
        /// Starts the recursive walk at the root group with no structure or level yet. The section
        /// total is the report's RCVNoTaxesNoAddonsNoPwiTotal.
        /// </summary>
        private void PopulateLineItemDetailElement()
        {
            if (!_estData.LineItemsExist())
                return;

            AddLineItemsFromGroup(((ProjectDoc) _estData.EstimateDoc).RootGroup, null, null);

            _doc.LineItemTotal = SysMath.Round(ReportTotals.RCVNoTaxesNoAddonsNoPwiTotal, 2);
        }

        #endregion

        #region BSC

        /// <summary>
        /// Lists each accumulated component that the estimate can resolve and that
        /// IsContractorLabor, with its BSC amount computed under the current ProjAmounts settings
        /// and its BscQty used as labor hours.
        /// </summary>
        private void PopulateBscElement()
        {
            if (!ShowBsc)
                return;

            VenBscsDoc venBscs = _doc.Bscs;

            // For each component, if it IsContractorLabor:
            ComponentList cmps = ProjAmnts.ComponentList;
            int count = cmps.Count;
            var bscs = new List<VenBscDoc>();
            for (int i = 0; i < count; i++)
            {
                ComponentInfo cmpInfo = cmps.Values[i];
                ComponentDoc cmp = null;
                // Components whose ID the estimate can't resolve are skipped; the && stops cmp
                // from being used when Get fails.
                if (((ProjectDoc) _estData.EstimateDoc).Get(cmpInfo.CmpID, out cmp) && cmp.IsContractorLabor())
                {
                    bscs.Add(new VenBscDoc
                        {
                            DOMCulture = _doc.DOMCulture,
                            Amount = SysMath.Round(cmpInfo.GetBscAmt(ProjAmnts.Settings), 2),
                            Desc = GetTranslatedCmpDesc(cmp.GetDiv(), cmp.Code, cmp.Desc),
                            Trade = GetTranslatedCmpCode(cmp.GetDiv(), cmp.Code),
                            LabHours = SysMath.Round(cmp.BscQty, 2)
                        });
                }
            }

            // Entries are sorted by their translated trade code before they are appended, so the
            // order follows the display text.
            bscs.Sort(SortBscDocs);
            foreach (VenBscDoc bsc in bscs)
            {
                venBscs.Append(bsc);
            }

            _doc.BSCTotal = SysMath.Round(ReportTotals.BSCTotal, 2);
        }

        /// <summary>
        /// Ordinal, case-insensitive comparison of Trade; List.Sort is not stable, so entries with
        /// equal trades have no guaranteed order.
        /// </summary>
        private static int SortBscDocs(VenBscDoc bsc1, VenBscDoc bsc2)
        {
            return string.Compare(bsc1.Trade, bsc2.Trade, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Category Summary

        /// <summary>
        /// Builds the category summary from the categories the LaborMinimumVirtualizor yields; when
        /// there is no first category, the section stays empty.
        /// </summary>
        private void PopulateCategoryElement()
        {
            LaborMinimumVirtualizor labMinVirt = _projAB.LaborMinimumVirtualizor;
            CategoryDoc cat;
            if (!labMinVirt.GetFirstCategory(out cat))
                return;

            VenCatSumDoc catSum = _doc.CatSum;

            // These two trade summaries, split by OP, are added together for each category in
            // GetCatDoc.
            TradeSummaryByOP itsOP = ReportTotals.TradeSummary.OP;
            TradeSummaryByOP itsNonOP = ReportTotals.TradeSummary.NonOP;

            // for each category in the report totals...
            bool removeCatInEst = false;

            var cats = new List<VenCatDoc>();
            // A do-while is used because GetFirstCategory has already produced the first cat; null
            // categories returned by the walk are skipped, but the walk continues.
            do
            {
                if (cat != null)
                {
                    string code = cat.Code;
                    cats.Add(GetCatDoc(code, cat.Desc, itsOP, itsNonOP));

                    // keep track of whether or not the remove category is in the estimate or not.
                    removeCatInEst |= code == Core.Data.Act.CategoryForRemove;
                }
            }
            while (labMinVirt.GetNextCategory(ref cat));

            // The remove category is always listed. When the estimate has none, an entry with the
            // fixed description "GENERAL DEMOLITION" is added, and its total still comes from the
            // trade summaries.
            if (!removeCatInEst)
            {
                cats.Add(GetCatDoc(Core.Data.Act.CategoryForRemove, "GENERAL DEMOLITION", itsOP, itsNonOP));
            }
            // Sorting runs on translated codes, so the added remove category lands in its
            // alphabetical place.
            cats.Sort(SortCatDocs);
            foreach (VenCatDoc cat1 in cats)
            {
                catSum.Append(cat1);
            }
        }
        private static int SortCatDocs(VenCatDoc cat1, VenCatDoc cat2)
        {
            return string.Compare(cat1.Code, cat2.Code, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Component Summary

        /// <summary>
        /// Sorts each resolved component into labor (contractor or homeowner), equipment or
        /// material, taking the first kind that matches; components of none of these kinds are left
        /// out. Each list is sorted by translated code, and the section totals come from
        /// ReportTotals, not from the entries.
        /// </summary>
        private void PopulateComponentElement()
        {
            VenCompSumDoc compSum = _doc.CompSum;

            ComponentList cmps = ProjAmnts.ComponentList;
            int count = cmps.Count;

            List<VenCompDoc> labors = new List<VenCompDoc>();
            List<VenCompDoc> equips = new List<VenCompDoc>();
            List<VenCompDoc> mats = new List<VenCompDoc>();
            for (int i = 0; i < count; i++)
            {
                ComponentInfo cmpInfo = cmps.Values[i];
                ComponentDoc cmp = null;
                if (((ProjectDoc)_estData.EstimateDoc).Get(cmpInfo.CmpID, out cmp))
                {
                    // GetCompDoc runs before the kind checks, so a document is built even for a
                    // component that is then dropped.
                    VenCompDoc venCmp = GetCompDoc(cmpInfo, cmp);
                    if ( cmp.IsContractorLabor() || cmp.IsHomeownerLabor())
                    {
                        labors.Add(venCmp);
                    }
                    else if (cmp.IsEquipment())
                    {
                        equips.Add(venCmp);
                    }
                    else if (cmp.IsMaterial())
                    {
                        mats.Add(venCmp);
                    }
                }
            }
            labors.Sort(SortCompDocs);
            equips.Sort(SortCompDocs);
            mats.Sort(SortCompDocs);

            foreach (VenCompDoc comp in labors)
            {
                compSum.Labor.Append(comp);
            }
            foreach (VenCompDoc comp in equips)
            {
                compSum.Equipment.Append(comp);
            }
            foreach (VenCompDoc comp in mats)
            {
                compSum.Material.Append(comp);
            }
            compSum.Labor.Total = SysMath.Round(ReportTotals.LaborNoFees, 2);
            compSum.Labor.TotalHours = SysMath.Round(ReportTotals.LaborHoursTotal, 2);
            compSum.Equipment.Total = SysMath.Round(ReportTotals.EquipmentNoFees, 2);
            compSum.Material.Total = SysMath.Round(ReportTotals.MaterialNoFees, 2);
        }

        #endregion

        /// <summary>
        /// Walks grp and every later sibling depth first, putting each group's description into the
        /// first free slot: structure at the top, then level, then room for all deeper groups.
        /// hasStruct and hasLevel make each later sibling replace the slot the first sibling filled
        /// instead of falling through to the next one. For example, groups directly under the root
        /// set structure, their children set level, and everything below sets room.
        /// </summary>
        private void AddLineItemsFromGroup([NotNull] GroupingDoc grp, string structure, string level)
        {
            bool hasStruct = false;
            bool hasLevel = false;
            GroupingDoc firstChild = null;

            do
            {
                // continue inside a do-while jumps to the while test, so a skipped group still
                // moves on to its next sibling, but its children are not visited.
                if (!WasAccumed(grp.ID))
                    continue;

                string currentRoom = string.Empty;
                string currentGrp = grp.Desc;

                if (string.IsNullOrEmpty(structure) || hasStruct)
                {
                    structure = currentGrp;
                    hasStruct = true;
                    // An empty group description falls back to SetStructure; if that also returns
                    // empty, structure stays empty and the children take the structure slot again.
                    if (string.IsNullOrEmpty(structure))
                        structure = SetStructure(grp);
                }
                else if (string.IsNullOrEmpty(level) || hasLevel)
                {
                    level = currentGrp;
                    hasLevel = true;
                }
                else
                {
                    currentRoom = currentGrp;
                }
                // Overrides the slots for the labor minimum group. Because they are passed by ref,
                // the override also reaches this group's children and any later siblings that
                // don't set that slot again.
                GetStructLevelRoom(grp.ID, ref structure, ref level, ref currentRoom);                
                AddLineItems(grp, structure, level, currentRoom, grp.ID);

                // Children receive the current structure and level but not the room, so each
                // deeper group takes its room from its own description.
                if (_projAB.LaborMinimumVirtualizor.GetFirstChild(grp, out firstChild) && firstChild != null)
                {                    
                    AddLineItemsFromGroup(firstChild, structure, level);
                }
            }            
            while (_projAB.LaborMinimumVirtualizor.GetNextSibling(grp, out grp));
        }

        /// <summary>
        /// Goes through a group's items in order: items become line items, and notes that are not
        /// reason-code notes become attached or detached notes.
        /// </summary>
        private void AddLineItems(GroupingDoc group, string structure, string level, string room, int grpId)
        {
            ItemsDoc items = group.Items;
            if (!items.Items.Any())
                return;

            TransferItemDoc trItemCntnr = null;
            bool remAddAsNonModItem = false;
            bool repAddAsNonModItem = false;
            bool modifiedItem = false;

            foreach (ItemDoc item in items.Items)
            {
                // Each item is resolved through the LaborMinimumVirtualizor with LinFill; items it
                // can't resolve are skipped.
                if (!_projAB.LaborMinimumVirtualizor.GetTransferItem(item, ItemFlags.LinFill, out trItemCntnr))
                    continue;

                TransferItemDoc trItem = trItemCntnr;

                switch (trItem.Type)
                {
                    case TransferItemType.Item:
                        // IsItemInFilter decides whether the item is included and returns the two
                        // as-non-modified flags that control how "&" items split; modifiedItem is
                        // not read here.
                        if (ProjAmnts.IsItemInFilter(trItemCntnr, out remAddAsNonModItem, out repAddAsNonModItem, out modifiedItem))
                        {
                            bool isSplit = false;
                            // An "&" item is split into separate "-" and "+" line items, each
                            // rebuilt from the estimate by GetFromLinObj. With only
                            // remAddAsNonModItem set, just "-" is added; with only
                            // repAddAsNonModItem set, just "+" is added; otherwise both are added.
                            bool hasRem = trItem.Act == "&";
                            if (hasRem)
                            {
                                if (remAddAsNonModItem || !repAddAsNonModItem)
                                {
                                    isSplit = true;
                                    trItem = TransferItemDoc.Create();
                                    ErrorStatus status = trItem.GetFromLinObj((ProjectDoc) _estData.EstimateDoc, item.ID, "-", ItemFlags.LinFill);
                                    // If a rebuild fails, nothing is added for that activity, but
                                    // isSplit is already true, so the combined item is not added
                                    // either.
                                    if (status == ErrorStatus.Success)
                                    {
                                        var removeItem = trItem;
                                        AddItem(removeItem, structure, level, room, grpId,  GetUnitPrice(item, trItem), "-");
                                    }
                                }
                            }
                            if (hasRem)
                            {
                                if (repAddAsNonModItem || !remAddAsNonModItem)
                                {
                                    isSplit = true;
                                    trItem = TransferItemDoc.Create();
                                    ErrorStatus status = trItem.GetFromLinObj((ProjectDoc) _estData.EstimateDoc, item.ID, "+", ItemFlags.LinFill);
                                    if (status == ErrorStatus.Success)
                                    {
                                        var installItem = trItem;
                                        AddItem(installItem, structure, level, room, grpId, GetUnitPrice(item, trItem),
                                                "+");
                                    }
                                }
                            }
                            // An unsplit item uses the original container and its own activity
                            // code.
                            if (!isSplit)
                            {
                                AddItem(trItemCntnr, structure, level, room, grpId,  GetUnitPrice(item, trItem), trItem.Act);
                            }
                        }
                        break;
                    case TransferItemType.Note:
                        if (item.ItemAutoCreated != ItemAutoCreatedType.REASON_CODE)
                        {
                            // Tokens in the note are converted first, the RTF is then reduced to
                            // plain text, and ExpandNote is applied last with the item.
                            string note = RtfParser.PlainTextFromRtf(_projAB.TokenSerializer.ConvertRtfwTokensToString(trItem.ItemNote.Text, null));
                            string finalNote = _estData.ExpandNote(note, item);
                            if (item.Attached)
                            {
                                // An attached note goes on the last line item appended so far
                                // anywhere in the document, which may belong to an earlier group;
                                // when no line item exists yet, the note is dropped.
                                var lineItem = _doc.LineItemDetail.LineItems.GetLast();
                                if (lineItem != null)
                                {
                                    lineItem.AttachedNotes.Append(new VenAttNoteDoc { DOMCulture = _doc.DOMCulture, Number = item.ID, Note = finalNote, Internal = trItem.ItemNote.InternalNote });
                                }
                            }
                            else
                            {
                                var detNote = new VenDetNoteDoc { Number = item.ID, Note = finalNote };
                                _doc.LineItemDetail.DetachedNotes.Append(detNote);
                            }
                        }
                        break;
                }
            }
        }

        

        /// <summary>
        /// Appends one line item for the given activity; nothing is written when ProjAmounts has no
        /// distributed amounts for the referenced item and act.
        /// </summary>
        private void AddItem(TransferItemDoc trItemContainer, string structure, string level, string room, int grpId, double unitPrice, string act)
        {
            TransferItemDoc trItem = trItemContainer;

            ItemDistributed linActBD = ProjAmnts.ItemDistributedAmounts.GetLinInfo(trItem.RefItemID, act);
            if (linActBD == null)
                return;

            string itemDesc = GetTranslatedItemDesc(trItem.Cat, trItem.Sel, trItem.Desc);
            string expandedDesc;
            // The translated description is expanded with the group, calc, age, deprecation and
            // tags, and the result is passed through translation again for the Description field.
            _estData.ExpandDesc(grpId, itemDesc, trItem.Calc, trItem.Age, trItem.DeprecUse, trItem.Tags, out expandedDesc);

            // This breakdown is built from the container, and its per-type amounts fill the price,
            // hours and tax columns.
            ActivityBreakdown linItemActBD = GetActivityBreakdown(trItemContainer);

            // The unit price goes into Remove only for act "-" and into Replace only for "+"; any
            // other act, such as an unsplit "&", leaves both at 0. Total and OandP come from the
            // distributed amounts.
            VenLineItemDoc lineItem = new VenLineItemDoc
            {
                DOMCulture = _doc.DOMCulture,
                Structure = structure,
                Level = GetTranslatedRoom(level),
                Room = GetTranslatedRoom(room),
                LineNumber = trItem.LineNumber,
                ID = trItem.RefItemID,
                Category = GetTranslatedCat(trItem.Cat),
                Selector = GetTranslatedSel(trItem.Cat, trItem.Sel),
                Activity = GetTranslatedAct(act),
                Description = GetTranslatedItemDesc(trItem.Cat, trItem.Sel, expandedDesc),
                Calculation = GetTranslatedCalc(trItem.Calc),
                Quantity = SysMath.Round(trItem.Qty, 2),
                Unit = GetTranslatedUnit(trItem.Unit),
                UnitPrice = unitPrice,
                OandP = SysMath.Round(linActBD.Addons, 2),
                Remove = act == "-" ? unitPrice : 0,
                Replace = act == "+" ? unitPrice : 0,
                Total = SysMath.Round(linActBD.RCV, 2),
                LaborTotal = GetItemAmount(linItemActBD, ExtPriceType.Labor),
                LaborBase = GetItemAmount(linItemActBD, ExtPriceType.LabBase),
                LaborBurden = GetItemAmount(linItemActBD, ExtPriceType.LabBurden),
                LaborMarkup = GetItemAmount(linItemActBD, ExtPriceType.LabMarkup),
                LaborHours = GetItemLaborHours(linItemActBD),
                Material = GetItemAmount(linItemActBD, ExtPriceType.Material),
                Equipment = GetItemAmount(linItemActBD, ExtPriceType.Equipment),
                MarketCond = GetItemAmount(linItemActBD, ExtPriceType.MarketConditions),
                Assemblies = GetAssemblies(trItemContainer),
            };
            VenLineItemTaxesDoc taxesDoc = GetTaxes(trItem, act, linItemActBD);
            // The Taxes element is set only when at least one tax produced a nonzero amount.
            if (taxesDoc.Count > 0)
            {
                lineItem.Taxes = taxesDoc;
            }

            _doc.LineItemDetail.LineItems.Append(lineItem);
        }

        

        /// <summary>
        /// Only the group whose ID equals LaborMinimumGroupId is changed, to structure "LabMins"
        /// with empty level and room; every other group keeps the values it was given.
        /// </summary>
        private void GetStructLevelRoom(int grpId, ref string structure, ref string level, ref string room)
        {
            if (grpId == _projAB.LaborMinimumVirtualizor.LaborMinimumGroupId)
            {
                structure = "LabMins";
                level = room = "";
            }            
        }

        private string SetStructure(GroupingDoc grp)
        {
            // subStructs arent allowed in Sets
            if (grp == null || grp.GroupSubtreeDepth > 3)
                return string.Empty;

            // For groups with a subtree depth of at most 3, the structure name is the first name
            // in the sketch document.
            return _estData.SketchDocument.GetName(0);
        }        

        /// <summary>
        /// Returns 0 when the item has no summary reference or the summary item can't be found.
        /// Otherwise it returns the transfer item's unit price for the summary item's activity,
        /// passing 2 as the second argument.
        /// </summary>
        private double GetUnitPrice(IItemDoc item, ITransferItemDoc trItem)
        {
            IItemSummaryRefDoc sumRef;
            if (!item.GetSummaryRef(out sumRef))
                return 0;

            SumItemDoc sumItmDoc;
            if (!((ProjectDoc) _estData.EstimateDoc).Get(sumRef.SumRef, out sumItmDoc))
                return 0;
            
            return trItem.GetUnitPrice(sumItmDoc.Act, 2);
        }

        private ActivityBreakdown GetActivityBreakdown(TransferItemDoc trItem)
        {
            var result = new ActivityBreakdown();
            // A new breakdown is made on every call and filled under the current ProjAmounts
            // settings, so it reflects the transfer item passed in.
            result.FillFromTransferItem(ProjAmnts.Settings, trItem);
            return result;
        }

        // returns the extended amount of the specified ext price type for then given line item.
        private double GetItemAmount(ActivityBreakdown linActBD, ExtPriceType extPriceType)
        {
            // Sums RCV values of one price type over the breakdown, then rounds to two places; the
            // piece-rounding option follows IsDefect28ResetRepriceFlagSet.
            var values = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = extPriceType,
                roundPiecesInAcvCalculation = ((ProjectDoc) _estData.EstimateDoc).IsDefect28ResetRepriceFlagSet()
            };
            return SysMath.Round(linActBD.CalculateSum(values), 2);
        }

        // returns the extended amount of the tax at the given tax number for then given line item.
        private double GetItemTaxAmount(ActivityBreakdown linActBD, int taxNum)
        {
            // Same as GetItemAmount, but limited to the total of the tax at taxNum, the 0-based
            // position that GetTaxes passes in.
            var values = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Taxes,
                eptType = ExtPriceTaxType.Total,
                taxNum = taxNum,
                roundPiecesInAcvCalculation = ((ProjectDoc) _estData.EstimateDoc).IsDefect28ResetRepriceFlagSet()
            };
            return SysMath.Round(linActBD.CalculateSum(values), 2);
        }

        // returns the labor hours for the given line item.
        private double GetItemLaborHours(ActivityBreakdown linActBD)
        {
            // Hours are collected into a LaborComponentList and summed there, instead of through
            // CalculateSum.
            var values = new ActBDCalcSumValues
            {
                vType = ValueType.Hours
            };
            var hours = new LaborComponentList();
            linActBD.AccumLabCompList(values, hours);
            return SysMath.Round(hours.CalculateLabCompHrs(), 2);
        }

        /// <summary>
        /// A group counts only if ProjAmounts lists it. With SuppressEmptyGrps off, every listed
        /// group counts; otherwise its room or group item count must be nonzero, tested with
        /// CompareDoubles.
        /// </summary>
        private bool WasAccumed(int grpID)
        {
            GroupInfo groupInfo = ProjAmnts.GroupList[grpID];
            if (groupInfo == null)
                return false;

            return !ProjAmnts.Settings.SuppressEmptyGrps || SysMath.CompareDoubles(groupInfo.RoomTotals.ItemCount.GetTotal(), 0) != 0
                 || SysMath.CompareDoubles(groupInfo.GroupTotals.ItemCount.GetTotal(), 0) != 0;
        }
        #region Component

        /// <summary>
        /// Quantity and total are rounded to 2 places and unit price to 3; code and description are
        /// translated together with the component's division.
        /// </summary>
        private VenCompDoc GetCompDoc(ComponentInfo compInfo, IComponentDoc comp)
        {
            string code = comp.Code;
            string desc = comp.Desc;
            double qty = SysMath.Round(compInfo.GetQty(true, true, false), 2);
            string unit = comp.Unit;
            double amt = SysMath.Round(compInfo.ExtendedAmount, 2);
            double unitPrice = SysMath.Round(comp.GetComponentUnitPrice(), 3);
            return new VenCompDoc
            {
                DOMCulture = _doc.DOMCulture,
                Code = GetTranslatedCmpCode(comp.GetDiv(), code),
                Desc = GetTranslatedCmpDesc(comp.GetDiv(), code, desc),
                Quantity = qty,
                Unit = GetTranslatedUnit(unit),
                UnitPrice = unitPrice,
                Total = amt
            };
        }

        /// <summary>
        /// Ordinal, case-insensitive comparison of the translated codes, as the other sorts use.
        /// </summary>
        private static int SortCompDocs(VenCompDoc comp1, VenCompDoc comp2)
        {

            return string.Compare(comp1.Code, comp2.Code, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Category

        private VenCatDoc GetCatDoc(string code, string desc, TradeSummaryByOP op, TradeSummaryByOP nop)
        {
            // The OP and NonOP RCV for the raw code are added before rounding; the code is
            // translated only for display.
            double rcv = op.GetCatInfo(code).RowInfo.RCV + nop.GetCatInfo(code).RowInfo.RCV;
            var catDoc = new VenCatDoc
                {
                    DOMCulture = _doc.DOMCulture,
                    Total = SysMath.Round(rcv, 2),
                    Code = GetTranslatedCat(code),
                    Desc = GetTranslatedCatDesc(code, desc)
                };
            return catDoc;
        }
        #endregion

        #region LineItems        

        /// <summary>
        /// Lists the assemblies for the container's current activity. An activity that isn't found
        /// gives an empty element, and assemblies without a component are skipped.
        /// </summary>
        private VenLineItemAssembliesDoc GetAssemblies(TransferItemDoc trItemContainer)
        {
            TransferItemDoc trItem = trItemContainer;
            ITransferItemActivityDoc actDoc = trItem.ItemActivities.GetByActivity(trItem.Act);
            if (actDoc == null)
            {
                return new VenLineItemAssembliesDoc();
            }

            ITransferItemAssembliesDoc asmDocs = actDoc.ItemAssemblies;
            var assemblies = new VenLineItemAssembliesDoc();
            foreach (ITransferItemAssemblyDoc asmDoc in asmDocs.Items)
            {
                ITransferComponentDoc comp = ((TransferItemAssemblyDoc)asmDoc).Component;
                if (comp == null)
                {
                    continue;
                }
                ITransferSupportingEventBaseDoc sup = ((TransferItemAssemblyDoc)asmDoc).SuppEvent;
                // The division string selects the translated assembly type, while code and
                // description are translated with the component's division.
                string div = DivType.GetDivString(comp.GetDiv());
                var assembly = new VenLineItemAssemblyDoc
                    {
                        DOMCulture = _doc.DOMCulture,
                        Type = GetTranslatedDivType(div),
                        Code = GetTranslatedCmpCode(comp.GetDiv(), comp.Code),
                        Desc = GetTranslatedCmpDesc(comp.GetDiv(), comp.Code, comp.Desc),
                        Yield = asmDoc.DirectYield
                    };
                // A supporting-event code and percent are added only when the assembly has a
                // supporting event.
                if (sup != null)
                {                    
                    assembly.SupEvCode = GetTranslatedSptCode(((TransferSupportingEventDoc)sup).Div, sup.Code);
                    assembly.SupEvPercent = sup.Rate;
                }
                assemblies.Append(assembly);
            }
            return assemblies;
        }

        

        
        /// <summary>
        /// For each estimate tax, in list order, the item's amount is included only when the item
        /// is taxable for this act and the rounded amount is not zero.
        /// </summary>
        private VenLineItemTaxesDoc GetTaxes(ITransferItemDoc trItem, string act, ActivityBreakdown linActBD)
        {
            SalesTaxesDoc taxes = ((ProjectDoc) _estData.EstimateDoc).Prm.SalesTaxes;
            
            if (!taxes.Items.Any())
                return new VenLineItemTaxesDoc();

            var linItemTaxes = new VenLineItemTaxesDoc();

            // Starts at -1 because it is incremented at the top of each pass, which gives 0 for
            // the first tax.
            int taxIndex = -1;
            bool itemTaxable = false;

            foreach (ISalesTaxDoc t in taxes.Items)
            {
                taxIndex++;
                double total = 0;
                // total is both the input and the out argument and starts at 0; only the returned
                // flag is used here, together with the act and the remove category code.
                bool isTaxable = trItem.IsTaxableForSalesTaxIncludeAmt(t, true, false, out itemTaxable, total, out total, act, Core.Data.Act.CategoryForRemove);
                if (isTaxable)
                {
                    double amount = GetItemTaxAmount(linActBD, taxIndex);
                    if (SysMath.CompareDoubles(amount, 0) != 0)
                    {
                        var tax = new VenLineItemTaxDoc
                        {
                            DOMCulture = _doc.DOMCulture,
                            Name = GetTranslatedTax(t.Type),
                            Amount = amount
                        };
                        linItemTaxes.Append(tax);
                    }
                }
            }
            return linItemTaxes;
        }

        #endregion LineItems
        #endregion

        #region Translations

        /// <summary>
        /// Room and level descriptions both go through GrpDescToDisplay; this helper and the ones
        /// below return their input unchanged when Translator is null.
        /// </summary>
        private string GetTranslatedRoom(string room)
        {
            return Translator != null ? Translator.GrpDescToDisplay(room) : room;
        }

        private string GetTranslatedCat(string cat)
        {
            return Translator != null
                       ? Translator.CatCodeToDisplay(cat)
                       : cat;
        }

        private string GetTranslatedCatDesc(string cat, string desc)
        {
            return Translator != null
                       ? Translator.CatDescToDisplay(cat, desc)
                       : desc;
        }

        private string GetTranslatedSel(string cat, string sel)
        {
            return Translator != null
                       ? Translator.SelCodeToDisplay(cat, sel)
                       : sel;
        }

        private string GetTranslatedAct(string act)
        {
            return Translator != null ? Translator.ActCodeToDisplay(act) : act;
        }

        private string GetTranslatedItemDesc(string cat, string sel, string desc)
        {
            return Translator != null
                       ? Translator.ItemDescToDisplay(cat, sel, desc)
                       : desc;
        }

        private string GetTranslatedCalc(string calc)
        {
            return Translator != null ? Translator.CalcToDisplay(calc) : calc;
        }

        private string GetTranslatedUnit(string unit)
        {

            return Translator != null ? Translator.UnitCodeToDisplay(unit) : unit;
        }

        private string GetTranslatedCmpCode(string div, string cmp)
        {
            return Translator != null ? Translator.CmpCodeToDisplay(div, cmp) : cmp;
        }
        private string GetTranslatedCmpDesc(string div, string cmp, string desc)
        {
            return Translator != null ? Translator.CmpDescToDisplay(div, cmp, desc) : desc;
        }
        /// <summary>
        /// Supporting-event codes go through SptCodeFromDisplay with the event's division.
        /// </summary>
        private string GetTranslatedSptCode(string div, string spt)
        {
            return Translator != null
                       ? Translator.SptCodeFromDisplay(div, spt)
                       : spt;
        }
        private string GetTranslatedDivType(string div)
        {
            return Translator != null ? Translator.DivTypeToDisplay(div) : div;
        }

        private string GetTranslatedTax(string tax)
        {
            return Translator != null ? Translator.SalesTaxDescToDisplay(tax) : tax;
        }



        /// <summary>
        /// Fee descriptions go through AdditionalChargesDescToDisplay.
        /// </summary>
        private string GetTranslatedFee(string fee)
        {
            return Translator != null ? Translator.AdditionalChargesDescToDisplay(fee) : fee;
        }
#endregion

    }

}
