/*
 * Carries the settings that EPDHandler reads while resolving tax-base variables: rounding flags,
 * unit-price decimal places, the add-on rates and the list of sales taxes. The flags are fixed at
 * construction, while the add-ons and taxes can be replaced later through Addons and
 * SetSalesTaxes.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public class ExtendedPriceCalculator
    {
        internal bool _calcMatPortions;
        internal ExtendedPriceAddons _addons = new ExtendedPriceAddons();
        /// <summary>
        /// Starts as an empty list, so NumTaxes is 0 and lookups by tax number give null until
        /// SetSalesTaxes is called.
        /// </summary>
        internal SalesTaxesWrapper _salesTaxes = new SalesTaxesWrapper(null);
        internal ISalesTaxItemListsDocShared _itemLists;
        private int tr;

        public ExtendedPriceCalculator(bool roundEvalVars, bool roundDivPricesDecisively, bool calcHoldAtZeroUsingExtPrice, bool taxAndAddonsRoundingPerItem, int numUnitPriceDecPlaces, bool use28Calculations)
        {
            RoundEvalVars = roundEvalVars;
            RoundDivisionPricesDecisively = roundDivPricesDecisively;
            CalcHoldAtZeroUsingExtPrice = calcHoldAtZeroUsingExtPrice;
            TaxAndAddonsRoundingPerItem = taxAndAddonsRoundingPerItem;
            NumUnitPriceDecPlaces = numUnitPriceDecPlaces;
            Use28Calculations = use28Calculations;
        }

        public int NumUnitPriceDecPlaces { get; set; }

        public ExtendedPriceAddons Addons
        {
            get
            {
                return _addons;
            }
            set
            {
                // The setter stores a copy, so later changes to the caller's object do not affect
                // this calculator. The getter returns the held instance itself, so changes made
                // through it do take effect.
                _addons = new ExtendedPriceAddons(value);
            }
        }

        public int NumTaxes => _salesTaxes.Items.Count;

        internal int SalesTaxErrorNum { set { tr = value; } }

        public bool RoundEvalVars { get; private set; }
        public bool RoundDivisionPricesDecisively { get; private set; }
        public bool CalcHoldAtZeroUsingExtPrice { get; private set; }
        public bool TaxAndAddonsRoundingPerItem { get; private set; }
        public bool Use28Calculations { get; private set; }

        public void SetCalcMatPortions(bool value)
        {
            _calcMatPortions = value;
        }

        public void SetSalesTaxes(ISalesTaxesDoc salesTaxes)
        {
            _salesTaxes = new SalesTaxesWrapper(salesTaxes);
        }

        internal class SalesTaxesWrapper
        {
            private ISalesTaxesDoc _taxesDoc;

            public IReadOnlyList<ISalesTaxDoc> Items { get; private set; }

            public SalesTaxesWrapper(ISalesTaxesDoc taxesDoc)
            {
                _taxesDoc = taxesDoc;
                // A null document gives an empty item list instead of a null one.
                Items = taxesDoc != null ? new ReadOnlyList<ISalesTaxDoc>(taxesDoc.Items) : new ReadOnlyList<ISalesTaxDoc>(new ISalesTaxDoc[] { });
            }
        }
    }
}
