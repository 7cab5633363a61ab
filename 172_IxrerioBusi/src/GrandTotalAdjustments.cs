using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using System.Collections.Generic;
using System.Linq;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;
using ProjAmounts = Ixrerio.Busi.ProjAccum.ProjAmounts;
using ProjAmountsIgnore = Ixrerio.Busi.ProjAccum.ProjAmountsIgnore;
using RepairedBy = Ixrerio.Data.RepairedBy;

namespace Ixrerio.Busi
{
    /// <summary>
    /// GrandTotalAdjustments manages the data for the Grand Total Adjustments Setup.
    /// </summary>
    public class GrandTotalAdjustments
    {
        /// <summary>
        /// Lowest accepted adjustment percent. At -100 the adjusted grand total is 0, so anything
        /// lower would give a negative total.
        /// </summary>
        private const double MinPercent = -100.00;
        /// <summary>
        /// Upper limit on comparable estimates. AddComparableEstimate returns false once this many
        /// are held.
        /// </summary>
        public const int MAX_COMPS = 4;

        private readonly EstData _estData;

        /// <summary>
        /// Working copy of the comparable estimates as (Name, Amount) pairs. It is written back to
        /// the estimate only by SaveGTAComparableEstimates.
        /// </summary>
        private readonly List<KeyValuePair<string, double>> _comparableEstimates = new List<KeyValuePair<string, double>>();
        private ProjAmounts _projAmounts;
        private double _gtAmt;
        private double _gtPercent;
        private bool _compsChanged;

        public GrandTotalAdjustments(EstData estData)
        {
            _estData = estData;
            InitializeGrandTotalValues();
        }

        #region Members

        /// <summary>
        /// Labor accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Labor { get; private set; }

        /// <summary>
        /// Material accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Material { get; private set; }

        /// <summary>
        /// Equipment accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Equipment { get; private set; }

        /// <summary>
        /// Other accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Other { get; private set; }

        /// <summary>
        /// Taxes accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Taxes { get; private set; }

        /// <summary>
        /// Taxes accumulated percentage for Grand Total Adjustments.
        /// </summary>
        public double TaxPercent { get; private set; }

        /// <summary>
        /// Other adjustments accumulated total for Grand Total Adjustments.
        /// </summary>
        public double OtherAdjustments { get; private set; }

        /// <summary>
        /// Subtotal accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Subtotal { get; private set; }

        /// <summary>
        /// Adjustment accumulated total for Grand Total Adjustments.
        /// </summary>
        public double Adjustment { get; private set; }

        /// <summary>
        /// Subtotal after adjustment accumulated total for Grand Total Adjustments.
        /// </summary>
        public double SubtotalAfterAdjustment { get; private set; }

        /// <summary>
        /// Deductible for Grand Total Adjustments.
        /// </summary>
        public double Excess { get; private set; }

        /// <summary>
        /// Comparable Estimate average for Grand Total Adjustments.
        /// </summary>
        public double ComparableAverage { get; private set; }

        /// <summary>
        /// Base Grand Total calculated.
        /// </summary>
        public double BaseGrandTotal { get; private set; }

        /// <summary>
        /// Homeowner Grand Total.
        /// </summary>
        public double HomeownerTotal { get; private set; }

        /// <summary>
        /// Contractor Grand Total.
        /// </summary>
        public double ContractorTotal { get; private set; }

        /// <summary>
        /// Are any items set to RepairedBy Homeowner?
        /// </summary>
        public bool AnyRepairedByHomeowner { get; private set; }

        /// <summary>
        /// Are any items set to RepairedBy Contractor?
        /// </summary>
        public bool AnyRepairedByContractor { get; private set; }

