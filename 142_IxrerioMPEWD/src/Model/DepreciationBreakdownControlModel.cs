/*
 * Builds the display values and visibility flags for an item's depreciation breakdown and pushes
 * each change to a single listener as a property name. SetValues does all the work: it first
 * resets every flag, then either shows a not-applicable state or fills the rows for the item's
 * depreciation type. The Percent and Age types pass through GetItemsAndBase and SetMaxDeprec,
 * where the threshold check may run. SetTaxesOP then runs for the Percent, Amount and Age types.
 * The constructor and RefreshContent both rerun that pipeline against the same estimate data. All
 * amounts are stored as already-formatted strings.
 */
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
    public class DepreciationBreakdownControlModel : IModel
    {
        #region Fields

        /// <summary>
        /// Appended to numbers formatted with "n0" or "n1" to build percentage text.
        /// </summary>
        private const string PERCENT_SIGN = "%";

        /// <summary>
        /// Kept for the life of the model; RefreshContent replaces only the item, never this.
        /// </summary>
        private EstData _estData;
        private TransferItemDoc _trItem;

        private string _materialValue;
        private bool _materialVisible;
        private string _nonMaterialValue;
        private bool _nonMaterialVisible;
        private string _removalValue;
        private bool _removalVisible;
        private string _addonsBaseValue;
        private string _taxesBaseValue;
        private string _addonsValue;
        private bool _addonsVisible;
        private string _taxesValue;
        private bool _taxesVisible;
        private string _percentageRate;
        private bool _percentageVisible;
        private string _usedDeprecPercent;
        private string _depBaseValue;
        private bool _depBaseSumVisible;
        private bool _depBaseVisible;
        private string _totalValue;

        private string _intermediateTotalValue;
        private bool _totalDepreciationVisible;
        private string _depreciationTotal;
        private string _maxDeprecValue;
        private bool _maxDeprecVisible;
        private string _ageValue;
        private bool _ageVisible;
        private string _lifeExpectancyValue;
        private bool _useFactorVisible;
        private string _useFactorText;
        private string _thresholdValue;
        private bool _thresholdVisible;
        private string _depreciationNotAppliedText;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// PropertyChanged is still unset while this runs, so the notifications raised by SetValues
        /// here reach no listener; a listener assigned afterwards must read the current property
        /// values.
        /// </summary>
        public DepreciationBreakdownControlModel([NotNull] EstData estData,
            [NotNull] TransferItemDoc trItem)
        {
            _trItem = trItem;
            _estData = estData;
            // Set before SetValues, which may replace it with the not-applicable text.
            DepreciationNotAppliedText = RS.EWD2_DEPR_NOT_APPLIED;
            SetValues();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Recomputes every bound value from the current item. ResetVisibility must run first
        /// because several flags are only ever switched on later and would otherwise keep their
        /// state from a previous pass.
        /// </summary>
        private void SetValues()
        {
            ResetVisibility();
            string unitMessage;
            // Only the message output is used here; the returned unit price is discarded.
            _trItem.GetUnitPrice(_trItem.Act, out unitMessage, _estData.QuickLookup.UnitPriceDecPlaces);

            // Any one of these three conditions skips the whole breakdown: disabled depreciation
            // options, a non-empty unit-price message, or a paid-if-incurred item.
            if (_estData.LIN_ShouldDisableDepreciationOptions(_trItem) || unitMessage.Length > 0 || _trItem.PaidIfIncurred) {
                PercentageVisible = false;
                DepreciationNotAppliedText = RS.EWD2_DEPREC_NOT_APPLICABLE;
                ThresholdValue = string.Empty;
                ThresholdVisible = true;
                DepBaseVisible = false;
                DepBaseSumVisible = false;
                // These names are raised directly so listeners refresh the values bound to them
                // even though no setter ran for them on this path.
                OnChange("SumLineOneVisible");
                OnChange("DepreciationTotal");
                OnChange("AgeFractionText");
                OnChange("PercentageRate");
                return;
            }

            var epc = new ProjExtendedPriceCalculator(_estData);
            var epd = new ProjExtendedPriceData();
            string extPriceMsg;
            // epd is filled once from the item and shared by every helper below, so the base, tax
            // and total figures all come from the same calculation.
            epd.GetFromTransferItem(epc, _trItem, out extPriceMsg);
            // Stays 0 for Amount and for any type not matched by the switch.
            var percent = 0.0d;
            DepreciationNotAppliedText = RS.EWD2_DEPR_NOT_APPLIED;
            switch (_trItem.DeprecType) {
                case Core.Data.Estimation.DeprecType.Percent: {
                        GetItemsAndBase(epc, epd);
                        percent = _trItem.Deprec;
                        SetMaxDeprec(epc, epd, percent);
                        break;
                    }
                case Core.Data.Estimation.DeprecType.Amount: {
                        // A fixed amount skips the cap and threshold logic, so the material and
                        // base rows stay hidden from ResetVisibility and no threshold message can
                        // appear.
                        DepreciationTotal = RS.EWD2_DEPRECIATION + ":";
                        IntermediateTotalValue = _trItem.Deprec.ToString("c2");
                        PercentageVisible = false;
                        DepBaseSumVisible = false;
                        break;
                    }
                case Core.Data.Estimation.DeprecType.Age: {
                        GetItemsAndBase(epc, epd);
                        SetAgeValues(out percent);
                        SetMaxDeprec(epc, epd, percent);
                        break;
                    }
            }
           
            SetTaxesOP(epd);
            // Runs after SetTaxesOP, so this assignment decides the final value: the total row
            // shows exactly when no threshold message is shown.
            TotalDepreciationVisible = !ThresholdVisible;
            TotalValue = epd.GetDeprecTotal().ToString("c2");
            OnChange("DepreciationTotal");
            OnChange("AgeFractionText");
            OnChange("PercentageRate");
        }

        /// <summary>
        /// Defaults for one pass. Only PercentageVisible, DepBaseSumVisible and DepBaseVisible
        /// start as true; every other row starts hidden.
        /// </summary>
        private void ResetVisibility()
        {
            AgeVisible = false;
            MaterialVisible = false;
            MaxDeprecVisible = false;
            NonMaterialVisible = false;
            AddonsVisible = false;
            TaxesVisible = false;
            RemovalVisible = false;
            UseFactorVisible = false;
            PercentageVisible = true;
            ThresholdVisible = false;
            DepBaseSumVisible = true;
            DepBaseVisible = true;
            TotalDepreciationVisible = false;
        }

        /// <summary>
        /// Splits the depreciation base into material, non-material and removal parts. A row is
        /// shown only when its part is non-zero, so a 0.00 part leaves its row hidden.
        /// </summary>
        private void GetItemsAndBase([NotNull] ProjExtendedPriceCalculator epc,
            [NotNull] ProjExtendedPriceData epd)
        {
            double materialBase;
            double nonMaterialBase;
            double removalBase;
            epd.GetDepreciationBaseBreakdown(epc, _trItem, _trItem.Act, out materialBase, out nonMaterialBase, out removalBase);
            MaterialValue = materialBase.ToString("c2");
            NonMaterialValue = nonMaterialBase.ToString("c2");
            RemovalValue = removalBase.ToString("c2");
            MaterialVisible = materialBase != 0;
            NonMaterialVisible = nonMaterialBase != 0;
            RemovalVisible = removalBase != 0;
            // SetMaxDeprec later writes the same base again from the same call, so both paths
            // leave DepBaseValue equal.
            DepBaseValue = epd.GetDepreciationBase(epc, _trItem, _trItem.Act).ToString("c2");
        }

        /// <summary>
        /// Derives the depreciation percent from the item's age over its life expectancy, then
        /// scales it by the usage factor. With a life expectancy of 0 or less, percent stays 0,
        /// which avoids dividing by zero.
        /// </summary>
        private void SetAgeValues(out double percent)
        {
            AgeValue = _trItem.Age.ToString();
            AgeVisible = true;
            LifeExpectancyValue = _trItem.GetLifeExpectancy().ToString();
            percent = 0;
            if (_trItem.GetLifeExpectancy() > 0) {
                percent = _trItem.Age / _trItem.GetLifeExpectancy() * 100;
            }
            // Holds the age-only percent before the usage factor; UseFactorText embeds it.
            AgeDeprecPercent = percent.ToString("n1") + PERCENT_SIGN;
            double dFactor = DeprecUseMethods.GetFactor(_trItem.DeprecUse);
            // The factor is compared through SysMath.CompareDoubles rather than with ==. A factor
            // of exactly 1 leaves the percent unchanged and hides the percentage row.
            if (SysMath.CompareDoubles(dFactor, 1) != 0) {
                UseFactorVisible = true;
                var deprecUse = DeprecUseMethods.GetName(_trItem.DeprecUse);
                // The last argument concatenates the raw double with no "n1" format. For example,
                // 40 and a factor of 1.5 give "60%".
                UseFactorText = RS.EWD2_USAGE_BREAKDOWN(deprecUse, AgeDeprecPercent,
                    dFactor, percent * dFactor + PERCENT_SIGN);
                // The caller receives the scaled value, for example 40 × 1.5 = 60, and
                // SetMaxDeprec caps it.
                percent = percent * dFactor;
            }
            else {
                PercentageVisible = false;
            }
        }

        /// <summary>
        /// Applies the smaller of the estimate-wide cap and the item cap, then computes the
        /// depreciation amount from the base. Example: global 80, item 60, percent 75 gives a cap
        /// of 60, CappedSource set to the item text and "60.0%" used. A base of 1000 then gives
        /// 1000 / 100 × 60 = 600.
        /// </summary>
        private void SetMaxDeprec([NotNull] ProjExtendedPriceCalculator epc,
            [NotNull] ProjExtendedPriceData epd, double percent)
        {
            // MaxDepRate is a fraction, so multiplying by 100 puts it on the same 0–100 scale as
            // the item cap and the percent.
            double maxDeprecRate = epc.MaxDepRate * 100.0f;
            double maxDeprecRateItem = _trItem.MaxDeprecPercent;
            CappedSource = RS.GLOBAL_ESTIMATE;
            double applyMaxDeprec = maxDeprecRate;
            // Only a strictly smaller item cap wins; when the two caps are equal, the global
            // source is reported.
            if (maxDeprecRateItem < maxDeprecRate) {
                CappedSource = RS.EWD2_ITEM;
                applyMaxDeprec = maxDeprecRateItem;
            }

            MaxDeprecVisible = true;
            if (maxDeprecRate == 100.0f && maxDeprecRateItem == 100.0f) {
                MaxDeprecVisible = false;
            }
            else {
                // The cap text is written only when at least one cap differs from 100.
                MaxDeprecValue = applyMaxDeprec.ToString("n0") + PERCENT_SIGN;
            }

            double percentValue = 0;
            // Overwrites the visibility set just above, so the cap row ends up shown only when the
            // percent actually exceeds the applied cap.
            if (percent > applyMaxDeprec) {
                percentValue = applyMaxDeprec;
                MaxDeprecVisible = true;
            }
            else {
                percentValue = percent;
                MaxDeprecVisible = false;
            }
            UsedDeprecPercent = percentValue.ToString("n1") + PERCENT_SIGN;
            // Shows the uncapped percent, while UsedDeprecPercent shows the rate actually applied.
            PercentageRate = percent.ToString("n1") + PERCENT_SIGN;

            double depreciationBase = epd.GetDepreciationBase(epc, _trItem, _trItem.Act);
            DepBaseValue = depreciationBase.ToString("c2");
            double intermediateDep = depreciationBase / 100 * percentValue;
            IntermediateTotalValue = intermediateDep.ToString("c2");
            DepreciationTotal = RS.EWD2_DEPRECIATION_BREAKDOWN(DepBaseValue, UsedDeprecPercent);
           
            // A zero or negative amount skips the threshold comparison and instead shows the
            // threshold row with empty text.
            if (intermediateDep > 0) {
                SetThreshold(intermediateDep);
            }
            else {
                ThresholdVisible = true;
                ThresholdValue = "";
            }
        }

        /// <summary>
        /// Fills the add-on and tax rows from the depreciation part of the extended price data and
        /// treats a null result as all zeros. The add-on base is the sum of both add-on base
        /// totals.
        /// </summary>
        private void SetTaxesOP([NotNull] ProjExtendedPriceData epd)
        {
            var extPData = epd.GetDeprec();
            double addonsTotal;
            double taxTotal;
            double addonsBaseTotal;
            double taxBaseTotal;
            
            if (extPData != null) {
                addonsBaseTotal = extPData.GetAddonsBase1Total() + extPData.GetAddonsBase2Total();
                addonsTotal = extPData.GetAddonsTotal();
                taxBaseTotal = extPData.GetTaxBase();
                taxTotal = extPData.GetTax();
            }
            else {
                addonsTotal = 0;
                taxTotal = 0;
                taxBaseTotal = 0;
                addonsBaseTotal = 0;
            }
            AddonsBaseValue = addonsBaseTotal.ToString("c2");
            AddonsValue = addonsTotal.ToString("c2");
            if (addonsTotal != 0) {
                // This method never sets these flags to false; it relies on ResetVisibility having
                // hidden the rows before the pass.
                AddonsVisible = true;
            }
            TaxesBaseValue = taxBaseTotal.ToString("c2");
            TaxesValue = taxTotal.ToString("c2");
            if (taxTotal != 0) {
                TaxesVisible = true;
            }
            // SetValues overwrites this value right after the call.
            TotalDepreciationVisible = TaxesVisible || AddonsVisible;
        }

        /// <summary>
        /// Shows a message when the computed depreciation falls below the project's ignore-under
        /// threshold. For example, 4.00 against a threshold of 5.00 shows it, and 5.00 against 5.00
        /// does not. Above the threshold nothing is changed, so the row keeps its reset state.
        /// </summary>
        private void SetThreshold(double intermediateDep)
        {
            // Requires the estimate data to be a ProjectDoc at run time; otherwise the cast throws
            // InvalidCastException.
            double depRecThreshold = ((ProjectDoc)_estData).Prm.IgnoreItemDeprUnder;

            if (intermediateDep < depRecThreshold) {
                ThresholdVisible = true;
                ThresholdValue = RS.EWD2_THRESHOLD_REACHED(
                    intermediateDep.ToString("c2"),
                    depRecThreshold.ToString("c2")
                );
            }
        }
        #endregion Methods
        #region Events
        internal delegate void OnPropertyChangedDelegate(string propertyName);
        /// <summary>
        /// A plain delegate property rather than an event, so assigning it replaces any previously
        /// assigned listener.
        /// </summary>
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }
        #endregion Events
        #region Bindings
        internal string MaterialValue {
            get { return _materialValue; }
            set {
                _materialValue = value;
                OnChange("MaterialValue");
            }
        }

        /// <summary>
        /// Also raises SumLineOneVisible, because that name depends on the three breakdown row
        /// flags.
        /// </summary>
        internal bool MaterialVisible {
            get { return _materialVisible; }
            set {
                _materialVisible = value;
                OnChange("MaterialVisible");
                OnChange("SumLineOneVisible");
            }
        }

        internal string NonMaterialValue {
            get { return _nonMaterialValue; }
            set {
                _nonMaterialValue = value;
                OnChange("NonMaterialValue");
            }
        }

        internal bool NonMaterialVisible {
            get { return _nonMaterialVisible; }
            set {
                _nonMaterialVisible = value;
                OnChange("NonMaterialVisible");
                OnChange("SumLineOneVisible");
            }
        }

        internal string RemovalValue {
            get { return _removalValue; }
            set {
                _removalValue = value;
                OnChange("RemovalValue");
            }
        }

        internal bool RemovalVisible {
            get { return _removalVisible; }
            set {
                _removalVisible = value;
                OnChange("RemovalVisible");
                OnChange("SumLineOneVisible");
            }
        }

        internal string AddonsBaseValue {
            get { return _addonsBaseValue; }
            set {
                _addonsBaseValue = value;
                OnChange("AddonsBaseValue");
            }
        }

        internal string TaxesBaseValue {
            get { return _taxesBaseValue; }
            set {
                _taxesBaseValue = value;
                OnChange("TaxesBaseVisible");
            }
        }

        internal string AddonsValue {
            get { return _addonsValue; }
            set {
                _addonsValue = value;
                OnChange("AddonsValue");
            }
        }

        internal bool AddonsVisible {
            get { return _addonsVisible; }
            set {
                _addonsVisible = value;
                OnChange("AddonsVisible");
            }
        }

        internal string TaxesValue {
            get { return _taxesValue; }
            set {
                _taxesValue = value;
                OnChange("TaxesValue");
            }
        }

        internal bool TaxesVisible {
            get { return _taxesVisible; }
            set {
                _taxesVisible = value;
                OnChange("TaxesVisible");
            }
        }

        internal string PercentageRate {
            get { return _percentageRate; }
            set {
                _percentageRate = value;
                OnChange("PercentageRate");
            }
        }

        internal bool PercentageVisible {
            get { return _percentageVisible; }
            set {
                _percentageVisible = value;
                OnChange("PercentageVisible");
            }
        }

        internal string UsedDeprecPercent {
            get { return _usedDeprecPercent; }
            set {
                _usedDeprecPercent = value;
                OnChange("UsedDeprecPercent");
            }
        }

        internal string DepBaseValue {
            get { return _depBaseValue; }
            set {
                _depBaseValue = value;
                OnChange("DepBaseValue");
            }
        }

        internal bool DepBaseSumVisible {
            get { return _depBaseSumVisible; }
            set {
                _depBaseSumVisible = value;
                OnChange("DepBaseSumVisible");
            }
        }

        internal bool DepBaseVisible {
            get { return _depBaseVisible; }
            set {
                _depBaseVisible = value;
                OnChange("DepBaseVisible");
            }
        }
        internal string TotalValue {
            get { return _totalValue; }
            set {
                _totalValue = value;
                OnChange("TotalValue");
            }
        }

        internal string IntermediateTotalValue {
            get { return _intermediateTotalValue; }
            set {
                _intermediateTotalValue = value;
                OnChange("IntermediateTotalValue");
            }
        }

        internal bool TotalDepreciationVisible {
            get {
                return _totalDepreciationVisible;
            }
            set {
                _totalDepreciationVisible = value;
                OnChange("TotalDepreciationVisible");
            }
        }

        internal string DepreciationTotal {
            get {
                return _depreciationTotal;
            }
            set {
                _depreciationTotal = value;
                OnChange("DepreciationTotal");
            }
        }

        /// <summary>
        /// Set by SetMaxDeprec without raising a notification, so listeners must read it after
        /// another change arrives.
        /// </summary>
        internal string CappedSource { get; set; }

        internal string MaxDeprecValue {
            get {
                return _maxDeprecValue;
            }
            set {
                _maxDeprecValue = value;
                // Notifies under the name MaxDeprecText, not the property's own name, so listeners
                // must watch that name.
                OnChange("MaxDeprecText");
            }
        }

        internal bool MaxDeprecVisible {
            get {
                return _maxDeprecVisible;
            }
            set {
                _maxDeprecVisible = value;
                OnChange("MaxDeprecVisible");
            }
        }

        /// <summary>
        /// Written only on the Age path and raises no notification.
        /// </summary>
        internal string AgeDeprecPercent { get; private set; }

        internal string AgeValue {
            get {
                return _ageValue;
            }
            set {
                _ageValue = value;
                // Notifies under the name AgeText.
                OnChange("AgeText");
            }
        }

        internal bool AgeVisible {
            get {
                return _ageVisible;
            }
            set {
                _ageVisible = value;
                OnChange("AgeVisible");
            }
        }

        internal string LifeExpectancyValue {
            get {
                return _lifeExpectancyValue;
            }
            set {
                _lifeExpectancyValue = value;
                // Notifies under the name LifeExpectancyText.
                OnChange("LifeExpectancyText");
            }
        }

        internal bool UseFactorVisible {
            get {
                return _useFactorVisible;
            }
            set {
                _useFactorVisible = value;
                OnChange("UseFactorVisible");
            }
        }

        internal string UseFactorText {
            get {
                return _useFactorText;
            }
            set {
                _useFactorText = value;
                OnChange("UseFactorText");
            }
        }

        internal string ThresholdValue {
            get {
                return _thresholdValue;
            }
            set {
                _thresholdValue = value;
                OnChange("ThresholdValue");
            }
        }

        internal bool ThresholdVisible {
            get {
                return _thresholdVisible;
            }
            set {
                _thresholdVisible = value;
                OnChange("ThresholdVisible");
            }
        }

        internal string DepreciationNotAppliedText {
            get {
                return _depreciationNotAppliedText;
            }
            set {
                _depreciationNotAppliedText = value;
                OnChange("DepreciationNotAppliedText");
            }
        }
        /// <summary>
        /// Copies the delegate to a local before the null check so that a listener cleared in
        /// between cannot cause a null call.
        /// </summary>
        private void OnChange(string prop)
        {
            var handler = PropertyChanged;
            if (handler != null) {
                handler(prop);
            }
        }
        #endregion Bindings
        /// <summary>
        /// Rebuilds every value for a new item against the same estimate data; notifications from
        /// this pass reach the current listener.
        /// </summary>
        public void RefreshContent(TransferItemDoc trItem)
        {
            _trItem = trItem;
            SetValues();
        }
    }
}
