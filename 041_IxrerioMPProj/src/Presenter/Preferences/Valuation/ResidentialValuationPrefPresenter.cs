/*
 * Exposes the residential valuation preferences model to a view as pass-through properties. The
 * architect fee base is the exception: UseFlatDollarAmount and UsePercentageRate are two views of
 * one choice. Both setters go through ChangeArchitectFeeBase, which writes both model flags and
 * notifies both names, so setting either one always updates the other. UseArchitectFees also
 * notifies on change, and the remaining setters write the model without calling OnChange.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
    using static Core.Data.PreferenceChanges;
    using Model.Preferences.Valuation;

    public class ResidentialValuationPrefPresenter : ValuationPresenterBase<ResidentialValuationPrefModel, ResidentialValuationChangeFlags>
    {
        public ResidentialValuationPrefPresenter(ResidentialValuationPrefModel model)
            : base(model)
        {
        }

        public bool UseArchitectFees
        {
            get { return _model.UseArchitectFees; }
            // The flag is written to the model before OnChange is called with the property name.
            set { _model.UseArchitectFees = value; OnChange("UseArchitectFees"); }
        }

        /// <summary>
        /// Setting this true selects the flat amount and clears UsePercentageRate, and setting it
        /// false selects the percentage rate instead.
        /// </summary>
        public bool UseFlatDollarAmount
        {
            get { return _model.UseFlatDollarAmount; }
            set { ChangeArchitectFeeBase(value); }
        }

        /// <summary>
        /// The amount is stored whichever fee base is selected, and switching the base does not
        /// clear it.
        /// </summary>
        public double FlatDollarAmount
        {
            get { return _model.FlatDollarAmount; }
            set { _model.FlatDollarAmount = value; }
        }

        public bool UsePercentageRate
        {
            get { return _model.UsePercentageRate; }
            // The value is negated on the way in: setting true calls
            // ChangeArchitectFeeBase(false), which leaves UseFlatDollarAmount false and
            // UsePercentageRate true, while setting false selects the flat amount.
            set { ChangeArchitectFeeBase(!value); }
        }

        /// <summary>
        /// Like FlatDollarAmount, the rate is kept even while the flat amount is the selected base.
        /// </summary>
        public double PercentageRate
        {
            get { return _model.PercentageRate; }
            set { _model.PercentageRate = value; }
        }

        public bool IncludeOandP
        {
            get { return _model.IncludeOandP; }
            set { _model.IncludeOandP = value; }
        }

        public bool IncludePermits
        {
            get { return _model.IncludePermits; }
            set { _model.IncludePermits = value; }
        }

        public bool IncludeAdditionalFeatures
        {
            get { return _model.IncludeAdditionalFeatures; }
            set { _model.IncludeAdditionalFeatures = value; }
        }

        public bool UseOldHomeAssumptions
        {
            get { return _model.UseOldHomeAssumptions; }
            set { _model.UseOldHomeAssumptions = value; }
        }

        public bool AllowNegativeUserDefinedFeatures
        {
            get { return _model.AllowNegativeUserDefinedFeatures; }
            set { _model.AllowNegativeUserDefinedFeatures = value; }
        }

        public bool AllowUserDefinedOverallQuality
        {
            get { return _model.AllowUserDefinedOverallQuality; }
            set { _model.AllowUserDefinedOverallQuality = value; }
        }

        public bool IncludeFoundationValue
        {
            get { return _model.IncludeFoundationValue; }
            set { _model.IncludeFoundationValue = value; }
        }

        public bool IncludeFootingsValue
        {
            get { return _model.IncludeFootingsValue; }
            set { _model.IncludeFootingsValue = value; }
        }

        public bool IncludeDebrisRemovalValue
        {
            get { return _model.IncludeDebrisRemovalValue; }
            set { _model.IncludeDebrisRemovalValue = value; }
        }

        public bool UseDefaults
        {
            get { return _model.UseDefaults; }
            set { _model.UseDefaults = value; }
        }

        /// <summary>
        /// Like the other plain flags, this is only stored on the model, with no change
        /// notification.
        /// </summary>
        public bool HideMultiplexAlert
        {
            get { return _model.HideMultiplexAlert; }
            set { _model.HideMultiplexAlert = value; }
        }

        #region Helper Methods

        /// <summary>
        /// Keeps the two fee-base flags mutually exclusive, so exactly one of UseFlatDollarAmount
        /// and UsePercentageRate is true after each call.
        /// </summary>
        private void ChangeArchitectFeeBase(bool isFlatDollarAmount)
        {
            _model.UseFlatDollarAmount = isFlatDollarAmount;
            _model.UsePercentageRate = !isFlatDollarAmount;
            // Both names are passed to OnChange because both model flags change on every call,
            // whichever setter started it.
            OnChange("UseFlatDollarAmount");
            OnChange("UsePercentageRate");
        }

        #endregion
    }
}
