using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using PLDoc = Ixrerio.Data.PLDoc;
using Core.Sys;

namespace Ixrerio.Busi.EDPL
{
    public partial class EDPL : CSEDPLExchange
    {
        #region Protected/Private Methods

#if false // Out: no caller; written against another version: EstData.LI (lookup service, translator), TransferItemDoc.GetItemActivityType/
          // GetLinAuditString, ItemActivityType and Core.Data.Res's EDPL_DESC_CHANGED_* formatters, which no part holds.
        public void PrepLinAuditNotes([NotNull]TransferItemDoc oldTrItem, [NotNull]TransferItemDoc newTrItem)
        {
            ItemActivityType itemActivityType = oldTrItem.GetItemActivityType(oldTrItem.Act);
            string sLinAudit = oldTrItem.GetLinAuditString(itemActivityType);
            string sLinDesc;

            // Category, selection and activity are exclusive, so only the first of these changes
            // to be found is recorded. All later checks are made independently of one another.
            if (oldTrItem.Cat != newTrItem.Cat)
            {
                #region Category Change

                string eitherIfNull;
                // Without a price list, the old category is displayed using the project lookup
                // only. With one, the price list's lookup is also passed in.
                if (this.PL == null)
                {
                    eitherIfNull = ED.LI.LookupService.CatCodeToDisplay(oldTrItem.Cat);
                }
                else
                {
                    eitherIfNull = ED.LI.LookupService.CatCodeToDisplay(oldTrItem.Cat, this.PL.LI.LookupService);
                }
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_CAT(oldTrItem.Cat, newTrItem.Cat, ED.LI.Translator, eitherIfNull, this.PL != null ? this.PL.LI.Translator : null);
                ED.ProjectAuditTrail(AuditType.LineItemCategoryChanged, sLinAudit, sLinDesc);
                #endregion
            }
            else if (oldTrItem.Sel != newTrItem.Sel)
            {
                #region Selection Change

                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_SEL(oldTrItem.Sel, newTrItem.Sel);
                ED.ProjectAuditTrail(AuditType.LineItemSelectionChanged, sLinAudit, sLinDesc);
                #endregion
            }
            else if (oldTrItem.Act != newTrItem.Act)
            {
                #region Activity Change

                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_ACT(oldTrItem.Act, newTrItem.Act);
                ED.ProjectAuditTrail(AuditType.LineItemActivityChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.Desc != newTrItem.Desc)
            {
                #region Description Change

                // The audit string is rebuilt from the same old item and activity type before the
                // description entry is written.
                sLinAudit = oldTrItem.GetLinAuditString(itemActivityType);
                sLinDesc = Core.Data.Res.RS.EDPL_SCOPE_OF_WORK;
                ED.ProjectAuditTrail(AuditType.LineItemSOWChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (SysMath.CompareDoubles(oldTrItem.Qty, newTrItem.Qty) != 0)
            {
                #region Quantity Change

                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_QTY(oldTrItem.Qty, newTrItem.Qty);
                ED.ProjectAuditTrail(AuditType.LineItemQtyChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.Unit != newTrItem.Unit)
            {
                #region Unit Change

                string eitherIfNull;
                if (this.PL == null)
                {
                    eitherIfNull = ED.LI.LookupService.UnitCodeToDisplay(oldTrItem.Unit, oldTrItem.Qty);
                }
                else
                {
                    eitherIfNull = ED.LI.LookupService.UnitCodeToDisplay(oldTrItem.Unit, oldTrItem.Qty, this.PL.LI.LookupService);
                }
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_UNIT(oldTrItem.Unit, newTrItem.Unit, ED.LI.Translator, eitherIfNull, this.PL != null ? this.PL.LI.Translator : null);
                ED.ProjectAuditTrail(AuditType.LineItemUnitChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (SysMath.CompareDoubles(oldTrItem.Deprec, newTrItem.Deprec) != 0)
            {
                #region Depreciation Change

                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_DEPR(oldTrItem.Deprec, newTrItem.Deprec);
                ED.ProjectAuditTrail(AuditType.LineItemDepreciationChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.Recoverable != newTrItem.Recoverable)
            {
                #region Recoverable Change

                var recoverString = ED.LI.LookupService.GlossaryTermToDisplay(newTrItem.Recoverable ? "recoverable_c" : "nonrecoverable_c");
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_DEPR_TYPE(recoverString);
                ED.ProjectAuditTrail(AuditType.LineItemRecoverChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.OPable != newTrItem.OPable)
            {
                #region OP Change

                var oppableString = ED.LI.LookupService.GlossaryTermToDisplay(newTrItem.OPable ? "may_be_o_p_c" : "do_not_o_p_c");
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_OP(oppableString);
                ED.ProjectAuditTrail(AuditType.LineItemOpChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.Taxable != newTrItem.Taxable)
            {
                #region Taxable Change

                var taxableString = ED.LI.LookupService.GlossaryTermToDisplay(newTrItem.Taxable ? "taxable_c" : "exempt_c");
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_TAX(taxableString);
                ED.ProjectAuditTrail(AuditType.LineItemTaxableChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.Homeowner != newTrItem.Homeowner)
            {
                #region PerformedBy Change

                var performBy = ED.LI.LookupService.GlossaryTermToDisplay(newTrItem.Homeowner ? "homeowner_p" : "contractor_p");
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_PERF_BY(performBy);
                ED.ProjectAuditTrail(AuditType.LineItemPerformerChanged, sLinAudit, sLinDesc);
                #endregion
            }

            if (oldTrItem.CreditItem != newTrItem.CreditItem)
            {
                #region CreditItem Change

                var creditItemString = ED.LI.LookupService.GlossaryTermToDisplay(newTrItem.CreditItem ? "this_is_a_credit_i_c" : "this_is_a_line_i_c");
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_ITEM_TYPE(creditItemString);
                ED.ProjectAuditTrail(AuditType.LineItemCreditItemChanged, sLinAudit, sLinDesc);
                #endregion
            }

            // Coverage and sub-coverage are compared after both are resolved to IDs, so the same
            // coverage written in different forms is not recorded as a change.
            int oldCovID, oldSubCovID;
            ED.ResolveCoverageIDs(oldTrItem, false, out oldCovID, out oldSubCovID);
            int newCovID, newSubCovID;
            ED.ResolveCoverageIDs(newTrItem, false, out newCovID, out newSubCovID);
            if (oldCovID != newCovID)
            {
                #region Coverage Change

                var newCovName = ED.GetCovNameFromID(newCovID);
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_COVERAGE(newCovName);
                ED.ProjectAuditTrail(AuditType.LineItemCoverageChanged, sLinAudit, sLinDesc);
                #endregion
            }

            // A sub-coverage change is logged under the same audit type as a coverage change,
            // named by the new coverage and sub-coverage IDs.
            if (oldSubCovID != newSubCovID)
            {
                #region SubCov Change

                var newSubCovName = ED.GetSubCovName(newCovID, newSubCovID);
                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_COVERAGE(newSubCovName);
                ED.ProjectAuditTrail(AuditType.LineItemCoverageChanged, sLinAudit, sLinDesc);
                #endregion
            }

            #region Price Notes

            // Both sides use the project's unit-price decimal places, so rounding differences of
            // the same size are not reported as changes.
            var ppBefore = ED.QuickLookup.UnitPriceDecPlaces;
            string priceNoteBefore;
            oldTrItem.GetUnitPrice(itemActivityType, out priceNoteBefore, ppBefore);
            string priceNoteAfter;
            newTrItem.GetUnitPrice(itemActivityType, out priceNoteAfter, ppBefore);
            // A change in price note is logged as either a removal (when the new note is empty) or
            // an addition. In both cases the method returns without checking the unit price.
            if (priceNoteBefore != priceNoteAfter)
            {
                if (priceNoteAfter.Length == 0)
                {
                    sLinDesc = Core.Data.Res.RS.EDPL_PRC_NOTE_REMOVED(priceNoteBefore);
                    ED.ProjectAuditTrail(AuditType.LineItemPriceNoteRemoved, sLinAudit, sLinDesc);
                }
                else
                {
                    sLinDesc = Core.Data.Res.RS.EDPL_PRC_NOTE_ADDED(priceNoteAfter);
                    ED.ProjectAuditTrail(AuditType.LineItemPriceNoteAdded, sLinAudit, sLinDesc);
                }
                return;
            }
            #endregion

            #region Unit Price Change

            double unitPriceBefore, unitPriceAfter;
            if (oldTrItem.Act != newTrItem.Act)
            {
                unitPriceBefore = newTrItem.GetUnitPrice(itemActivityType, ppBefore);
                unitPriceAfter = newTrItem.GetUnitPrice(itemActivityType, ppBefore);
            }
            else if (oldTrItem.Qty != newTrItem.Qty)
            {
                unitPriceBefore = oldTrItem.GetExtendedPrice(oldTrItem.Act, newTrItem.Qty, ppBefore);
                unitPriceAfter = newTrItem.GetExtendedPrice(itemActivityType, newTrItem.Qty, ppBefore);
            }
            else
            {
                unitPriceBefore = oldTrItem.GetExtendedPrice(itemActivityType, oldTrItem.Qty, ppBefore);
                unitPriceAfter = newTrItem.GetExtendedPrice(itemActivityType, newTrItem.Qty, ppBefore);
            }

            // Prices are compared with CompareDoubles and shown with the project's decimal places.
            if (SysMath.CompareDoubles(unitPriceBefore, unitPriceAfter) != 0)
            {
                var before = unitPriceBefore.FormatNumber(ppBefore);
                var after = unitPriceAfter.FormatNumber(ppBefore);

                sLinDesc = Core.Data.Res.RS.EDPL_DESC_CHANGED_UNIT_PRC(before, after);
                ED.ProjectAuditTrail(AuditType.LineItemUnitPriceChanged, sLinAudit, sLinDesc);
                #endregion
            }
        }
#endif

        /// <summary>
        /// Sets the language to be used by this object.
        /// </summary>
        /// <param name="culture">1 Based culture ID</param>
        public void SetCulture(string culture)
        {
            _estData.SetCulture(culture);
            // The valid categories cache is reset, because category display text depends on the
            // culture.
            ResetValidCategoriesCache();
        }

        public Translator Translator
        {
            get { return _estData.Translator; }
        }

        /// <summary>
        /// BSC comps are cached so that we don't need to look it up every time we want to
        /// check a comp id against them.
        /// </summary>
        private List<int> BSCCompIDs
        {
            get
            {
                if (_bscCompIDs == null)
                {
                    ResetBSCComps();
                }

                return _bscCompIDs;
            }
        }

        private void ResetBSCComps()
        {
            _bscCompIDs = new List<int>();
            var bscs = ED.GetBSCList(true);
            foreach (var bsc in bscs)
            {
                _bscCompIDs.Add(bsc.ID);
            }
        }

        #endregion

        #region Partial/Override Methods

        /// <summary>
        /// This method translates the Code and stored Desc strings for the supplied object into a
        /// String that can be presented in the UI.
        /// </summary>
        /// <param name="adjData"></param>
        /// <returns></returns>
        public string GetDisplayDescForPriceAdjustment([NotNull]PriceAdjustmentData adjData)
        {
            // A labor description is looked up first in the project components, then in the price
            // list, and only falls back to the raw code after that. Category and SubContractor use
            // the same order with categories. Any other type gives an empty string.
            switch (adjData.Type)
            {
                case PriceAdjustmentType.LaborComponent:
                    ComponentDoc cmp;
                    if (ED.Components.ContractorLabComponents.GetFirstFromCode(adjData.Code, out cmp))
                    {
                        // This is a component from this project.
                        return Translator.CmpDescToDisplay("L", adjData.Code, cmp.Desc);
                    }
                    PLDoc.LaborComponentDoc labCmp;
                    if (PL != null && PL.GetLaborComponent(adjData.Code, out labCmp))
                    {
                        return Translator.CmpDescToDisplay("L", adjData.Code, labCmp.Desc);
                    }
                    return Translator.CmpCodeToDisplay("L", adjData.Code);
                case PriceAdjustmentType.MaterialCategory:
                case PriceAdjustmentType.SubcontractorCategory:
                    CategoryDoc catDoc;
                    if (ED.Categories.Get(adjData.Code, out catDoc))
                    {
                        // This is a Category from this project
                        return Translator.CatDescToDisplay(adjData.Code, catDoc.Desc);
                    }

                    PLDoc.CategoryDoc plCatDoc;
                    if (PL != null && PL.PLDoc.Categories.Get(adjData.Code, out plCatDoc))
                    {
                        // This is a Category from the first PriceList of this estimate
                        return Translator.CatDescToDisplay(adjData.Code, plCatDoc.Desc);
                    }

                    return Translator.CatCodeToDisplay(adjData.Code);
            }
            return "";
        }

        public PriceAdjustmentsData GetAdjustments()
        {
            // Clearing the BSC ID cache makes it be rebuilt from the current BSC list on the first
            // lookup during this pass.
            _bscCompIDs = null;
            // The cached adjustments object is reused and its amounts are reset, not replaced. Any
            // entries and user percents it already holds are kept.
            PriceAdjustmentsData results = ED.PriceAdjustmentsCache;
            results.ResetAmounts();

            FillLaborComponentAdjustments(results);
            FillItemAdjustments(results);

            return results;
        }

        private void FillLaborComponentAdjustments([NotNull]PriceAdjustmentsData adjustments)
        {
            var labComps = ED.Components.ContractorLabComponents;
            ComponentDoc labComp;
            if (labComps.GetFirst(out labComp))
            {
                // One transfer-item cache is shared across all components in this pass, so items
                // used by several components are built only once.
                var transferItemCache = new Dictionary<int, TransferItemDoc>();
                do
                {
                    PriceAdjustmentData pad = adjustments.Get(PriceAdjustmentType.LaborComponent, labComp.Code);
                    if (pad == null)
                    {
                        pad = new PriceAdjustmentData(PriceAdjustmentType.LaborComponent, labComp.Code);
                        adjustments.Add(pad);
                    }

                    double qty;
                    var actual = GetActualFromLaborComponent(labComp, transferItemCache, out qty);
                    pad.ActualAmount += actual;

                    PLDoc.LaborComponentDoc labPlCmpDoc;
                    if (PL != null && PL.GetLaborComponent(labComp.Code, out labPlCmpDoc))
                    {
                        // The price-list amount reuses the project quantity but takes base and
                        // markup from the price list. A clone is used so the project component
                        // itself stays unchanged.
                        ComponentDoc cloned = new ComponentDoc(labComp);
                        cloned.Base = labPlCmpDoc.LabBase;
                        cloned.LabMarkup = labPlCmpDoc.LabMarkup;
                        double pl = Ixrerio.Busi.Monetary.Calculate.ExtendedCost(EstData.GetComponentUnitPrice(cloned),qty, 2);
                        pad.PriceListAmount += pl;
                    }

                } while (labComps.GetNext(ref labComp));
            }

            // Price-list labor components that are not used in this project are added with zero
            // amounts so they can still be shown and adjusted.
            if (PL != null)
            {
                // Next add PL labor comps not also in this proj
                var plCmps = PL.PLDoc.Components.LaborComponents;
                PLDoc.LaborComponentDoc plLabComp;
                if (plCmps.GetFirst(out plLabComp))
                {
                    do
                    {
                        PriceAdjustmentData pad = adjustments.Get(PriceAdjustmentType.LaborComponent, plLabComp.Code);
                        if (pad == null)
                        {
                            pad = new PriceAdjustmentData(PriceAdjustmentType.LaborComponent, plLabComp.Code);
                            adjustments.Add(pad);
                        }
                    }
                    while (plCmps.GetNext(ref plLabComp));
                }
            }
        }

        private double GetActualFromLaborComponent([NotNull]ComponentDoc labCmp,
                                                        Dictionary<int, TransferItemDoc> transferItemCache,
                                                        out double qty)
        {
            qty = ED.GetTotalComponentQtyAsUsedInProjAccum(labCmp.ID, null, transferItemCache);
            // BSC components add their own BscQty on top of the quantity used in items.
            if (BSCCompIDs.Contains(labCmp.ID))
            {
                qty += labCmp.BscQty;
            }
            double burden = EstData.GetLaborBurden(labCmp);

            double unitCost = Ixrerio.Busi.Monetary.Calculate.Lab(labCmp.Base, labCmp.LabMarkup, burden);
            // The actual amount is rounded to 2 decimal places. For example, a unit cost of 12.345
            // at a quantity of 3 gives 37.04 if the rounding is to nearest.
            double actual = Ixrerio.Busi.Monetary.Calculate.ExtendedCost(unitCost, qty, 2);
            return actual;
        }

        private void RecalcCurrentForLaborComponent([NotNull]PriceAdjustmentData adj)
        {
            var transferItemCache = new Dictionary<int, TransferItemDoc>();
            adj.ActualAmount = 0;
            var labComps = ED.Components.ContractorLabComponents;
            ComponentDoc labComp;
            if (labComps.GetFirst(out labComp))
            {
                do
                {
                    if (labComp.Code == adj.Code)
                    {
                        double qty;
                        var actual = GetActualFromLaborComponent(labComp,
                                                                 transferItemCache,
                                                                 out qty);
                        adj.ActualAmount += actual;
                    }
                }
                while (labComps.GetNext(ref labComp));
            }
        }

        private void FillItemAdjustments([NotNull]PriceAdjustmentsData adjustments)
        {
            ItemDoc item;
            if (ED.GetFirstItemForSum(0, out item))
            {
                do
                {
                    var trItem = TransferItemDoc.Create();
                    trItem.GetFromLinObj(ED, item);

                    TransferItemDoc plTrItem = null;
                    if (PL != null)
                    {
                        #region Build PL TrItem
                        plTrItem = TransferItemDoc.Create();
                        PLDoc.ComponentDoc plComp;
                        TransferComponentDoc trCmpDoc;

                        if (trItem.FromComponent)
                        {
                            // An item made from a component is looked up in the price list by the
                            // division and code of its first assembly's component. Other items are
                            // looked up by category, selection and activity.
                            trCmpDoc = trItem.ItemActivities[0].ItemAssemblies[0].Component;
                            if (PL.GetComponent(trCmpDoc.Div, trCmpDoc.Code, out plComp))
                            {
                                if (plTrItem.GetFromComponent(ED.Xm8State,
                                    ED, PL,0,
                                    plComp,
                                    ItemFlags.DivPrices | ItemFlags.CatData | ItemFlags.Attributes,
                                     ED.IsTAM) != ErrorStatus.Success)
                                {
                                    // If the price-list item cannot be built, plTrItem is set to
                                    // null. The item then gets no price-list amount and falls to
                                    // SubContractor or CustomCategory.
                                    plTrItem = null;
                                }
                            }
                        }
                        else
                        {
                            if (plTrItem.GetFromPriceList(PL,
                                                          trItem.Cat,
                                                          trItem.Sel,
                                                          trItem.Act,
                                                          ItemFlags.DivPrices | ItemFlags.CatData | ItemFlags.Attributes,
                                                          ED.Prm.LaborEfficienciesTypeValue) != ErrorStatus.Success)
                            {
                                plTrItem = null;
                            }
                        }
                        #endregion
                    }

                    TransferItemActivityDoc trItemAct;
                    // The "&" activity is split into its "+" and "-" parts, and each is totalled
                    // on its own. This lets the "-" part land in DMO.
                    if (trItem.Act == "&")
                    {
                        if (trItem.ItemActivities.Get("+", out trItemAct))
                        {
                            FillItemActAdjustment(adjustments, trItem, trItemAct, plTrItem);
                        }
                        if (trItem.ItemActivities.Get("-", out trItemAct))
                        {
                            FillItemActAdjustment(adjustments, trItem, trItemAct, plTrItem);
                        }
                    }
                    else
                    {
                        if (trItem.ItemActivities.Get(trItem.Act, out trItemAct))
                        {
                            FillItemActAdjustment(adjustments, trItem, trItemAct, plTrItem);
                        }
                    }
                } while (ED.GetNextItemForSum(0, item, out item));
            }

            // Every price-list category gets both a Category and a SubContractor entry, even with
            // no amounts, so that the user can target any of them.
            if (PL != null)
            {
                // add PL cats not also in this proj
                var plCats = PL.PLDoc.Categories;
                PLDoc.CategoryDoc plCat;
                if (plCats.GetFirst(out plCat))
                {
                    do
                    {
                        PriceAdjustmentData pad = adjustments.Get(PriceAdjustmentType.MaterialCategory, plCat.Code);
                        if (pad == null)
                        {
                            pad = new PriceAdjustmentData(PriceAdjustmentType.MaterialCategory, plCat.Code);
                            adjustments.Add(pad);
                        }

                        pad = adjustments.Get(PriceAdjustmentType.SubcontractorCategory, plCat.Code);
                        if (pad == null)
                        {
                            pad = new PriceAdjustmentData(PriceAdjustmentType.SubcontractorCategory, plCat.Code);
                            adjustments.Add(pad);
                        }

                    } while (plCats.GetNext(ref plCat));
                }
            }
        }

        private void FillItemActAdjustment([NotNull]PriceAdjustmentsData adjustments,
                                           [NotNull]TransferItemDoc projTrItem,
                                           [NotNull]TransferItemActivityDoc projItemAct,
                                           TransferItemDoc plTrItem)
        {
            // Remove activities ("-") are always totalled under the DMO category, whatever the
            // item's own category is. ProcessItemAdjustment relies on the same rule when it picks
            // the "-" activity for DMO.
            string cat = projItemAct.Act == "-" ? "DMO" : projTrItem.Cat;
            TransferItemActivityDoc actPlItemAct = null;
            if (plTrItem != null)
            {
                plTrItem.ItemActivities.Get(projItemAct.Act, out actPlItemAct);
            }
            // An item counts as Category only when a matching price-list item could be built.
            // Otherwise it is a SubContractor or CustomCategory total. That type decides how
            // ProcessItemAdjustment walks the item's activities.
            PriceAdjustmentType padType;
            if (plTrItem != null)
                padType = PriceAdjustmentType.MaterialCategory;
            else
            {
                padType = projTrItem.SubContractor ? PriceAdjustmentType.SubcontractorCategory : PriceAdjustmentType.MiscItems;
            }
            var pad = adjustments.Get(padType, cat);
            if (pad == null)
            {
                pad = new PriceAdjustmentData(padType, cat);
                adjustments.Add(pad);
            }

            double qty = projTrItem.Qty;
            bool credit = projTrItem.CreditItem;
            bool homeowner = projTrItem.Homeowner;
            // Labor base, markup and burden are set to zero before the price is taken, so labor is
            // not counted twice. Labor is already totalled per labor component in
            // FillLaborComponentAdjustments.
            RemoveLaborFromTrItemAct(projItemAct);
            var actual = projItemAct.GetExtendedPrice(qty, true, homeowner, credit, ED.QuickLookup.UnitPriceDecPlaces);
            pad.ActualAmount += actual;

            if (actPlItemAct != null)
            {
                // The same labor removal is applied to the price-list side so both amounts compare
                // like with like. The project quantity and the project's credit and homeowner
                // flags are used for both sides.
                RemoveLaborFromTrItemAct(actPlItemAct);
                var pl = actPlItemAct.GetExtendedPrice(qty, true, homeowner, credit, ED.QuickLookup.UnitPriceDecPlaces);
                pad.PriceListAmount += pl;
            }
        }

        private static void RemoveLaborFromTrItemAct([NotNull]TransferItemActivityDoc itemAct)
        {
            bool hasMaterial;
            bool hasEquipment;
            bool hasLabor;
            itemAct.ComponentTypesUsed(out hasLabor, out hasMaterial, out hasEquipment);
            if (hasLabor)
            {
                // Only labor fields are cleared. Material and equipment stay in the price.
                itemAct.LabBase = 0;
                itemAct.LabMarkup = 0;
                itemAct.LabBurden = 0;
            }
        }

        public void ProcessAdjustments()
        {
            var adjs = ED.PriceAdjustmentsCache;

            var adjsDoc = ED.PriceAdjustments;

            var count = adjs.Count;
            // User percents are saved to the project document first, for every entry, including
            // entries that have no desired amount.
            for (int i = 0; i < count; i++)
            {
                var adj = adjs[i];
                PriceAdjustmentDoc doc;
                if (adjsDoc.Get(adj.Type, adj.Code, out doc))
                {
                    doc.UserPercent = adj.UserPercent;
                }
                else
                {
                    doc = new PriceAdjustmentDoc
                              {
                                  Type = adj.Type,
                                  Code = adj.Code,
                                  UserPercent = adj.UserPercent
                              };
                    adjsDoc.Add(doc);
                }
            }

            for (int i = 0; i < count; i++)
            {
                var adj = adjs[i];
                // Only entries with a non-zero DesiredAmount are processed. The amount is cleared
                // afterwards, so running this again does not apply the same adjustment a second
                // time.
                if (SysMath.CompareDoubles(adj.DesiredAmount, 0) != 0)
                {
                    if (adj.Type == PriceAdjustmentType.LaborComponent)
                    {
                        ProcessLaborComponentAdjustment(adj);
                    }
                    else // Category, or Subcon
                    {
                        ProcessItemAdjustment(adj);
                    }

                    // A user percent that was typed in directly is kept. Otherwise it follows the
                    // percent that the processing produced.
                    if (!adj.UserPercentDirectlyModified)
                    {
                        adj.UserPercent = adj.CalculatedPercent;
                    }

                    adj.DesiredAmount = 0;
                }
            }
        }

        private bool CollapseLaborComponentsForAdjustment(string code)
        {
            // combine all labor comps that say the same thing into the first one as there are more than 1 and
            // we cannot calculate what it should be before we do this.
            bool ret = false;

            var labCmps = ED.Components.ContractorLabComponents;
            ComponentDoc labCmp, next;
            // The first component with this code is taken again on every pass, because
            // ModifyComponent changes the collection. The loop ends once the first match is no
            // longer followed by another component with the same code. The return value is true if
            // at least one merge happened.
            while (true)
            {
                labCmps.GetFirstFromCode(code, out labCmp);
                if (labCmps.GetNext(labCmp, out next) && next.Code == code)
                {
                    var cloned = new ComponentDoc(labCmp);
                    // The ID of the second component is passed as the one to modify, and the first
                    // component's data is given for it.
                    var askingDiv = next.ID;

                    ModifyComponent(askingDiv, cloned, null);

                    ret = true;
                }
                else
                {
                    break;
                }
            }

            return ret;
        }

        private void ProcessLaborComponentAdjustment([NotNull]PriceAdjustmentData adj)
        {
            // combine all labor comps that say the same thing into the first one as there are more than 1 and
            // we cannot calculate what it should be before we do this.
            if (CollapseLaborComponentsForAdjustment(adj.Code))
            {
                RecalcCurrentForLaborComponent(adj);
            }

            ProcessLaborComponentAdjustmentInner(adj);
            // recalc DesiredAmount, DesiredPercent
            RecalcCurrentForLaborComponent(adj);

            // The labor component loop below searches by steps of 0.01 in LabMarkup for the value
            // that brings the remaining DesiredPercent closest to zero. The starting point is the
            // markup that the direct calculation above produced. Only the absolute value of the
            // gap is compared, so an overshoot and an undershoot of the same size count as equal.
            double bestPercent = Math.Abs(adj.DesiredPercent);
            var labCmps = ED.Components.ContractorLabComponents;
            ComponentDoc labCmp;
            labCmps.GetFirstFromCode(adj.Code, out labCmp);
            var bestCmp = new ComponentDoc(labCmp);
            bool atLeastOneWasBest = false;
            // look at each labor comp that says the same thing and see what the previous adjustments did
            // to it and save which component is the best.
            while (true)
            {
                labCmps.GetFirstFromCode(adj.Code, out labCmp);
                var testCmp = new ComponentDoc(labCmp);
                testCmp.LabMarkup += 0.01;
                ModifyComponent(labCmp.ID, testCmp, false, this.PL);
                RecalcCurrentForLaborComponent(adj);
                double thisPercent = Math.Abs(adj.DesiredPercent);
                var cprResult = SysMath.CompareDoubles(thisPercent, bestPercent);
                if (cprResult < 0)
                {
                    bestPercent = thisPercent;
                    bestCmp = new ComponentDoc(testCmp);
                    atLeastOneWasBest = true;
                }
                else if (cprResult > 0)
                {
                    break;
                }
            }
            // The component with this code is overwritten with the best markup that was found.
            // Without this, the last trial step, which made the gap worse, would stay in the
            // project.
            if (atLeastOneWasBest)
            {
                // reset Labmarkup to best value
                labCmps.GetFirstFromCode(adj.Code, out labCmp);
                ModifyComponent(labCmp.ID, bestCmp, false, this.PL);
            }
            else
            {
                labCmps.GetFirstFromCode(adj.Code, out labCmp);
                ModifyComponent(labCmp.ID, bestCmp, false, this.PL);
                // The downward search mirrors the upward one: lower by 0.01, keep strictly better
                // results, and stop as soon as the gap grows.
                while (true)
                {
                    labCmps.GetFirstFromCode(adj.Code, out labCmp);
                    var testCmp = new ComponentDoc(labCmp);
                    testCmp.LabMarkup -= 0.01;
                    ModifyComponent(labCmp.ID, testCmp, false, this.PL);
                    RecalcCurrentForLaborComponent(adj);
                    double thisPercent = Math.Abs(adj.DesiredPercent);
                    var cprResult = SysMath.CompareDoubles(thisPercent, bestPercent);
                    if (cprResult < 0)
                    {
                        bestPercent = thisPercent;
                        bestCmp = new ComponentDoc(testCmp);
                    }
                    else if (cprResult > 0)
                    {
                        break;
                    }
                }
                labCmps.GetFirstFromCode(adj.Code, out labCmp);
                ModifyComponent(labCmp.ID, bestCmp, false, this.PL);
            }

        }

        private void ProcessLaborComponentAdjustmentInner([NotNull]PriceAdjustmentData adj)
        {
            var labCmps = ED.Components.ContractorLabComponents;
            ComponentDoc labCmp;
            // When the project has no labor component with this code, nothing is changed.
            if (!labCmps.GetFirstFromCode(adj.Code, out labCmp))
            {
                // can't find this Lab Component in the project
                return;
            }

            AdjustLaborComponent(labCmp, adj.DesiredPercent);
        }

        /// <summary>
        /// The new markup is calculated so that base, markup and burden together change the
        /// component's price by the given percent. The component is then replaced through
        /// ModifyComponent.
        /// </summary>
        private void AdjustLaborComponent([NotNull]ComponentDoc labCmp, double percent)
        {
            var newCmp = new ComponentDoc(labCmp);

            newCmp.LabMarkup = PriceAdjustmentData.CalculateLabMarkupAfterPercent(newCmp.Base, newCmp.LabMarkup,
                                                EstData.GetLaborBurden(newCmp),
                                                percent);

            ModifyComponent(labCmp.ID, newCmp, false, this.PL);
        }

        private void ProcessItemAdjustment([NotNull]PriceAdjustmentData adjData)
        {
            var sums = GetListOfSumIDsToProcessForItemAdjustment(adjData);

            foreach (var sumID in sums)
            {
                var projTrItem = TransferItemDoc.Create();
                projTrItem.GetFromSum(ED, sumID, null,
                    ItemFlags.Attributes | ItemFlags.CatData);

                #region PriceList Info

                TransferItemActivityDoc trItemAct;
                // Custom categories adjust every activity of the item. Other types adjust only the
                // activity that FillItemActAdjustment totalled under that code: "-" for DMO, "+"
                // for "&", and the item's own activity otherwise.
                if (adjData.Type == PriceAdjustmentType.MiscItems)
                {
                    if (projTrItem.ItemActivities.GetFirst(out trItemAct))
                    {
                        do
                        {
                            AdjustItemAct(adjData, trItemAct);
                        } while (projTrItem.ItemActivities.GetNext(ref trItemAct));
                    }
                }
                else
                {
                    if (adjData.Code == "DMO")
                    {
                        projTrItem.ItemActivities.Get("-", out trItemAct);
                    }
                    else if (projTrItem.Act == "&")
                    {
                        projTrItem.ItemActivities.Get("+", out trItemAct);
                    }
                    else
                    {
                        projTrItem.ItemActivities.Get(projTrItem.Act, out trItemAct);
                    }
                    AdjustItemAct(adjData, trItemAct);
                }
                #endregion

                int newSumID;
                // The adjusted item is written back to its sum. newSumID is not used afterwards.
                SUM_ModifyIgnoreSplit(sumID, projTrItem, out newSumID, false, null);
            }

        }

        #endregion
    }
}
