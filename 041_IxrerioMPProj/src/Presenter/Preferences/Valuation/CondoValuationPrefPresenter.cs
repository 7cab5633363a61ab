/*
 * Presents the condominium valuation preferences model as a set of boolean properties for a view
 * to bind. Every property reads from and writes directly to _model, the model passed to the
 * constructor. No setter calls OnChange or enforces any rule between flags. Unlike the
 * agricultural and commercial presenters, it declares no events and opens no schedule dialogs.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
    using static Core.Data.PreferenceChanges;
    using Model.Preferences.Valuation;

    /// <summary>
    /// The type arguments bind this presenter to the condo model and the condo change-flag type
    /// from PreferenceChanges.
    /// </summary>
    public class CondoValuationPrefPresenter : ValuationPresenterBase<CondoValuationPrefModel, CondoValuationChangeFlags>
    {
        public CondoValuationPrefPresenter(CondoValuationPrefModel model)
            : base(model)
        {
        }

        #region Event Delegate(s)/Methods

        /// <summary>
        /// Changing UseDefaults only stores the flag, and the presenter does not set or clear any
        /// of the Include* flags in response.
        /// </summary>
        public bool UseDefaults
        {
            get { return _model.UseDefaults; }
            set { _model.UseDefaults = value; }
        }

        /// <summary>
        /// Each Include* property from here down maps one to one onto the model property of the
        /// same name, with no validation added.
        /// </summary>
        public bool IncludeExteriorDoors
        {
            get { return _model.IncludeExteriorDoors; }
            set { _model.IncludeExteriorDoors = value; }
        }

        public bool IncludeWindows
        {
            get { return _model.IncludeWindows; }
            set { _model.IncludeWindows = value; }
        }

        public bool IncludeIntWallMaterials
        {
            get { return _model.IncludeIntWallMaterials; }
            set { _model.IncludeIntWallMaterials = value; }
        }

        public bool IncludeLightFixtures
        {
            get { return _model.IncludeLightFixtures; }
            set { _model.IncludeLightFixtures = value; }
        }

        public bool IncludeDoorsAndMolding
        {
            get { return _model.IncludeDoorsAndMolding; }
            set { _model.IncludeDoorsAndMolding = value; }
        }

        public bool IncludeAppliances
        {
            get { return _model.IncludeAppliances; }
            set { _model.IncludeAppliances = value; }
        }

        public bool IncludeCabinetsAndCountertops
        {
            get { return _model.IncludeCabinetsAndCountertops; }
            set { _model.IncludeCabinetsAndCountertops = value; }
        }

        public bool IncludePlumbingFixtures
        {
            get { return _model.IncludePlumbingFixtures; }
            set { _model.IncludePlumbingFixtures = value; }
        }

        /// <summary>
        /// The garage and patio-deck interior finish flags are stored independently, so enabling
        /// one has no effect on the other.
        /// </summary>
        public bool IncludeInteriorFinishGarages
        {
            get { return _model.IncludeInteriorFinishGarages; }
            set { _model.IncludeInteriorFinishGarages = value; }
        }

        public bool IncludeInteriorFinishPatioDeck
        {
            get { return _model.IncludeInteriorFinishPatioDeck; }
            set { _model.IncludeInteriorFinishPatioDeck = value; }
        }

        /// <summary>
        /// The three rough-in flags (electrical, plumbing and HVAC) are separate model values, and
        /// none of them implies another.
        /// </summary>
        public bool IncludeElectricalRough
        {
            get { return _model.IncludeElectricalRough; }
            set { _model.IncludeElectricalRough = value; }
        }

        public bool IncludePlumbingRough
        {
            get { return _model.IncludePlumbingRough; }
            set { _model.IncludePlumbingRough = value; }
        }

        public bool IncludeHVACRough
        {
            get { return _model.IncludeHVACRough; }
            set { _model.IncludeHVACRough = value; }
        }

        /// <summary>
        /// The presenter only stores this flag and does not check feature values itself.
        /// </summary>
        public bool AllowNegativeUserDefinedFeatures
        {
            get { return _model.AllowNegativeUserDefinedFeatures; }
            set { _model.AllowNegativeUserDefinedFeatures = value; }
        }

        #endregion
    }
}
