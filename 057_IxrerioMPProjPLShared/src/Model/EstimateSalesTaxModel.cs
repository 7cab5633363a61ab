/*
 * Backs editing of an estimate's sales taxes. The constructor derives read-only,
 * overhead-and-profit and multiple-job-type state from the estimate data and availability checks,
 * builds the smart list of tax rows, and fills the tax type choices. Job types, items to tax and
 * the function list are built afresh on every request. SaveSalesTax rejects duplicate rows, then
 * validates the rest through an ExtendedPriceCalculator. Failures raise SalesTaxSaveError and
 * return false, and only a changed tax set is written back with a modified stamp and an audit
 * entry.
 */
namespace Ixrerio.MP.ProjPLShared.Model {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Monetary;
    using Ixrerio.Busi.PL;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.Interface.ITables;
    using Res = Ixrerio.Data.Res.RS;

    /// <summary>
    /// Duplicate rows are reported with HasNonDistinctRow set and ErrorRow 0. Validation failures
    /// carry the calculator's message, its result-error flag and a row index.
    /// </summary>
    public class SalesTaxErrorEventArgs :EventArgs {
        public bool HasNonDistinctRow { get; set; }
        public bool IsResultError { get; set; }
        public int ErrorRow { get; set; }
        public string WarningMessage { get; set; }
    }
    public class EstimateSalesTaxModel :IModel {

        [NotNull]
        internal EDPL Edpl { get; private set; }

        [NotNull]
        internal EstData EstData { get; private set; }

        private IXm8State _state;
        public event EventHandler<SalesTaxErrorEventArgs> SalesTaxSaveError;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        private void OnSalesTaxSaveError(string message, bool hasNonDistinctRow, bool isResultError, int errorRow) {
            var errorEvent = this.SalesTaxSaveError;
            if (errorEvent != null)
                errorEvent(this, new SalesTaxErrorEventArgs { HasNonDistinctRow = hasNonDistinctRow, IsResultError = isResultError, ErrorRow = errorRow, WarningMessage = message });
        }

        public EstimateSalesTaxModel(EDPL edpl) {
            this.Edpl = edpl;
            this.EstData = edpl.ED;
            _state = edpl.ED.Xm8State;

            // ReadOnly must be computed before the smart list model is created, because it is
            // passed into that model. It is true when the estimate status is read-only or
            // modifying taxes is unavailable.
            this.ReadOnly = EstData.IsReadOnlyStatus() || !_state.IsAvailable(AvailableEnum.ModifyTaxes);
            // Overhead and profit stay usable when any addon is non-zero, or when the zero-addons
            // availability is granted.
            this.UseOverheadAndProfit = !EstData.IsAddonsAllZero() || _state.IsAvailable(AvailableEnum.SalesTaxWithZeroAddons);
            this.MultipleJobTypes = EstData.SalesTaxes.ContainsMultTaxJobTypes;

            this.SmartListModel = new EstimateSalesTaxSmartListModel(EstData, ReadOnly);
            SetTaxTypes();
        }

        public bool ReadOnly { get; private set; }
        public bool MultipleJobTypes { get; private set; }
        public bool UsingTaxableDefaultsPriceList { get { return this.EstData.Prm.UsingTaxableDefaultsPricelist; } }
        public bool UseOverheadAndProfit { get; private set; }

        private ObservableCollection<string> _taxTypes;
        public ObservableCollection<string> TaxTypes { get { return _taxTypes; } }

        /// <summary>
        /// Empty unless the taxes use multiple job types; then it holds three entries, the "both"
        /// label followed by the two tax labels.
        /// </summary>
        public ObservableCollection<string> JobTypes {
            get {
                var jobTypes = new ObservableCollection<string>();
                if (MultipleJobTypes) {
                    jobTypes.Add(Res.SALES_TAX_JOB_TYPE_BOTH);
                    jobTypes.Add(this.EstData.SalesTaxes.TaxLabel1);
                    jobTypes.Add(this.EstData.SalesTaxes.TaxLabel2);
                }
                return jobTypes;
            }
        }

