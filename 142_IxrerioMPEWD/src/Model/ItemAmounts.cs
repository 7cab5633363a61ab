/*
 * Builds the display strings and visibility flags for one estimate item's price breakdown:
 * extended price, two addon lines, sales taxes, ACV, depreciation and RCV. The constructor stores
 * the estimate and transfer item and runs Init once. Init stops early for note or excluded items.
 * Otherwise it obtains extended price data and calls four setters in a fixed order. Every value is
 * set during construction through private setters; only DepreciationLinkEnabled can be changed
 * afterwards.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Data = Core.Data;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.Model
{
    public class ItemAmounts
    {
        #region Constant

        /// <summary>
        /// Appended to the percent texts. For example, 10 formatted with "n2" becomes "10.00%".
        /// </summary>
        private const string PERCENT_SIGN = "%";
        #endregion

        #region Fields
        private EstData _estData;
        private TransferItemDoc _trItem;

        /// <summary>
        /// Holds one entry per non-zero tax whose sales tax entry exists. It stays null when Init
        /// returns early for a note or excluded item.
        /// </summary>
        public List<TaxItemControlModel> TaxItemModels;
        #endregion

        #region Protperties
        /// <summary>
        /// Backing fields for the display properties. Amounts are formatted with "c2" or "n2", so
        /// the output follows the current culture.
        /// </summary>
        private string _basePriceValue;
        private string _basePriceText;
        private bool _basePriceTextVisible;
        private bool _basePriceValueVisible;
        public bool IsExcludedItem { get; private set; }
        public bool IsNoteItem { get; private set; }
        public string PriceNote { get; private set; }
        public bool IsSummaryItem { get; private set; }

        // Addons
        private string _addonsOneText;
        /// <summary>
        /// The two addon slots. With the OP method they hold overhead and profit; with Margin or
        /// Markup only slot one is used and slot two is hidden.
        /// </summary>
        private string _addonsOneValue;
        private string _addonsOneBase;
        private string _addonsOnePercent;
        private string _addonsTwoText;
        private string _addonsTwoValue;
        private string _addonsTwoBase;
        private string _addonsTwoPercent;
        private bool _addonsOneVisible;
        private bool _addonsTwoVisible;

        /// <summary>
        /// Actual cash value shown for the item: the total price less total depreciation.
        /// </summary>
        private string _acvValue;
        private bool _acvVisible;

        // Depreciation
        private string _rcvValue;
        private string _depreciationValue;
        private bool _depreciationVisible;

        public string BasePriceValue
        {
            get
            {
                return _basePriceValue;
            }
            private set
            {
                _basePriceValue = value;
            }
        }

        public string BasePriceText
        {
            get
            {
                return _basePriceText;
            }
            private set
            {
                _basePriceText = value;
            }
        }

        public bool BasePriceTextVisible
        {
            get
            {
                return _basePriceTextVisible;
            }
            private set
            {
                _basePriceTextVisible = value;
            }
        }

        public bool BasePriceValueVisible
        {
            get
            {
                return _basePriceValueVisible;
            }
            private set
            {
                _basePriceValueVisible = value;
            }
        }

        #region Addons getters/setters
        public string AddonsOneText
        {
            get
            {
                return _addonsOneText;
            }
            private set
            {
                _addonsOneText = value;
            }
        }

        public string AddonsOneValue
        {
            get
            {
                return _addonsOneValue;
            }
            private set
            {
                _addonsOneValue = value;
            }
        }

        public string AddonsOneBase
        {
            get
            {
                return _addonsOneBase;
            }
            private set
            {
                _addonsOneBase = value;
            }
        }

        public string AddonsOnePercent
        {
            get
            {
                return _addonsOnePercent;
            }
            private set
            {
                _addonsOnePercent = value;
            }
        }

        public string AddonsTwoText
        {
            get
            {
                return _addonsTwoText;
            }
            private set
            {
                _addonsTwoText = value;
            }
        }

        public string AddonsTwoValue
        {
            get
            {
                return _addonsTwoValue;
            }
            private set
            {
                _addonsTwoValue = value;
            }
        }

        public string AddonsTwoBase
        {
            get
            {
                return _addonsTwoBase;
            }
            private set
            {
                _addonsTwoBase = value;
            }
        }

        public string AddonsTwoPercent
        {
            get
            {
                return _addonsTwoPercent;
            }
            private set
            {
                _addonsTwoPercent = value;
            }
        }

        public bool AddonsOneVisible
        {
            get
            {
                return _addonsOneVisible;
            }
            private set
            {
                _addonsOneVisible = value;
            }
        }

        public bool AddonsTwoVisible
        {
            get
            {
                return _addonsTwoVisible;
            }
            private set
            {
                _addonsTwoVisible = value;
            }
        }
        #endregion

        public string AcvValue
        {
            get
            {
                return _acvValue;
            }
            private set
            {
                _acvValue = value;
            }
        }

        public bool AcvVisible
        {
            get
            {
                return _acvVisible;
            }
            private set
            {
                _acvVisible = value;
            }
        }

        #region Depreciation getters/setters
        public string RcvValue
        {
            get
            {
                return _rcvValue;
            }
            private set
            {
                _rcvValue = value;
            }
        }

        public string DepreciationValue
        {
            get
            {
                return _depreciationValue;
            }
            private set
            {
                _depreciationValue = value;
            }
        }

        public bool DepreciationVisible
        {
            get
            {
                return _depreciationVisible;
            }
            private set
            {
                _depreciationVisible = value;
            }
        }

        /// <summary>
        /// Set to true by the constructor and not changed again inside this class; it is the only
        /// property with a public setter.
        /// </summary>
        public bool DepreciationLinkEnabled { get; set; }

        /// <summary>
        /// Returns true if the depreciation is recoverable, otherwise returns false;
        /// </summary>
        public bool IsDepreciationRecoverable { get; private set; }
        #endregion

        /// <summary>
        /// AcvVisible is set to true whenever SetTaxesAndAcv runs. This flag therefore follows
        /// BasePriceTextVisible for priced items, and stays false for note or excluded items.
        /// </summary>
        public bool TotalLineAcvVisible
        {
            get
            {
                return AcvVisible && BasePriceTextVisible;
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Both data objects must be non-null because Init dereferences them right away.
        /// isSummaryItem chooses how the price data is fetched.
        /// </summary>
        public ItemAmounts([NotNull]EstData estData, [NotNull]TransferItemDoc trItem, bool isSummaryItem)
        {
            _estData = estData;
            _trItem = trItem;
            IsSummaryItem = isSummaryItem;

            DepreciationLinkEnabled = true;
            Init();
        }

        /// <summary>
        /// Works out the note and excluded state first, because either one skips all amount
        /// calculation. For priced items it fetches ProjExtendedPriceData and fills every amount.
        /// </summary>
        private void Init()
        {
            // Ignore "Excluded" item functionality for now
            IsExcludedItem = _trItem.Availability == Core.Data.Estimation.ItemAvailabilityType.Excluded;

            string priceNote;
            // Called here only for the price note out-value; the returned unit price is discarded.
            // A non-empty note marks the item as a note item.
            _trItem.GetUnitPrice(_trItem.Act, out priceNote, _estData.QuickLookup.UnitPriceDecPlaces);
            this.PriceNote = priceNote;
            this.IsNoteItem = !string.IsNullOrEmpty(priceNote);

            // An early return leaves all amount strings null, all visibility flags false and
            // TaxItemModels null.
            if (IsNoteItem || IsExcludedItem)
            {
                return;
            }

            IsDepreciationRecoverable = _trItem.Recoverable;

            TaxItemModels = new List<TaxItemControlModel>();

            // The calculator is used both to build the price data and later by SetAddons, which
            // reads its addons method and percentages.
            ProjExtendedPriceCalculator epc = new ProjExtendedPriceCalculator(_estData);
            ProjExtendedPriceData epd;

            if (IsSummaryItem)
            {
                // Summary items take their data from the summary entry referenced by RefSumItemID,
                // not from the transfer item itself.
                epd = _estData.SUM_GetProjExtendedPriceData(_trItem.RefSumItemID, epc, _trItem.Act, null, false);
            }
            else
            {
                epd = new ProjExtendedPriceData();

                string msg;
                // If the price data cannot be built, the item becomes a note item with msg as its
                // note. The setters below still run on whatever epd contains.
                if (!epd.GetFromTransferItem(epc, _trItem, out msg))
                {
                    IsNoteItem = true;
                    PriceNote = msg;
                }
            }

            // Order matters: SetBasePrice reads TaxItemModels and both addon visibility flags,
            // which the two calls before it produce.
            SetAddons(epc, epd);
            SetTaxesAndAcv(epd);
            SetBasePrice();
            SetDepreciationAndRcv(epd);
        }

        /// <summary>
        /// Reads the four addon totals from epd.GetItem(), or uses zeros when that is null. Each
        /// slot starts visible with a currency value; a zero total switches to plain ToString and
        /// hides the slot. Labels, bases and percents then depend on epc.Addons.Method. Any other
        /// method leaves them null. For example, exAddons1 of 12.5 gives "$12.50" under en-US,
        /// while 0 gives "0" and hides slot one.
        /// </summary>
        private void SetAddons([NotNull]ProjExtendedPriceCalculator epc, [NotNull]ProjExtendedPriceData epd)
        {
            double exAddons1;
            double exAddons2;
            double exAddonsBase1;
            double exAddonsBase2;

            var extendedPriceData = epd.GetItem();
            if (extendedPriceData != null)
            {
                exAddons1 = extendedPriceData.GetAddons1Total();
                exAddons2 = extendedPriceData.GetAddons2Total();
                exAddonsBase1 = extendedPriceData.GetAddonsBase1Total();
                exAddonsBase2 = extendedPriceData.GetAddonsBase2Total();
            }
            else
            {
                exAddons1 = exAddons2 = exAddonsBase1 = exAddonsBase2 = 0d;
            }

            this.AddonsOneVisible = true;
            this.AddonsTwoVisible = true;
            this.AddonsOneValue = exAddons1.ToString("c2");
            this.AddonsTwoValue = exAddons2.ToString("c2");

            if (SysMath.IsZero(exAddons1))
            {
                this.AddonsOneValue = exAddons1.ToString();
                this.AddonsOneVisible = false;
            }

            if (SysMath.IsZero(exAddons2))
            {
                this.AddonsTwoValue = exAddons2.ToString();
                this.AddonsTwoVisible = false;
            }

            // OP fills both slots: overhead in slot one and profit in slot two, each with its base
            // and percent.
            if (epc.Addons.Method == AddonsMethod.OP)
            {
                this.AddonsOneText = RS.AUDIT_OVERHEAD;
                this.AddonsOneBase = exAddonsBase1.ToString("n2");
                this.AddonsOnePercent = epc.Addons.OverheadPercent.ToString("n2") + PERCENT_SIGN;

                this.AddonsTwoText = RS.AUDIT_PROFIT;
                this.AddonsTwoBase = exAddonsBase2.ToString("n2");
                this.AddonsTwoPercent = epc.Addons.ProfitPercent.ToString("n2") + PERCENT_SIGN;
            }
            else if (epc.Addons.Method == AddonsMethod.Margin)
            {
                // Margin uses only slot one. Slot two is blanked and hidden even if exAddons2 is
                // non-zero.
                this.AddonsOneText = RS.AUDIT_MARGIN;
                this.AddonsOneBase = exAddonsBase1.ToString("n2");
                this.AddonsOnePercent = epc.Addons.MarginPercent.ToString("n2") + PERCENT_SIGN;

                this.AddonsTwoText = "";
                this.AddonsTwoVisible = false;
            }
            else if (epc.Addons.Method == AddonsMethod.Markup)
            {
                // Markup behaves like Margin, with the markup label and percent in slot one.
                this.AddonsOneText = RS.AUDIT_MARKUP;
                this.AddonsOneBase = exAddonsBase1.ToString("n2");
                this.AddonsOnePercent = epc.Addons.MarkupPercent.ToString("n2") + PERCENT_SIGN;

                this.AddonsTwoText = "";
                this.AddonsTwoVisible = false;
            }
        }

        /// <summary>
        /// Adds a tax model for each tax index i in the price data, pairing it with
        /// _estData.Prm.SalesTaxes[i] at the same index. Indexes with a null sales tax or a zero
        /// tax amount are skipped. It then computes ACV from the total price.
        /// </summary>
        private void SetTaxesAndAcv([NotNull]ProjExtendedPriceData epd)
        {
            var extendedPriceData = epd.GetItem();
            double totalPrice = 0d;
            if (extendedPriceData != null)
            {
                SalesTaxDoc salesTax;
                double taxRate, taxBase;
                int numTaxes = extendedPriceData.NumTaxes;
                for (int i = 0; i < numTaxes; i++)
                {
                    var tax = extendedPriceData.GetTax(ExtendedPriceData.TaxType.TaxTotal, i);
                    salesTax = _estData.Prm.SalesTaxes[i];

                    // check if salesTax is null to exclude invalid dropped entries
                    if (salesTax != null && !SysMath.IsZero(tax))
                    {
                        taxBase = extendedPriceData.GetTaxBase(ExtendedPriceData.TaxType.TaxTotal, i);
                        taxRate = salesTax.Rate;

                        // Base is formatted "n2", rate "n3" with a percent sign, and amount "c2".
                        // For example, a rate of 8.25 shows as "8.250%".
                        TaxItemModels.Add(new TaxItemControlModel(salesTax.Type, taxBase.ToString("n2"), taxRate.ToString("n3") + PERCENT_SIGN, tax.ToString("c2")));
                    }
                }
                totalPrice = extendedPriceData.TotalPrice;
            }

            // If there is no price item, the total stays 0, so ACV is the negated depreciation.
            // For example, a total of 1000 with 250 depreciation gives 750, shown as "$750.00".
            double acv = totalPrice - epd.GetDeprecTotal();
            this.AcvValue = acv.ToString("c2");
            this.AcvVisible = true;
        }

        /// <summary>
        /// Paid-if-incurred items show a fixed resource text instead of an amount. Otherwise a zero
        /// depreciation total hides the line and returns before RcvValue is set, leaving it null.
        /// Recoverable depreciation is wrapped in parentheses and non-recoverable in angle
        /// brackets. For example, 250 shows as "($250.00)" or "&lt;$250.00&gt;".
        /// </summary>
        private void SetDepreciationAndRcv([NotNull]ProjExtendedPriceData epd)
        {
            DepreciationVisible = true;
            if (_trItem.PaidIfIncurred)
            {
                this.DepreciationValue = RS.LIN_LIST_PWI;
            }
            else
            {
                double deprecTotal = epd.GetDeprecTotal();
                if (SysMath.IsZero(deprecTotal))
                {
                    DepreciationVisible = false;
                    return;
                }
                this.DepreciationValue = deprecTotal.ToString("c2");

                if (_trItem.Recoverable)
                {
                    this.DepreciationValue = "(" + this.DepreciationValue + ")";
                }
                else
                {
                    this.DepreciationValue = "<" + this.DepreciationValue + ">";
                }
            }
            this.RcvValue = epd.GetRcvTotal().ToString("c2");
        }

        /// <summary>
        /// The extended price is computed from Act, Qty and the unit price decimal places. The
        /// value and its label are shown only when there is at least one tax model or a visible
        /// addon slot.
        /// </summary>
        private void SetBasePrice()
        {
            this.BasePriceTextVisible = true;
            this.BasePriceValueVisible = true;

            int unitDec = _estData.QuickLookup.UnitPriceDecPlaces;
            double price = _trItem.GetExtendedPrice(_trItem.Act, _trItem.Qty, unitDec);

            this.BasePriceValue = price.ToString("c2");
            // Both flags get the same result, so the label and the value are always shown or
            // hidden together.
            this.BasePriceValueVisible = this.BasePriceTextVisible = TaxItemModels.Count != 0 || AddonsOneVisible || AddonsTwoVisible;

            this.BasePriceText = RS.EWD2_EXTENDED_PRICE;
        }
        #endregion
    }
}