        /// <summary>
        /// The Grand Total amount after the adjustment percent has been set.
        /// </summary>
        public double AdjustedGTAmt
        {
            get { return _gtAmt; }
            private set
            {
                // Only a real change recomputes the percent. Setting the same amount keeps
                // whatever percent is already stored.
                if (SysMath.CompareDoubles(_gtAmt, value) != 0)
                {
                    _gtAmt = value;
                    // The percent is relative to BaseGrandTotal and rounded to 4 places. E.g. base
                    // 1000 and amount 1100 give 10. If the base is zero or below, the percent is
                    // 0.
                    _gtPercent = SysMath.CompareDoubles(BaseGrandTotal, 0) > 0 ? SysMath.Round(((_gtAmt / BaseGrandTotal) - 1) * 100, 4) : 0;
                }
            }
        }

        /// <summary>
        /// The Grand Total percent after the adjustment amount has been set.
        /// </summary>
        public double AdjustedGTPercent
        {
            get { return _gtPercent; }
            private set
            {
                // Only a real change recomputes the amount. Setting the same percent keeps the
                // stored amount.
                if (SysMath.CompareDoubles(_gtPercent, value) != 0)
                {
                    _gtPercent = value;
                    // Inverse of the amount setter, rounded to cents. E.g. base 1000 and percent
                    // 10 give 1100.00, and -100 gives 0.
                    _gtAmt = SysMath.CompareDoubles(BaseGrandTotal, 0) > 0 ? SysMath.Round(BaseGrandTotal + ((_gtPercent / 100) * BaseGrandTotal), 2) : 0;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _estData.IsReadOnly() || _estData.IsReadOnlyStatus(); }
        }
        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Gets all the comparable estimates that have been added.
        /// </summary>
        /// <returns>Returns all the comparable estimates (Name, Amount) that have been added.</returns>
        public KeyValuePair<string, double>[] GetComparableEstimates()
        {
            return _comparableEstimates.ToArray();
        }

        /// <summary>
        /// Adds a new comparable estimate.
        /// </summary>
        /// <param name="name">The name of the comparable estimate.</param>
        /// <param name="amount">The amount of the comparable estimate.</param>
        /// <returns>Returns true if the comparable estimate was successfully added.</returns>
        public bool AddComparableEstimate(string name, double amount)
        {
            if (_comparableEstimates.Count >= MAX_COMPS)
            { return false; }

            _comparableEstimates.Add(new KeyValuePair<string, double>(name, amount));
            _compsChanged = true;
            CalcCompAverage();
            return true;
        }

        /// <summary>
        /// Updates the comparable estimate in the given index.
        /// </summary>
        /// <param name="index">The index of the comparable estimate that should be updated.</param>
        /// <param name="name">The name of the comparable estimate.</param>
        /// <param name="amount">The amount of the comparable estimate.</param>
        /// <returns>Returns true if the comparable estimate was successfully updated.</returns>
        public bool UpdateComparableEstimate(int index, string name, double amount)
        {
            if (index >= _comparableEstimates.Count || index < 0)
            { return false; }

            _comparableEstimates[index] = new KeyValuePair<string, double>(name, amount);
            CalcCompAverage();
            _compsChanged = true;
            return true;
        }

        /// <summary>
        /// Removes the comparable estimate at the given index.
        /// </summary>
        /// <param name="index">The index of the comparable estimate that should be removed.</param>
        /// <returns>Returns true if the comparable estimate was successfully removed.</returns>
        public bool RemoveEstimateAt(int index)
        {
            if (index >= _comparableEstimates.Count || index < 0)
            { return false; }

            _comparableEstimates.RemoveAt(index);
            CalcCompAverage();
            _compsChanged = true;
            return true;
        }

        /// <summary>
        /// Sets the Grand Total amount after adjustments have been made.
        /// </summary>
        /// <param name="amount">The value to set the Adjusted Grand Total amount to.</param>
        /// <returns>Returns true if the adjusted Grand Total amount was successfully set.</returns>
        public bool SetAdjustedGrandTotalAmt(double amount)
        {
            // Negative, infinite and NaN amounts are rejected and leave every value unchanged.
            if (SysMath.CompareDoubles(amount, 0) < 0 || double.IsInfinity(amount) || double.IsNaN(amount))
            { return false; }

            AdjustedGTAmt = amount;
            // Adjustment and SubtotalAfterAdjustment depend on the new amount, so they are
            // refreshed right after it.
            ResetAdjustment();
            return true;
        }
        /// <summary>
        /// Sets the total precent amount after adjustments have been made.
        /// </summary>
        /// <param name="percent">The value to set the Adjusted total precent to.</param>
        /// <returns>Returns true if the adjusted total precent was successfully set.</returns>
        public bool SetAdjustedGrandTotalPercent(double percent)
        {
            // Percents below -100, infinities and NaN are rejected.
            if (SysMath.CompareDoubles(percent, MinPercent) < 0 || double.IsInfinity(percent) || double.IsNaN(percent))
            { return false; }

            AdjustedGTPercent = percent;
            ResetAdjustment();
            return true;
        }

        /// <summary>
        /// Re-initilizes the Grand Total value. This will effectively clear any temporary changes.
        /// </summary>
        public void ClearGrandTotalValues()
        {
            InitValues();
        }

        /// <summary>
        /// Saves the grand total value changes.
        /// </summary>
        public void SaveGrandTotalValues()
        {
            if (IsReadOnly)
            { return; }

            // Comparables are written before the adjustment. Both are skipped when IsReadOnly.
            SaveGTAComparableEstimates();
            SaveAdjustment();

            _estData.Changed = true;
        }

        /// <summary>
        /// Saves the Grand total adjustment value changes.
        /// </summary>
        public void SaveAdjustment()
        {
            if (IsReadOnly)
            { return; }

            _estData.EstimateDoc.GTAdjustment.Amount = _gtAmt;
            _estData.EstimateDoc.GTAdjustment.Percent = _gtPercent;
            _estData.EstimateDoc.GTAdjustment.SubtotalAfterAdjustment = SubtotalAfterAdjustment;

            // Keeps the adjustment fee in line with the Adjustment value that was just stored.
            SetAdjustmentFeeInEstimate();

            // The audit value is the adjusted grand total, base plus adjustment, rounded to cents.
            _estData.ProjectAuditTrail(AuditType.GrandTotalAdjustment, string.Empty, SysMath.Round(BaseGrandTotal + Adjustment, 2), Adjustment.ToString("N2"));
            _estData.Changed = true;
        }

        /// <summary>
        /// Saves the GTA CompEstimates values.
        /// </summary>
        public void SaveGTAComparableEstimates()
        {
            // The stored list is replaced only when the working list was edited since the last
            // initialisation.
            if (_compsChanged)
            {
                _estData.EstimateDoc.GTAdjustment.ComparableEstimates.RemoveAll();

                foreach (var compEst in _comparableEstimates)
                {
                    _estData.EstimateDoc.GTAdjustment.ComparableEstimates.Add(new ComparableEstimateDoc
                        {
                            Name = compEst.Key, 
                            Amount = compEst.Value
                        });
                }
            }
        }

        /// <summary>
        /// Calculates the Grand Total for an estimate with all items changed to specific RepairedBy option.
        /// This is how Homeowner and Contractor values are evaluated.
        /// </summary>
        /// <param name="estData">Active estimate.</param>
        /// <param name="isHomeowner">True for setting RepairedBy value to Homeowner, False for Contractor</param>
        /// <returns>Grand Total amount.</returns>
        public static double CalculateGrandTotal([NotNull] EstData estData, bool isHomeowner)
        {
            bool existed = false;
            // Items are reassigned on tempEstData below, not on the estData passed in.
            var tempEstData = ReportUtils.GetTempEstData(estData, ref existed);

            // remove adjustment fee from fees list so it does not contribute to total
            IPermitFeeDoc adjustmentFee;
            if (tempEstData.EstimateDoc.Prm.PermitsAndFees.GetGrandTotalAdjustment(true, out adjustmentFee))
                tempEstData.EstimateDoc.Prm.PermitsAndFees.Items.Remove(adjustmentFee);

            // Every item is moved to one RepairedBy value, so the total shows what the estimate
            // costs if that party repairs everything.
            tempEstData.ChangeItemsToMatchRepairedBy(isHomeowner ? RepairedBy.Homeowner : RepairedBy.Contractor, true);

            ProjAmounts projAmounts = new ProjAmounts(tempEstData, ProjAmountsIgnore.IgnoreNone);
            projAmounts.Accumulate();

            return projAmounts.ReportTots.GrandTotal;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initilizes the Grand Total Values needed for GrandTotalAdjustments.
        /// </summary>
        private void InitializeGrandTotalValues()
        {
            // These parts are left out of the totals that feed the setup figures.
            const ProjAmountsIgnore ProjAmtIgnoreFlags = ProjAmountsIgnore.IgnoreARP | ProjAmountsIgnore.IgnoreMaxPropTax | ProjAmountsIgnore.IgnoreSalesTaxFees | ProjAmountsIgnore.IgnoreOverPriced;
            _projAmounts = new ProjAmounts(_estData, ProjAmtIgnoreFlags);
            _projAmounts.Accumulate();

            InitValues();
        }

        /// <summary>
        /// Initilizes all the values considering the current state of our _projAmounts.
        /// </summary>
        private void InitValues()
        {
            // Reloads the comparables from the estimate, which throws away any unsaved edits.
            InitComparables();

            Labor = SysMath.Round(_projAmounts.ReportTots.LaborNoFeesNoPwi, 2);
            Material = SysMath.Round(_projAmounts.ReportTots.MaterialNoFeesNoPwi, 2);
            Equipment = SysMath.Round(_projAmounts.ReportTots.EquipmentNoFeesNoPwi, 2);
            Other = SysMath.Round(_projAmounts.ReportTots.SoftCostsNoFeesNoPwi, 2);
            Taxes = SysMath.Round(_projAmounts.ReportTots.GetSalesTaxNoPwiAmountTotalByFilter("ATN"), 2);
            TaxPercent = GetTaxPercentage();

            Subtotal = SysMath.Round(Labor + Material + Equipment + Other + Taxes, 2);
            // Excess must be set before CalcCompAverage at the end, because the average subtracts
            // it.
            Excess = SysMath.Round(_projAmounts.ReportTots.DeductAdjustedTotal, 2);

            double grandTotal = SysMath.Round(_projAmounts.ReportTots.GrandTotal, 2);
            Adjustment = _estData.EstimateDoc.Prm.PermitsAndFees.GetAdjustmentDoc()?.Amount ?? 0.0;
            // The existing adjustment fee is taken out to get the base. E.g. grand total 1100 with
            // a 100 fee gives base 1000.
            BaseGrandTotal = SysMath.Round(grandTotal - Adjustment, 2);
            SubtotalAfterAdjustment = SysMath.Round(Subtotal + Adjustment, 2);
            OtherAdjustments = SysMath.Round(BaseGrandTotal - Subtotal, 2);
            // Must run after BaseGrandTotal is set, because the setter computes the percent from
            // it. Starting from the full grand total means the saved adjustment carries over.
            AdjustedGTAmt = grandTotal;

            HomeownerTotal = SysMath.Round(CalculateGrandTotal(_estData, true), 2);
            ContractorTotal = SysMath.Round(CalculateGrandTotal(_estData, false), 2);

            // With no summary items, both flags are false.
            AnyRepairedByHomeowner = _estData.EstimateDoc.EmbeddedPL.SumItems.Items.Any(sumItem => sumItem.IsHomeowner);
            AnyRepairedByContractor = _estData.EstimateDoc.EmbeddedPL.SumItems.Items.Any(sumItem => !sumItem.IsHomeowner);

            CalcCompAverage();
        }

        /// <summary>
        /// Initilizes the various comparable estimates.
        /// </summary>
        private void InitComparables()
        {
            _comparableEstimates.Clear();

            foreach (ComparableEstimateDoc comparableEst in _estData.EstimateDoc.GTAdjustment.ComparableEstimates)
            {
                _comparableEstimates.Add(new KeyValuePair<string, double>(comparableEst.Name, comparableEst.Amount));
            }
        }

        /// <summary>
        /// Calculates the comparable estimate average.
        /// </summary>
        private void CalcCompAverage()
        {
            // Zero amounts count as empty slots and are left out of the average.
            var positiveCompEstimates = _comparableEstimates.Where(compEst => !SysMath.IsZero(compEst.Value)).ToList();

            if (positiveCompEstimates.Count > 0)
            {
                var totalSum = positiveCompEstimates.Sum(compEst => compEst.Value);
                // The average is reduced by the deductible. E.g. comps 1200, 0 and 1000 with
                // Excess 500 give (2200 / 2) - 500 = 600.
                ComparableAverage = (totalSum / positiveCompEstimates.Count) - Excess;
            }
            else
            {
                ComparableAverage = 0;
            }
        }

        /// <summary>
        /// Resets our Adjustment value.
        /// </summary>
        private void ResetAdjustment()
        {
            // Not rounded here. The value can carry fractions of a cent from the amount or percent
            // setters.
            Adjustment = AdjustedGTAmt - BaseGrandTotal;
            SubtotalAfterAdjustment = SysMath.Round(Subtotal + Adjustment, 2);
        }

        /// <summary>
        /// Gets our tax percentage.
        /// </summary>
        /// <returns>Tax percentage.</returns>
        private double GetTaxPercentage()
        {
            double taxPer = 0;

            foreach (var item in _estData.EstimateDoc.Prm.SalesTaxes.Items)
            {
             // Rates are added together as stored, then rounded to 2 places.
             taxPer += item.Rate;
            }
            return SysMath.Round(taxPer, 2);
        }

        /// <summary>
        /// Set the adjustment fee parameters in the estimate
        /// </summary>
        private void SetAdjustmentFeeInEstimate()
        {
            // A zero adjustment means no fee should exist. A non-zero one creates or updates the
            // fee.
            var adjustmentChanged = SysMath.CompareDoubles(Adjustment, 0) != 0;

            IPermitFeeDoc feeDoc;
            if (_estData.EstimateDoc.Prm.PermitsAndFees.GetGrandTotalAdjustment(true, out feeDoc))
            {
                if (adjustmentChanged)
                {
                    SetFeeParams(feeDoc);
                }
                else
                {
                    // An existing adjustment fee is dropped when the adjustment returns to zero.
                    _estData.EstimateDoc.Prm.PermitsAndFees.Items.Remove(feeDoc);
                }
            }
            else
            {
                if (adjustmentChanged)
                {
                    feeDoc = _estData.EstimateDoc.Prm.PermitsAndFees.CreateItem();
                    SetFeeParams(feeDoc);
                    // A new adjustment fee goes first in the fee list.
                    _estData.EstimateDoc.Prm.PermitsAndFees.Items.Insert(0, feeDoc); // insert at the beginning as requested..
                }
            }
        }

        /// <summary>
        /// Set the fee parameters depending on whether adjustment is 0 or adjusted
        /// </summary>
        /// <param name="feeDoc">fee Document</param>
        private void SetFeeParams(IPermitFeeDoc feeDoc)
        {
            feeDoc.Description = "Adjustment";
            // The fee is fixed, untaxed, has no add-ons and is read-only, so its amount matches
            // Adjustment exactly.
            feeDoc.ReadOnly = true;
            feeDoc.CalculationType = PermitFeeCalcType.Flat;
            feeDoc.TaxAsType = PermitFeeTaxAsType.None;
            feeDoc.ApplyAddons = false;

            // The fee is tied to the first coverage. With no coverages, KnownCoverageID is left as
            // it is.
            var coverage = _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.Items.FirstOrDefault();

            if (coverage != null)
            {
                feeDoc.KnownCoverageID = coverage.ID;
            }

            feeDoc.Amount = Adjustment;
        }

        #endregion

        #endregion
    }
}