        /// <summary>
        /// Splits the resource string on commas into a new collection on every read.
        /// </summary>
        public ObservableCollection<string> ItemsToTax {
            get {
                return new ObservableCollection<string>(Res.ST_ITMS_TO_TAX.Split(','));
            }
        }

        public EstimateSalesTaxSmartListModel SmartListModel { get; private set; }

        public bool SaveSalesTax() {
            // The duplicate check runs before any calculator work, so a duplicate is reported even
            // when other rows would also fail validation.
            if (!SmartListModel.HasDistinctItems) {
                OnSalesTaxSaveError(Res.PROJPLSHARED_UI_NON_UNIQUE_SALES_TAXES, true, false, 0);
                return false;
            }
            var newTaxes = SmartListModel.GetCurrentSalesTaxes();
            var priceCalculator = new ExtendedPriceCalculator(EstData.IsDefect49996FlagSet(), EstData.IsDefect51664FlagSet(), EstData.IsDefect27_2ResetRepriceFlagSet(),
                EstData.IsRoundTaxesAndAddonsPerItemFlagSet(), EstData.QuickLookup.UnitPriceDecPlaces, EstData.IsDefect28ResetRepriceFlagSet());
            priceCalculator.SetSalesTaxes(newTaxes);
            string message;
            bool isResultError;
            if (!priceCalculator.ValidateSalesTaxes(out message, out isResultError)) {
                // ErrorRow is the calculator's SalesTaxErrorNum minus one, so 3 becomes 2. The
                // checked context makes an underflow at int.MinValue throw instead of wrapping.
                OnSalesTaxSaveError(message, false, isResultError, checked(priceCalculator.SalesTaxErrorNum - 1));
                return false;
            }
            // Saving an unchanged set returns true without touching the stored taxes, the modified
            // stamp or the audit trail.
            if (!newTaxes.Equals(EstData.Prm.SalesTaxes)) {
                this.EstData.Prm.SalesTaxes.Assign(newTaxes);
                this.EstData.Prm.SalesTaxModified = new XWDateTime(true, SaveFormat.DateTime);
                this.EstData.Prm.SalesTaxModifiedByUser = true;
                this.EstData.ProjectAuditTrail(AuditType.SalesTaxChanged, null);
            }
            return true;
        }

        /// <summary>
        /// For a culture other than en-GB with translation inactive, ValidVars is returned as is.
        /// Otherwise OVERHEAD and PROFIT are dropped when UseOverheadAndProfit is false, and every
        /// remaining name is passed through VarCodeToDisplay.
        /// </summary>
        public List<string> GetFunctionList() {
            var functions = SalesTaxDoc.ValidVars;
            if (_state.CultureCode != "en-GB" && _state.Translator.TranslationActive == false)
                return functions;

            var filteredFuntions = new List<string>();
            foreach (var func in functions) {
                if (!UseOverheadAndProfit && (func == "OVERHEAD" || func == "PROFIT"))
                    continue;

                var translatedFunc = func;
                translatedFunc = this._state.Translator.VarCodeToDisplay(translatedFunc);

                filteredFuntions.Add(translatedFunc);
            }
            return filteredFuntions;
        }

        /// <summary>
        /// Picks one of two type-string sets by TaxMM availability and gives the same strings to
        /// SalesTax.OPChoices and to TaxTypes.
        /// </summary>
        private void SetTaxTypes() {
            string[] taxTypesString;
            if (_state.IsAvailable(AvailableEnum.TaxMM))    // Legacy check must remain in place for compatibility reasons.
                 taxTypesString = SalesTaxDoc.GetTaxMMTypeStrs();
            else
                taxTypesString = SalesTaxDoc.GetTaxOPTypeStrs();

            SalesTax.OPChoices = taxTypesString;
            _taxTypes = new ObservableCollection<string>(taxTypesString);
        }
    }
}
