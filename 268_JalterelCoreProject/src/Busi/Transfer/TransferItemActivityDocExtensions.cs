/*
 * Extension methods over an item activity in a transfer container that read, compare and rewrite
 * its price divisions and the soft cost on top of them. The divisions are labor base, markup and
 * burden, MatCS and MatNCS material, and equipment; the soft cost is MarketConditions or, for
 * homeowner work, HomeownerAdjustment. Prices are loaded from a price-list activity or a sum
 * activity, or rebuilt from the activity's assemblies and the container components those
 * assemblies point to by ID. They are then rolled up into unit, extended and tax-base totals.
 * Editing paths push a changed unit price back into the divisions by distribution rates, or spread
 * the soft cost onto components and then re-price from them. Many methods resolve component IDs
 * against the container argument, so the activity and container passed together must belong
 * together.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.Components;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Stateless helpers; all state lives in the activity, its assembly collection and the
    /// container's components and supporting events.
    /// </summary>
    public static class TransferItemActivityDocExtensions
    {
        /// <summary>
        /// Walks every assembly and looks up both its component and its supporting event by ID.
        /// Only labor components and labor supporting events take the new homeowner flag; material
        /// and equipment entries keep theirs.
        /// </summary>
        public static void SetRepairedByHomeowner(this ITransferItemActivityDoc doc, ITransferContainerDoc container, bool homeowner)
        {
            foreach (ITransferItemAssemblyDoc asm in doc.ItemAssemblies.Items)
            {
                // A missing ID gives no match below, because an `is` test on null is false.
                ITransferComponentDoc cmp = container.Components.GetByID(asm.CmpID);
                if (cmp is ITransferLaborComponentDoc)
                {
                    ((ITransferLaborComponentDoc)cmp).IsHomeowner = homeowner;
                }
                ITransferSupportingEventBaseDoc spt = container.SupportingEvents.GetByID(asm.SptID);
                if (spt is ITransferLaborSupportingEventDoc)
                {
                    spt.IsHomeowner = homeowner;
                }
            }
        }

        /// <summary>
        /// Compares this activity with a peer activity that may live in another container, checking
        /// only the groups selected in flags. The checks run in a fixed order: activity code and
        /// factor, division amounts, soft cost, labor burden, definitions, then assemblies. It
        /// returns the flag of the first group that differs, so a single call never reports two
        /// differences. MatchOK means every requested group agreed.
        /// </summary>
        public static ItemFlags Match(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemActivityDoc peer, ITransferContainerDoc peerContainer, ItemFlags flags, bool isHomeowner)
        {
            if ((flags & ItemFlags.Prices) > 0)
            {
                if (doc.Act != peer.Act)
                    return ItemFlags.DivPrices;
                if (doc.Factor != peer.Factor)
                    return ItemFlags.DivPrices;
            }
            if ((flags & ItemFlags.Prices) > 0)
            {
                // Division amounts go through SysMath.CompareDoubles rather than ==, and the code
                // treats a result of zero as equal.
                if (SysMath.CompareDoubles(doc.LabBase, peer.LabBase) != 0 ||
                    SysMath.CompareDoubles(doc.MatCS, peer.MatCS) != 0 ||
                    SysMath.CompareDoubles(doc.MatNCS, peer.MatNCS) != 0 ||
                    SysMath.CompareDoubles(doc.Equipment, peer.Equipment) != 0)
                    return ItemFlags.DivPrices;

                // Homeowner pricing compares only HomeownerAdjustment, because homeowner labor is
                // priced from LabBase alone (see GetLabTotal). Markup, burden and market
                // conditions do not decide a match in that mode.
                if (isHomeowner)
                {
                    if (SysMath.CompareDoubles(doc.HomeownerAdjustment, peer.HomeownerAdjustment) != 0)
                        return ItemFlags.DivPrices;
                }
                else
                {
                    if (SysMath.CompareDoubles(doc.MarketConditions, peer.MarketConditions) != 0 ||
                        SysMath.CompareDoubles(doc.LabMarkup, peer.LabMarkup) != 0)
                        return ItemFlags.DivPrices;

                    // A burden difference is reported as LaborBurden, not DivPrices, so a caller
                    // can tell it from other price differences. It is only tested when the
                    // LaborBurden flag is set as well.
                    if ((flags & ItemFlags.LaborBurden) > 0)
                        if (SysMath.CompareDoubles(doc.LabBurden, peer.LabBurden) != 0)
                            return ItemFlags.LaborBurden;
                }
            }
            if ((flags & ItemFlags.Definitions) > 0)
            {
                // TrimEnd makes trailing whitespace irrelevant, while leading whitespace and case
                // still count. Each definition string must be non-null on both sides for this
                // call.
                string str = doc.DefinitionIncluded.TrimEnd();
                string compStr = peer.DefinitionIncluded.TrimEnd();
                if (str != compStr)
                    return ItemFlags.Definitions;
                str = doc.DefinitionExcluded.TrimEnd();
                compStr = peer.DefinitionExcluded.TrimEnd();
                if (str != compStr)
                    return ItemFlags.Definitions;
                str = doc.DefinitionQuality.TrimEnd();
                compStr = peer.DefinitionQuality.TrimEnd();
                if (str != compStr)
                    return ItemFlags.Definitions;
                str = doc.DefinitionReference.TrimEnd();
                compStr = peer.DefinitionReference.TrimEnd();
                if (str != compStr)
                    return ItemFlags.Definitions;
                str = doc.DefinitionGreen.TrimEnd();
                compStr = peer.DefinitionGreen.TrimEnd();
                if (str != compStr)
                    return ItemFlags.Definitions;
                str = doc.DefinitionNotes.TrimEnd();
                compStr = peer.DefinitionNotes.TrimEnd();
                if (str != compStr)
                    return ItemFlags.Definitions;
            }
            if ((flags & ItemFlags.FlagsMatch) > 0)
            {
                // Two activities with no assemblies match outright. Otherwise the assembly
                // collections are compared, each resolving its component IDs against its own
                // container.
                if (doc.ItemAssemblies.Items.Any() == false && peer.ItemAssemblies.Items.Any() == false) return ItemFlags.MatchOK;
                else return doc.ItemAssemblies.Match(container, peer.ItemAssemblies, peerContainer, flags);
            }
            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Convenience overload that throws away the computed target amounts.
        /// </summary>
        public static bool MatchesDistributedPercent(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat, bool isHomeowner, int numUnitPriceDecPlaces)
        {
            double[] shouldBeAmt;
            return MatchesDistributedPercent(doc, cat, isHomeowner, out shouldBeAmt, numUnitPriceDecPlaces);
        }


        /// <summary>
        /// Snapshot order is MatCS, MatNCS, LabBase, LabMarkup, LabBurden, Equipment.
        /// RestoreAmounts reads the same positions. Neither soft cost is included.
        /// </summary>
        public static double[] SaveDivAmounts(this ITransferItemActivityDoc source)
        {
            return new double[] { source.MatCS, source.MatNCS, source.LabBase, source.LabMarkup, source.LabBurden, source.Equipment };
        }

        /// <summary>
        /// The array must hold at least six values in SaveDivAmounts order; a shorter array throws
        /// IndexOutOfRangeException partway, leaving earlier fields already written.
        /// </summary>
        public static void RestoreAmounts(this ITransferItemActivityDoc source, double[] amounts)
        {
            source.MatCS = amounts[0];
            source.MatNCS = amounts[1];
            source.LabBase = amounts[2];
            source.LabMarkup = amounts[3];
            source.LabBurden = amounts[4];
            source.Equipment = amounts[5];
        }

        /// <summary>
        /// Tells whether the activity's current split equals what the category or activity-code
        /// distribution would give for its present unit price. Example: act "R" with unit price 100
        /// gives target amounts {100, 0, 0, 0}, so it matches only when the labor total is 100 and
        /// material, equipment and soft cost are all zero. The targets come back through
        /// shouldBeAmt in the order labor, material, equipment, soft cost.
        /// </summary>
        public static bool MatchesDistributedPercent(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat, 
            bool isHomeowner, out double[] shouldBeAmt, int numUnitPriceDecPlaces)
        {
            double unitPrice = doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces);
            double labRate, matRate, equRate, mktRate;
            // The four-output overload passes baseOnCurrDist false, so rates come from the
            // activity code or the category and never from the activity's own amounts. Using its
            // own amounts would make every activity match itself.
            doc.GetDivDistributionRates(cat, out labRate, out matRate, out equRate, out mktRate);

            double labTotal = doc.GetLabTotal(isHomeowner);
            double matTotal = doc.GetMaterialTotal();
            double equTotal = doc.Equipment;
            double mktTotal = isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions;

            shouldBeAmt = new double[4];
            shouldBeAmt[0] = Calculate.Product(unitPrice, labRate, 2);
            shouldBeAmt[1] = Calculate.Product(unitPrice, matRate, 2);
            shouldBeAmt[2] = Calculate.Product(unitPrice, equRate, 2);
            shouldBeAmt[3] = Calculate.Product(unitPrice, mktRate, 2);

            // The four products are rounded with precision 2 and then handed with the unit price
            // to SysMath.AdjustTotal. The comparisons below use the array as it leaves that call.
            SysMath.AdjustTotal(shouldBeAmt, unitPrice);

            return (SysMath.CompareDoubles(labTotal, shouldBeAmt[0]) == 0 &&
                    SysMath.CompareDoubles(matTotal, shouldBeAmt[1]) == 0 &&
                    SysMath.CompareDoubles(equTotal, shouldBeAmt[2]) == 0 &&
                    SysMath.CompareDoubles(mktTotal, shouldBeAmt[3]) == 0);
        }

        /// <summary>
        /// Chooses the fractions of the unit price that go to labor, material, equipment and soft
        /// cost. Codes "-", "R" and "I" put everything on labor, and "M" puts everything on
        /// material; both cases return before the flags are looked at. Any other code uses either
        /// the activity's current shares or the category percentages.
        /// </summary>
        private static void GetDivDistributionRates(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat,
            out double labRate, out double matRate, out double equRate, out double mktRate, bool baseOnCurrDist,
            bool isHomeowner, int numUnitPriceDecPlaces)
        {
            // for a Remove activity, we want to set 100% of the
            // distribution on the labor component
            switch (doc.Act)
            {
                case "-":
                case "R":
                case "I":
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
                    break;
            }

            // Current shares are used only when asked for and the unit price is nonzero. A zero
            // price falls back to the category, which avoids a division by zero. Example: labor
            // 30, material 60, equipment 10, soft cost 0 at price 100 gives rates .3, .6, .1 and
            // 0.
            if (baseOnCurrDist && SysMath.CompareDoubles(doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces), 0) != 0)
            {
                double unitPrice = doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces);
                labRate = doc.GetLabTotal(isHomeowner) / unitPrice;
                matRate = doc.GetMaterialTotal() / unitPrice;
                equRate = doc.Equipment / unitPrice;
                mktRate = (isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions) / unitPrice;
            }
            else
            {
                // Category distributions are whole percentages, so 40 becomes 0.4. The soft-cost
                // share is derived from the three by Calculate.CatMktDistPercent.
                labRate = cat.LabDist * 0.01;
                matRate = cat.MatDist * 0.01;
                equRate = cat.EquDist * 0.01;
                mktRate = Calculate.CatMktDistPercent(cat.LabDist, cat.MatDist, cat.EquDist) * 0.01;
            }
        }

        /// <summary>
        /// Category or activity-code rates only. The homeowner flag and decimal places are passed
        /// as placeholders because only the current-distribution branch reads them.
        /// </summary>
        private static void GetDivDistributionRates(this ITransferItemActivityDoc doc, ITransferCategoryDoc cat,
            out double labRate, out double matRate, out double equRate, out double mktRate)
        {
            doc.GetDivDistributionRates(cat, out labRate, out matRate, out equRate, out mktRate, false, false, 0);
        }

        /// <summary>
        /// Only LabBase and Equipment are tested, so an activity whose labor is only markup or
        /// burden still reports false. A negative amount counts as present.
        /// </summary>
        public static bool HasLabOrEqu(this ITransferItemActivityDoc doc)
        {
            if (SysMath.CompareDoubles(doc.LabBase, 0) != 0)
                return true;

            if (SysMath.CompareDoubles(doc.Equipment, 0) != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Moves the unit price to val by changing only the soft cost. It builds the hard cost from
        /// labor (base only for homeowner, full labor otherwise), material and equipment, and
        /// rounds it to numUnitPriceDecPlaces. Calculate.ItemActSC then turns that hard cost and
        /// the target into the soft-cost amount; the divisions are left as they are.
        /// </summary>
        public static void SetUnitPrice(this ITransferItemActivityDoc doc, double val, bool homeowner, int numUnitPriceDecPlaces)
        {
            double adj = Calculate.ItemActSC(SysMath.Round(Calculate.HC(homeowner ? doc.LabBase : Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden),
                doc.GetMaterialTotal(), doc.Equipment), numUnitPriceDecPlaces), val, numUnitPriceDecPlaces);
            // Without labor base or equipment, both soft-cost fields get the same value whatever
            // the mode. With either present, only the field for the current mode changes.
            if (!doc.HasLabOrEqu())
            {
                doc.HomeownerAdjustment = adj;
                doc.MarketConditions = adj;
            }
            else
            {
                if (homeowner)
                    doc.HomeownerAdjustment = adj;
                else
                    doc.MarketConditions = adj;
            }
        }

        /// <summary>
        /// Adds addVal to the unit price and returns false, changing nothing, when the new price is
        /// over 99,999,999.99. Activities with assemblies, or whose split has already left the
        /// category distribution, take the change wholly in the soft cost. Otherwise the new price
        /// is re-split across all divisions by distribution rates.
        /// </summary>
        public static bool AddToDistributedTotal(this ITransferItemActivityDoc doc, double addVal, ITransferCategoryDoc cat, bool isHomeowner,
            int numUnitPriceDecPlaces, ITranslator translator, bool isNonEnglishBased, bool baseOnCurrDist = false)
        {
            double unitPrice = doc.GetAbsUnitPrice(isHomeowner, numUnitPriceDecPlaces);
            unitPrice += addVal;

            if (unitPrice > 99999999.99) return false;

            // With assemblies present the divisions are kept in line with the components, so only
            // the soft cost is moved here.
            if (doc.ItemAssemblies.Items.Any())
            {
                doc.SetUnitPrice(unitPrice, isHomeowner, numUnitPriceDecPlaces);
                return true;
            }

            // A split that no longer matches the category distribution is kept as it is, and the
            // difference goes to the soft cost. When baseOnCurrDist is set this test is skipped,
            // because the current shares are the rates used below.
            if (!baseOnCurrDist && !doc.MatchesDistributedPercent(cat, isHomeowner, numUnitPriceDecPlaces))
            {
                doc.SetUnitPrice(unitPrice, isHomeowner, numUnitPriceDecPlaces);
                return true;
            }

            double labRate, matRate, equRate, mktRate;
            doc.GetDivDistributionRates(cat, out labRate, out matRate, out equRate, out mktRate,
                baseOnCurrDist, isHomeowner, numUnitPriceDecPlaces);

            // Example: price 100 plus addVal 20 on an "R" activity gives 120, so divVals becomes
            // {120, 0, 0, 0} before AdjustTotal.
            double[] divVals = new double[4];
            divVals[0] = Calculate.Product(unitPrice, labRate, 2);
            divVals[1] = Calculate.Product(unitPrice, matRate, 2);
            divVals[2] = Calculate.Product(unitPrice, equRate, 2);
            divVals[3] = Calculate.Product(unitPrice, mktRate, 2);

            SysMath.AdjustTotal(divVals, unitPrice);
            for (int i = 0; i < 4; i++)
            {
                // Any part over 9,999,999.99 either way aborts with false. No field has been
                // written yet, so the activity keeps its old amounts.
                if (Math.Abs(divVals[i]) > 9999999.99)
                {
                    return false;
                }
            }

            double rawLabAmt = divVals[0];

            // Homeowner labor is the base alone, so the labor share replaces it and markup and
            // burden are cleared. Contractor labor keeps base and burden and lets markup absorb
            // the gap, rounded to cents. Example: markup 10, current labor total 65, target 80
            // gives markup 10 + 80 − 65 = 25.
            if (isHomeowner)
            {
                doc.LabBase = rawLabAmt;
                doc.LabBurden = 0;
                doc.LabMarkup = 0;
            }
            else
            {
                doc.LabMarkup = SysMath.Round(doc.LabMarkup + rawLabAmt - doc.GetLabTotal(false), 2);
            }

            double origMatCS = doc.MatCS;
            double origMatNCS = doc.MatNCS;
            double origMatTotal = doc.GetMaterialTotal();
            // With no material yet, the whole material share goes into one bucket: MatNCS for
            // category "USR" or homeowner work, MatCS otherwise. A negative share is dropped and
            // material stays zero.
            if (origMatTotal == 0)
            {
                if (cat.Code == "USR" || isHomeowner)
                {
                    if (SysMath.CompareDoubles(divVals[1], 0) >= 0)
                        doc.MatNCS = divVals[1];
                }
                else
                {
                    if (SysMath.CompareDoubles(divVals[1], 0) >= 0)
                        doc.MatCS = divVals[1];
                }
            }
            else
            {
                // Existing material keeps its MatCS/MatNCS proportion. Example: MatCS 30 and
                // MatNCS 10 with a new share of 60 gives 45 and 15. AdjustTotal is then given the
                // 60 the two parts must come to.
                double pctMatCS = origMatCS / origMatTotal;
                double pctMatNCS = origMatNCS / origMatTotal;
                double[] matDist = new double[] { Calculate.Product(divVals[1], pctMatCS, 2), Calculate.Product(divVals[1], pctMatNCS, 2) };

                SysMath.AdjustTotal(matDist, divVals[1]);
                doc.MatCS = matDist[0];
                doc.MatNCS = matDist[1];
            }
            // Both soft-cost fields get the same share whatever the mode, so switching mode later
            // keeps the same soft cost.
            doc.Equipment = divVals[2];
            doc.MarketConditions = divVals[3];
            doc.HomeownerAdjustment = divVals[3];

            return true;
        }

        /// <summary>
        /// Material, labor and equipment adjustments share one pattern. If the activity has a
        /// component of that type, the change goes into component prices; otherwise it goes
        /// straight into the division fields.
        /// </summary>
        private static void AdjustMaterial(this ITransferItemActivityDoc doc, ITransferContainerDoc container, 
            ITransferItemDoc item, bool isHomeowner, double amt, bool hasComponent)
        {
            if (hasComponent)
                doc.AdjustComponentsOfType<ITransferMaterialComponentDoc>(container, item, isHomeowner, amt);
            else
                doc.AdjustMaterialNonComponent(amt);
        }

        private static void AdjustLabor(this ITransferItemActivityDoc doc, ITransferContainerDoc container, 
            ITransferItemDoc item, bool isHomeowner, double amt, bool hasComponent)
        {
            if (hasComponent)
                doc.AdjustComponentsOfType<ITransferLaborComponentDoc>(container, item, isHomeowner, amt);
            else
                doc.AdjustLaborNonComponent(amt, isHomeowner);
        }

        private static void AdjustEquipment(this ITransferItemActivityDoc doc, ITransferContainerDoc container, 
            ITransferItemDoc item, bool isHomeowner, double amt, bool hasComponent)
        {
            if (hasComponent)
                doc.AdjustComponentsOfType<ITransferEquipmentComponentDoc>(container, item, isHomeowner, amt);
            else
                doc.AdjustEquipmentNonComponent(amt);
        }

        /// <summary>
        /// All of amt goes to MatCS when material is zero. Otherwise amt is split by the current
        /// MatCS/MatNCS ratio and reconciled to amt at 2 places. Example: MatCS 30, MatNCS 10, amt
        /// 8 adds 6 and 2.
        /// </summary>
        private static void AdjustMaterialNonComponent(this ITransferItemActivityDoc doc, double amt)
        {
            double matTotal = Calculate.Mat(doc.MatCS, doc.MatNCS);

            if (SysMath.CompareDoubles(matTotal, 0) == 0)
            {
                doc.MatCS += amt;
            }
            else
            {
                double[] ratios = new double[] { Calculate.Product(amt, doc.MatCS / matTotal), Calculate.Product(amt, doc.MatNCS / matTotal) };
                SysMath.ProportionallyAdjustTotal(ratios, amt, 2);
                doc.MatCS += ratios[0];
                doc.MatNCS += ratios[1];
            }
        }

        private static void AdjustEquipmentNonComponent(this ITransferItemActivityDoc doc, double amt)
        {
            doc.Equipment += amt;
        }

        /// <summary>
        /// Homeowner labor is the base alone, so the change lands there. Contractor changes go to
        /// markup, leaving base and burden untouched.
        /// </summary>
        private static void AdjustLaborNonComponent(this ITransferItemActivityDoc doc, double amt, bool homeowner)
        {
            if (homeowner)
                doc.LabBase += amt;
            else
                doc.LabMarkup += amt;
        }



        /// <summary>
        /// Applies amt to components of type T, starting with the assembly that has the highest
        /// per-unit price. If amt is nonnegative, the sum stays nonnegative or the component is
        /// contractor labor, that component is repriced and the method stops. Otherwise the
        /// component drops to zero and the rest of amt moves to the next-largest. Example: amt −50
        /// against 30 zeroes the first (amt becomes −20), and a second at 25 ends at 5. If
        /// candidates run out, the remainder is not applied.
        /// </summary>
        private static void AdjustComponentsOfType<T>(this ITransferItemActivityDoc doc, ITransferContainerDoc container,
            ITransferItemDoc item, bool isHomeowner, double amt) where T : ITransferComponentDoc
        {
            List<int> processedCmps = new List<int>();
            while (true)
            {
                // Every pass adds an ID to processedCmps, so candidates shrink and the loop ends.
                if (!doc.FindLargestAssemblyOfType<T>(container, false, out var largestAsm, out var largestUnitPrice, processedCmps))
                    return;

                // The shared component is split before it is changed, so the other activity using
                // it keeps its price. Recording the ID afterwards records the copy's ID, which is
                // the one the next search will meet.
                doc.SplitComponentIfUsedByMoreThanOneItemAct(container, item, largestAsm);
                processedCmps.Add(largestAsm.CmpID);

                var comp = container.Components.GetByID(largestAsm.CmpID);
                bool isLabor = comp is ITransferLaborComponentDoc;
                bool isLaborNoHo = isLabor && !isHomeowner;
                double newPrice;
                // For contractor labor the per-unit price is built from the component's markup
                // only, so the adjustment is carried in markup. The isLaborNoHo test below always
                // takes the first branch for such components, so they are never zeroed and carried
                // forward.
                if (isLaborNoHo)
                    newPrice = Calculate.AsmPricePerUnit(comp.Markup, largestAsm.DirectYield, largestAsm.GetSptRate(container), true, true);
                else
                    newPrice = largestAsm.ComputePricePerUnit(container, isHomeowner);
                double newAmt = newPrice + amt;

                if (SysMath.CompareDoubles(amt, 0) >= 0 ||
                    SysMath.CompareDoubles(newAmt, 0) >= 0 ||
                    isLaborNoHo)
                {
                    // The new per-unit amount is turned back into a component unit price using the
                    // assembly's yield and supporting-event rate, and stored through
                    // SetPriceByType for the mode.
                    double compPrice = Calculate.CmpUnitPrice(newAmt, largestAsm.DirectYield, largestAsm.GetSptRate(container), isLabor);
                    comp.SetPriceByType(compPrice, isHomeowner);
                    return;
                }
                else
                {
                    comp.SetPriceByType(0, isHomeowner);
                    amt += newPrice;
                }
            }
        }

        /// <summary>
        /// Returns the unprocessed assembly of type T with the highest per-unit price, and false
        /// when there is none. The first candidate is always taken, even at zero or a negative
        /// price. On ties the earlier assembly wins, because only a strictly greater price replaces
        /// it. A null exclusion list excludes nothing.
        /// </summary>
        private static bool FindLargestAssemblyOfType<T>(this ITransferItemActivityDoc doc, ITransferContainerDoc container, bool homeowner,
            out ITransferItemAssemblyDoc largestAsm, out double largestUnitPrice,
            IList<int> alreadyProcessedIDs) where T : ITransferComponentDoc
        {
            largestAsm = null;
            largestUnitPrice = 0;
            foreach (ITransferItemAssemblyDoc asm in doc.ItemAssemblies.Items)
            {
                ITransferComponentDoc cmp = container.Components.GetByID(asm.CmpID);
                if (cmp is T)
                {
                    if (alreadyProcessedIDs != null && alreadyProcessedIDs.Contains(cmp.ID))
                        continue;
                    double unitPrice = asm.ComputePricePerUnit(container, homeowner);
                    if (SysMath.CompareDoubles(unitPrice, largestUnitPrice) > 0 || largestAsm == null)
                    {
                        largestUnitPrice = unitPrice;
                        largestAsm = asm;
                    }
                }
            }
            return (largestAsm != null);
        }


        /// <summary>
        /// Gives the assembly its own copy of the component, through AddCopy with true, and
        /// repoints CmpID to the copy's ID.
        /// </summary>
        private static void SplitComponentIfUsedByMoreThanOneItemAct(this ITransferItemActivityDoc doc, ITransferContainerDoc container, 
            ITransferItemDoc item, ITransferItemAssemblyDoc asm)
        {
            if (doc.IsComponentUsedByOtherItemAct(item, asm.CmpID))
            {
                ITransferComponentDoc cmp = container.Components.GetByID(asm.CmpID);
                asm.CmpID = container.Components.AddCopy(container, cmp, true);
            }
        }

        /// <summary>
        /// Sharing is checked only for items with act "&amp;". The first activity whose code
        /// differs from this one decides the answer by whether it references cmpID. Activities with
        /// the same code as this one are treated as this activity.
        /// </summary>
        private static bool IsComponentUsedByOtherItemAct(this ITransferItemActivityDoc doc, ITransferItemDoc item, int cmpID)
        {
            if (item.Act != "&")
                return false;
            string act = doc.Act;
            foreach (ITransferItemActivityDoc actDoc in item.ItemActivities.Items)
            {
                if (actDoc.Act != act)
                    return actDoc.UsesComponent(cmpID);
            }
            return false;
        }

        /// <summary>
        /// True if any assembly references cmpID; false for an activity with no assemblies.
        /// </summary>
        private static bool UsesComponent(this ITransferItemActivityDoc doc, int cmpID)
        {
            foreach (ITransferItemAssemblyDoc asm in doc.ItemAssemblies.Items)
            {
                if (asm.CmpID == cmpID)
                    return true;
            }
            return false;
        }


        public static bool ApportionSoftCosts(this ITransferItemActivityDoc doc, ITransferContainerDoc container, 
            IProjectDoc projDoc, ITransferItemDoc item, bool fullApportion, bool includeBrd, int numUnitPriceDecPlaces, ITranslator translator)
        {
            // get total amount to be apportioned
            bool isHomeowner = item.Homeowner;
            // The amount to spread is the soft cost for the item's mode.
            double softCostTotal = isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions;


            // if amount is zero, fill in component prices and quit
            if (SysMath.CompareDoubles(softCostTotal, 0) == 0)
            {
                // Zero soft cost leaves nothing to spread. Componentizing still runs on a full
                // apportion, so the caller gets components either way.
                if (fullApportion)
                    doc.Componentize(container, item, projDoc);
                return true;
            }

            // if not single addition, and component count > 1, quit
            ITransferComponentDoc cmp = doc.ItemAssemblies.Items.Select(a => container.Components.GetByID(a.CmpID)).FirstOrDefault();
            // A single assembly whose component is not found passes this gate and is apportioned
            // onto the division fields.
            if (!fullApportion)
            {
                if (doc.ItemAssemblies.Items.Count != 1)
                    return true;
                if (cmp != null)
                {
                    bool isMatOrEquOnly = (cmp is ITransferMaterialComponentDoc ||
                        cmp is ITransferEquipmentComponentDoc);
                    if (!item.FromComponent && !isMatOrEquOnly)
                        return true;
                }
            }


            // else, determine user distribution
            double matTotal = doc.GetMaterialTotal();
            // Contractor labor adds markup and burden here directly, matching what is recomputed
            // at the end, so the two totals compare like with like.
            double labTotal = doc.LabBase;
            if (!isHomeowner)
                labTotal += doc.LabMarkup + doc.LabBurden;
            double equTotal = doc.Equipment;
            double total = matTotal + labTotal + equTotal;

            double matPct = 0, labPct = 0, equPct = 0;
            // With no hard cost there are no current shares, so the split comes from the single
            // component's type or else from the category.
            if (SysMath.CompareDoubles(total, 0) == 0)
            {
                ITransferCategoryDoc cat = container.Categories.GetByCode(item.Cat);

                if (doc.ItemAssemblies.Items.Count == 1)
                {
                    // single category is material
                    if (cmp is ITransferMaterialComponentDoc)
                    {
                        matPct = 1;
                    }
                    // single category is labor
                    else if (cmp is ITransferLaborComponentDoc)
                    {
                        labPct = 1;
                    }
                    // single category is equipment
                    else if (cmp is ITransferEquipmentComponentDoc)
                    {
                        equPct = 1;
                    }
                }
                else if (cat != null)
                {
                    // get distribution from category
                    matPct = cat.MatDist * 0.01;
                    labPct = cat.LabDist * 0.01;
                    equPct = cat.EquDist * 0.01;
                }

                // make sure total is 100%
                if (SysMath.CompareDoubles(1 - (matPct + labPct + equPct), 1) == 0)
                {
                    // The test holds when the three percentages sum to zero, for example with
                    // several assemblies and no category found. Everything then goes to labor.
                    labPct = 1;
                }
                else
                {
                    // Scales the shares to sum to one. Example: category material 50, labor 40,
                    // equipment 0 gives .5, .4 and 0, which become about .556, .444 and 0.
                    double prevPctTotal = matPct + labPct + equPct;
                    matPct /= prevPctTotal;
                    labPct /= prevPctTotal;
                    equPct /= prevPctTotal;
                }
            }
            else
            {
                // Example: material 60, labor 30, equipment 10 and soft cost 20 give adjustments
                // 12, 6 and 2.
                matPct = matTotal / total;
                labPct = labTotal / total;
                equPct = equTotal / total;
            }

            // The three products are reconciled with softCostTotal at 2 places, so the rounded
            // parts are meant to add back to the soft cost.
            double[] ratios = new double[] { Calculate.Product(softCostTotal, matPct), Calculate.Product(softCostTotal, labPct), Calculate.Product(softCostTotal, equPct) };
            SysMath.ProportionallyAdjustTotal(ratios, softCostTotal, 2);
            double matAdj = ratios[0];
            double labAdj = ratios[1];
            double equAdj = ratios[2];

            bool cmpMat = false,
                cmpLab = false,
                cmpEqu = false;
            // Component types are only looked up when a first component exists. With none, every
            // adjustment goes into the division fields.
            if (cmp != null)
                doc.ComponentTypesUsed(container, out cmpLab, out cmpMat, out cmpEqu);


            // apportion to the components
            if (SysMath.CompareDoubles(matAdj, 0) != 0)
                doc.AdjustMaterial(container, item, isHomeowner, matAdj, cmpMat);

            if (SysMath.CompareDoubles(labAdj, 0) != 0)
                doc.AdjustLabor(container, item, isHomeowner, labAdj, cmpLab);

            if (SysMath.CompareDoubles(equAdj, 0) != 0)
                doc.AdjustEquipment(container, item, isHomeowner, equAdj, cmpEqu);


            // zero out soft cost
            if (isHomeowner)
                doc.HomeownerAdjustment = 0;
            else
                doc.MarketConditions = 0;


            // recompute amounts
            if (cmpLab || cmpMat || cmpEqu)
            {
                // Re-pricing overwrites each division that has components, so the component
                // changes made above show in the activity. Burden is only recomputed when
                // includeBrd is set.
                doc.RepriceFromComponents(container, numUnitPriceDecPlaces);
                if (cmpLab && includeBrd)
                {
                    doc.RecomputeLabBurForProjItemAct(container, projDoc);
                }
            }


            // fill in components if requested
            if (fullApportion)
            {
                // Componentizing after apportioning lets the new components carry the adjusted
                // amounts.
                doc.Componentize(container, item, projDoc);
            }

            // make sure the right amount was apportioned
            matTotal = doc.GetMaterialTotal();
            labTotal = doc.LabBase;

            if (!isHomeowner)
            {
                labTotal += doc.LabMarkup + doc.LabBurden;
            }
            equTotal = doc.Equipment;
            double newTotal = matTotal + labTotal + equTotal;

            // Whatever the divisions did not take is put back as soft cost, so the unit price is
            // unchanged. Example: hard total 100 and soft cost 20 ending with a new hard total of
            // 119.99 leaves 0.01.
            double diff = total + softCostTotal - newTotal;

            if (isHomeowner)
                doc.HomeownerAdjustment = diff;
            else
                doc.MarketConditions = diff;

            return true;
        }

        /// <summary>
        /// Creates a component, with an assembly of yield 1, for each division type that has none
        /// yet and a nonzero amount. Component types already in use are left alone.
        /// </summary>
        public static void Componentize(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc trItem, IProjectDoc projectDoc)
        {
            // create components from any labor, equipment, etc. for items db items
            // this is so that if we sumify the estimate, the labor will apportion properly
            bool usesLab, usesMat, usesEqu;
            doc.ComponentTypesUsed(container, out usesLab, out usesMat, out usesEqu);

            if (!usesLab)
            {
                bool isHomeowner = trItem.Homeowner;
                double labAmt = doc.GetLabTotal(isHomeowner);

                // Zero labor creates no component. The same holds below for material and
                // equipment.
                if (SysMath.CompareDoubles(labAmt, 0) != 0)
                {
                    var labCmp = container.Components.LaborComponents.CreateItem();
                    labCmp.IsHomeowner = isHomeowner;
                    labCmp.Taxable = trItem.Taxable;
                    if (isHomeowner)
                        labCmp.BaseUnitPrice = labAmt;
                    else
                        labCmp.Markup = labAmt;
                    // Labor components are measured in the embedded price list's hours unit, while
                    // material uses the project's default unit.
                    labCmp.Unit = projectDoc.EmbeddedPL.Units.GetHoursUnit();
                    doc.AddComponent(container, trItem, labCmp);
                    // The whole contractor labor total moves into markup, so the base and burden
                    // no longer hold it once the component carries it. Homeowner labor stays in
                    // the base, which the component's base price carries.
                    if (!isHomeowner)
                    {
                        doc.LabBase = 0;
                        doc.LabMarkup = labAmt;
                        doc.LabBurden = 0;
                    }
                }
            }

            if (!usesMat)
            {
                // add material components
                double matCS = doc.MatCS;

                if (SysMath.CompareDoubles(matCS, 0) != 0)
                {
                    var matCmp = container.Components.MaterialComponents.CreateItem();
                    matCmp.BaseUnitPrice = matCS;
                    matCmp.ContractorSupplied = true;
                    matCmp.Taxable = trItem.Taxable;
                    matCmp.Unit = projectDoc.GetDefaultUnit();
                    doc.AddComponent(container, trItem, matCmp);
                }

                double matNCS = doc.MatNCS;

                if (SysMath.CompareDoubles(matNCS, 0) != 0)
                {
                    var matCmp = container.Components.MaterialComponents.CreateItem();
                    matCmp.BaseUnitPrice = matNCS;
                    matCmp.ContractorSupplied = false;
                    matCmp.Taxable = trItem.Taxable;
                    matCmp.Unit = projectDoc.GetDefaultUnit();
                    doc.AddComponent(container, trItem, matCmp);

                    // When both material kinds get components, the MatNCS one is given the item
                    // code plus "2", replacing the plain item code AddComponent set.
                    if (SysMath.CompareDoubles(matCS, 0) != 0)
                        matCmp.Code = trItem.GetCode() + "2";
                }
            }

            if (!usesEqu)
            {
                double equTotal = doc.Equipment;

                if (SysMath.CompareDoubles(equTotal, 0) != 0)
                {
                    // Equipment is created from the equipment component collection here.
                    var equCmp = container.Components.EquipmentComponents.CreateItem();
                    equCmp.BaseUnitPrice = equTotal;
                    equCmp.Taxable = trItem.Taxable;
                    doc.AddComponent(container, trItem, equCmp);
                }
            }
        }

        /// <summary>
        /// Each flag is true when at least one assembly's component has that type. Assemblies whose
        /// component is not found are ignored.
        /// </summary>
        public static void ComponentTypesUsed(this ITransferItemActivityDoc doc, ITransferContainerDoc container, out bool usesLab, out bool usesMat, out bool usesEqu)
        {
            usesLab = false;
            usesMat = false;
            usesEqu = false;

            foreach (ITransferItemAssemblyDoc asm in doc.ItemAssemblies.Items)
            {
                ITransferComponentDoc cmp = container.Components.GetByID(asm.CmpID);
                if (cmp != null)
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
        /// Names the component after the item, adds it to the container through AddCopy with false,
        /// and points a new assembly of direct yield 1 at the returned ID.
        /// </summary>
        private static void AddComponent(this ITransferItemActivityDoc doc, ITransferContainerDoc container, ITransferItemDoc trItem, ITransferComponentDoc comp)
        {
            ITransferItemAssemblyDoc asm = doc.ItemAssemblies.CreateItem();
            asm.DirectYield = 1;
            comp.Code = trItem.GetCode();
            comp.Desc = trItem.Desc;
            asm.CmpID = container.Components.AddCopy(container, comp, false);
        }


        /// <summary>
        /// Rounded variant; the Unrounded variant below keeps the full-precision sum.
        /// </summary>
        public static void RecomputeLabBurForProjItemAct(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            doc.RecomputeLabBurden(container, projDoc, true);
        }

        public static void RecomputeLabBurForProjItemActUnrounded(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc)
        {
            doc.RecomputeLabBurden(container, projDoc, false);
        }

        /// <summary>
        /// Adds up the burden of every contractor labor assembly; homeowner labor carries none.
        /// With no such assembly, burden is LabBase times the project's BurdenTaxesAccum, and a
        /// null setting counts as 0.
        /// </summary>
        private static void RecomputeLabBurden(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, bool rounded)
        {
            double labBurden = 0;
            var assemblies = doc.ItemAssemblies;
            bool laborFound = false;
            foreach (var asm in assemblies.Items)
            {
                var cmp = container.Components.GetByID(asm.CmpID);
                if (cmp is ITransferLaborComponentDoc && !((ITransferLaborComponentDoc)cmp).IsHomeowner)
                {
                    laborFound = true;
                    labBurden += asm.ComputeLabBur(container, rounded);
                }
            }

            if (!laborFound)
                labBurden = Calculate.Product(doc.LabBase, projDoc.Prm.BurdenTaxesAccum.GetValueOrDefault());

            doc.LabBurden = rounded ? SysMath.Round(labBurden, 2) : labBurden;
        }

        /// <summary>
        /// Rebuilds the division fields from the components. A division is cleared when its first
        /// component is met and then summed, so divisions without components keep their values.
        /// Contractor labor refills base and markup; burden is left at zero for the caller to
        /// recompute, as GetFromPL and ApportionSoftCosts do. A null numUnitPriceDecPlaces gives
        /// unrounded sums.
        /// </summary>
        public static void RepriceFromComponents(this ITransferItemActivityDoc doc, ITransferContainerDoc container, int? numUnitPriceDecPlaces)
        {
            bool labFound = false;
            bool matFound = false;
            bool equFound = false;

            double rawMatTotal = 0;

            var assemblies = doc.ItemAssemblies;
            bool DecPlaces = numUnitPriceDecPlaces != null;
            foreach (ITransferItemAssemblyDoc asm in assemblies.Items)
            {
                ITransferComponentDoc cmp = container.Components.GetByID(asm.CmpID);
                if (cmp != null)
                {
                    double sptRate = asm.GetSptRate(container);
                    if (cmp is ITransferLaborComponentDoc)
                    {
                        ITransferLaborComponentDoc labCmp = (ITransferLaborComponentDoc)cmp;

                        if (!labFound)
                        {
                            doc.LabBase = 0;
                            doc.LabMarkup = 0;
                            doc.LabBurden = 0;
                            labFound = true;
                        }

                        // Labor base is rounded per assembly to numUnitPriceDecPlaces when it is
                        // given, before it is summed.
                        double newLab = Calculate.AsmPricePerUnit(labCmp.BaseUnitPrice, asm.DirectYield, sptRate, DecPlaces, true);
                        if (numUnitPriceDecPlaces != null)
                            newLab = SysMath.Round(newLab, (int)numUnitPriceDecPlaces);
                        doc.LabBase += newLab;

                        // Homeowner labor components contribute their base only.
                        if (!labCmp.IsHomeowner)
                        {
                            doc.LabMarkup += Calculate.AsmPricePerUnit(labCmp.Markup, asm.DirectYield, sptRate, DecPlaces, true);
                        }
                    }
                    else if (cmp is ITransferMaterialComponentDoc)
                    {
                        ITransferMaterialComponentDoc matCmp = (ITransferMaterialComponentDoc)cmp;

                        if (!matFound)
                        {
                            doc.MatCS = 0;
                            doc.MatNCS = 0;
                            matFound = true;
                        }

                        // MatNCS is summed separately, and MatCS is derived at the end as total
                        // minus MatNCS.
                        double newMat = Calculate.AsmPricePerUnit(matCmp.BaseUnitPrice, asm.DirectYield, sptRate, DecPlaces, false);
                        if (!matCmp.ContractorSupplied)
                        {
                            doc.MatNCS += newMat;
                        }
                        rawMatTotal += newMat;
                    }
                    else if (cmp is ITransferEquipmentComponentDoc)
                    {
                        ITransferEquipmentComponentDoc equCmp = (ITransferEquipmentComponentDoc)cmp;
                        if (!equFound)
                        {
                            doc.Equipment = 0;
                            equFound = true;
                        }

                        doc.Equipment += Calculate.AsmPricePerUnit(equCmp.BaseUnitPrice, asm.DirectYield, sptRate, DecPlaces, false);
                    }
                }
            }

            if (matFound)
            {
                if (DecPlaces)
                {
                    rawMatTotal = SysMath.Round(rawMatTotal, 2);
                    doc.MatNCS = SysMath.Round(doc.MatNCS, 2);
                }
                // Deriving MatCS from the rounded total puts rounding remainders in MatCS.
                // Example: 3.333 non-contractor plus 6.667 contractor material gives total 10.00,
                // MatNCS 3.33 and MatCS 6.67.
                doc.MatCS = rawMatTotal - doc.MatNCS;
            }

            if (equFound)
            {
                if (DecPlaces)
                {
                    doc.Equipment = SysMath.Round(doc.Equipment, 2);
                }
            }
        }

        /// <summary>
        /// Returns 0 for non-taxable input. For each division type the assembly collection is asked
        /// first. When it returns false or reports hasMatOpt, the activity's own division amount is
        /// used instead. Only the labor case passes the homeowner flag.
        /// </summary>
        public static double GetTaxBase(this ITransferItemActivityDoc doc, ITransferContainerDoc container,
            TaxType taxType, bool isTaxable, bool isHomeowner, int numUnitPriceDecPlaces)
        {
            if (!isTaxable)
                return 0;

            var assemblies = doc.ItemAssemblies;
            double tax = 0;
            bool hasMatOpt;
            switch (taxType)
            {
                case TaxType.Mat:
                    if (!assemblies.GetTaxBase(container, taxType, out tax, false, out hasMatOpt) || hasMatOpt)
                        tax = doc.GetMaterialTotal();
                    break;
                case TaxType.MatCS:
                    if (!assemblies.GetTaxBase(container, taxType, out tax, false, out hasMatOpt) || hasMatOpt)
                        tax = doc.MatCS;
                    break;
                case TaxType.MatNCS:
                    if (!assemblies.GetTaxBase(container, taxType, out tax, false, out hasMatOpt) || hasMatOpt)
                        tax = doc.MatNCS;
                    break;
                case TaxType.Lab:
                    if (!assemblies.GetTaxBase(container, taxType, out tax, isHomeowner, out hasMatOpt) || hasMatOpt)
                        tax = doc.GetLabTotal(isHomeowner);
                    break;
                case TaxType.Equ:
                    if (!assemblies.GetTaxBase(container, taxType, out tax, false, out hasMatOpt) || hasMatOpt)
                        tax = doc.Equipment;
                    break;
                case TaxType.Total:
                    // Total recurses over labor, material and equipment with isTaxable true and
                    // adds the soft cost of the mode through ItemActTotal. A tax type not listed
                    // returns 0.
                    tax = Calculate.ItemActTotal(doc.GetTaxBase(container, TaxType.Lab, true, isHomeowner, numUnitPriceDecPlaces),
                        doc.GetTaxBase(container, TaxType.Mat, true, isHomeowner, numUnitPriceDecPlaces),
                        doc.GetTaxBase(container, TaxType.Equ, true, isHomeowner, numUnitPriceDecPlaces),
                        isHomeowner ? doc.HomeownerAdjustment : doc.MarketConditions, numUnitPriceDecPlaces);
                    break;
            }
            return tax;
        }

        /// <summary>
        /// Homeowner labor is LabBase alone; contractor labor combines base, markup and burden
        /// through Calculate.Lab.
        /// </summary>
        public static double GetLabTotal(this ITransferItemActivityDoc doc, bool homeowner)
        {
            if (homeowner)
            {
                return doc.LabBase;
            }
            else
            {
                return Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden);
            }
        }

        /// <summary>
        /// Uses the signed unit price, so credits give a credit extended amount, with precision 2.
        /// </summary>
        public static double GetExtendedPrice(this ITransferItemActivityDoc doc, double qty, bool incBurden, bool isHomeowner, bool isCredit, int numDecPlacesUnitPrice)
        {
            return Calculate.ExtendedCost(doc.GetUnitPrice(incBurden, isHomeowner, isCredit, numDecPlacesUnitPrice), qty, 2);
        }

        public static double GetUnitPrice(this ITransferItemActivityDoc doc, bool incBurden, bool isHomeowner, bool isCredit, int numUnitPriceDecPlaces)
        {
            double price = doc.GetAbsUnitPrice(incBurden, isHomeowner, numUnitPriceDecPlaces);
            // The absolute price goes through Calculate.CreditAmount for credit lines.
            return isCredit ? Calculate.CreditAmount(price) : price;
        }

        //returns the price without sign change, for credits it does not return as negative value.
        public static double GetAbsUnitPrice(this ITransferItemActivityDoc doc, bool homeowner, int numUnitPriceDecPlaces)
        {
            return doc.GetAbsUnitPrice(true, homeowner, numUnitPriceDecPlaces);
        }

        /// <summary>
        /// Homeowner pricing ignores incBurden and uses LabBase with HomeownerAdjustment.
        /// Contractor pricing picks Lab or LabNoBrd and adds MarketConditions.
        /// </summary>
        public static double GetAbsUnitPrice(this ITransferItemActivityDoc doc, bool incBurden, bool homeowner, int numUnitPriceDecPlaces)
        {
            if (homeowner)
                return Calculate.ItemActTotal(doc.LabBase, doc.GetMaterialTotal(), doc.Equipment, doc.HomeownerAdjustment, numUnitPriceDecPlaces);
            return Calculate.ItemActTotal(incBurden ? Calculate.Lab(doc.LabBase, doc.LabMarkup, doc.LabBurden) : Calculate.LabNoBrd(doc.LabBase, doc.LabMarkup), doc.GetMaterialTotal(), doc.Equipment, doc.MarketConditions, numUnitPriceDecPlaces);
        }

        public static double GetMaterialTotal(this ITransferItemActivityDoc doc)
        {
            return Calculate.Mat(doc.MatCS, doc.MatNCS);
        }

        /// <summary>
        /// Loads the activity from a price-list activity. Prices are copied under either the Prices
        /// or the Market flag, leaving HomeownerAdjustment untouched, and definitions under
        /// Definitions. Tags and consumption rate are always copied. Returns the status of the
        /// assembly load, or Success when components were not requested.
        /// </summary>
        public static async Task<ErrorStatus> GetFromPL(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, ActivityInstance actInst, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            // everything is in there.  we have to do it this way because of PreviousSibling.Count
            IItemActivityDoc plAct = actInst.ItemActivity;
            ItemActivityPrices actPrices = actInst.Prices;

            doc.Act = actInst.Act;
            doc.PhaseID = plAct.PhaseID;

            if ((flags & (ItemFlags.Prices | ItemFlags.Market)) > 0)
            {
                doc.MarketConditions = actPrices.MarketConditions;
                doc.LabBase = actPrices.LaborBase;
                doc.LabMarkup = actPrices.LaborMarkup;
                doc.LabBurden = actPrices.LaborBurden;
                doc.MatCS = actPrices.MaterialCS;
                doc.MatNCS = actPrices.MaterialNCS;
                doc.Equipment = actPrices.Equipment;
            }
            if ((flags & ItemFlags.Definitions) > 0)
            {
                doc.DefinitionIncluded = plAct.DefinitionIncluded;
                doc.DefinitionExcluded = plAct.DefinitionExcluded;
                doc.DefinitionQuality = plAct.DefinitionQuality;
                doc.DefinitionReference = plAct.DefinitionReference;
                doc.DefinitionGreen = plAct.DefinitionGreen;
                doc.DefinitionNotes = plAct.DefinitionNotes;
            }
            doc.Tags = plAct.Tags;
            doc.ConsumptionRate = plAct.ConsumptionRate;

            ErrorStatus assemSts = ErrorStatus.Success;
            if ((flags & ItemFlags.Components) > 0)
            {
                assemSts = await doc.ItemAssemblies.GetFromPL(container, pl, actInst, laborEffType);
                // Assemblies are loaded before re-pricing, and re-pricing runs at 2 places so the
                // divisions agree with the new components.
                doc.RepriceFromComponents(container, 2);
            }
            // Burden runs last, because re-pricing from labor components clears LabBurden.
            if ((flags & ItemFlags.LaborBurden) > 0)
                await doc.RecomputeLabBur(container, pl);

            return assemSts;
        }

        /// <summary>
        /// Price-list counterpart of RecomputeLabBurden. Labor is found by GetDiv() returning "L",
        /// and the fallback rate comes from the price list. The result is always rounded to cents.
        /// </summary>
        public static async Task RecomputeLabBur(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl)
        {
            double labBurden = 0;
            var assemblies = doc.ItemAssemblies;
            bool laborFound = false;
            foreach (var asm in assemblies.Items)
            {
                var cmp = container.Components.GetByID(asm.CmpID);
                if (cmp != null && cmp.GetDiv() == "L" && !((ITransferLaborComponentDoc)cmp).IsHomeowner)
                {
                    laborFound = true;
                    labBurden += await asm.ComputeLabBur(container, pl);
                }
            }

            if (!laborFound)
                labBurden = Calculate.Product(doc.LabBase, await pl.GetBurdenTaxAccum());

            doc.LabBurden = SysMath.Round(labBurden, 2);
        }

        /// <summary>
        /// Loads the activity from a sum activity, including both soft costs, the modified flags
        /// and the factor whenever prices are requested. Returns the status of the assembly load,
        /// or Success when components are not requested.
        /// </summary>
        public static ErrorStatus GetFromSumPrice(this ITransferItemActivityDoc doc, ITransferContainerDoc container, IProjectDoc projDoc,
            ISumActivityDoc sumAct, ItemFlags flags)
        {
            doc.Act = sumAct.Act;
            doc.PhaseID = sumAct.PhaseID;

            if ((flags & (ItemFlags.Prices | ItemFlags.Market)) > 0)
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
            doc.ConsumptionRate = sumAct.ConsumptionRate;

            // Unlike the price fields, burden is set to 0 when its flag is absent rather than
            // kept.
            doc.LabBurden = ((flags & ItemFlags.LaborBurden) > 0) ? sumAct.LabBurden : 0;

            if ((flags & ItemFlags.Components) > 0)
                return doc.ItemAssemblies.GetFromSumAsm(container, projDoc, sumAct, flags);
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Cuts the activity down to one kind of work. "M" keeps material components, zeroes labor,
        /// equipment and market conditions, and leaves HomeownerAdjustment as it was. Any other
        /// code keeps contractor labor and equipment components and zeroes material. The code is
        /// set last.
        /// </summary>
        public static void ReduceActivity(this ITransferItemActivityDoc doc, ITransferContainerDoc container, string act)
        {
            if (act == "M")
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
                // Labor, Equipment, Remove
                doc.RemoveAllAssembliesExcept(container, c => (c is ITransferLaborComponentDoc && !((ITransferLaborComponentDoc)c).IsHomeowner) || c is ITransferEquipmentComponentDoc);
                doc.MatCS = 0;
                doc.MatNCS = 0;
            }

            doc.Act = act;
        }

        private static void RemoveAllAssembliesExcept(this ITransferItemActivityDoc doc, ITransferContainerDoc container, Func<ITransferComponentDoc, bool> keepCondition)
        {
            var assemblies = doc.ItemAssemblies;
            // ToList takes a snapshot so items can be removed without changing the collection
            // being enumerated. Assemblies whose component is not found are kept.
            foreach (ITransferItemAssemblyDoc i in assemblies.Items.ToList())
            {
                ITransferComponentDoc cmp = container.Components.GetByID(i.CmpID);
                if (cmp != null)
                {
                    if (!keepCondition(cmp))
                        assemblies.Items.Remove(i);
                }
            }
        }

        public static bool HasTag(this ITransferItemActivityDoc self, string tag)
        {
            // An empty Tags string returns false without searching.
            return self.Tags.Length>0 && XStrings.StringListContainsString(self.Tags, tag);
        }

        /// <summary>
        /// Copies code, factor, phase, definitions, every division, both soft costs, the modified
        /// flags, tags and consumption rate. The assemblies are copied through the collection's own
        /// CopyTo.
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
            dest.ConsumptionRate = source.ConsumptionRate;

            source.ItemAssemblies.CopyTo(dest.ItemAssemblies);
        }
    }
}
