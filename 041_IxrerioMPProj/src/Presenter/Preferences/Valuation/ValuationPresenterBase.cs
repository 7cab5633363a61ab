using System.ComponentModel;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Valuation;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
    /// <summary>
    /// Presenter to Specify Depreciation Options on the Preferences Screen
    /// </summary>
    public abstract class ValuationPresenterBase<M,C> : PreferencePagePresenter<M> where M : ValuationModelBase<C> where C : class
    {
        /// <summary>
        /// Backing field for EnableInputControls; it starts true to match the DefaultValue
        /// attribute.
        /// </summary>
        private bool _enableInputControls = true;

        #region Constructor
        /// <summary>
        /// C is the model's type parameter and is constrained only to reference types here.
        /// </summary>
        protected ValuationPresenterBase(M model) : base(model)
        { }
        #endregion

        #region Public Bindings

        /// <summary>
        /// Maximum Percent of Depreciation
        /// </summary>
        public double MaxDepreciationPctMaximum { get { return _model.MaxDepreciationPctMaximum; } }

        /// <summary>
        /// Has This Screen Been Locked by Jobs that have been Posted in Valuation
        /// </summary>
        public bool Enabled { get { return !_model.IsReadOnly; } }

        /// <summary>
        /// Determines if the Text Boxes Are Enabled
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                return _enableInputControls;
            }
            // No change notification is raised, so this must be set before the view binds.
            set
            {
                _enableInputControls = value;
            }
        }

        /// <summary>
        /// Use ACV?
        /// </summary>
        public bool UseACV
        {
            get { return _model.UseACV; }
            // The setters in this class write to the model without raising change notifications;
            // any dependent controls must be refreshed by the model or the view.
            set
            {
                _model.UseACV = value;
            }
        }

        /// <summary>
        /// Use Percent? Or Use Value?
        /// </summary>
        public bool IncludePercent
        {
            get { return _model.IncludePercent; }
            set
            {
                _model.IncludePercent = value;
            }
        }

        /// <summary>
        /// Used for Percents.
        /// </summary>
        public double PercentMaximumValue
        {
            get { return _model.PercentMaximumValue; }
            set
            {
                _model.PercentMaximumValue = value;
            }
        }

        /// <summary>
        /// Pass-through with no notification, like the other setters in this class.
        /// </summary>
        public DepreciationDefinedBy DeprecDefinedBy
        {
            get { return _model.DeprecDefinedBy; }
            set { _model.DeprecDefinedBy = value; }
        }

        public DepreciationType TypeOfDeprecation
        {
            get { return _model.TypeOfDeprecation; }
            set { _model.TypeOfDeprecation = value; }
        }

        #endregion
    }
}
