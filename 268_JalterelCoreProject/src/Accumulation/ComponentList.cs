using System;
using System.Collections.Generic;

using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;


namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// List of Components
    /// </summary>
    public class ComponentList : SysSortedList<int, ComponentInfo>
    {
        /// <summary>
        /// Create a new instance of the ComponentList class
        /// </summary>
        public ComponentList()
        {
        }

        /// <summary>
        /// Create a new instance of the ComponentList class from another instance
        /// </summary>
        /// <param name="peer"></param>
        public ComponentList(ComponentList peer)
        {
            // Copies only ids this list does not already hold, so a fresh list ends up with a copy
            // of every non-null entry of the peer.
            Add(peer);
        }

        /// <summary>
        /// Add components to this list from another instance
        /// </summary>
        /// <param name="peer"></param>
        public void Add(ComponentList peer)
        {
            // Merge rule: an id already present keeps its existing info untouched, because nothing
            // is summed. Null values in the peer are skipped, and new entries are copied so the
            // two lists never share a ComponentInfo.
            var count = peer.Count;

            for (int i = 0; i < count; i++)
            {
                var info = peer.Values[i];
                if (info == null) continue;

                var cmpID = peer.Keys[i];

                ComponentInfo cmpInfo;

                if (!TryGetValue(cmpID, out cmpInfo))
                {
                    // Item not found in the list, add it by copying.

                    this[cmpID] = new ComponentInfo(info);
                    continue;
                }
            }
        }

        /// <summary>
        /// Add a new Component to this list from a transfer item's context
        /// </summary>
        /// <param name="settings">Options relating to which activities we will accumulate.</param>
        /// <param name="trContainer">Container consisting of a transfer item and its container data.</param>
        /// <param name="onlyAct">Activity to filter.  Only accumulate this activity.</param>
        public void Add(Settings settings, ITransferContainerWithItem trContainer, string onlyAct)
        {
            var itemDoc = trContainer.Item;

            // Price-Notes do not go in the accumulation.

            if (itemDoc.PriceNote.Length > 0)
                return;

            // NOTE: Item BSC flags are checked in this method.
            var applyBsc = !itemDoc.DontApplyBSC && !itemDoc.MarkedForReplacement;
            // Item-level flags are worked out once here and passed down to every activity and
            // assembly of the item.
            var pwiIfIncurred = itemDoc.PaidIfIncurred;
            var itemIsTaxable = itemDoc.Taxable &&
                                itemDoc.IsTaxableIncludeAmt(settings.EstData.Estimate.Prm.SalesTaxes,
                                    true, settings.EstData.GetUnitPriceDecPlaces(),
                                    settings.EstData.Estimate.EmbeddedPL.CategoryForRemove);
            var itemIsNonCredit = !itemDoc.CreditItem;

            ItemReplacedByType replacedByType;
            IReadOnlySet<int> replacedBy;
            // The replacement set found here is handed on only to labor components; see
            // AddItemAssembly.
            settings.EstData.GetReplacedBy(itemDoc.RefItemID, out replacedBy, out replacedByType);

            var itemActs = itemDoc.ItemActivities;
            int knownCovID, covID;
            // Only the known coverage id is passed down, so components and tags are keyed by it
            // and not by the resolved covID.
            settings.EstData.ResolveCoverageIDs(itemDoc, false, out knownCovID, out covID);
            foreach (var itemActDoc in itemActs.Items)
            {
                AddItemActivity(trContainer, settings, onlyAct, itemActDoc, applyBsc, knownCovID,
                                itemIsTaxable, itemIsNonCredit, pwiIfIncurred, replacedByType, replacedBy);
            }
        }


        private void AddItemActivity(ITransferContainerWithItem trContainer, Settings settings,
                                            string onlyAct, ITransferItemActivityDoc itemAct, bool applyBsc,
                                            int covID, bool itemTaxable, bool itemIsNonCredit, bool isPwi, ItemReplacedByType replacedByType,
                                            IReadOnlySet<int> replacedBy)
        {
            // A null onlyAct means every activity is accumulated; otherwise activities whose code
            // differs are skipped.
            if ((onlyAct != null) && (onlyAct != itemAct.Act))
                return; // Specific activity is defined -- and it's not this activity.

            // When comp quantities are ignored all factors stay at 1.0 and AdjustComponentQty is
            // never called, so raw yield-based quantities are used.
            var ignoreCompQuanties = ((settings.Ignore & ProjAmountsIgnore.IgnoreComponentQuantities) > 0);

            var oldVerLabFactor = 1.0;
            var labFactor = 1.0;
            var matNCSFactor = 1.0;
            var matCSFactor = 1.0;
            var equFactor = 1.0;
            if (!ignoreCompQuanties)
            {
                GetCompQtyFactors(trContainer.Item.Homeowner, settings.EstData.Estimate, itemAct, out oldVerLabFactor, out labFactor,
                                  out matNCSFactor, out matCSFactor, out equFactor, trContainer.Container);
            }

            foreach (var compDoc in itemAct.ItemAssemblies.Items)
            {
                AddItemAssembly(settings, ignoreCompQuanties, trContainer, compDoc,
                                    oldVerLabFactor, labFactor, matNCSFactor, matCSFactor, equFactor,
                                    applyBsc, covID, itemTaxable, itemIsNonCredit,
                                    isPwi, replacedByType, replacedBy);
            }
        }


        /// <summary>
        /// Each factor is the current amount over the amount recomputed from components. Current
        /// matCS 150 over recomputed 120 gives 1.25, so every contractor-supplied material quantity
        /// is scaled by 1.25. A zero recomputed amount gives a factor of 0, not a division by zero.
        /// </summary>
        private static void GetCompQtyFactors(bool isHomeowner, IProjectDoc estData, ITransferItemActivityDoc itemAct,
            out double oldVerLabFactor, out double labFactor,
            out double matNCSFactor, out double matCSFactor, out double equFactor, ITransferContainerDoc transferContainerDoc)
        {
            //
            // To compute the multiplier for each Labor, Non-Contractor Supplied Material, Contractor Supplied Material, Equipment components, we need to know what
            // the line item total was both now and before we applied RecomputeContainerPrices.  Get the total for now (since no labor hour total exists on
            // the individual components, just compute the total by dividing the total price by the yield).

            // To prevent rounding errors from occurring, temporarily set amounts to unrounded values, so we can get the exact quantity factors.
            var savedAmounts = itemAct.SaveDivAmounts();

            // These must be read before RepriceFromComponents and the labor recompute overwrite
            // the activity's amounts.
            var savedMatCS = itemAct.MatCS;
            var savedMatNCS = itemAct.MatNCS;
            var savedEquip = itemAct.Equipment;
            var savedLaborTotal = itemAct.GetLabTotal(isHomeowner);
            var savedLabor = itemAct.LabBase + itemAct.LabMarkup;

            // Repricing changes the activity in place, and RestoreAmounts at the end must undo it.
            // An exception before then leaves the activity repriced.
            itemAct.RepriceFromComponents(transferContainerDoc, null);
            itemAct.RecomputeLabBurForProjItemActUnrounded(transferContainerDoc, estData);

            var unadjustedMatCS = itemAct.MatCS;
            matCSFactor = unadjustedMatCS == 0.0 ? 0.0 : savedMatCS / unadjustedMatCS;

            var unadjustedMatNCS = itemAct.MatNCS;
            matNCSFactor = unadjustedMatNCS == 0.0 ? 0.0 : savedMatNCS / unadjustedMatNCS;

            var unadjustedEquip = itemAct.Equipment;
            equFactor = unadjustedEquip == 0.0 ? 0.0 : savedEquip / unadjustedEquip;



            // Whether homeowner labor counts depends on isHomeowner, so labFactor uses the same
            // total basis before and after repricing.
            var unadjustedLaborTotal = itemAct.GetLabTotal(isHomeowner);
            if (unadjustedLaborTotal == 0.0)
                labFactor = 0.0;
            else
                labFactor = savedLaborTotal / unadjustedLaborTotal;

            // This is base plus markup only, without burden, kept separately from labFactor as the
            // old-version labor factor.
            var unadjustedLabor = itemAct.LabBase + itemAct.LabMarkup;
            oldVerLabFactor = unadjustedLabor == 0.0 ? 0.0 : savedLabor / unadjustedLabor;



            // Restore the amounts, now that we're done with the unadjusted amounts.
            itemAct.RestoreAmounts(savedAmounts);
        }


        private void AddItemAssembly(
                    Settings settings, bool ignoreCompQuanties,
                    ITransferContainerWithItem trContainer, ITransferItemAssemblyDoc itemAsm,
                    double oldVerLabFactor, double labFactor, double matNCSFactor, double matCSFactor, double equFactor,
                    bool applyBsc, int covID, bool itemTaxable, bool itemIsNonCredit,
                    bool isPwi, ItemReplacedByType replacedByType, IReadOnlySet<int> replacedBy)
        {
            // See ComponentInfo constructor
            var cmpDoc = trContainer.Container.Components.GetByID(itemAsm.CmpID);
            // Components are accumulated by RefID, so the same component used by several items
            // merges into one entry. A RefID of 0 is never accumulated.
            var cmpID = cmpDoc.RefID; // Components have a parent ID RefID.

            if (cmpID == 0)
                return;

            var sptRate = itemAsm.GetSptRate(trContainer.Container, cmpDoc);
            var itemYield = Pricelist.Calculations.Calculate.Yield(itemAsm.DirectYield, sptRate);

            var qty = 0.0;
            var qtyWithoutCompFactor = 0.0;
            var adjustedOldVerLabForLabCost = 0.0;
            var labourBurden = 0.0;
            var markup = 0.0;
            var isContractorSupplied = false;
            IReadOnlySet<int> compReplacedBy = null;


            // If it's a line item that is a labor or material, we'll need to gather up some data.  Start with things that apply to both.

            var div = cmpDoc.GetDiv();
            // Only labor carries burden, markup and the replacement set; for other divisions these
            // stay 0 and null.
            if (div == "L")
            {
                var laborCmp = (ITransferLaborComponentDoc)cmpDoc;
                labourBurden = laborCmp.ComputeLabBur();
                markup = laborCmp.Markup;
                compReplacedBy = replacedBy;
            }
            else if (div == "M")
            {
                isContractorSupplied = cmpDoc.ContractorSupplied;
            }

            //...and then compute the value of a single unit of work.
            var costOfSingleUnit = SysMath.Round(cmpDoc.BaseUnitPrice + markup + labourBurden, 3);


            // Component quantities only matter when we're in direct yield mode, since if they jacked with the difficulty factor, that would be ridiculous.
            if (itemYield != 0.0)
            {
                // With a zero yield the quantity stays 0 and no division takes place. Item qty 100
                // and yield 25 give 4 units.
                qty = trContainer.Item.Qty / itemYield;
                qtyWithoutCompFactor = qty; // Both quantities are equal at this point.
                adjustedOldVerLabForLabCost = qty;

                if (!ignoreCompQuanties)
                {
                    qty = AdjustComponentQty(cmpDoc, qty, costOfSingleUnit, oldVerLabFactor, labFactor,
                                       matNCSFactor, matCSFactor, equFactor, ref adjustedOldVerLabForLabCost);
                }
            }

            ComponentInfo cmpInfo;
            bool isAdditionalUpgradeCov = settings.AdditionalUpgradeCovs.ContainsKey(covID);
            bool isItemUpgradedNotToBePaid = replacedByType == ItemReplacedByType.UpgradedDoNotUseForSettlement;
            bool isItemUpgradedToBePaid = replacedByType == ItemReplacedByType.UpgradedUseForSettlement;
            // The merged list entry and the per-tag entry below are separate objects, so tag
            // totals hold only this item's share.
            if (TryGetValue(cmpID, out cmpInfo))
            {
                // Item already in the collection
                cmpInfo.Add(qty, qtyWithoutCompFactor, adjustedOldVerLabForLabCost, costOfSingleUnit, applyBsc, covID,
                            itemTaxable, itemIsNonCredit, isPwi, isAdditionalUpgradeCov, isItemUpgradedNotToBePaid, isItemUpgradedToBePaid, compReplacedBy);
            }
            else
            {
                // Item not in our collection, add it to our collection.
                cmpInfo = new ComponentInfo(cmpID, div, qty, qtyWithoutCompFactor, adjustedOldVerLabForLabCost,
                                       costOfSingleUnit, applyBsc, covID, itemTaxable, itemIsNonCredit,
                                       isPwi, isAdditionalUpgradeCov, isContractorSupplied, isItemUpgradedNotToBePaid, isItemUpgradedToBePaid, compReplacedBy);
                this[cmpID] = cmpInfo;
            }

            //
            // Need to accum the cost on a per component for each tag.

            var itemOnlyCmpInfo = new ComponentInfo(cmpID, div, qty, qtyWithoutCompFactor, adjustedOldVerLabForLabCost,
                            costOfSingleUnit, applyBsc, covID, itemTaxable, itemIsNonCredit, isPwi, isAdditionalUpgradeCov,
                            isContractorSupplied, isItemUpgradedNotToBePaid, isItemUpgradedToBePaid, compReplacedBy);
            AddItemToTags(settings, trContainer.Item, itemOnlyCmpInfo);
        }


        /// <summary>
        /// A zero unit price leaves the quantity unscaled and oldVerAdjustedQty unchanged.
        /// Homeowner "H" labor uses the labor factors like "L".
        /// </summary>
        private static double AdjustComponentQty(ITransferComponentDoc component, double qty, double unitPrice,
                                                double oldVerLabFactor, double labFactor,
                                                double matNCSFactor, double matCSFactor, double equFactor,
                                                ref double oldVerAdjustedQty)
        {
             // We allow for, and account for, unit prices being zero with their component quantities.  I have no idea why we'd purposefully enter an item constructed
            // this way, but on the other hand, the profitbug database told me the users had done it, so we're catering to it.
            if (SysMath.CompareDoubles(unitPrice, 0.0) != 0)
            {
                var div = component.GetDiv();
                if (div == "L" || div == "H")
                {
                    oldVerAdjustedQty = qty * oldVerLabFactor;
                    qty *= labFactor;
                }
                else if (div == "M")
                    qty = ((ITransferMaterialComponentDoc)component).ContractorSupplied ? qty * matCSFactor : qty * matNCSFactor;
                else if (div == "E")
                    qty *= equFactor;
            }

            return qty;
        }


        /// <summary>
        /// Add a CompInfo instance to the TagList.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="trItem"></param>
        /// <param name="newCmpInfo"></param>
        private void AddItemToTags(Settings settings, ITransferItemDoc trItem, ComponentInfo newCmpInfo)
        {
            // Items without a date tag fall back to DateTime's default value.
            if (!trItem.Tags.GetDateTagValue(out DateTime activityDate))
            {
                // This is when the insurance company says the work needs to be completed.
                activityDate = new DateTime();
            }

            // Every requested tag gets an entry even when the item lacks it, under an empty-valued
            // tag of that name, so each tag grouping covers all items.
            foreach (string tagName in settings.TagsToAccum)
            {
                bool foundTag = trItem.Tags.GetTagByName(tagName, out Tag itemTag);
                if (!foundTag)
                {
                    // Create artificial tag with name but no value or instruction.
                    itemTag = new Tag { Type = TagTypeEnum.Text, Name = tagName };
                    itemTag.SetValue(string.Empty);
                }
                _tags.AddOrUpdate(itemTag.ToString(),
                                  trItem.RefItemID,
                                  settings.EstData.Estimate.CategoryHasTag(trItem.Cat, CategoryTag.FEE),
                                  newCmpInfo,
                                  activityDate);
            }

            // By default we have an implicit tag that isn't related to any tags in our tag set that covers all items processed.
            var pseudoTag = new Tag { Type = TagTypeEnum.Text, Name = "^^ALL^^" };
            pseudoTag.SetValue(string.Empty);
            _tags.AddOrUpdate(pseudoTag.ToString(),
                              trItem.RefItemID,
                              settings.EstData.Estimate.CategoryHasTag(trItem.Cat, CategoryTag.FEE),
                              newCmpInfo,
                              activityDate);
        }


        /// <summary>
        /// Add a new Component to this list from a transfer item's context [remove the op/rp filter].
        /// </summary>
        /// <param name="settings">Options relating to which activities we will accumulate.</param>
        /// <param name="trContainer">Container consisting of a transfer item and its container data.</param>
        public void Add(Settings settings, ITransferContainerWithItem trContainer)
        {
            Add(settings, trContainer, null);
        }


        /// <summary>
        /// Gets the sum of all the amounts for line items that don't include components ((water mitigation and tax boxes)
        /// </summary>
        /// <param name="divInfo"></param>
        /// <param name="divType"></param>
        /// <returns></returns>
        private NonPwiAndPwiAmts CalcNonComponentAmounts(InfoByAddonType divInfo, string divType)
        {
            var divAmount = new NonPwiAndPwiAmts();
            //Because of this addition, I need to check for specific values for our div, rather than just ignoring H.  Which is fine,
            //because it was stupid anyway.
            if (divType != null)
            {
                // An unknown or null division returns zero amounts. "M" sums both
                // contractor-supplied and non-contractor-supplied lists.
                switch (divType)
                {
                    case "L":
                        divAmount += SumDivNonComponentAmount(divInfo.NonCompRetLaborList);
                        break;
                    case "H":
                        divAmount += SumDivNonComponentAmount(divInfo.NonCompHOLaborList);
                        break;
                    case "M":
                        divAmount += SumDivNonComponentAmount(divInfo.NonCompContSuppMaterialList);
                        divAmount += SumDivNonComponentAmount(divInfo.NonCompNonContSuppMaterialList);
                        break;
                    case "E":
                        divAmount += SumDivNonComponentAmount(divInfo.NonCompEquipList);
                        break;
                }
            }
            return divAmount;
        }


        /// <summary>
        /// Goes through the given NonComponentInfoList and adds up all the amounts NonPwiAndPwiAmounts instance it contains.
        /// </summary>
        /// <param name="ncInfoList"></param>
        /// <returns></returns>
        private NonPwiAndPwiAmts SumDivNonComponentAmount(NonComponentInfoList ncInfoList)
        {
            var sum = new NonPwiAndPwiAmts();
            var ncInfoCount = ncInfoList.Count;
            for (var i = 0; i < ncInfoCount; i++)
            {
                var ncInfo = ncInfoList[i];
                sum += ncInfo.Amounts;
            }
            return sum;
        }


        /// <summary>
        /// The comp-qty factoring done in AddUpActivity messes up the extended price sums (though it doesn't form-round to the second decimal place).
        /// This takes a transfer data activity info and puts back the original extended prices so the Form Xml comes out right.
        /// </summary>
        /// <param name="divInfo">Used to pass in the actual amounts necessary for the mat/labor/equip totals so we can adjust the comp amounts correctly.</param>
        /// <param name="subTotals"></param>
        public void AdjustExtendedAmountsByCategory(InfoByAddonType divInfo, ActivityBreakdown subTotals, OPBreakdown.Type opTypeToUse)
        {
            var sumCovSubLim = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Material,
                opType = opTypeToUse
            };

            // Each call sets piiType on the shared cValues, so the other fields set between calls
            // carry over. Homeowner labor keeps the Labor epType set just before it.
            var retMat = PopulateComponentAmounts(subTotals, sumCovSubLim);

            sumCovSubLim.epType = ExtPriceType.Equipment;
            var retEquip = PopulateComponentAmounts(subTotals, sumCovSubLim);

            sumCovSubLim.epType = ExtPriceType.Labor;
            sumCovSubLim.rbType = RepairedByBreakdown.Type.Contractor;
            var retLabor = PopulateComponentAmounts(subTotals, sumCovSubLim);

            sumCovSubLim.rbType = RepairedByBreakdown.Type.Homeowner;
            var retHOLabor = PopulateComponentAmounts(subTotals, sumCovSubLim);


            //Subtract out the non-component amounts from their respective divisions of costs.
            //However, since this will throw off our rounding once we fix the extended prices, we'll also want to readjust.
            retMat -= CalcNonComponentAmounts(divInfo, "M");
            retEquip -= CalcNonComponentAmounts(divInfo, "E");
            retLabor -= CalcNonComponentAmounts(divInfo, "L");
            retHOLabor -= CalcNonComponentAmounts(divInfo, "H");

            //Time to fix the costs of all our extended prices.
            AdjustExtendedPrices("L", retLabor);
            AdjustExtendedPrices("H", retHOLabor);
            AdjustExtendedPrices("M", retMat);
            AdjustExtendedPrices("E", retEquip);
        }


        public void AdjustExtendedAmounts(ProjAmounts projAmounts)
        {
            var tmpGrpInfo = projAmounts.GroupList[projAmounts.EstData.Estimate.RootGroup.ID];
            var ab = new ActivityBreakdown(tmpGrpInfo.RoomTotals.RoomTotals);
            ab.Add(tmpGrpInfo.GroupTotals.RoomTotals);

            var sumCovSubLim = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Material
            };
            var retMat = PopulateComponentAmounts(ab, sumCovSubLim);

            sumCovSubLim.epType = ExtPriceType.Equipment;
            var retEquip = PopulateComponentAmounts(ab, sumCovSubLim);

            sumCovSubLim.epType = ExtPriceType.Labor;
            sumCovSubLim.rbType = RepairedByBreakdown.Type.Contractor;
            var retLabor = PopulateComponentAmounts(ab, sumCovSubLim);

            sumCovSubLim.rbType = RepairedByBreakdown.Type.Homeowner;
            var retHOLabor = PopulateComponentAmounts(ab, sumCovSubLim);

            // Subtract out the non component amounts from their respective divisions of costs
            // If we had a group and room total, so our ab was initialized as those two things added
            // together, we wouldn't need this.  However we don't, which means we can't get the group
            // and room totals for anything other than the total.  Which we don't want.  So we subtract.
            retMat -= projAmounts.NonComponentMaterial;
            retEquip -= projAmounts.NonComponentEquipment;
            retLabor -= projAmounts.NonComponentRetailLabor;
            retHOLabor -= projAmounts.NonComponentHomeownerLabor;

            //Time to fix the costs of all our extended prices.
            AdjustExtendedPrices("L", retLabor);
            AdjustExtendedPrices("H", retHOLabor);
            AdjustExtendedPrices("M", retMat);
            AdjustExtendedPrices("E", retEquip);
        }

        /// <summary>
        /// Adjusts our extended prices to our amounts.  Used as a helper function for AdjustExtendedAmountsByCategory().
        /// </summary>
        /// <param name="subTotals"></param>
        /// <param name="cValues"></param>
        /// <returns>the sum as a NonPwiAndPwiAmts instance</returns>
        private static NonPwiAndPwiAmts PopulateComponentAmounts(ActivityBreakdown subTotals, ActBDCalcSumValues cValues)
        {
            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
            // Non-PWI is found as the rounded total minus the rounded PWI, so the two parts always
            // add up exactly to the rounded total. With total 100.005 rounding to 100.01 and PWI
            // 40.00, non-PWI becomes 60.01.
            var totalAmount = SysMath.Round(subTotals.CalculateSum(cValues), 2);

            cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
            var retMat = new NonPwiAndPwiAmts
            {
                PwiAmount = SysMath.Round(subTotals.CalculateSum(cValues), 2)
            };

            retMat.NonPwiAmount = SysMath.Round(totalAmount - retMat.PwiAmount, 2);

            return retMat;
        }


        /// <summary>
        /// Each part is scaled separately to its own target at 2 places, so the PWI and non-PWI
        /// sums each match their rounded totals.
        /// </summary>
        private void AdjustExtendedPrices(string div, NonPwiAndPwiAmts cmpDivAmts)
        {
            //Grab our number values into their own array, to make them easier to manipulate... but we also need to store these so we can just reuse components to store.
            //So we keep track of our list of components...
            GatherExtendedAmounts(div, out var nonPwiExtPrices, out var pwiExtPrices);

            //And then make the appropriate adjustments.
            SysMath.ProportionallyAdjustTotal(nonPwiExtPrices, cmpDivAmts.NonPwiAmount, 2, false);
            SysMath.ProportionallyAdjustTotal(pwiExtPrices, cmpDivAmts.PwiAmount, 2, false);
            ResetExtendedAmounts(div, nonPwiExtPrices, pwiExtPrices);
        }


        private void GatherExtendedAmounts(string div, out double[] nonPwiAmts, out double[] pwiAmts)
        {
            var nPAmt = new List<double>();
            var pAmt = new List<double>();

            var compCount = Count;

            // Gathering and ResetExtendedAmounts must walk Values in the same order with the same
            // division filter, because array positions map back to components by index alone.
            for (var i = 0; i < compCount; i++)
            {
                var cmpInfo = Values[i];

                // Only want comps in our given div.
                if (cmpInfo.Div != div)
                    continue;

                nPAmt.Add(cmpInfo.GetExtendedAmount(-1, true, false, false));
                pAmt.Add(cmpInfo.GetExtendedAmount(-1, false, true, false));
            }

            nonPwiAmts = nPAmt.ToArray();
            pwiAmts = pAmt.ToArray();
        }


        private void ResetExtendedAmounts(string div, double[] nonPwiExtPrices, double[] pwiExtPrices)
        {
            var compCount = this.Count;
            var index = 0;
            for (var i = 0; i < compCount; i++)
            {
                var cmpInfo = Values[i];
                if (cmpInfo.Div != div)
                    continue;
                cmpInfo.SetNonPwiExtendedAmount(nonPwiExtPrices[index]);
                cmpInfo.SetPwiExtendedAmount(pwiExtPrices[index]);
                index++;
            }
        }


        internal void AccumulateTotals()
        {
            RetailLaborTotal = new NonPwiAndPwiAmts();
            HomeownerLaborTotal = new NonPwiAndPwiAmts();
            MaterialTotal = new NonPwiAndPwiAmts();
            EquipmentTotal = new NonPwiAndPwiAmts();

            var compCount = Count;

            for (var i = 0; i < compCount; i++)
            {
                var cmpInfo = Values[i];

                if (cmpInfo.Div == "L")
                {
                    RetailLaborTotal.NonPwiAmount += cmpInfo.GetExtendedAmount(-1, true, false, false);
                    RetailLaborTotal.PwiAmount += cmpInfo.GetExtendedAmount(-1, false, true, false);
                }
                else if (cmpInfo.Div == "H")
                {
                    HomeownerLaborTotal.NonPwiAmount += cmpInfo.GetExtendedAmount(-1, true, false, false);
                    HomeownerLaborTotal.PwiAmount += cmpInfo.GetExtendedAmount(-1, false, true, false);
                }
                else if (cmpInfo.Div == "M")
                {
                    MaterialTotal.NonPwiAmount += cmpInfo.GetExtendedAmount(-1, true, false, false);
                    MaterialTotal.PwiAmount += cmpInfo.GetExtendedAmount(-1, false, true, false);
                }
                else
                {
                    EquipmentTotal.NonPwiAmount += cmpInfo.GetExtendedAmount(-1, true, false, false);
                    EquipmentTotal.PwiAmount += cmpInfo.GetExtendedAmount(-1, false, true, false);
                }
            }
            // Tag totals are rebuilt together with the list totals, so both reflect the latest
            // adjusted amounts.
            _tags.AccumulateTotals();
        }

        private double GetLaborHours(int covID, bool includeHomeowner)
        {
            var laborHours = 0.0;
            var compCount = Count;

            for (var i = 0; i < compCount; i++)
            {
                var cmpInfo = Values[i];
                if (cmpInfo.Div == "L" || (includeHomeowner && cmpInfo.Div == "H"))
                {
                    // Passing -1 as covID sums over all coverages; see ContractorLaborHours.
                    laborHours += cmpInfo.GetQty(covID, true, true, false);
                }
            }
            return laborHours;
        }

        /// <summary>
        /// Gets the total labor hours, contractor and homeowner.
        /// </summary>
        public double LaborHours => GetLaborHours(-1, true);

        /// <summary>
        /// Gets the total contractor labor hours (both paid if incurred and no).
        /// </summary>
        /// <returns></returns>
        public double ContractorLaborHours => GetLaborHours(-1, false);


        public double GetContractorLaborHoursByCov(int covID)
        {
            return GetLaborHours(covID, false);
        }


        /// <summary>
        /// Get the total amount for retail labor in the current section
        /// </summary>
        public NonPwiAndPwiAmts RetailLaborTotal { get; private set; }

        /// <summary>
        /// Get the total amount for homeowner labor in the current section
        /// </summary>
        public NonPwiAndPwiAmts HomeownerLaborTotal { get; private set; }

        /// <summary>
        /// Get the total amount for material in the current section
        /// </summary>
        public NonPwiAndPwiAmts MaterialTotal { get; private set; }

        /// <summary>
        /// Get the total amount for equipment in the current section
        /// </summary>
        public NonPwiAndPwiAmts EquipmentTotal { get; private set; }
        /// <summary>
        /// Totals accumulated for each tag.
        /// </summary>
        public TagItemComponentList Tags => _tags;

        /// <summary>
        /// Asking for "C" or "N" returns material components split by the contractor-supplied flag.
        /// Any other code matches Div exactly.
        /// </summary>
        public List<ComponentInfo> GatherByDivision(string div)
        {
            var cmpInfos = new List<ComponentInfo>();
            var compCount = Count;

            for (var i = 0; i < compCount; i++)
            {
                var cmpInfo = Values[i];
                if (cmpInfo.Div == div)
                {
                    cmpInfos.Add(cmpInfo);
                }
                else if (cmpInfo.Div == "M")
                {
                    if (div == "C" && cmpInfo.ContractorSupplied)
                    {
                        cmpInfos.Add(cmpInfo);
                    }
                    else if (div == "N" && !cmpInfo.ContractorSupplied)
                    {
                        cmpInfos.Add(cmpInfo);
                    }
                }
            }

            return cmpInfos;
        }

        private TagItemComponentList _tags = new TagItemComponentList();
    }
}
