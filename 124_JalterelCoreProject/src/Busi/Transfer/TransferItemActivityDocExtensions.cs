using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferItemActivityDocExtensions
    {
        internal static void AddConnectedData(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemActivityDoc peer, ITransferContainerDoc peerContainer)
        {
            var asms = doc.ItemAssemblies;
            var peerAsms = peer.ItemAssemblies;
            // Zip pairs assemblies by position and stops at the shorter list, so extra assemblies
            // on either side are ignored.
            foreach (var tuple in asms.Items.Zip(peerAsms.Items, Tuple.Create))
            {
                var asmDoc = tuple.Item1;
                var peerAsmDoc = tuple.Item2;
                asmDoc.AddConnectedData(container, peerAsmDoc, peerContainer);
            }
        }
        public static void SetRepairedByHomeowner(this ITransferItemActivityDoc doc, ITransferContainerDoc container, bool homeowner)
        {
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                var cmp = container.Components.GetByID(asm.CmpID);
                if (cmp is ITransferLaborComponentDoc labCmp)
                    labCmp.IsHomeowner = homeowner;
                var spt = container.SupportingEvents.GetByID(asm.SptID);
                if (spt is ITransferLaborSupportingEventDoc labSpt)
                    labSpt.IsHomeowner = homeowner;
            }
        }
        public static void ReassociateTrade(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, ITransferComponentDoc cmp)
        {
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                var origCmp = container.Components.GetByID(asm.CmpID);
                if (origCmp.GetDiv() == SysConstants.CODE_LABOR)
                {
                    // Only the first labor assembly gets a copy of the new trade's component. Any
                    // further labor assemblies keep their original component.
                    var newCmpID = container.Components.AddCopy(container, cmp, false);
                    asm.CmpID = newCmpID;
                    break;
                }
            }

            // The component changed, so the divisions and then the burden (which depends on the
            // repriced labor) are rebuilt in this order.
            doc.RepriceFromComponents(container, projDoc.Info.GetUnitPriceDecPlaces());
            doc.RecomputeLabBurForProjItemAct(container, projDoc);
            doc.TradeModified = true;
        }
        /// <summary>
        /// Succeeds only when exactly one labor component exists. With none or several, labCode is
        /// empty and false is returned.
        /// </summary>
        public static bool GetLabCodeForAct(this ITransferItemActivityDoc doc, ITransferContainerDoc container, out string labCode)
        {
            labCode = SysConstants.STR_EMPTY;
            var numLabCmp = 0;
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                var cmp = container.Components.GetByID(asm.CmpID);
                if (cmp != null && cmp.GetDiv() == SysConstants.CODE_LABOR)
                {
                    labCode = cmp.Code;
                    numLabCmp++;
                }
            }
            if (numLabCmp == 1)
                return true;
            labCode = SysConstants.STR_EMPTY;
            return false;
        }
        public static void SetRepairedBySubcontractor(this ITransferItemActivityDoc doc, int numUnitPriceDecPlaces)
        {
            // The full price is captured before the divisions are cleared, then kept entirely in
            // MarketConditions, so the unit price is unchanged while no parts remain.
            var newUnitPrice = Calculate.ItemActTotal(Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden), Calculate.Mat(doc.MatCS, doc.MatNCS), doc.Equipment, doc.MarketConditions, numUnitPriceDecPlaces);
            doc.ItemAssemblies.Items.Clear();
            doc.MatCS = 0;
            doc.MatNCS = 0;
            doc.LabBase = 0;
            doc.LabBurden = 0;
            doc.LabMarkup = 0;
            doc.Equipment = 0;
            doc.MarketConditions = newUnitPrice;
        }

        public static bool ContainsBSCFactoredIn(this ITransferItemActivityDoc doc, ITransferContainerDoc container)
        {
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                if (container.Components.GetByID(asm.CmpID) is ITransferLaborComponentDoc cmp)
                {
                    if (cmp.BSCApplies && (cmp.LaborEfficiency == LaborEfficienciesType.RSRWithFactor))
                        return true;
                }
            }
            return false;
        }

        public static bool ContainsBSCDontApply(this ITransferItemActivityDoc doc, ITransferContainerDoc container)
        {
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                if (container.Components.GetByID(asm.CmpID) is ITransferLaborComponentDoc cmp)
                {
                    if (!cmp.BSCApplies && cmp.LaborEfficiency != LaborEfficienciesType.NewConstruction)
                        return true;
                }
            }
            return false;
        }

        /// ------------------------------------------------------------------------------
        /// <summary>
        /// Returns true if asms of the specified division type have a modified unit price
        /// </summary>
        /// ------------------------------------------------------------------------------
        public static bool GetComponentTypePriceChanged(this ITransferItemActivityDoc doc, ITransferContainerDoc container, string divCode)
        {
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                if (container.Components.GetByID(asm.CmpID) is ITransferComponentDoc cmp && cmp.GetDiv() == divCode && cmp.PriceModified)
                    return true;
            }
            return false;
        }

        public static ItemFlags Match(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemActivityDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags, bool isHomeowner)
        {
            // Returns the first kind of difference found, checked in order: main prices, then
            // definitions, then assemblies.
            if ((flags & ItemFlags.UnitPrice) > 0 && doc.Act != peer.Act)
                return ItemFlags.DivPrices;

            if ((flags & ItemFlags.UnitPrice) > 0 && doc.Factor != peer.Factor)
                return ItemFlags.DivPrices;

            if ((flags & ItemFlags.UnitPrice) > 0)
            {
                if (SysMath.CompareDoubles(doc.LabBase, peer.LabBase) != 0 ||
                    SysMath.CompareDoubles(doc.MatCS, peer.MatCS) != 0 ||
                    SysMath.CompareDoubles(doc.MatNCS, peer.MatNCS) != 0 ||
                    SysMath.CompareDoubles(doc.Equipment, peer.Equipment) != 0)
                {
                    return ItemFlags.DivPrices;
                }
                // A homeowner comparison ignores markup, burden and market conditions. Only its
                // own adjustment is compared.
                if (isHomeowner)
                {
                    if (SysMath.CompareDoubles(doc.HomeownerAdjustment, peer.HomeownerAdjustment) != 0)
                        return ItemFlags.DivPrices;
                }
                else
                {
                    if (SysMath.CompareDoubles(doc.MarketConditions, peer.MarketConditions) != 0 ||
                        SysMath.CompareDoubles(doc.LabMarkup, peer.LabMarkup) != 0)
                    {
                        return ItemFlags.DivPrices;
                    }
                    if ((flags & ItemFlags.LaborBurden) > 0 && SysMath.CompareDoubles(doc.LabBurden, peer.LabBurden) != 0)
                        return ItemFlags.LaborBurden;
                }
            }
            if ((flags & ItemFlags.Definitions) > 0)
            {
                // Trailing whitespace is ignored, so text that differs only by trailing spaces
                // still matches.
                var docText = doc.DefinitionIncluded.TrimEnd();
                var peerText = peer.DefinitionIncluded.TrimEnd();
                if (docText != peerText)
                    return ItemFlags.Definitions;

                docText = doc.DefinitionExcluded.TrimEnd();
                peerText = peer.DefinitionExcluded.TrimEnd();
                if (docText != peerText)
                    return ItemFlags.Definitions;

                docText = doc.DefinitionQuality.TrimEnd();
                peerText = peer.DefinitionQuality.TrimEnd();
                if (docText != peerText)
                    return ItemFlags.Definitions;

                docText = doc.DefinitionReference.TrimEnd();
                peerText = peer.DefinitionReference.TrimEnd();
                if (docText != peerText)
                    return ItemFlags.Definitions;

                docText = doc.DefinitionGreen.TrimEnd();
                peerText = peer.DefinitionGreen.TrimEnd();
                if (docText != peerText)
                    return ItemFlags.Definitions;

                docText = doc.DefinitionNotes.TrimEnd();
                peerText = peer.DefinitionNotes.TrimEnd();
                if (docText != peerText)
                    return ItemFlags.Definitions;
            }
            if ((flags & (ItemFlags.Assemblies | ItemFlags.Components)) > 0)
            {
                // Two activities with no assemblies match without asking the assembly comparison.
                if (doc.ItemAssemblies.Items.Any() == false && peer.ItemAssemblies.Items.Any() == false)
                {
                    return ItemFlags.MatchOK;
                }
                return doc.ItemAssemblies.Match(container, peer.ItemAssemblies, peerContainer, flags);
            }
            return ItemFlags.MatchOK;
        }

        public static bool MatchesDistributedPercent(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat, bool isHomeowner, int numUnitPriceDecPlaces)
        {
            return doc.MatchesDistributedPercent(cat, isHomeowner, out _, numUnitPriceDecPlaces);
        }

        public static double[] SaveDivAmounts(this ITransferItemActivityDoc source)
        {
            // Order matters: RestoreAmounts reads this exact order of six values.
            return new[] { source.MatCS, source.MatNCS, source.LabBase, source.LabMarkup, source.LabBurden, source.Equipment };
        }

        public static void RestoreAmounts(this ITransferItemActivityDoc source, double[] amounts)
        {
            source.MatCS = amounts[0];
            source.MatNCS = amounts[1];
            source.LabBase = amounts[2];
            source.LabMarkup = amounts[3];
            source.LabBurden = amounts[4];
            source.Equipment = amounts[5];
        }

        public static bool MatchesDistributedPercent(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat, bool isHomeowner, out double[] shouldBeAmt, int numUnitPriceDecPlaces)
        {
            var unitPrice = doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces);
            doc.GetDivDistributionRates(cat, out var labRate, out var matRate, out var equRate, out var mktRate);

            //transitem distribution
            var labTotal = doc.GetLabTotal(isHomeowner);
            var matTotal = doc.GetMaterialTotal();
            var equTotal = doc.Equipment;
            var mktTotal = isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions;

            // Order is labor, material, equipment, adjustment. The callers rely on these indexes.
            shouldBeAmt = new double[4];
            shouldBeAmt[0] = Calculate.Product(unitPrice, labRate, 2);
            shouldBeAmt[1] = Calculate.Product(unitPrice, matRate, 2);
            shouldBeAmt[2] = Calculate.Product(unitPrice, equRate, 2);
            shouldBeAmt[3] = Calculate.Product(unitPrice, mktRate, 2);
            // Rounding each share to cents can leave the sum off unitPrice. AdjustTotal corrects
            // it, so the comparison below checks the adjusted amounts.
            SysMath.AdjustTotal(shouldBeAmt, unitPrice);

            return SysMath.CompareDoubles(labTotal, shouldBeAmt[0]) == 0
                   && SysMath.CompareDoubles(matTotal, shouldBeAmt[1]) == 0
                   && SysMath.CompareDoubles(equTotal, shouldBeAmt[2]) == 0
                   && SysMath.CompareDoubles(mktTotal, shouldBeAmt[3]) == 0;
        }


        // use current distribution rates instead of values from cat distribution
        private static void GetDivDistributionRates(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat, out double labRate, out double matRate, out double equRate, out double mktRate, bool baseOnCurrDist, bool isHomeowner, int numUnitPriceDecPlaces)
        {
            // The activity codes in these cases force a fixed split of all labor or all material,
            // ignoring the category percentages.
            switch (doc.Act)
            {
                //require special percentages
                case "-":
                case "I":
                case "R":
                    labRate = 1;
                    matRate = 0;
                    equRate = 0;
                    mktRate = 0;
                    return;
                case "M":
                    labRate = 0;
                    matRate = 1;
                    equRate = 0;
                    mktRate = 0;
                    return;
                default:
                    // A zero price would divide by zero, so the current split is used only for a
                    // non-zero price. Its market rate uses HomeownerAdjustment for homeowner and
                    // MarketConditions otherwise.
                    if (baseOnCurrDist && SysMath.CompareDoubles(doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces), 0) != 0)
                    {
                        var price = doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces);
                        labRate = doc.GetLabTotal(isHomeowner) / price;
                        matRate = doc.GetMaterialTotal() / price;
                        equRate = doc.Equipment / price;
                        mktRate = (isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions) / price;
                        return;
                    }
                    break;
            }
            // Category percentages are whole numbers (e.g. 40 -> 0.40). The market share is
            // whatever Calculate.CatMktDistPercent derives from the other three.
            labRate = cat.LabDist * 0.01;
            matRate = cat.MatDist * 0.01;
            equRate = cat.EquDist * 0.01;
            mktRate = Calculate.CatMktDistPercent(cat.LabDist, cat.MatDist, cat.EquDist) * 0.01;
        }

        private static void GetDivDistributionRates(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat, out double labRate, out double matRate, out double equRate, out double mktRate)
        {
            doc.GetDivDistributionRates(cat, out labRate, out matRate, out equRate, out mktRate, false, false, 0);
        }

        public static void SetUnitPrice(this ITransferItemActivityDoc doc, double val, bool homeowner, int numUnitPriceDecPlaces)
        {
            // The new adjustment is the gap between the requested price and the rounded division
            // subtotal. Homeowner pricing uses only base labor, without markup or burden.
            var diff = Calculate.ItemActSC(SysMath.Round(Calculate.HC(homeowner ? doc.LabBase : Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden)
                , doc.GetMaterialTotal(), doc.Equipment), numUnitPriceDecPlaces), val, numUnitPriceDecPlaces);

            if (homeowner)
                doc.HomeownerAdjustment = diff;
            else
                doc.MarketConditions = diff;
        }

        public static bool AddToDistributedTotal(this ITransferItemActivityDoc doc, double addVal, ITransferCategoryDoc cat, bool isHomeowner, int numUnitPriceDecPlaces, 
            ITranslator translator, bool isNonEnglishBased, bool baseOnCurrDist = false)
        {
            var currUnitPrice = doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces);
            var unitPrice = currUnitPrice + addVal;
            //SPELL-1079 item.activity.check should not fail script impot, when this is out of double range, fail this check
            //this function used in softcost tax map for Alberta huge pst rate
            if (unitPrice > 99999999.99)
            {
                return false;
            }

            // An activity with assemblies keeps its division amounts. Only its adjustment field
            // absorbs the new price.
            if (doc.ItemAssemblies.Items.Any())
            {
                doc.SetUnitPrice(unitPrice, isHomeowner, numUnitPriceDecPlaces);
                return true;
            }
            if (baseOnCurrDist == false)
            {
                // An activity whose divisions don't already follow the category split is treated
                // as hand-priced: the difference goes to the adjustment field instead of
                // redistributing the divisions.
                if (!doc.MatchesDistributedPercent(cat, isHomeowner, numUnitPriceDecPlaces))
                {
                    doc.SetUnitPrice(unitPrice, isHomeowner, numUnitPriceDecPlaces);
                    return true;
                }
            }

            //get the distribution rates from the category percentages
            doc.GetDivDistributionRates(cat, out var labRate, out var matRate, out var equRate, out var mktRate, baseOnCurrDist, isHomeowner, numUnitPriceDecPlaces);

            //get the div amounts from the rates
            var amts = new double[4];
            amts[0] = Calculate.Product(unitPrice, labRate, 2);
            amts[1] = Calculate.Product(unitPrice, matRate, 2);
            amts[2] = Calculate.Product(unitPrice, equRate, 2);
            amts[3] = Calculate.Product(unitPrice, mktRate, 2);

            // Each rounded part is 2 places, so their sum can miss unitPrice by cents. AdjustTotal
            // makes them add up again.
            SysMath.AdjustTotal(amts, unitPrice);

            //SPELL-1184 item.activity.check should not fail script impot, when this is out of double range, fail this check
            //this function used in softcost tax map for Alberta huge pst rate
            for (var i = 0; i < amts.Length; i++)
            {
                if (Math.Abs(amts[i]) > 9999999.99)
                {
                    return false;
                }
            }

            //set the div totals
            var newLaborAmt = amts[0];
            if (isHomeowner)
            {
                doc.LabBase = newLaborAmt;
                doc.LabBurden = 0;
                doc.LabMarkup = 0;
            }
            else
                doc.LabMarkup = SysMath.Round(doc.LabMarkup + newLaborAmt - doc.GetLabTotal(false)
                                              , 2);

            var origMatCs = doc.MatCS;
            var origMatNcs = doc.MatNCS;
            var origMatTotal = doc.GetMaterialTotal();
            // With no existing material to set the CS/NCS ratio, user-category or homeowner items
            // get non-contractor-supplied material and other items get contractor-supplied
            // material. Negative amounts are dropped in this case.
            if (origMatTotal == 0)
            {
                if (cat.Code == SysConstants.CODE_USER || isHomeowner)
                {
                    if (SysMath.CompareDoubles(amts[1], 0) >= 0)
                        doc.MatNCS = amts[1];
                }
                else
                {
                    if (SysMath.CompareDoubles(amts[1], 0) >= 0)
                        doc.MatCS = amts[1];
                }
            }
            else
            {
                //distribute the material between cs and non-cs
                var csMatPercent = origMatCs / origMatTotal;
                var ncsMatPercent = origMatNcs / origMatTotal;
                var mats = new double[2];
                mats[0] = Calculate.Product(amts[1], csMatPercent, 2);
                mats[1] = Calculate.Product(amts[1], ncsMatPercent, 2);

                // The two rounded shares are corrected to sum exactly to the new material amount.
                SysMath.AdjustTotal(mats, amts[1]);

                doc.MatCS = mats[0];
                doc.MatNCS = mats[1];
            }

            doc.Equipment = amts[2];

            // Both adjustment fields get the same amount whichever mode is active.
            doc.MarketConditions = amts[3];
            doc.HomeownerAdjustment = amts[3];
            return true;
        }

        /// <summary>
        /// Adjusts the Material amount
        /// If Material components present, the highest unit price Material component will have it's price adjusted to account for the difference
        /// Else the Material amount is adjusted directly
        /// </summary>
        /// <param name="doc">The ITransferItemActivityDoc for this matching</param>
        /// <param name="container">The ITransferContainerDoc for this matching</param>
        /// <param name="item">The ITransferItemDoc containing this activity</param>
        /// <param name="isHomeowner">True if divPrices for homeowner is to be adjusted, False if for Contractor</param>
        /// <param name="amt">The amount to adjust the total Material total by</param>
        /// <param name="hasComponent">true if for a component</param>
        private static void AdjustMaterial(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc item, bool isHomeowner, double amt, bool hasComponent)
        {
            if (hasComponent)
            {
                doc.AdjustComponentsOfType<ITransferMaterialComponentDoc>(container, item, isHomeowner, amt);
            }
            else
            {
                doc.AdjustMaterialNonComponent(amt);
            }
        }

        /// <summary>
        /// Adjusts the Labor amount
        /// If Labor components present, the highest unit price Labor component will have it's price adjusted to account for the difference
        /// Else the Labor amount is adjusted directly
        /// </summary>
        /// <param name="doc">The ITransferItemActivityDoc for this matching</param>
        /// <param name="container">The ITransferContainerDoc for this matching</param>
        /// <param name="item">The ITransferItemDoc containing this activity</param>
        /// <param name="isHomeowner">True if divPrices for homeowner is to be adjusted, False if for Contractor</param>
        /// <param name="amt">The amount to adjust the total Labor total by</param>
        /// <param name="hasComponent">true if for a component</param>
        private static void AdjustLabor(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc item, bool isHomeowner, double amt, bool hasComponent)
        {
            if (hasComponent)
            {
                doc.AdjustComponentsOfType<ITransferLaborComponentDoc>(container, item, isHomeowner, amt);
            }
            else
            {
                doc.AdjustLaborNonComponent(amt, isHomeowner);
            }
        }

        /// <summary>
        /// Adjusts the Equipment amount
        /// If Equipment components present, the highest unit price Equipment component will have it's price adjusted to account for the difference
        /// Else the Equipment amount is adjusted directly
        /// </summary>
        /// <param name="doc">The ITransferItemActivityDoc for this matching</param>
        /// <param name="container">The ITransferContainerDoc for this matching</param>
        /// <param name="item">The ITransferItemDoc containing this activity</param>
        /// <param name="isHomeowner">True if adjustment is for Homeowner, False otherwise for Contractor</param>
        /// <param name="amt">The amount to adjust the Equipment total by</param>
        /// <param name="hasComponent">true if for a component</param>
        private static void AdjustEquipment(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc item, bool isHomeowner, double amt, bool hasComponent)
        {
            if (hasComponent)
            {
                doc.AdjustComponentsOfType<ITransferEquipmentComponentDoc>(container, item, isHomeowner, amt);
            }
            else
            {
                doc.AdjustEquipmentNonComponent(amt);
            }

        }

        private static void AdjustMaterialNonComponent(this ITransferItemActivityDoc doc, double amt)
        {
            var costs = Calculate.Mat(doc.MatCS, doc.MatNCS);
            // With no existing material to set the ratio, the whole adjustment goes to
            // contractor-supplied material.
            if (SysMath.CompareDoubles(costs, 0) == 0)
            {
                doc.MatCS += amt;
                return;
            }
            var csRatio = doc.MatCS / costs;
            var ncsRatio = doc.MatNCS / costs;
            var newMats = new double[2];
            // Calculate.Product is called here with no places (null), unlike the 2-place calls
            // elsewhere. The proportional adjustment below makes the two parts sum to amt.
            newMats[0] = Calculate.Product(amt, csRatio, null);
            newMats[1] = Calculate.Product(amt, ncsRatio, null);

            // adjust material rounding errors, ensure that MatCS+MatNCS==amt
            SysMath.ProportionallyAdjustTotal(newMats, amt, 2, false);

            doc.MatCS += newMats[0];
            doc.MatNCS += newMats[1];
        }

        private static void AdjustEquipmentNonComponent(this ITransferItemActivityDoc doc, double amt)
        {
            doc.Equipment += amt;
        }

        private static void AdjustLaborNonComponent(this ITransferItemActivityDoc doc, double amt, bool homeowner)
        {
            if (homeowner)
            {
                doc.LabBase += amt;
            }
            else
            {
                doc.LabMarkup += amt;
            }

        }
        private static void AdjustComponentsOfType<T>(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc item, bool isHomeowner, double amt)
            where T : ITransferComponentDoc
        {
            var alreadyProcessedIDs = new List<int>();

            // Each pass excludes components already handled, so the loop ends once every component
            // of type T has been tried.
            while (doc.FindLargestAssemblyOfType<T>(container, false, out var asm, out var unitPrice, alreadyProcessedIDs))
            {
                // Splitting happens before the ID is recorded, so the new copy's ID is the one
                // excluded from later passes.
                doc.SplitComponentIfUsedByMoreThanOneItemAct(container, item, asm);

                alreadyProcessedIDs.Add(asm.CmpID);
                var cmp = container.Components.GetByID(asm.CmpID);
                var isLabor = cmp is ITransferLaborComponentDoc;
                var isContractorLabor = isLabor && isHomeowner == false;

                //get the totals unit price for this component
                double cmpPrice;
                // For contractor labor the price is taken from the component's Markup field,
                // following the rule that its base unit price already includes burden.
                if (isContractorLabor) //Re contractor labor, the 'base unit price' already includes bur. (SPELL-8922)
                    cmpPrice = Calculate.AsmPricePerUnit(cmp.Markup, asm.DirectYield, asm.GetSptRate(container), true, true);
                else
                    cmpPrice = asm.ComputePricePerUnit(container, isHomeowner);
                var newCmpUP = cmpPrice + amt;

                //if this is a tax or markup adj and if the components price negative then only adjust this one and continue on
                if (((SysMath.CompareDoubles(amt, 0) >= 0) || SysMath.CompareDoubles(newCmpUP, 0) >= 0) || isContractorLabor)
                {
                    var baseUnitPrice =
                        Calculate.CmpUnitPrice(newCmpUP, asm.DirectYield, asm.GetSptRate(container), isLabor);
                    cmp.SetPriceByType(baseUnitPrice, isHomeowner);
                    break;
                }
                else
                {
                    cmp.SetPriceByType(0, isHomeowner);
                    // The remainder shrinks by the removed price, e.g. amt -15 on a 10 component
                    // leaves -5 for the next one.
                    amt = newCmpUP;
                }
            }
        }

        /// <summary>
        /// Finds largest unit price assembly using the T compnent type exists in it
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="container"></param>
        /// <param name="homeowner"></param>
        /// <param name="largestAsm">assembly with this unit price found</param>
        /// <param name="largestUnitPrice">largest unit price found</param>
        /// <param name="alreadyProcessedIDs">List of component IDs which should be excluded from the search</param>
        /// <returns>False if no assembly with T components exist, otherwise True</returns>
        private static bool FindLargestAssemblyOfType<T>(this ITransferItemActivityDoc doc, ITransferContainerDoc container, bool homeowner, out ITransferItemAssemblyDoc largestAsm, out double largestUnitPrice, IList<int> alreadyProcessedIDs)
            where T : ITransferComponentDoc
        {
            largestAsm = null;
            largestUnitPrice = 0;

            foreach (var asm in doc.ItemAssemblies.Items)
            {
                if (container.Components.GetByID(asm.CmpID) is T matCmp)
                {
                    if (alreadyProcessedIDs != null && alreadyProcessedIDs.Contains(matCmp.ID))
                    {
                        continue;
                    }

                    var asmUnitPrice = asm.ComputePricePerUnit(container, homeowner);
                    // The largestAsm == null test lets the first candidate be taken even when its
                    // price is zero or negative, so a search that finds any candidate never
                    // returns false.
                    if (SysMath.CompareDoubles(asmUnitPrice, largestUnitPrice) > 0 || largestAsm == null)
                    {
                        largestUnitPrice = asmUnitPrice;
                        largestAsm = asm;
                    }
                }
            }

            return largestAsm != null;
        }

        ///SPELL-726 and  SPELL-843 - The same component can be used by multiple item.activity(L&R , &P&M) instances on the same item
        ///  If so, split off a new component and adjust that one - otherwise the tax would be applied to all Labor instances, and thus counted twice
        ///
        /// <summary>
        /// Splits off a new component is this component is used by more than one <c>ITransferItemActivityDoc</c> 
        /// </summary>
        private static void SplitComponentIfUsedByMoreThanOneItemAct(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc item, ITransferItemAssemblyDoc asm)
        {
            if (doc.IsComponentUsedByOtherItemAct(item, asm.CmpID))
            {
                var comp = container.Components.GetByID(asm.CmpID);
                asm.CmpID = container.Components.AddCopy(container, comp, true);
            }
        }
        /// <summary>
        /// Determines if the specifed component is used by the others peer activities on the item  /// </summary>
        private static bool IsComponentUsedByOtherItemAct(this ITransferItemActivityDoc doc, ITransferItemDoc item, int cmpID)
        {
            // Components are shared between activities only on combined items, so no other item
            // type needs a split.
            if (item.Act != ItemActivityType.Combined)
                return false;

            var myAct = doc.Act;
            //SPELL-843 check if the actvity is being shared (e.g. L&R and &P&M) for tax or markup
            //thus consider only the first one and skip otherwise
            foreach (var otherAct in item.ItemActivities.Items)
            {
                // Only the first activity whose Act differs is inspected, and its answer is
                // returned at once. Later activities are not considered.
                if (otherAct.Act != myAct)
                    return UsesComponent(otherAct, cmpID);
            }

            return false;
        }

        /// <summary>
        /// Returns True iff asm has a reference to this component
        /// </summary>
        private static bool UsesComponent(this ITransferItemActivityDoc doc, int cmpID)
        {
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                if (asm.CmpID == cmpID)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Apportions amount in divPrice (such as material, or labor or equip or tax or unit price into
        /// a iom with assemblies and components with the same indicated total ( cost of components)
        /// </summary>
        /// <param name="doc">The ITransferItemActivityDoc to apportion in</param>
        /// <param name="container">The container doc to apportion in</param>
        /// <param name="projDoc">prj Doc that this scpt is being apportioned to</param>
        /// <param name="item">The item doc containing this activity</param>
        /// <param name="fullApportion">if false, then only a minimal apporionment is to be performed. If true, then an existing set of components is expected to be (re)priced</param>
        /// <param name="includeBrd">Include labor burden while repricing </param>
        /// <param name="numUnitPriceDecPlaces">used when total needs to be kept</param>
        /// <param name="translator">translator for the projDoc for this container</param>
        /// <returns>true if apportioned, false if not becuase it base price then needed to be distributed in the mats, labs and equs and cat may not favor any one type</returns>
        public static bool ApportionSoftCosts(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, ITransferItemDoc item, bool fullApportion, bool includeBrd, int numUnitPriceDecPlaces, ITranslator translator)
        {
            var homeowner = item.Homeowner;
            var amt = homeowner ? doc.HomeownerAdjustment : doc.MarketConditions;

            // if nothing to do, quit early
            if (SysMath.CompareDoubles(amt, 0) == 0)
            {
                if (fullApportion)
                    doc.Componentize(container, item, projDoc);
                return true;  //true we have done what we are asked
            }

            // if not full apportion, look for single material component
            var cmp = doc.ItemAssemblies.Items.Select(a => container.Components.GetByID(a.CmpID)).FirstOrDefault();
            if (fullApportion == false)
            {
                if (doc.ItemAssemblies.Items.Count() != 1)
                    return true;
                if (cmp != null)
                {
                    var isMatOrEquip = (cmp is ITransferMaterialComponentDoc) || (cmp is ITransferEquipmentComponentDoc);
                    // if direct from a component, always adjust, if not then only for Material or Equipment
                    if (item.FromComponent == false && !isMatOrEquip)
                        return true;
                }
            }


            // get totals
            // SPELL-3792 the type of repriced cmp does not become a leaf
            var cmpMat = doc.GetMaterialTotal();
            var cmpLab = doc.LabBase;
            if (homeowner == false)
                cmpLab += doc.LabMarkup + doc.LabBurden;
            var cmpEqu = doc.Equipment;
            var total = cmpMat + cmpLab + cmpEqu;

            var rateMat = 0.0;
            var rateLab = 0.0;
            var rateEqu = 0.0;

            // general act and no div costs, retrieve default rates from category
            if (SysMath.CompareDoubles(total, 0) == 0)
            {
                var catDoc = container.Categories.GetByCode(item.Cat);

                //any cmp
                if (doc.ItemAssemblies.Items.Count() == 1)
                {
                    if (cmp is ITransferMaterialComponentDoc)
                        rateMat = 1;
                    else if (cmp is ITransferLaborComponentDoc)
                        rateLab = 1;
                    else if (cmp is ITransferEquipmentComponentDoc)
                        rateEqu = 1;
                }
                else if (catDoc != null)
                {
                    rateMat = catDoc.MatDist * 0.01;
                    rateLab = catDoc.LabDist * 0.01;
                    rateEqu = catDoc.EquDist * 0.01;
                }

                //  SPELL-2571 PST should be 100% for categories PAT and USR
                if (SysMath.CompareDoubles(1 - (rateMat + rateLab + rateEqu), 1) == 0)
                    rateLab = 1;
                else
                {
                    var sum = rateMat + rateLab + rateEqu;
                    rateMat /= sum;
                    rateLab /= sum;
                    rateEqu /= sum;
                }
            }
            else
            {
                // With existing division costs, the amount is spread in proportion to them. For
                // example, mat 60, lab 40 and amt 10 give 6 and 4.
                rateMat = cmpMat / total;
                rateLab = cmpLab / total;
                rateEqu = cmpEqu / total;
            }
            var newDivAmts = new[]
            {
                Calculate.Product(amt, rateMat, null), Calculate.Product(amt, rateLab, null), Calculate.Product(amt, rateEqu, null),
            };

            SysMath.ProportionallyAdjustTotal(newDivAmts, amt, 2, false);
            var newMat = newDivAmts[0];
            var newLab = newDivAmts[1];
            var newEqu = newDivAmts[2];

            var usesLab = false;
            var usesMat = false;
            var usesEqu = false;
            if (cmp != null)
                ComponentTypesUsed(doc, container, out usesLab, out usesMat, out usesEqu);

            if (SysMath.CompareDoubles(newMat, 0) != 0)
                doc.AdjustMaterial(container, item, homeowner, newMat, usesMat);
            if (SysMath.CompareDoubles(newLab, 0) != 0)
                doc.AdjustLabor(container, item, homeowner, newLab, usesLab);
            if (SysMath.CompareDoubles(newEqu, 0) != 0)
                doc.AdjustEquipment(container, item, homeowner, newEqu, usesEqu);

            // The amount now lives in the divisions, so the adjustment it came from is cleared
            // before repricing. It is refilled below with any rounding remainder.
            if (homeowner)
                doc.HomeownerAdjustment = 0;
            else
                doc.MarketConditions = 0;

            if (usesLab || usesMat || usesEqu)  //if adjusted to one of the components
            {
                //here we may have introduced one additional cent of difference that ought to be then apportioned in this act
                doc.RepriceFromComponents(container, numUnitPriceDecPlaces);
                if (usesLab && includeBrd)
                    doc.RecomputeLabBurForProjItemAct(container, projDoc);
            }

            if (fullApportion)
                doc.Componentize(container, item, projDoc);

            //we have introduced one additional cent of difference that ought to be then apportioned in this act
            cmpMat = doc.GetMaterialTotal();
            cmpLab = doc.LabBase;
            if (homeowner == false)
                cmpLab += doc.LabMarkup + doc.LabBurden;
            cmpEqu = doc.Equipment;
            var newTotal = cmpMat + cmpLab + cmpEqu;

            // Whatever the component repricing and componentizing failed to reproduce (usually a
            // cent of rounding) goes back into the adjustment field, so the activity total stays
            // at total + amt. For example, total 100.00 with amt 7.00 and a new division total of
            // 106.99 leaves 0.01 here.
            var busAmt = total + amt - newTotal;
            if (homeowner)
                doc.HomeownerAdjustment = busAmt;
            else
                doc.MarketConditions = busAmt;

            return true; //true we have done what we are called to do
        }

        /// <summary>
        /// Divides the informational items of the activity into components  of the indicated types
        /// Runs using the averaging 
        /// </summary>
        public static void Componentize(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc trItem, IProjectDoc projectDoc)
        {
            doc.ComponentTypesUsed(container, out var usesLab, out var usesMat, out var usesEqu);

            //labor
            if (usesLab == false)
            {
                var homeowner = trItem.Homeowner;
                var totalLab = doc.GetLabTotal(homeowner);
                if (SysMath.CompareDoubles(totalLab, 0) != 0)
                {
                    var lc = container.Components.LaborComponents.CreateItem();
                    lc.IsHomeowner = homeowner;
                    lc.Taxable = trItem.Taxable;
                    if (homeowner)
                        lc.BaseUnitPrice = totalLab;
                    else
                        lc.Markup = totalLab;
                    lc.Unit = projectDoc.EmbeddedPL.Units.GetHoursUnit();
                    doc.AddComponent(container, trItem, lc);

                    // Contractor labor is moved into the component's Markup with base and burden
                    // zeroed, and homeowner labor stays in the base that the component's base
                    // price carries, so the total is unchanged whether or not the component is
                    // repriced later.
                    if (!homeowner)
                    {
                        doc.LabBase = 0;
                        doc.LabMarkup = totalLab;
                        doc.LabBurden = 0;
                    }
                }
            }
            //materials
            if (usesMat == false)
            {
                var totalMatCs = doc.MatCS;
                if (SysMath.CompareDoubles(totalMatCs, 0) != 0)
                {
                    var mc = container.Components.MaterialComponents.CreateItem();
                    mc.BaseUnitPrice = totalMatCs;
                    mc.ContractorSupplied = true;
                    mc.Taxable = trItem.Taxable;
                    mc.Unit = projectDoc.GetDefaultUnit();
                    doc.AddComponent(container, trItem, mc);
                }

                var TotalMatNcs = doc.MatNCS;
                if (SysMath.CompareDoubles(TotalMatNcs, 0) != 0)
                {
                    var mc = container.Components.MaterialComponents.CreateItem();
                    mc.BaseUnitPrice = TotalMatNcs;
                    mc.ContractorSupplied = false;
                    mc.Taxable = trItem.Taxable;
                    mc.Unit = projectDoc.GetDefaultUnit();
                    var mcID = doc.AddComponent(container, trItem, mc);

                    if (SysMath.CompareDoubles(totalMatCs, 0) != 0)
                        container.Components.GetByID(mcID).Code = trItem.GetCode() + "2";//SPELL-726 Multiple MAT components in act get same code, only the first used to match on actB so 2nd one never recognized
                }
            }

            //equipment
            if (usesEqu == false)
            {
                var totalEqu = doc.Equipment;
                if (SysMath.CompareDoubles(totalEqu, 0) != 0)
                {
                    // The equipment amount is placed on a component made from the equipment
                    // collection with only a base price.
                    var ec = container.Components.EquipmentComponents.CreateItem();
                    ec.BaseUnitPrice = totalEqu;
                    ec.Taxable = trItem.Taxable;
                    doc.AddComponent(container, trItem, ec);
                }
            }
        }

        public static void ComponentTypesUsed(this ITransferItemActivityDoc doc, ITransferContainerDoc container, out bool usesLab, out bool usesMat, out bool usesEqu)
        {
            usesLab = false;
            usesMat = false;
            usesEqu = false;
            foreach (var asm in doc.ItemAssemblies.Items)
            {
                if (container.Components.GetByID(asm.CmpID) is ITransferComponentDoc cmp)
                {
                    if (cmp is ITransferMaterialComponentDoc)
                        usesMat = true;
                    else if (cmp is ITransferLaborComponentDoc)
                        usesLab = true;
                    else if (cmp is ITransferEquipmentComponentDoc)
                        usesEqu = true;
                }
            }
        }

        /// <summary>
        /// Adds a component to an actitivity item after doing the following:
        /// 1. Adding an assembly for it
        /// 2. Set its code according to the item code
        /// 3. Set its desc according to the item description
        /// 4. Add to doc using container's component map
        /// </summary>
        private static int AddComponent(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc trItem, ITransferComponentDoc comp)
        {
            // Each generated component gets a yield of 1 and stores a copy. The assembly refers to
            // the copy's ID, not to comp itself.
            var asm = doc.ItemAssemblies.CreateItem();
            asm.DirectYield = 1;
            comp.Code = trItem.GetCode();
            comp.Desc = trItem.Desc;

            asm.CmpID = container.Components.AddCopy(container, comp, false);
            return asm.CmpID;
        }

        /// <summary>
        /// Recomputes labor burden and taxes
        /// This value goes into tax base, so it's included at line item level without rounding.
        /// If the line item level value is rounded, and accumulated at the estimate level
        /// then the estimate-level value would be different at different granulatrities, with corresponding
        /// differences in total, which would even be hard to determine
        /// Note that this function is a bit incorrect, as combinations[L&R,L&M] may cause it to not work
        /// Because the activities cannot refer to each other.
        /// Ideally this function simply looks at each components, and multiplies the parent act's labor by
        /// stored rate 
        /// </summary>
        public static void RecomputeLabBurForProjItemAct(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            RecomputeLabBurden(doc, container, projDoc, true);
        }

        public static void RecomputeLabBurForProjItemActUnrounded(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            RecomputeLabBurden(doc, container, projDoc, false);
        }

        private static void RecomputeLabBurden(this ITransferItemActivityDoc doc, ITransferContainerDoc container,
            IProjectDoc projDoc, bool rounded)
        {
            var newBur = 0.0;
            var assms = doc.ItemAssemblies;
            var labFound = false;

            foreach (var asm in assms.Items)
            {
                // Only contractor labor components carry burden. Homeowner labor is left out of
                // the sum.
                if (container.Components.GetByID(asm.CmpID) is ITransferLaborComponentDoc labComp &&
                    labComp.IsHomeowner == false)
                {
                    labFound = true;
                    var rawAmt = asm.ComputeLabBur(container, rounded);

                    newBur += rawAmt;
                }
            }

            if (labFound == false)
            {
                // With no contractor labor component, burden is the base labor times the project's
                // accumulated burden rate, or zero if that rate is not set.
                newBur = Calculate.Product(doc.LabBase, projDoc.Prm.BurdenTaxesAccum ?? 0, null);
            }
            // The unrounded variant keeps full precision so sums of burden at estimate level don't
            // depend on where rounding happens.
            doc.LabBurden = rounded ? SysMath.Round(newBur, 2) : newBur;
        }

        public static void RepriceFromComponents(this ITransferItemActivityDoc doc, ITransferContainerDoc container, int? numUnitPriceDecPlaces)
        {
            //reinitialize all charges
            var lab = false;
            var mat = false;
            var equ = false;

            var nonCSMat = 0.0;
            var assms = doc.ItemAssemblies;
            var rounding = numUnitPriceDecPlaces.HasValue;
            foreach (var asm in assms.Items)
            {
                if (container.Components.GetByID(asm.CmpID) is ITransferComponentDoc cmp)
                {
                    var sptRate = asm.GetSptRate(container);
                    //new prices are component base * direct yield
                    if (cmp is ITransferLaborComponentDoc labCmp)
                    {
                        // Each division is reset only on its first component, so divisions without
                        // components keep their current amounts.
                        if (lab == false)
                        {
                            doc.LabBase = 0;
                            doc.LabMarkup = 0;
                            doc.LabBurden = 0;
                            lab = true;
                        }
                        var laborToAdd = Calculate.AsmPricePerUnit(labCmp.BaseUnitPrice, asm.DirectYield, sptRate, rounding, true);
                        // The unit-price decimal places are applied only to base labor. Markup and
                        // the other divisions are rounded to 2 places after the loop.
                        if (numUnitPriceDecPlaces != null)
                            laborToAdd = SysMath.Round(laborToAdd, (int)numUnitPriceDecPlaces);
                        doc.LabBase += laborToAdd;
                        if (labCmp.IsHomeowner == false)
                        {
                            doc.LabMarkup += Calculate.AsmPricePerUnit(labCmp.Markup, asm.DirectYield, sptRate, rounding, true);
                        }
                    }
                    else if (cmp is ITransferMaterialComponentDoc matCmp)
                    {
                        if (mat == false)
                        {
                            doc.MatCS = 0;
                            doc.MatNCS = 0;
                            mat = true;
                        }
                        var matToAdd = Calculate.AsmPricePerUnit(matCmp.BaseUnitPrice, asm.DirectYield, sptRate, rounding, false);
                        if (matCmp.ContractorSupplied == false)
                            doc.MatNCS += matToAdd;
                        nonCSMat += matToAdd;
                    }
                    else if (cmp is ITransferEquipmentComponentDoc eqCmp)
                    {
                        if (equ == false)
                        {
                            doc.Equipment = 0;
                            equ = true;
                        }
                        doc.Equipment += Calculate.AsmPricePerUnit(eqCmp.BaseUnitPrice, asm.DirectYield, sptRate, rounding, false);
                    }
                }
            }
            if (mat)
            {
                if (rounding)
                {
                    doc.MatNCS = SysMath.Round(doc.MatNCS, 2);
                    nonCSMat = SysMath.Round(nonCSMat, 2);
                }
                // MatCS is not summed directly: the loop adds every material line to nonCSMat and
                // only non-contractor-supplied lines to MatNCS, so contractor-supplied material is
                // the difference. When rounding, both are rounded to 2 places first so MatCS +
                // MatNCS equals the rounded material total exactly (e.g. total 10.005 -> 10.01,
                // NCS 3.333 -> 3.33, CS = 6.68).
                doc.MatCS = nonCSMat - doc.MatNCS;
            }

            if (equ)
            {
                if (rounding)
                    doc.Equipment = SysMath.Round(doc.Equipment, 2);
            }
        }

        public static double GetTaxBase(this ITransferItemActivityDoc doc, ITransferContainerDoc container, TaxType taxType, bool isTaxable, bool isHomeowner, int numUnitPriceDecPlaces)
        {
            if (isTaxable == false)
                return 0;
            var asms = doc.ItemAssemblies;
            var ret = 0.0;
            switch (taxType)
            {
                case TaxType.Mat:
                    // The assembly tax base is used only when it is available and fully defined.
                    // Otherwise the activity's own division amount is the base.
                    if (!asms.GetTaxBase(container, taxType, out ret, false, out var hasUndef) || hasUndef)
                    {
                        ret = doc.GetMaterialTotal();
                    }
                    break;
                case TaxType.MatCS:
                    if (!asms.GetTaxBase(container, taxType, out ret, false, out hasUndef) || hasUndef)
                    {
                        ret = doc.MatCS;
                    }
                    break;
                case TaxType.MatNCS:
                    if (!asms.GetTaxBase(container, taxType, out ret, false, out hasUndef) || hasUndef)
                        ret = doc.MatNCS;
                    break;
                case TaxType.Lab:
                    if (!asms.GetTaxBase(container, taxType, out ret, isHomeowner, out hasUndef) || hasUndef)
                    {
                        ret = doc.GetLabTotal(isHomeowner);
                    }
                    break;
                case TaxType.Equ:
                    if (!asms.GetTaxBase(container, taxType, out ret, false, out hasUndef) || hasUndef)
                        ret = doc.Equipment;
                    break;
                case TaxType.Total:
                    // The total base recurses with isTaxable true and adds the active adjustment
                    // field.
                    ret = Calculate.ItemActTotal(
                        doc.GetTaxBase(container, TaxType.Lab, true, isHomeowner, numUnitPriceDecPlaces)
                        , doc.GetTaxBase(container, TaxType.Mat, true, isHomeowner, numUnitPriceDecPlaces)
                        , doc.GetTaxBase(container, TaxType.Equ, true, isHomeowner, numUnitPriceDecPlaces)
                        , isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions
                        , numUnitPriceDecPlaces);
                    break;
            }
            return ret;
        }

        public static double GetLabTotal(this ITransferItemActivityDoc doc, bool homeowner)
        {
            return homeowner ? doc.LabBase : Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden);
        }

        public static double GetExtendedPrice(this ITransferItemActivityDoc doc, double qty, bool incBurden, bool isHomeowner, bool isCredit, int numDecPlacesUnitPrice)
        {
            return Calculate.ExtendedCost(doc.GetUnitPrice(incBurden, isHomeowner, isCredit, numDecPlacesUnitPrice), qty, 2);
        }

        public static double GetUnitPrice(this ITransferItemActivityDoc doc, bool incBurden, bool isHomeowner, bool isCredit, int numUnitPriceDecPlaces)
        {
            var unitPrice = doc.GetAbsUnitPrice(incBurden, isHomeowner, numUnitPriceDecPlaces);
            return isCredit ? Calculate.CreditAmount(unitPrice) : unitPrice;
        }

        public static double GetAbsUnitPrice(this ITransferItemActivityDoc doc, bool homeowner, int numUnitPriceDecPlaces)
        {
            return doc.GetAbsUnitPrice(true, homeowner, numUnitPriceDecPlaces);
        }
        public static double GetAbsUnitPrice(this ITransferItemActivityDoc doc, bool incBurden, bool homeowner, int numUnitPriceDecPlaces)
        {
            if (homeowner)
                return Calculate.ItemActTotal(doc.LabBase, doc.GetMaterialTotal(), doc.Equipment, doc.HomeownerAdjustment, numUnitPriceDecPlaces);
            return Calculate.ItemActTotal(incBurden ? Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden) : Calculate.LabNoBrd(doc.LabBase, doc.LabMarkup)
                , doc.GetMaterialTotal(), doc.Equipment, doc.MarketConditions, numUnitPriceDecPlaces);
        }
        public static double GetMaterialTotal(this ITransferItemActivityDoc doc)
        {
            return Calculate.Mat(doc.MatCS, doc.MatNCS);
        }

        public static async Task<ErrorStatus> GetFromPL(this ITransferItemActivityDoc doc, ITransferContainerDoc container,
            IPriceListBaseAsync pl, ActivityInstance actInst, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            var item = actInst.ItemActivity;

            doc.Act = actInst.Act;
            doc.PhaseID = item.PhaseID;

            //prices and act flags, master flag = main
            if ((flags & (ItemFlags.UnitPrice | ItemFlags.DivPrices)) > 0)
            {
                // values from instance for price modified only
                var prices = actInst.Prices;
                doc.MarketConditions = prices.MarketConditions;
                doc.LabBase = prices.LaborBase;
                doc.LabMarkup = prices.LaborMarkup;
                doc.LabBurden = prices.LaborBurden;
                doc.MatCS = prices.MaterialCS;
                doc.MatNCS = prices.MaterialNCS;
                doc.Equipment = prices.Equipment;
            }
            //activity definitions:

            if ((flags & ItemFlags.Definitions) > 0)
            {
                doc.DefinitionIncluded = item.DefinitionIncluded;
                doc.DefinitionExcluded = item.DefinitionExcluded;
                doc.DefinitionQuality = item.DefinitionQuality;
                doc.DefinitionReference = item.DefinitionReference;
                doc.DefinitionGreen = item.DefinitionGreen;
                doc.DefinitionNotes = item.DefinitionNotes;
            }
            doc.Tags = item.Tags;

            var assemSts = ErrorStatus.Success;
            if ((flags & (ItemFlags.Assemblies | ItemFlags.Components)) > 0)
            {
                assemSts = await doc.ItemAssemblies.GetFromPL(container, pl, actInst, laborEffType);
                // Division amounts loaded from the price list above are replaced by amounts
                // derived from the assemblies just fetched, rounded to 2 decimal places.
                doc.RepriceFromComponents(container, 2);
            }

            if ((flags & ItemFlags.LaborBurden) > 0)
            {
                await doc.RecomputeLabBur(container, pl);
            }
            return assemSts;
        }

        public static async Task RecomputeLabBur(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl)
        {
            var newBur = 0.0;
            var assms = doc.ItemAssemblies;
            var laborFound = false;
            foreach (var asm in assms.Items)
            {
                var cmp = container.Components.GetByID(asm.CmpID);
                //SPELL-2094 do not mark the item dirty because there is no change by incr burden from catalog - fixes apprairsal up
                if (cmp != null && cmp.GetDiv() == SysConstants.CODE_LABOR
                && ((ITransferLaborComponentDoc)cmp).IsHomeowner == false)
                {
                    laborFound = true;
                    newBur += await asm.ComputeLabBur(container, pl);
                }
            }
            // As in RecomputeLabBurden, with no contractor labor the burden is base labor times
            // the price list's accumulated burden rate.
            if (laborFound == false)
            {
                // if no components, use the lab burden field, just increment burden
                // if labor found from assembly things that burden is computed from pl
                newBur = Calculate.Product(doc.LabBase, await pl.GetBurdenTaxAccum(), null); //0 without burden tax accum
            }
            doc.LabBurden = SysMath.Round(newBur, 2);
        }

        public static ErrorStatus GetFromSumPrice(this ITransferItemActivityDoc doc, ITransferContainerDoc container
            , IProjectDoc projDoc, ISumActivityDoc sumAct, ItemFlags flags)
        {
            doc.Act = sumAct.Act;
            doc.PhaseID = sumAct.PhaseID;
            if ((flags & (ItemFlags.UnitPrice | ItemFlags.DivPrices)) > 0)
            {
                doc.LabBase = sumAct.LabBase;
                doc.LabMarkup = sumAct.LabMarkup;
                doc.MatCS = sumAct.MatCS;
                doc.MatNCS = sumAct.MatNCS;
                doc.Equipment = sumAct.Equ;
                doc.MarketConditions = sumAct.Mkt;
                doc.HomeownerAdjustment = sumAct.HomeAdj;
                doc.UnitPriceModified = sumAct.UnitPriceModified;
                doc.SoftCostsModified = sumAct.SoftCostsModified;
                doc.TradeModified = sumAct.TradeModified;
                doc.Factor = sumAct.Factor;
            }
            doc.Tags = sumAct.Tags;
            // Burden is zeroed when the LaborBurden flag is absent, even when prices are copied.
            doc.LabBurden = (flags & ItemFlags.LaborBurden) > 0 ? sumAct.LabBurden : 0;
            if ((flags & (ItemFlags.Assemblies | ItemFlags.Components)) > 0)
            {
                return doc.ItemAssemblies.GetFromSumAsm(container, projDoc, sumAct, flags);
            }
            return ErrorStatus.Success;
        }

        //'M' = Material only, 
        //'I','-' = Included in Bottom Line (labor, mat, equip, nothing - adj for tax and markup)
        //'E' = Extract (Labor, Equipment only; no markup) - no homeowner for I, all for O
        public static void ReduceActivity(this ITransferItemActivityDoc doc, ITransferContainerDoc container, string act)
        {
            if (act == ItemActivityType.Material)
            {
                doc.RemoveAllAssembliesExcept(container, c => c is ITransferMaterialComponentDoc);
                doc.LabBase = 0;
                doc.LabMarkup = 0;
                doc.LabBurden = 0;
                doc.Equipment = 0;
                doc.MarketConditions = 0;
            }
            else
            {
                // for appraisals
                doc.RemoveAllAssembliesExcept(container, c => (c is ITransferLaborComponentDoc labCmp && labCmp.IsHomeowner == false)
                    || c is ITransferEquipmentComponentDoc);
                doc.MatCS = 0;
                doc.MatNCS = 0;
            }
            doc.Act = act;
        }

        /// <summary>
        /// Keeps only assemblies that have components that meet the keepCondition
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="container"></param>
        /// <param name="keepCondition"></param>
        private static void RemoveAllAssembliesExcept(this ITransferItemActivityDoc doc, ITransferContainerDoc container,
            Func<ITransferComponentDoc, bool> keepCondition)
        {
            var assms = doc.ItemAssemblies;
            // The list is copied first so removing items does not break the loop.
            foreach (var asm in assms.Items.ToList())
            {
                if (container.Components.GetByID(asm.CmpID) is ITransferComponentDoc cmp && keepCondition(cmp) == false)
                {
                    assms.Items.Remove(asm);
                }
            }
        }
        /// <summary>
        /// Returns True if the self's Tags has this tag string
        /// </summary>
        public static bool HasTag(this ITransferItemActivityDoc self, string tag)
        {
            // An empty tag string never matches, whatever the tag.
            return self.Tags.Length > 0 && XStrings.StringListContainsString(self.Tags, tag);
        }

        /// <summary>
        /// Copy the attributes and children from the source object to the destination activity
        /// </summary>
        public static void CopyTo(this ITransferItemActivityDoc source, ITransferItemActivityDoc dest)
        {
            dest.Act = source.Act;
            dest.Factor = source.Factor;
            dest.PhaseID = source.PhaseID;

            dest.DefinitionIncluded = source.DefinitionIncluded;
            dest.DefinitionExcluded = source.DefinitionExcluded;
            dest.DefinitionQuality = source.DefinitionQuality;
            dest.DefinitionReference = source.DefinitionReference;
            dest.DefinitionGreen = source.DefinitionGreen;
            dest.DefinitionNotes = source.DefinitionNotes;

            dest.MatCS = source.MatCS;
            dest.MatNCS = source.MatNCS;
            dest.LabBase = source.LabBase;
            dest.LabMarkup = source.LabMarkup;
            dest.LabBurden = source.LabBurden;
            dest.Equipment = source.Equipment;
            dest.MarketConditions = source.MarketConditions;
            dest.HomeownerAdjustment = source.HomeownerAdjustment;

            dest.UnitPriceModified = source.UnitPriceModified;
            dest.SoftCostsModified = source.SoftCostsModified;
            dest.TradeModified = source.TradeModified;

            dest.Tags = source.Tags;

            source.ItemAssemblies.CopyTo(dest.ItemAssemblies);
        }

        public static double GetSubtotal(this ITransferItemActivityDoc self, bool homeowner)
        {
            return Calculate.ItemActSubtotal(self.GetLabNoBurdenTotal(homeowner), self.GetMaterialTotal(), self.Equipment);
        }
        public static double GetLabNoBurdenTotal(this ITransferItemActivityDoc self, bool homeowner)
        {
            return homeowner ? self.LabBase : Calculate.LabNoBrd(self.LabBase, self.LabMarkup);
        }
    }
}
