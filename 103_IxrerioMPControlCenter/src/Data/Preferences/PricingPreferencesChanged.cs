/*
 * Records which pricing preferences have been edited, one bool flag per setting, each false until
 * something sets it. Additional charges are tracked in a nested AdditionalChargesChangeFlags
 * object, and AdditionalChargesChanged reads and writes that object instead of a field of its own,
 * so its value follows whatever the child reports.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences
{
    public class PricingPreferencesChanged : ChangeFlagsBase<PricingPreferencesChanged>
    {
        /// <summary>
        /// Created in the constructor and readonly, so AdditionalChargesChanged never meets a null
        /// child; internal, so code in the same assembly can set single additional-charge flags
        /// directly.
        /// </summary>
        internal readonly AdditionalChargesChangeFlags _additionalChargesChangeFlags;

        public bool DefaultActivityChanged { get; set; }
        public bool HasDefaultPriceListChanged { get; set; }
        public bool PriceListChanged { get; set; }
        public bool PriceListFilterChanged { get; set; }
        public bool TaxJurisdictionChanged { get; set; }
        public bool DepreciateRecoverChanged { get; set; }
        public bool DepreciateByChanged { get; set; }
        public bool CumulativeOpChanged { get; set; }
        public bool OverheadPercentChanged { get; set; }
        public bool ProfitPercentChanged { get; set; }
        public bool PaymentTrackerGroupByContentsCategoryChanged { get; set; }
        public bool PaymentTrackerGroupByOtherStructuresCategoryChanged { get; set; }
        public bool PaymentTrackerGroupByStructuralCategoryChanged { get; set; }
        public bool ApplyLaborMinimumsChanged { get; set; }
        public bool DistributeMarketConditionsChanged { get; set; }
        public bool IncludeAdvancePaymentsChanged { get; set; }
        public bool PromptPayAcvOnCompleteChanged { get; set; }
        public bool SelectedLaborEfficiencyChanged { get; set; }

        public bool AdditionalChargesChanged
        {
            get { return _additionalChargesChangeFlags.AnyChanged(); }
            // Setting true marks only the child's PermitFeesChanged flag; setting false calls the
            // child's ResetFlags, so flags set directly on the child are cleared as well.
            set
            {
                if (value)
                {
                    _additionalChargesChangeFlags.PermitFeesChanged = true;
                }
                else
                {
                    _additionalChargesChangeFlags.ResetFlags();
                }
            }
        }

        public bool XCOriginalItemDescriptionOnNewLineChanged { get; set; }

        public PricingPreferencesChanged()
        {
            _additionalChargesChangeFlags = new AdditionalChargesChangeFlags();
        }
    }

}
