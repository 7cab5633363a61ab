/*
 * Holds the extended price of one transfer item, or of a sum of items, split into division amounts
 * (labor base, markup and burden, equipment, contractor and non-contractor supplied material,
 * market conditions, homeowner adjustment), add-ons kept per category, and one tax record per
 * sales tax, with coverage-factored variants alongside. GetFromTransferItem picks the item
 * activity, optionally filters out material or non-material parts, fills the base price and
 * divisions, and then CalculateAddonsAndTaxes derives add-ons and taxes through an EPDHandler
 * evaluator, all driven by an ExtendedPriceCalculator's settings. Instances are combined with +
 * and -, scaled with Multiply, discounted with ApplyDiscount and read back through accessors that
 * sum over tax positions or add-on categories. Tax slot i is filled from, and reported against,
 * the calculator's i-th sales tax. Coverage factors recorded by one overload live in a static
 * dictionary keyed by coverage ID, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc;
using Calc = Jalterel.Core.Pricelist.Calculations.Calculate;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Project.Busi.Transfer {
    public class ExtendedPriceData {
        /// <summary>
        /// Each member is an index into _divPrices. NumAmts is not a slot; it is the slot count,
        /// used to size the array and bound every loop over it, so any new division must be added
        /// before it.
        /// </summary>
        private enum DivPrices
            {
                LabBase,
                LabMarkup,
                LabBurden,
                Equ,
                MatCS,
                MatNCS,
                Mkt,
                HomeAdj,
                NumAmts
            }

        /// <summary>
        /// Selects which part of a tax record GetTax and GetTaxBase read. TaxTotal is before-addons
        /// plus on-addons, and TaxMaterialTotal is the contractor-supplied plus
        /// non-contractor-supplied material portions. GetTaxBase has no branch for
        /// TaxMaterialTotal, so asking it for that type yields 0.
        /// </summary>
        public enum TaxType {
                TaxBeforeAddons,
                TaxOnAddons,
                TaxTotal,
                TaxBeforeAddonsMatCS,
                TaxBeforeAddonsMatNCS,
                TaxMaterialTotal
        }

        /// <summary>
        /// Static, so a factor stored through any instance is seen by all instances and stays until
        /// it is overwritten for the same coverage ID. A later store for the same ID replaces the
        /// earlier value.
        /// </summary>
        private static Dictionary<int, int> _coverageFactors = new Dictionary<int, int>();

        /// <summary>
        /// One amount per DivPrices member. It is created once in each constructor and then only
        /// overwritten in place, never reallocated.
        /// </summary>
        private double[] _divPrices;
        /// <summary>
        /// Indexed like the calculator's sales tax list. Only the first NumTaxes entries are read,
        /// and Reset sets NumTaxes to 0 without clearing the array.
        /// </summary>
        private ExtendedPriceDataTaxes[] _taxes;
        /// <summary>
        /// True after Reset, cleared once data has been loaded or assigned.
        /// GetFromTransferItemSingleAct uses it to decide whether it must reset before refilling.
        /// </summary>
        private bool _empty;
        /// <summary>
        /// Keyed by add-on category. The empty string is the default bucket, used for
        /// overhead-and-profit add-ons and for categories without their own percentage.
        /// </summary>
        private SysSortedList<string, ExtendedPriceDataAddons> _addons = new SysSortedList<string, ExtendedPriceDataAddons>();

        /// <summary>
        /// The array must exist before Reset, because Reset writes into each slot.
        /// </summary>
        public ExtendedPriceData() {
            _divPrices = new double[(int) DivPrices.NumAmts];
            Reset();
        }

        /// <summary>
        /// Copy constructor. Assign makes new add-on and tax objects, so the copy does not hold the
        /// peer's add-on or tax instances.
        /// </summary>
        public ExtendedPriceData(ExtendedPriceData peer) {
            _divPrices = new double[(int) DivPrices.NumAmts];
            Assign(peer);
        }

        /// <summary>
        /// Extended price of the activity as returned by GetExtendedPrice. FactoredBasePrice starts
        /// equal to it and differs only when the item applies a coverage factor.
        /// </summary>
        public double BasePrice { get; private set; }

        public double FactoredBasePrice { get; private set; }

        public double LabBase {
            get { return _divPrices[(int) DivPrices.LabBase]; }
            private set { _divPrices[(int) DivPrices.LabBase] = value; }
        }

        public double LabMarkup {
            get { return _divPrices[(int) DivPrices.LabMarkup]; }
            private set { _divPrices[(int) DivPrices.LabMarkup] = value; }
        }

        public double LabBurden {
            get { return _divPrices[(int) DivPrices.LabBurden]; }
            private set { _divPrices[(int) DivPrices.LabBurden] = value; }
        }

        /// <summary>
        /// Combined labor from the three labor slots via Calc.Lab. It is not stored, so it always
        /// reflects the current slots.
        /// </summary>
        public double Labor {
            get { return Calc.Lab(LabBase, LabMarkup, LabBurden); }
        }

        public double MatCS {
            get { return _divPrices[(int) DivPrices.MatCS]; }
            private set { _divPrices[(int) DivPrices.MatCS] = value; }
        }

        public double MatNCS {
            get { return _divPrices[(int) DivPrices.MatNCS]; }
            private set { _divPrices[(int) DivPrices.MatNCS] = value; }
        }

        public double Material {
            get { return Calc.Mat(MatCS, MatNCS); }
        }

        /// <summary>
        /// Material plus the material tax portions from GetMaterialTax. Those portions are only set
        /// when the calculator asks for material portions, so otherwise this equals the result of
        /// Calc.MatWTax with zero tax.
        /// </summary>
        public double MaterialWithTax {
            get { return Calc.MatWTax(Material, GetMaterialTax()); }
        }

        public double Equipment {
            get { return _divPrices[(int) DivPrices.Equ]; }
            private set {
                _divPrices[(int) DivPrices.Equ] = value;
            }
        }

        public double MarketConditions {
            get { return _divPrices[(int) DivPrices.Mkt]; }
            private set { _divPrices[(int) DivPrices.Mkt] = value; }
        }

        public double HomeownerAdjustment {
            get { return _divPrices[(int) DivPrices.HomeAdj]; }
            private set { _divPrices[(int) DivPrices.HomeAdj] = value; }
        }

        /// <summary>
        /// Combined soft costs from market conditions and homeowner adjustment. For a single item
        /// only one of the two is filled, depending on the homeowner flag.
        /// </summary>
        public double SoftCosts {
            get { return Calc.SC(MarketConditions, HomeownerAdjustment); }
        }

        /// <summary>
        /// Finds or creates the add-on bucket for Margin and Markup pricing and returns the
        /// category's rate through rate. The same object is returned on repeated calls for one
        /// category, so callers write straight into the stored bucket.
        /// </summary>
        public ExtendedPriceDataAddons GetAddons(ExtendedPriceAddons EPDAddons, string cat, string act, string catForRemove,
            out double rate) {
            // For a removal activity ("-") the caller-supplied removal category decides the bucket
            // instead of the item's own category.
            string category = act == "-" ? catForRemove : cat;
            // A category without its own percentage falls back to the default "" bucket, and its
            // rate is then looked up under "".
            if(!EPDAddons.CategoryHasPercentage(category)) {
                category = "";
            }

            rate = EPDAddons.GetRatePerCategory(category);

            // Existing bucket reused: amounts written by the caller replace or add to what is
            // already stored for this category.
            if(_addons.TryGetValue(category, out ExtendedPriceDataAddons addons)) {
                return addons;
            }

            ExtendedPriceDataAddons newAddon = new ExtendedPriceDataAddons();
            _addons[category] = newAddon;
            return newAddon;
        }

        /// <summary>
        /// Default-bucket lookup used for overhead-and-profit pricing. The EPDAddons argument is
        /// not read.
        /// </summary>
        public ExtendedPriceDataAddons GetAddons(ExtendedPriceAddons EPDAddons) {
            if(_addons.TryGetValue("", out ExtendedPriceDataAddons addons)) {
                return addons;
            }
            ExtendedPriceDataAddons newAddon = new ExtendedPriceDataAddons();
            _addons[""] = newAddon;
            return newAddon;
        }

        /// <summary>
        /// Unfactored total. Every add-on bucket (both add-on amounts) and every tax slot's
        /// before-addons and on-addons tax are included.
        /// </summary>
        public double TotalPrice {
            get { return BasePrice + GetAddonsTotal() + GetTax(); }
        }

        /// <summary>
        /// Factored total. The two factored add-on sums are each rounded to 2 places before being
        /// added, while the factored base and factored taxes are added as stored.
        /// </summary>
        public double FactoredTotalPrice {
            get { return FactoredBasePrice + SysMath.Round(GetFactoredAddons1Total(), 2) + SysMath.Round(GetFactoredAddons2Total(), 2) + GetTotalFactoredTax(); }
        }

        /// <summary>
        /// Clears all amounts and add-ons and marks the instance empty. The _taxes array is left
        /// allocated but hidden by NumTaxes = 0.
        /// </summary>
        private void Reset() {
            BasePrice = 0d;
            FactoredBasePrice = 0d;
            for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                _divPrices[i] = 0d;
            }
            _addons.Clear();
            NumTaxes = 0;
            _empty = true;
        }

        /// <summary>
        /// Deep copy of the peer's values. A fresh add-on list and fresh tax objects are built so
        /// later changes to either instance do not reach the other. _empty becomes false even if
        /// the peer was empty.
        /// </summary>
        public void Assign(ExtendedPriceData peer) {
            BasePrice = peer.BasePrice;
            FactoredBasePrice = peer.FactoredBasePrice;
            for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                _divPrices[i] = peer._divPrices[i];
            }

            // Replaced rather than cleared, so a list that another instance might share after + is
            // never emptied under it.
            _addons = new SysSortedList<string, ExtendedPriceDataAddons>();
            CopyAddonsFromPeer(this, peer);

            // The new tax array is sized from the peer, so this instance's previous tax count is
            // discarded.
            NumTaxes = peer.NumTaxes;
            _empty = false;
            _taxes = new ExtendedPriceDataTaxes[peer.NumTaxes];
            for(int i = 0; i < peer.NumTaxes; i++) {
                _taxes[i] = new ExtendedPriceDataTaxes();
                var peerTax = peer._taxes[i];
                _taxes[i].Assign(peerTax);
            }
        }

        /// <summary>
        /// Adds a new copy of each peer add-on bucket under the same key, overwriting any bucket
        /// self already has for that key.
        /// </summary>
        private static void CopyAddonsFromPeer(ExtendedPriceData self, ExtendedPriceData peer) {
            foreach(KeyValuePair<string, ExtendedPriceDataAddons> kv in peer._addons) {
                string key = kv.Key;
                ExtendedPriceDataAddons newAddon = new ExtendedPriceDataAddons(kv.Value);
                self._addons[key] = newAddon;
            }
        }

        /// <summary>
        /// Sums two instances. Division slots and base prices add slot by slot, add-on buckets
        /// merge by category, and tax slots add position by position. Example: left has buckets ""
        /// and "A", right has "A" and "B"; the result has "" (left copy), "A" (left + right) and
        /// "B" (right copy).
        /// </summary>
        public static ExtendedPriceData operator +(ExtendedPriceData left, ExtendedPriceData right) {
            ExtendedPriceData retPrices = new ExtendedPriceData {
                BasePrice = left.BasePrice + right.BasePrice,
                FactoredBasePrice = left.FactoredBasePrice + right.FactoredBasePrice
            };
            for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                retPrices._divPrices[i] = left._divPrices[i] + right._divPrices[i];
            }

            // The result gets its own copies of left's buckets, so combining with right's buckets
            // below works on the result's objects, not on left's.
            retPrices._addons = new SysSortedList<string, ExtendedPriceDataAddons>();
            CopyAddonsFromPeer(retPrices, left);

            // Keys found only on the right get a fresh copy, keys on both sides are added
            // together, and the result is stored back under the key.
            foreach(KeyValuePair<string, ExtendedPriceDataAddons> kvr in right._addons) {
                string key = kvr.Key;
                ExtendedPriceDataAddons rightAddon = kvr.Value;
                ExtendedPriceDataAddons left_AddonForCat;
                if(retPrices._addons.TryGetValue(key, out left_AddonForCat)) {
                    left_AddonForCat += rightAddon;
                } else {
                    left_AddonForCat = new ExtendedPriceDataAddons(rightAddon);
                }
                retPrices._addons[key] = left_AddonForCat;
            }

            // Tax counts: equal counts add pairwise; a side with no taxes (for example an empty or
            // reset instance) takes the other side's slots; two different non-zero counts cannot
            // be matched by position and raise an exception.
            if(left.NumTaxes == right.NumTaxes) {
                retPrices.NumTaxes = left.NumTaxes;
                retPrices._taxes = new ExtendedPriceDataTaxes[left.NumTaxes];
                for(int i = 0; i < right.NumTaxes; i++) {
                    retPrices._taxes[i] = left._taxes[i] + right._taxes[i];
                }
            } else if(left.NumTaxes == 0) {
                retPrices.NumTaxes = right.NumTaxes;
                retPrices._taxes = new ExtendedPriceDataTaxes[right.NumTaxes];
                for(int i = 0; i < right.NumTaxes; i++) {
                    retPrices._taxes[i] = right._taxes[i];
                }
            } else if(right.NumTaxes == 0) {
                retPrices.NumTaxes = left.NumTaxes;
                retPrices._taxes = new ExtendedPriceDataTaxes[left.NumTaxes];
                for(int i = 0; i < left.NumTaxes; i++) {
                    retPrices._taxes[i] = left._taxes[i];
                }
            } else {
                throw (new Exception("numTaxes != peer._numTaxes"));
            }

            return retPrices;
        }

        /// <summary>
        /// Subtracts right from left with the same layout rules as +. A category or tax slot
        /// present only on the right appears negated, because it is taken from an empty object
        /// minus the right value.
        /// </summary>
        public static ExtendedPriceData operator -(ExtendedPriceData left, ExtendedPriceData right) {
            ExtendedPriceData retPrices = new ExtendedPriceData {
                BasePrice = left.BasePrice - right.BasePrice,
                FactoredBasePrice = left.FactoredBasePrice - right.FactoredBasePrice
            };
            for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                retPrices._divPrices[i] = left._divPrices[i] - right._divPrices[i];
            }

            // The result from the default constructor already has an empty add-on list, so left's
            // copies can be added directly.
            CopyAddonsFromPeer(retPrices, left);

            foreach(KeyValuePair<string, ExtendedPriceDataAddons> kvr in right._addons) {
                string key = kvr.Key;
                ExtendedPriceDataAddons rightAddon = kvr.Value;
                ExtendedPriceDataAddons left_AddonForCat;
                if(retPrices._addons.TryGetValue(key, out left_AddonForCat)) {
                    left_AddonForCat -= rightAddon;
                } else {
                    // Example: right has 30 in category "B" and left has no "B"; the result's "B"
                    // becomes 0 - 30 = -30.
                    left_AddonForCat = (new ExtendedPriceDataAddons() - rightAddon);
                }
                retPrices._addons[key] = left_AddonForCat;
            }

            // These first two assignments are replaced in every branch below that does not throw.
            retPrices.NumTaxes = left.NumTaxes;
            retPrices._taxes = new ExtendedPriceDataTaxes[right.NumTaxes];
            if(left.NumTaxes == right.NumTaxes) {
                retPrices.NumTaxes = left.NumTaxes;
                retPrices._taxes = new ExtendedPriceDataTaxes[left.NumTaxes];
                for(int i = 0; i < right.NumTaxes; i++) {
                    retPrices._taxes[i] = left._taxes[i] - right._taxes[i];
                }
            } else if(left.NumTaxes == 0) {
                retPrices.NumTaxes = right.NumTaxes;
                retPrices._taxes = new ExtendedPriceDataTaxes[right.NumTaxes];
                for(int i = 0; i < right.NumTaxes; i++) {
                    retPrices._taxes[i] = new ExtendedPriceDataTaxes() - right._taxes[i];
                }
            } else if(right.NumTaxes == 0) {
                retPrices.NumTaxes = left.NumTaxes;
                retPrices._taxes = new ExtendedPriceDataTaxes[left.NumTaxes];
                for(int i = 0; i < left.NumTaxes; i++) {
                    retPrices._taxes[i] = left._taxes[i];
                }
            } else {
                throw (new Exception("numTaxes != peer._numTaxes"));
            }

            return retPrices;
        }

        /// <summary>
        /// Returns a new instance scaled by fraction and leaves this one unchanged. Example:
        /// fraction 0.25 on a base price of 400 gives 100, with divisions, add-ons and taxes scaled
        /// the same way.
        /// </summary>
        public ExtendedPriceData Multiply(double fraction, ExtendedPriceCalculator epc) {
            var subtotalA = new ExtendedPriceData();
            // Base price rounding follows the unit-price decimal places only under
            // Use28Calculations; otherwise null is passed for the places. The factored base is
            // always passed 2 places.
            subtotalA.BasePrice = Calc.Product(BasePrice, fraction, epc.Use28Calculations ? epc.NumUnitPriceDecPlaces : (int?)null);
            subtotalA.FactoredBasePrice = Calc.Product(FactoredBasePrice, fraction, 2);
            for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                // Divisions are scaled without rounding here; AdjustDivisionPrices below rounds
                // them only under Use28Calculations.
                subtotalA._divPrices[i] = _divPrices[i] * fraction;
            }

            // Reconciles the scaled divisions with the scaled base price so they round
            // consistently.
            if(epc.Use28Calculations) {
                subtotalA.AdjustDivisionPrices(epc.RoundDivisionPricesDecisively);
            }

            subtotalA._addons = new SysSortedList<string, ExtendedPriceDataAddons>();
            foreach(KeyValuePair<string, ExtendedPriceDataAddons> kv in _addons) {
                string key = kv.Key;
                ExtendedPriceDataAddons oldAddon = kv.Value;
                // Null buckets are skipped, so the result never carries a key whose value is null.
                if(oldAddon == null) {
                    continue;
                }

                ExtendedPriceDataAddons newAddon = new ExtendedPriceDataAddons(oldAddon) * fraction;
                if(epc.Use28Calculations) {
                    newAddon.Round();
                }
                subtotalA._addons[key] = newAddon;
            }

            // Tax records are scaled one by one; under Use28Calculations each is rounded to the
            // unit-price decimal places, not to 2 places.
            subtotalA.NumTaxes = NumTaxes;
            subtotalA._taxes = new ExtendedPriceDataTaxes[NumTaxes];
            for(int i = 0; i < NumTaxes; i++) {
                subtotalA._taxes[i] = _taxes[i] * fraction;
                if(epc.Use28Calculations) {
                    int round = epc.NumUnitPriceDecPlaces;
                    subtotalA._taxes[i].Round(round);
                }
            }

            var rc = subtotalA;
            return rc;
        }

        /// <summary>
        /// Records the coverage factor for the item's coverage ID in the shared static dictionary
        /// before pricing, so the base price and add-on and tax calculations of this and later
        /// items with that ID use it when no activity factor is set.
        /// </summary>
        public bool GetFromTransferItem(ExtendedPriceCalculator epc, ITransferContainerWithItem trContainer,
            bool usingTaxableDefaults, string act, bool includeMaterial, bool includeNonMaterial, bool includeAddons, bool includeTaxes,
            LaborEfficienciesType laborEfficienciesType, string catForRemove,
            out string errMsg, int coverageFactor) {
            _coverageFactors[trContainer.Item.KnownCoverageID] = coverageFactor;
            return GetFromTransferItem(epc, trContainer, usingTaxableDefaults, act, includeMaterial, includeNonMaterial,
                includeAddons, includeTaxes, laborEfficienciesType, catForRemove, out errMsg);
        }

        /// <summary>
        /// Dispatches on act: null means use the item's own activity code, "&amp;" means price the
        /// "+" and "-" activities separately and store their sum, and anything else is priced as
        /// one activity. Returns false only when a tax evaluation fails, with errMsg set.
        /// </summary>
        public bool GetFromTransferItem(ExtendedPriceCalculator epc, ITransferContainerWithItem trContainer,
                                        bool usingTaxableDefaults, string act, bool includeMaterial, bool includeNonMaterial,
                                        bool includeAddons, bool includeTaxes, LaborEfficienciesType laborEfficienciesType,
                                        string catForRemove, out string errMsg) {
            // Re-entry with the item's own activity code. If that code is also null this branch
            // runs again, so the item must carry an activity code.
            if(act == null) {
                return GetFromTransferItem(epc, trContainer, usingTaxableDefaults, trContainer.Item.Act, includeMaterial,
                    includeNonMaterial, includeAddons, includeTaxes, laborEfficienciesType, catForRemove, out errMsg);
            } else if(act == "&") {
                var priceData1 = new ExtendedPriceData();
                var priceData2 = new ExtendedPriceData();
                if(!priceData1.GetFromTransferItem(epc, trContainer, usingTaxableDefaults, "+", includeMaterial,
                        includeNonMaterial, includeAddons, includeTaxes, laborEfficienciesType, catForRemove, out errMsg)) {
                    return false;
                }
                if(!priceData2.GetFromTransferItem(epc, trContainer, usingTaxableDefaults, "-", includeMaterial,
                        includeNonMaterial, includeAddons, includeTaxes, laborEfficienciesType, catForRemove, out errMsg)) {
                    return false;
                }
                Assign((priceData1) + (priceData2));
                return true;
            } 

            return GetFromTransferItemSingleAct(epc, trContainer, usingTaxableDefaults, act, includeMaterial,
                 includeNonMaterial, includeAddons, includeTaxes, catForRemove, out errMsg);
        }

        /// <summary>
        /// Prepares this instance for one activity: resets it, sizes the tax slots from the
        /// calculator, picks the matching activity and, if only material or only non-material parts
        /// are wanted, prices a filtered copy of it. Items that are not of type Item, or that lack
        /// a usable activity, return true with everything left at zero.
        /// </summary>
        private bool GetFromTransferItemSingleAct(ExtendedPriceCalculator epc, ITransferContainerWithItem trContainer,
                bool usingTaxableDefaults, string act, bool includeMaterial, bool includeNonMaterial,
                bool includeAddons, bool includeTaxes, string catForRemove, out string errMsg) {
            ITransferItemDoc trItem = trContainer.Item;

            errMsg = "";
            // Reset is needed because the division slots are written selectively later (homeowner
            // versus non-homeowner), so stale values would otherwise survive.
            if(!_empty) {
                // Its already been filled out...
                Reset();
            }
            // One empty tax record per configured sales tax, so GetTax returns zeros even when
            // pricing exits early below.
            int numTaxes = epc._salesTaxes.Items.Count;
            _taxes = new ExtendedPriceDataTaxes[numTaxes];
            for(int i = 0; i < numTaxes; i++) {
                _taxes[i] = new ExtendedPriceDataTaxes();
            }
            _empty = false;

            // The instance is already non-empty at this point, so a later call will reset it
            // again.
            if(trItem.Type != TransferItemType.Item) {
                // Allow errors, but ignore calculations and return 0.
                return true;
            }

            // Exact activity-code match first.
            ITransferItemActivityDoc itemActToUse = trItem.ItemActivities.GetByActivity(act);

            if(itemActToUse == null) {
                // For "+" only, an item whose first activity is "M" or "I" is priced from that
                // activity; any other first activity, or none, leaves the price at zero.
                if(act == "+") {
                    // Handle the case of partial matches...
                    itemActToUse = trItem.ItemActivities.Items.FirstOrDefault();
                    if(itemActToUse == null)
                        return true;
                    if(itemActToUse.Act != "M" && itemActToUse.Act != "I")
                        return true;
                } else {
                    // Allow errors, but ignore calculations and return 0.
                    return true;
                }
            }

            // Filtering works on a copy (mm) so the item's own activity and assemblies are not
            // changed. Example: includeMaterial false zeroes MatCS and MatNCS and drops assemblies
            // whose component is a material component.
            if(!includeMaterial || !includeNonMaterial) {
                ITransferItemActivityDoc mm = trItem.ItemActivities.CreateItem();
                itemActToUse.CopyTo(mm);
                if(!includeNonMaterial) {
                    mm.LabBase = 0;
                    mm.LabMarkup = 0;
                    mm.LabBurden = 0;
                    mm.Equipment = 0;
                    mm.MarketConditions = 0;
                    mm.HomeownerAdjustment = 0;
                }
                if(!includeMaterial) {
                    mm.MatCS = 0;
                    mm.MatNCS = 0;
                }
                var itemAssemblies = mm.ItemAssemblies;
                // ToList takes a snapshot, so removing assemblies from the live list inside the
                // loop does not disturb the iteration.
                foreach(var tfItemAssembly in itemAssemblies.Items.ToList()) {
                    bool isMaterialComp = (trContainer.Container.Components.GetByID(tfItemAssembly.CmpID) is
                        ITransferMaterialComponentDoc);
                    if(!includeNonMaterial && !isMaterialComp) {
                        // Not a material, remove it
                        itemAssemblies.Items.Remove(tfItemAssembly);
                    }
                    if(!includeMaterial) {
                        if(isMaterialComp) {
                            itemAssemblies.Items.Remove(tfItemAssembly);
                        }
                    }
                }
                // Now calc with just what is left after filtering...
                return GetFromTransferItemSingleAct(epc, trContainer, usingTaxableDefaults, mm, trItem.Qty,
                    includeAddons, includeTaxes, catForRemove, out errMsg);
            }

            return GetFromTransferItemSingleAct(epc, trContainer, usingTaxableDefaults, itemActToUse, trItem.Qty,
                includeAddons, includeTaxes, catForRemove, out errMsg);
        }

        /// <summary>
        /// Computes the base price, factored base and division amounts for the given activity and
        /// quantity, reconciles the divisions with the base, then hands over to
        /// CalculateAddonsAndTaxes.
        /// </summary>
        private bool GetFromTransferItemSingleAct(ExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, bool useTaxableDefaults,
                                                  ITransferItemActivityDoc itemAct, double qty, bool includeAddons,
                                                  bool includeTaxes, string catForRemove, out string errMsg) {
            ITransferItemDoc trItem = trContainer.Item;
            // The credit and homeowner flags go into the extended-price call, so a credit item's
            // base price comes from it directly while the divisions are negated separately below.
            BasePrice = itemAct.GetExtendedPrice(qty, true, trItem.Homeowner, trItem.CreditItem, epc.NumUnitPriceDecPlaces);
            FactoredBasePrice = BasePrice;
            // Factor precedence: the activity's own factor, else the factor stored for the item's
            // coverage ID, else 100, which is passed to CoverageFactoredTotal as the default.
            if(trItem.ApplyFactor) {
                int coverageFactor = 100;
                if(itemAct.Factor.HasValue) {
                    coverageFactor = itemAct.Factor.Value;
                } else if(_coverageFactors.ContainsKey(trItem.KnownCoverageID)) {
                    coverageFactor = _coverageFactors[trItem.KnownCoverageID];
                }
                FactoredBasePrice = Calc.CoverageFactoredTotal(BasePrice, coverageFactor);
            }

            // Each division is the per-unit activity amount extended by the quantity, unrounded
            // (null places) until AdjustDivisionPrices runs.
            _divPrices[(int) DivPrices.LabBase] = Calc.ExtendedCost(itemAct.LabBase, qty, null);
            // Homeowner items carry only the homeowner adjustment; other items carry markup,
            // burden and market conditions. The slots not written stay at the zero set by Reset.
            if(!trItem.Homeowner) {
                _divPrices[(int) DivPrices.LabMarkup] = Calc.ExtendedCost(itemAct.LabMarkup, qty, null);
                _divPrices[(int) DivPrices.LabBurden] = Calc.ExtendedCost(itemAct.LabBurden, qty, null);
                _divPrices[(int) DivPrices.Mkt] = Calc.ExtendedCost(itemAct.MarketConditions, qty, null);
            } else {
                _divPrices[(int) DivPrices.HomeAdj] = Calc.ExtendedCost(itemAct.HomeownerAdjustment, qty, null);
            }

            _divPrices[(int) DivPrices.Equ] = Calc.ExtendedCost(itemAct.Equipment, qty, null);
            _divPrices[(int) DivPrices.MatCS] = Calc.ExtendedCost(itemAct.MatCS, qty, null);
            _divPrices[(int) DivPrices.MatNCS] = Calc.ExtendedCost(itemAct.MatNCS, qty, null);
            // Credit items negate every division, e.g. a material amount of 50 becomes -50, to
            // match the credit base price.
            if(trItem.CreditItem) {
                for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                    _divPrices[i] = -_divPrices[i];
                }
            }
            // Must run after the negation so the divisions are reconciled with the already signed
            // BasePrice.
            AdjustDivisionPrices(epc.RoundDivisionPricesDecisively);

            return CalculateAddonsAndTaxes(itemAct, useTaxableDefaults, qty, trContainer, epc,
                                           includeAddons, includeTaxes, catForRemove, out errMsg);
        }

        /// <summary>
        /// Returns the share of the item's price that a sales tax applies to: 0 when the item's
        /// taxable check says the tax does not apply, a partial fraction from the amount above the
        /// excess threshold when both the item and the tax mark it taxable, and 1.0 otherwise.
        /// </summary>
        private static double GetTaxableFraction(ISalesTaxDoc salesTax, bool usingTaxableDefaults,
                                                 ITransferItemDoc trItem, double unitPrice, out double taxOnlyInExcessOfAmt,
                                                 string act, string catForRemove) {
            // The sign is dropped so credit items are measured against the threshold like normal
            // items.
            unitPrice = Math.Abs(unitPrice);

            bool applies = trItem.IsTaxableForSalesTaxIncludeAmt(salesTax, usingTaxableDefaults, true,
                out bool taxable, unitPrice, out taxOnlyInExcessOfAmt, act, catForRemove);

            if(!applies) {
                return 0.0;
            }

            if(trItem.Taxable && taxable) {
                return Calc.TaxablePortionAsFraction(unitPrice, taxOnlyInExcessOfAmt);
            } else {
                return 1.0;
            }
        }

        /// <summary>
        /// Fills add-ons for the item's category bucket according to the calculator's add-on
        /// method, then each sales tax slot in order. A tax slot's OPOnTax setting can add further
        /// add-ons on that tax's own amount. Returns false with errMsg set and epc.SalesTaxErrorNum
        /// set to the 1-based tax number if the evaluator fails; slots processed before the failure
        /// keep their values.
        /// </summary>
        public bool CalculateAddonsAndTaxes(ITransferItemActivityDoc itemAct, bool usingTaxableDefaults, double qty,
                                            ITransferContainerWithItem trContainer, ExtendedPriceCalculator epc,
                                            bool includeAddons, bool includeTaxes, string catForRemove, out string errMsg) {
            ITransferItemDoc trItem = trContainer.Item;
            errMsg = "";
            ExtendedPriceDataAddons retAddons = null;
            double ratePerCat = 0d;

            // Unlike the base price, a stored coverage factor is used here only when the item
            // applies a factor, while an activity factor is used regardless.
            int coverageFactor = 100;
            if(itemAct.Factor != null) {
                coverageFactor = itemAct.Factor.Value;
            } else if(_coverageFactors.ContainsKey(trItem.KnownCoverageID) && trItem.ApplyFactor) {
                coverageFactor = _coverageFactors[trItem.KnownCoverageID];
            }

            // Example: coverage factor 80 gives 0.8, so an add-on of 100 has a factored add-on of
            // 80.
            double factor = coverageFactor / 100.0;

            // Items that are not OPable, or calls excluding add-ons, leave retAddons null, which
            // also skips the OPOnTax add-ons below.
            if(trItem.IsOPable() && includeAddons) {
                switch(epc._addons.Method) {
                    case AddonsMethod.OP:
                        retAddons = GetAddons(epc.Addons);
                        // Overhead and profit: the overhead base comes from the base price, and
                        // the profit base is built from the base price, the overhead and the
                        // cumulative OP setting. The writes replace the bucket's earlier amounts
                        // instead of adding to them.
                        retAddons._addonsBase1 = Calc.ItemOverheadBase(BasePrice, epc.TaxAndAddonsRoundingPerItem);
                        retAddons._addons1 = Calc.ItemOverhead(retAddons._addonsBase1, epc._addons._overheadRate,
                            epc.TaxAndAddonsRoundingPerItem);
                        retAddons._factoredAddons1 = retAddons._addons1 * factor;
                        retAddons._addonsBase2 = Calc.ItemProfitBase(BasePrice, retAddons._addons1, epc._addons._cumulativeOP,
                            epc.TaxAndAddonsRoundingPerItem);
                        retAddons._addons2 = Calc.ItemProfit(retAddons._addonsBase2, epc._addons._profitRate,
                            epc.TaxAndAddonsRoundingPerItem);
                        retAddons._factoredAddons2 = retAddons._addons2 * factor;
                        break;
                    case AddonsMethod.Margin:
                        // Margin and Markup use a single add-on at the category's rate, returned
                        // through ratePerCat; the second add-on of the bucket is not written.
                        retAddons = GetAddons(epc.Addons, trItem.Cat, itemAct.Act, catForRemove, out ratePerCat);
                        retAddons._addonsBase1 = Calc.ItemMarginBase(BasePrice, epc.TaxAndAddonsRoundingPerItem);
                        retAddons._addons1 = Calc.ItemMargin(retAddons.AddonsBase1, ratePerCat, epc.TaxAndAddonsRoundingPerItem);
                        retAddons._factoredAddons1 = retAddons._addons1 * factor;
                        break;
                    case AddonsMethod.Markup:
                        retAddons = GetAddons(epc.Addons, trItem.Cat, itemAct.Act, catForRemove, out ratePerCat);
                        retAddons._addonsBase1 = Calc.ItemMarkupBase(BasePrice, epc.TaxAndAddonsRoundingPerItem);
                        retAddons._addons1 = Calc.ItemMarkup(retAddons.AddonsBase1, ratePerCat, epc.TaxAndAddonsRoundingPerItem);
                        retAddons._factoredAddons1 = retAddons._addons1 * factor;
                        break;
                }
            }

            // The evaluator is built once per item and keeps results added by earlier taxes, so
            // tax formulas are processed in configured order.
            if(includeTaxes) {
                EPDHandler evaluator = new EPDHandler(epc, trContainer.Container, trItem, itemAct, qty);

                // Calculate the tax...
                double taxOnlyInExcessOf = 0;
                // When the item's activity is taxed only above an amount, that amount is the unit
                // price of the activity named by TaxableActivityWhenExcessTaxed.
                string act2 = Activity.TaxableActivityWhenExcessTaxed(trItem.Act);
                if(act2 != null) {
                    taxOnlyInExcessOf = trItem.GetUnitPrice(act2, epc.NumUnitPriceDecPlaces);
                }
                // The count comes from epc.NumTaxes while _taxes was sized from epc._salesTaxes;
                // the loop indexes _taxes up to this count.
                NumTaxes = epc.NumTaxes;
                for(int i = 0; i < NumTaxes; i++) {
                    ISalesTaxDoc salesTax = epc._salesTaxes.Items.ElementAtOrDefault(i);
                    // Take care of the SalesTax object stuff first...
                    double taxableFraction = GetTaxableFraction(salesTax, usingTaxableDefaults,
                            trItem, taxOnlyInExcessOf, out double taxOnlyInExcessOfAmt, itemAct.Act, catForRemove);

                    // The tax base formula with its category references rewritten for this item.
                    string stBase = FilterTaxBaseString(trItem, itemAct.Act, salesTax);
                    // A tax that does not apply still records 0.0 under its Result name when it
                    // has one, so the evaluator has a value for that name, and its tax slot stays
                    // zero.
                    if(!TaxAppliesToItem(epc, usingTaxableDefaults, taxOnlyInExcessOf, taxOnlyInExcessOfAmt,
                            trItem, itemAct.Act, salesTax, catForRemove)) {
                        // Not supposed to tax this tax to this item...
                        if(salesTax.Result.Length > 0) {
                            evaluator.AddResult(salesTax.Result, 0.0);
                        }
                        continue;
                    }

                    // Evaluates the tax formula for the full item to get the before-addons taxable
                    // base and tax.
                    if(!evaluator.Evaluate(i, stBase, taxableFraction,
                            out double taxBaseBeforeAddons, out double taxOnlyBeforeAddons, out string msg)) {
                        errMsg = RS.IXRERIO_XFR_ERR_CALC_SALES_TAX2(i + 1, msg);
                        epc.SalesTaxErrorNum = i + 1;
                        return false;
                    }

                    // Writes into the existing slot object, so values are replaced in place rather
                    // than added.
                    ExtendedPriceDataTaxes newTax = _taxes[i];
                    double taxBaseBeforeAddons_4 =
                        Calc.ItemTaxBaseBeforeAddons(taxBaseBeforeAddons);
                    double taxOnlyBeforeAddons_2 =
                        Calc.ItemTaxBeforeAddons(taxOnlyBeforeAddons, epc.TaxAndAddonsRoundingPerItem);
                    newTax._taxBaseBeforeAddons = taxBaseBeforeAddons_4;
                    newTax._taxAmtBeforeAddons = taxOnlyBeforeAddons_2;
                    newTax._factoredTaxAmtBeforeAddons = newTax._taxAmtBeforeAddons * factor;
                    // TaxOnOP with add-ons included: the tax also applies to the add-ons, with
                    // base and amount derived from the before-addons figures at the method's rate.
                    if((salesTax.TaxOP == TaxOPType.TaxOnOP) && trItem.IsOPable() && includeAddons) {
                        switch(epc._addons.Method) {
                            case AddonsMethod.OP:
                                newTax._taxBaseOnAddons = Calc.ItemTaxBaseOnOP(taxBaseBeforeAddons_4,
                                    epc._addons._opRate);
                                newTax._taxAmtOnAddons = Calc.ItemTaxOnOP(taxOnlyBeforeAddons_2, epc._addons._opRate,
                                    epc.TaxAndAddonsRoundingPerItem);
                                newTax._factoredTaxAmtOnAddons = newTax._taxAmtOnAddons * factor;
                                break;
                            case AddonsMethod.Margin:
                                newTax._taxBaseOnAddons = Calc.ItemTaxBaseOnMargin(taxBaseBeforeAddons_4,
                                    epc._addons._marginRate);
                                newTax._taxAmtOnAddons = Calc.ItemTaxOnMargin(taxOnlyBeforeAddons_2, epc._addons._marginRate,
                                    epc.TaxAndAddonsRoundingPerItem);
                                newTax._factoredTaxAmtOnAddons = newTax._taxAmtOnAddons * factor;
                                break;
                            case AddonsMethod.Markup:
                                newTax._taxBaseOnAddons = Calc.ItemTaxBaseOnMarkup(taxBaseBeforeAddons_4,
                                    epc._addons._markupRate);
                                newTax._taxAmtOnAddons = Calc.ItemTaxOnMarkup(taxOnlyBeforeAddons_2, epc._addons._markupRate,
                                    epc.TaxAndAddonsRoundingPerItem);
                                newTax._factoredTaxAmtOnAddons = newTax._taxAmtOnAddons * factor;
                                break;
                        }
                    }

                    // Lets take care of material only taxes if the tax is taxable...
                    if(!SysMath.IsZero(taxOnlyBeforeAddons_2) && epc._calcMatPortions) {
                        // Material portions: the formula is evaluated again with
                        // contractor-supplied material held at zero, and the drop from the full
                        // figure is that material's share. Example: full tax 10 and tax with MatCS
                        // held at zero 7 give a MatCS portion of 3.
                        evaluator.Evaluate(i, stBase, taxableFraction, out double taxBaseBeforeAddons2,
                            out double taxOnlyBeforeAddons2, out msg, EPDHandler.HoldAtZero.MatCS);
                        if(epc.Use28Calculations) {
                            taxBaseBeforeAddons2 =
                                Calc.ItemTaxBaseBeforeAddons(taxBaseBeforeAddons2);
                            taxOnlyBeforeAddons2 =
                                Calc.ItemTaxBeforeAddons(taxOnlyBeforeAddons2, epc.TaxAndAddonsRoundingPerItem);
                        }
                        // Subtraction gives the contractor-supplied share of base and tax.
                        double taxCS_1 = taxBaseBeforeAddons_4 - taxBaseBeforeAddons2;
                        double taxCS_2 = taxOnlyBeforeAddons_2 - taxOnlyBeforeAddons2;
                        evaluator.Evaluate(i, stBase, taxableFraction, out double taxBaseBeforeAddons3,
                            out double taxOnlyBeforeAddons3, out msg, EPDHandler.HoldAtZero.MatNCS);
                        double taxBaseBeforeAddonsNCS =
                            Calc.ItemTaxBaseBeforeAddons(taxBaseBeforeAddons3);
                        double taxOnlyBeforeAddonsNCS =
                            Calc.ItemTaxBeforeAddons(taxOnlyBeforeAddons3, epc.TaxAndAddonsRoundingPerItem);
                        // Same subtraction with non-contractor-supplied material held at zero,
                        // giving that material's share.
                        double taxNCS_1 = taxBaseBeforeAddons_4 - taxBaseBeforeAddonsNCS;
                        double taxNCS_2 = taxOnlyBeforeAddons_2 - taxOnlyBeforeAddonsNCS;
                        newTax._taxAmtBeforeAddonsMatCS = taxCS_2;
                        newTax._taxAmtBeforeAddonsMatNCS = taxNCS_2;
                        newTax._taxBaseBeforeAddonsMatCS = taxCS_1;
                        newTax._taxBaseBeforeAddonsMatNCS = taxNCS_1;
                    }

                    // The result name receives this tax's before-addons amount, so later taxes can
                    // refer to it.
                    if(salesTax.Result.Length > 0) {
                        evaluator.AddResult(salesTax.Result, taxOnlyBeforeAddons_2);
                    }
                    // With OPOnTax, add-ons are also charged on this tax amount itself. The
                    // extra add-on is added to the item's add-on totals and recorded on the tax,
                    // so the tax line knows how much add-on it caused.
                    if(retAddons != null && salesTax.TaxOP == TaxOPType.OPOnTax) {
                        switch(epc._addons.Method) {
                            case AddonsMethod.OP: {
                                    double addonOneBaseOnThisTax =
                                        Calc.ItemOverheadBaseOnSingleTax(taxOnlyBeforeAddons_2,
                                            epc.TaxAndAddonsRoundingPerItem);
                                    double addonOneOnThisTax = Calc.ItemOverheadOnSingleTax(taxOnlyBeforeAddons_2,
                                        epc._addons._overheadRate, epc.TaxAndAddonsRoundingPerItem);
                                    retAddons._addonsBase1 += addonOneBaseOnThisTax;
                                    retAddons._addons1 += addonOneOnThisTax;
                                    retAddons._factoredAddons1 = retAddons._addons1 * factor;

                                    // The profit base on this tax uses the overhead just computed
                                    // on it and the cumulative OP setting, as for the item's own
                                    // profit.
                                    double addonTwoBaseOnThisTax =
                                        Calc.ItemProfitBaseOnSingleTax(taxOnlyBeforeAddons_2, addonOneOnThisTax,
                                        epc._addons.CumulativeOP, epc.TaxAndAddonsRoundingPerItem);
                                    double addonTwoOnThisTax = Calc.ItemProfitOnSingleTax(addonTwoBaseOnThisTax,
                                        epc._addons._profitRate, epc.TaxAndAddonsRoundingPerItem);
                                    retAddons._addonsBase2 += addonTwoBaseOnThisTax;
                                    retAddons._addons2 += addonTwoOnThisTax;
                                    retAddons._factoredAddons2 = retAddons._addons2 * factor;
                                    newTax._addonsOnTax = addonOneOnThisTax + addonTwoOnThisTax;
                                    newTax._factoredAddonsOnTax = newTax._addonsOnTax * factor;
                                    break;
                                }
                            case AddonsMethod.Margin: {
                                    double addonBaseOnThisTax =
                                        Calc.ItemMarginBaseOnSingleTax(taxOnlyBeforeAddons_2,
                                            epc.TaxAndAddonsRoundingPerItem);
                                    double addonOnThisTax = Calc.ItemMarginOnSingleTax(taxOnlyBeforeAddons_2,
                                        ratePerCat, epc.TaxAndAddonsRoundingPerItem);
                                    retAddons._addonsBase1 += addonBaseOnThisTax;
                                    retAddons._addons1 += addonOnThisTax;
                                    retAddons._factoredAddons1 = retAddons._addons1 * factor;
                                    newTax._addonsOnTax = addonOnThisTax;
                                    newTax._factoredAddonsOnTax = newTax._addonsOnTax * factor;
                                    break;
                                }
                            case AddonsMethod.Markup: {
                                    double addonBaseOnThisTax =
                                        Calc.ItemMarkupBaseOnSingleTax(taxOnlyBeforeAddons_2,
                                            epc.TaxAndAddonsRoundingPerItem);
                                    double addonOnThisTax = Calc.ItemMarkupOnSingleTax(taxOnlyBeforeAddons_2,
                                        ratePerCat, epc.TaxAndAddonsRoundingPerItem);
                                    retAddons._addonsBase1 += addonBaseOnThisTax;
                                    retAddons._addons1 += addonOnThisTax;
                                    retAddons._factoredAddons1 = retAddons._addons1 * factor;
                                    newTax._addonsOnTax = addonOnThisTax;
                                    newTax._factoredAddonsOnTax = newTax._addonsOnTax * factor;
                                    break;
                                }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Rounds the division amounts and reconciles them with BasePrice through the SysMath
        /// helpers. The decisive path passes 2 places to AdjustTotalDecisively; the other path
        /// rounds each slot to 2 places first and then calls AdjustTotal.
        /// </summary>
        private void AdjustDivisionPrices(bool roundDivPricesDecisively) {
            if(roundDivPricesDecisively) {
                SysMath.AdjustTotalDecisively(_divPrices, BasePrice, 2);
            } else {
                for(int i = 0; i < (int) DivPrices.NumAmts; i++) {
                    _divPrices[i] = SysMath.Round(_divPrices[i], 2);
                }
                SysMath.AdjustTotal(_divPrices, BasePrice);
            }
        }

        /// <summary>
        /// The base formula is uppercased first, so CAT_ references match regardless of case and
        /// the returned string is uppercase.
        /// </summary>
        private static string FilterTaxBaseString(ITransferItemDoc trItem,
            string act, ISalesTaxDoc salesTax) {
            // Turn the CAT_XXX("Cat1"...) into DIV_XXX for applying taxes...
            string stBase = salesTax.Base.ToUpper();
            int posCat;
            // IndexOf searches from the start each time, so each handled reference must be removed
            // from the string for the loop to move on; an incomplete reference (missing quote or
            // closing parenthesis) returns the string as it stands.
            while((posCat = stBase.IndexOf("CAT_")) >= 0) {
                int posCatStart = stBase.IndexOf('"', posCat);
                if(posCatStart < 0) {
                    return stBase;
                }
                int posCatEnd = stBase.IndexOf('"', posCatStart + 1);
                if(posCatEnd < 0) {
                    return stBase;
                }
                int posEnd = stBase.IndexOf(')', posCatEnd + 1);
                if(posEnd < 0) {
                    return stBase;
                }

                // The quoted text is the category list. When the item matches it, the reference
                // becomes the matching division name; when it does not, the reference becomes "0".
                if(ExceptionsDocExtensions.IsTaxInList(stBase.Substring(posCatStart + 1, posCatEnd - posCatStart - 1), trItem.Cat, trItem.Sel, act,
                        "DMO")
                ) {
                    // The first seven characters pick the kind. Example: CAT_MAT("X") for an item
                    // in list X becomes DIV_MAT, so a base of CAT_MAT("X")+DIV_LAB becomes
                    // DIV_MAT+DIV_LAB.
                    switch(stBase.Substring(posCat, 7)) {
                        case "CAT_MAT":
                            ReplaceCatString(ref stBase, posCat, posEnd, "DIV_MAT");
                            break;
                        case "CAT_LAB":
                            ReplaceCatString(ref stBase, posCat, posEnd, "DIV_LAB");
                            break;
                        case "CAT_EQU":
                            ReplaceCatString(ref stBase, posCat, posEnd, "DIV_EQU");
                            break;
                        default:
                            // A CAT_ reference of any other kind stops processing and returns the
                            // string as it is.
                            if(stBase.Substring(posCat, "CAT_TOTAL".Length) == "CAT_TOTAL")
                                ReplaceCatString(ref stBase, posCat, posEnd, "DIV_TOTAL");
                            else
                                return stBase;
                            break;
                    }
                } else {
                    // Example: CAT_LAB("X")+DIV_EQU for an item not in X becomes 0+DIV_EQU, so the
                    // category part adds nothing to the tax base.
                    ReplaceCatString(ref stBase, posCat, posEnd, "0");
                }
            }

            return stBase;
        }

        /// <summary>
        /// Replaces the text from posCat through posEnd, including the closing parenthesis, with
        /// newString.
        /// </summary>
        private static void ReplaceCatString(ref string stBase, int posCat, int posEnd,
            string newString) {
            var oldBase = stBase.Substring(0, posCat);
            var newBase = oldBase + newString;
            // Guards the tail copy; when posEnd is the last character, Substring(posEnd + 1) is
            // the empty string.
            if(stBase.Length > posEnd) {
                newBase = newBase + stBase.Substring(posEnd + 1);
            }

            stBase = newBase;
        }

        /// <summary>
        /// Decides whether a sales tax applies to the item: first by tax job, then by the item's
        /// taxable flag when taxable defaults are used, otherwise by the tax's item list.
        /// </summary>
        private static bool TaxAppliesToItem(ExtendedPriceCalculator epc, bool usingTaxableDefaults,
            double unitPrice, double taxableExcess,
            ITransferItemDoc trItem, string act, ISalesTaxDoc salesTax, string catForRemove) {
            // Tax1 applies only to items with TaxJobType 0 and Tax2 only to TaxJobType 1; other
            // tax job values do not filter here.
            switch(salesTax.TaxJob) {
                case TaxJobType.Tax1:
                    if(trItem.TaxJobType != 0) {
                        return false;
                    }
                    break;
                case TaxJobType.Tax2:
                    if(trItem.TaxJobType != 1) {
                        return false;
                    }
                    break;
            }

            // With taxable defaults the item list is ignored. Example: taxable item, excess
            // threshold 500 and price 450 gives false; price 600 gives true.
            if(usingTaxableDefaults) {
                bool acceptable = trItem.Taxable;
                if(acceptable && (taxableExcess > 0.0)) {
                    return (SysMath.CompareDoubles(unitPrice, taxableExcess) > 0);
                } else {
                    return acceptable;
                }
            }

            // Any list lookup that finds no name, no matching list or empty contents treats the
            // tax as applying.
            if(salesTax.ItemsToTax == ItemsToTaxType.All) {
                return true;
            }

            string itemsStt;
            // With calculator item lists available, the tax names a list to look up; otherwise the
            // tax's own list contents are used.
            if(epc._itemLists != null) {
                string taxItemList = salesTax.ItemList;
                if(taxItemList.Length == 0) {
                    return true;
                }
                var itemsToTax = epc._itemLists.Items.FirstOrDefault(i => i.Name == taxItemList);
                if(itemsToTax == null) {
                    return true;
                }
                itemsStt = itemsToTax.Contents;
            } else {
                itemsStt = salesTax.ItemListContents;
            }

            itemsStt = itemsStt.Trim();
            if(itemsStt.Length == 0) {
                return true;
            }

            bool result = ExceptionsDocExtensions.IsTaxInList(itemsStt, trItem.Cat, trItem.Sel, act, catForRemove);
            // InList taxes the listed items; any other setting taxes the items not in the list.
            if(salesTax.ItemsToTax == ItemsToTaxType.InList) {
                return result;
            } else {
                return !result;
            }
        }

        /// <summary>
        /// Prices a permit fee as a synthetic item. The amount comes from the first permit-and-fee
        /// entry applied to totalEPD's base price (0 when there is none), is placed in market
        /// conditions of a "+" activity with quantity 1 on an OPable item, and is priced with all
        /// parts, add-ons and taxes included.
        /// </summary>
        public bool GetFromXVPermit(ExtendedPriceCalculator epc, IPrmDoc prm, ExtendedPriceData totalEPD,
            bool usingTaxableDefault, string catForRemove, Func<ITransferContainerWithItem> tfCreator, out string errMsg) {
            double xvAmt = 0.0;
            var permFee = prm.PermitsAndFees.Items.FirstOrDefault();
            if(permFee != null) {
                xvAmt = Calc.XVPermit(permFee.CalculationType, permFee.Amount, totalEPD.BasePrice);
            }

            // The item comes from the supplied factory, so the caller controls the container it is
            // priced in.
            var trItem = tfCreator();
            var trItemDoc = trItem.Item;
            trItemDoc.Act = "+";
            trItemDoc.Qty = 1.0;
            trItemDoc.RawOPable = true;
            var trAct = trItemDoc.ItemActivities.FindActivityCreateIfNeeded("+");
            trAct.MarketConditions = xvAmt;
            // act null makes GetFromTransferItem use the item's activity, which was set to "+"
            // above.
            return this.GetFromTransferItem(epc, trItem, usingTaxableDefault, null, true, true, true, true,
                prm.LaborEfficienciesTypeValue, catForRemove, out errMsg);
        }

        /// <summary>
        /// Removes all add-on buckets and the tax on add-ons in each slot; before-addons taxes,
        /// material portions and add-ons on tax remain.
        /// </summary>
        public void WipeAddons() {
            _addons.Clear();
            for(int i = 0; i < NumTaxes; i++) {
                _taxes[i]._taxBaseOnAddons = 0.0;
                _taxes[i]._taxAmtOnAddons = 0.0;
                _taxes[i]._factoredTaxAmtOnAddons = 0.0;
            }
        }

        /// <summary>
        /// Rounds each add-on bucket and five tax fields to 2 places; factored tax on add-ons,
        /// material portions and add-ons on tax are left as they are.
        /// </summary>
        public void Round() {
            foreach(ExtendedPriceDataAddons addons in _addons.Values) {
                addons.Round();
            }
            for(int i = 0; i < NumTaxes; i++) {
                _taxes[i]._taxBaseBeforeAddons = SysMath.Round(_taxes[i]._taxBaseBeforeAddons, 2);
                _taxes[i]._taxAmtBeforeAddons = SysMath.Round(_taxes[i]._taxAmtBeforeAddons, 2);
                _taxes[i]._factoredTaxAmtBeforeAddons = SysMath.Round(_taxes[i]._factoredTaxAmtBeforeAddons, 2);
                _taxes[i]._taxBaseOnAddons = SysMath.Round(_taxes[i]._taxBaseOnAddons, 2);
                _taxes[i]._taxAmtOnAddons = SysMath.Round(_taxes[i]._taxAmtOnAddons, 2);
            }
        }

        /// <summary>
        /// Apply discount to all Division amounts and recalculate the total.
        /// </summary>
        /// <param name="discountRate">Discount percentage to apply, for e.g. "33.5" means a 33.5% discount.</param>
        /// <returns>true if discountRate != 0, false otherwise.</returns>
        public bool ApplyDiscount(DiscountTypeEnum discountType, double discountRate) {
            // Zero discount leaves everything unchanged. Add-ons and taxes are never changed by a
            // discount.
            if(SysMath.CompareDoubles(discountRate, 0d) == 0) {
                return false;
            }

            // Only the selected divisions are discounted; All also covers market conditions and
            // homeowner adjustment below.
            if(discountType == DiscountTypeEnum.All || discountType == DiscountTypeEnum.Equipment) {
                Equipment = Calc.DiscountedAmount(Equipment, discountRate);
            }
            if(discountType == DiscountTypeEnum.All || discountType == DiscountTypeEnum.Labor) {
                LabBase = Calc.DiscountedAmount(LabBase, discountRate);
                LabMarkup = Calc.DiscountedAmount(LabMarkup, discountRate);
                LabBurden = Calc.DiscountedAmount(LabBurden, discountRate);
            }
            if(discountType == DiscountTypeEnum.All || discountType == DiscountTypeEnum.Material) {
                MatCS = Calc.DiscountedAmount(MatCS, discountRate);
                MatNCS = Calc.DiscountedAmount(MatNCS, discountRate);
            }

            if(discountType == DiscountTypeEnum.All) {
                MarketConditions = Calc.DiscountedAmount(MarketConditions, discountRate);
                HomeownerAdjustment = Calc.DiscountedAmount(HomeownerAdjustment, discountRate);
                // Need to adjust base price to sum of divisions (and not recalculated)
                BasePrice = SysMath.Round(Calc.DiscountedAmount(BasePrice, discountRate), 3);
                // For All, the base price is discounted and rounded to 3 places, and the divisions
                // are then reconciled with it at 3 places.
                SysMath.AdjustTotalDecisively(_divPrices, BasePrice, 3);
            } else {
                // For a single division type, the base price becomes the rounded sum of the
                // divisions, so it drops by the discount on that division only. Example: divisions
                // 100 labor and 50 material, labor discount 10% gives 140 if DiscountedAmount
                // returns 90 for the labor part.
                BasePrice = SysMath.Round(SysMath.DoubleArraySum(_divPrices), 3);
            }

            return true;
        }

        /// <summary>
        /// Builds a readable multi-line breakdown of base, divisions, add-ons per category, tax
        /// bases and tax amounts, each line prefixed with indentSpaces spaces. The last line has no
        /// trailing newline.
        /// </summary>
        public string GetInformationDump(ExtendedPriceCalculator epc, int indentSpaces) {
            string retval = "";

            string s;
            string indent = "";
            for(int i = 0; i < indentSpaces; i++) {
                indent += " ";
            }
            s = BasePrice.ToString("N6");
            retval += indent;
            retval += "Base Price = ";
            retval += s;
            retval += "\n";

            retval += indent;
            retval += "Division breakdown:\n";
            s = Labor.ToString("N6");
            retval += indent;
            retval += "   Labor = ";
            retval += s;
            string ss = LabBase.ToString("N6");
            string ss2 = LabMarkup.ToString("N6");
            string ss3 = LabBurden.ToString("N6");
            retval += "  (Base = ";
            retval += ss;
            retval += ", Markup = ";
            retval += ss2;
            retval += ", Burden = ";
            retval += ss3;
            retval += ")\n";

            s = Material.ToString("N6");
            retval += indent;
            retval += "   Material = ";
            retval += s;
            ss = MatCS.ToString("N6");
            ss2 = MatNCS.ToString("N6");
            retval += "  (Contractor Supplied = ";
            retval += ss;
            retval += ", Non-Contractor Supplied = ";
            retval += ss2;
            retval += ")\n";

            s = Equipment.ToString("N6");
            retval += indent;
            retval += "   Equipment = ";
            retval += s;
            retval += "\n";

            s = SoftCosts.ToString("N6");
            retval += indent;
            retval += "   Soft Costs = ";
            retval += s;
            ss = MarketConditions.ToString("N6");
            ss2 = HomeownerAdjustment.ToString("N6");
            retval += "  (Market Conditions = ";
            retval += ss;
            retval += ", Homeowner Adjustment = ";
            retval += ss2;
            retval += ")\n";

            // The add-on lines follow the calculator's current method, not the method used when
            // the amounts were filled.
            foreach(var addonKV in _addons) {
                string cat = addonKV.Key;
                var addons = addonKV.Value;
                switch(epc._addons.Method) {
                    case AddonsMethod.OP:
                        ss = addons.AddonsBase1.ToString("N6");
                        ss2 = addons.Addons1.ToString("N6");
                        retval += indent;
                        retval += "Overhead : ";
                        retval += ss;
                        retval += " * ";
                        retval += Calc.RateToPercent(epc._addons._overheadRate);
                        retval += "% = ";
                        retval += ss2;
                        retval += "\n";

                        ss = addons.AddonsBase2.ToString("N6");
                        ss2 = addons.Addons2.ToString("N6");
                        retval += indent;
                        retval += "Profit: ";
                        retval += ss;
                        retval += " * ";
                        retval += epc._addons._profitRate * 100.0;
                        retval += "% = ";
                        retval += ss2;
                        retval += "\n";
                        break;
                    case AddonsMethod.Margin:
                        ss = addons.AddonsBase1.ToString("N6");
                        ss2 = addons.Addons1.ToString("N6");
                        retval += indent;
                        if(ExtendedPriceDataAddons.IsDefaultCat(cat)) {
                            retval += "Margin (default): ";
                        } else {
                            retval += "Margin for " + cat + ": ";
                        }
                        retval += ss;
                        retval += " @ ";
                        retval += epc.Addons.GetPercentPerCategory(cat);
                        retval += "% = ";
                        retval += ss2;
                        retval += "\n";
                        break;
                    case AddonsMethod.Markup:
                        ss = addons.AddonsBase1.ToString("N6");
                        ss2 = addons.Addons1.ToString("N6");
                        retval += indent;
                        if(ExtendedPriceDataAddons.IsDefaultCat(cat)) {
                            retval += "Markup (default): ";
                        } else {
                            retval += "Markup for " + cat + ": ";
                        }
                        retval += ss;
                        retval += " @ ";
                        retval += epc.Addons.GetPercentPerCategory(cat);
                        retval += "% = ";
                        retval += ss2;
                        retval += "\n";
                        break;
                }
            }

            int counter = NumTaxes;
            retval += indent;
            retval += "Tax Bases (number = ";
            retval += counter;
            retval += ")\n";
            for(int i = 0; i < counter; i++) {
                // Tax labels are taken by position from the calculator, so this instance's slots
                // must line up with its sales tax list.
                ISalesTaxDoc salesTax = epc._salesTaxes.Items.ElementAtOrDefault(i);
                retval += indent;
                retval += "   ";
                retval += salesTax.Type;
                retval += ": ";
                ss = GetTaxBase(TaxType.TaxBeforeAddons, i).ToString("N6");
                ss2 = GetTaxBase(TaxType.TaxOnAddons, i).ToString("N6");
                ss3 = GetTaxBase(TaxType.TaxTotal, i).ToString("N6");
                retval += " Base = ";
                retval += ss;
                retval += " Addons = ";
                retval += ss2;
                retval += " Total Base = ";
                retval += ss3;
                retval += "\n";
            }

            counter = NumTaxes;
            retval += indent;
            retval += "Tax Amounts (number = ";
            retval += counter;
            retval += ")\n";
            for(int i = 0; i < counter; i++) {
                ISalesTaxDoc salesTax = epc._salesTaxes.Items.ElementAtOrDefault(i);
                retval += indent;
                retval += "   ";
                retval += salesTax.Type;
                retval += " (";
                retval += salesTax.Rate;
                retval += "%): ";
                ss = GetTax(TaxType.TaxBeforeAddons, i).ToString("N6");
                ss2 = GetTax(TaxType.TaxOnAddons, i).ToString("N6");
                ss3 = GetTax(TaxType.TaxTotal, i).ToString("N6");
                retval += " Tax = ";
                retval += ss;
                retval += " Tax on Addons = ";
                retval += ss2;
                retval += " Total Tax = ";
                retval += ss3;
                retval += "\n";
            }

            // The final figure is the unfactored TotalPrice.
            retval += indent;
            retval += "Base + Addons + Taxes = ";
            ss = TotalPrice.ToString("N6");
            retval += ss;

            return retval;
        }

        public int AddonsCount {
            get { return _addons.Count; }
        }

        /// <summary>
        /// Positions follow the key order of _addons. A position at or past the count returns false
        /// with an empty category.
        /// </summary>
        public bool GetNthAddonCategory(int n, out string cat) {
            if(n >= _addons.Count) {
                cat = "";
                return false;
            } 

            cat = _addons.Keys[n];
            return true;
        }

        /// <summary>
        /// Returns false and a negative n when the category has no bucket.
        /// </summary>
        public bool GetAddonNumFromCategory(string cat, out int n) {
            n = _addons.IndexOfKey(cat);
            return (n >= 0);
        }

        /// <summary>
        /// The GetNth accessors share one rule: a position below the count returns the bucket's
        /// value and true, otherwise 0.0 and false.
        /// </summary>
        public bool GetNthAddonBase1(int n, out double amt) {
            if(n < _addons.Count) {
                var addon = _addons.Values[n];
                amt = addon.AddonsBase1;
                return true;
            } 
            amt = 0.0;
            return false;
        }

        public bool GetNthAddon1(int n, out double amt) {
            if(n < _addons.Count) {
                var addon = _addons.Values[n];
                amt = addon.Addons1;
                return true;
            } 
            amt = 0.0;
            return false;
        }

        public bool GetNthAddonBase2(int n, out double amt) {
            if(n < _addons.Count) {
                var addon = _addons.Values[n];
                amt = addon.AddonsBase2;
                return true;
            }
            amt = 0.0;
            return false;
        }

        public bool GetNthAddon2(int n, out double amt) {
            if(n < _addons.Count) {
                var addon = _addons.Values[n];
                amt = addon.Addons2;
                return true;
            } 
            amt = 0.0;
            return false;
        }

        /// <summary>
        /// Sums both add-on amounts of every bucket; with Margin or Markup the second amount is
        /// normally zero.
        /// </summary>
        public double GetAddonsTotal() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon.Addons1;
                sum += addon.Addons2;
            }
            return sum;
        }

        /// <summary>
        /// Sums both factored add-on amounts of every bucket without rounding, unlike
        /// FactoredTotalPrice.
        /// </summary>
        public double GetFactoredAddonsTotal() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon._factoredAddons1;
                sum += addon._factoredAddons2;
            }
            return sum;
        }

        public double GetAddons1Total() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon.Addons1;
            }
            return sum;
        }

        public double GetFactoredAddons1Total() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon._factoredAddons1;
            }
            return sum;
        }

        public double GetAddons2Total() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon.Addons2;
            }
            return sum;
        }

        public double GetFactoredAddons2Total() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon._factoredAddons2;
            }
            return sum;
        }

        public double GetAddonsBase1Total() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon.AddonsBase1;
            }
            return sum;
        }

        public double GetAddonsBase2Total() {
            double sum = 0.0;
            foreach(var addon in _addons.Values) {
                sum += addon.AddonsBase2;
            }
            return sum;
        }

        /// <summary>
        /// Number of tax slots in use. 0 after Reset; set from the calculator when taxes are
        /// calculated or from the operands when combined.
        /// </summary>
        public int NumTaxes { get; private set; } = 0;

        /// <summary>
        /// A negative n sums the chosen base over all slots, and an n at or past NumTaxes gives 0.
        /// </summary>
        public double GetTaxBase(TaxType taxType, int n) {
            double sum = 0d;
            if(n < 0) {
                for(int i = 0; i < NumTaxes; i++) {
                    sum += GetTaxBase(taxType, i);
                }
            } else {
                if(n >= NumTaxes) {
                    return 0.0;
                }
                switch(taxType) {
                    case TaxType.TaxBeforeAddons:
                        sum += _taxes[n]._taxBaseBeforeAddons;
                        break;
                    case TaxType.TaxOnAddons:
                        sum += _taxes[n]._taxBaseOnAddons;
                        break;
                    case TaxType.TaxTotal:
                        sum += _taxes[n]._taxBaseBeforeAddons;
                        sum += _taxes[n]._taxBaseOnAddons;
                        break;
                    case TaxType.TaxBeforeAddonsMatCS:
                        sum += _taxes[n]._taxBaseBeforeAddonsMatCS;
                        break;
                    case TaxType.TaxBeforeAddonsMatNCS:
                        sum += _taxes[n]._taxBaseBeforeAddonsMatNCS;
                        break;
                }
            }

            return sum;
        }

        public double GetTaxBase(TaxType taxType) {
            return GetTaxBase(taxType, -1);
        }

        public double GetTaxBase() {
            return GetTaxBase(TaxType.TaxTotal, -1);
        }

        /// <summary>
        /// Same indexing rule as GetTaxBase: negative n sums every slot, out-of-range n gives 0.
        /// </summary>
        public double GetTax(TaxType taxType, int n) {
            double sum = 0.0;
            if(n < 0) {
                for(int i = 0; i < NumTaxes; i++) {
                    sum += GetTax(taxType, i);
                }

                return sum;
            } else {
                if(n >= NumTaxes) {
                    return 0.0;
                }
                switch(taxType) {
                    case TaxType.TaxBeforeAddons:
                        sum += _taxes[n]._taxAmtBeforeAddons;
                        break;
                    case TaxType.TaxOnAddons:
                        sum += _taxes[n]._taxAmtOnAddons;
                        break;
                    case TaxType.TaxTotal:
                        sum += _taxes[n]._taxAmtBeforeAddons;
                        sum += _taxes[n]._taxAmtOnAddons;
                        break;
                    case TaxType.TaxBeforeAddonsMatCS:
                        sum += _taxes[n]._taxAmtBeforeAddonsMatCS;
                        break;
                    case TaxType.TaxBeforeAddonsMatNCS:
                        sum += _taxes[n]._taxAmtBeforeAddonsMatNCS;
                        break;
                    case TaxType.TaxMaterialTotal:
                        sum += _taxes[n]._taxAmtBeforeAddonsMatCS;
                        sum += _taxes[n]._taxAmtBeforeAddonsMatNCS;
                        break;
                }
            }
            return sum;
        }

        /// <summary>
        /// Sum of the factored before-addons and on-addons tax of every slot.
        /// </summary>
        public double GetTotalFactoredTax() {
            double sum = 0.0;
            for(int i = 0; i < NumTaxes; i++) {
                sum += GetFactoredTax(i);
            }
            return sum;
        }

        /// <summary>
        /// Only the upper bound is checked; the value is the factored before-addons plus on-addons
        /// tax of slot n.
        /// </summary>
        public double GetFactoredTax(int n) {
            if(n >= NumTaxes) {
                return 0.0;
            }
            return _taxes[n]._factoredTaxAmtBeforeAddons + _taxes[n]._factoredTaxAmtOnAddons;
        }

        public double GetTax(TaxType taxType) {
            return GetTax(taxType, -1);
        }

        public double GetTax() {
            return GetTax(TaxType.TaxTotal, -1);
        }

        /// <summary>
        /// Total of contractor-supplied and non-contractor-supplied material tax over all slots. It
        /// is 0 when material portions were not calculated.
        /// </summary>
        public double GetMaterialTax() {
            return GetTax(TaxType.TaxMaterialTotal, -1);
        }

        /// <summary>
        /// Sums the chosen tax type over the listed slot positions; a negative position adds the
        /// sum over every slot, and positions past NumTaxes add nothing.
        /// </summary>
        public double GetTax(IEnumerable<int> taxNums, TaxType taxType) {
            return taxNums.Sum(taxNum => GetTax(taxType, taxNum));
        }
    }
}
