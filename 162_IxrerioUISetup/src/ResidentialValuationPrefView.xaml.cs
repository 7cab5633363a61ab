/*
 * Binds the residential valuation preferences screen to its presenter by making the presenter the
 * data context and then calling its Initialized method.
 */
namespace Ixrerio.UI.Setup
{
    using Core.UI;
    using Core.Sys;
    using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;
    using Ixrerio.MP.Proj.Model.Preferences.Valuation;

    /// <summary>
    ///     ResidentialValuationPrefView provides an interface for setting residential valuation preferences.
    /// </summary>
    public partial class ResidentialValuationPrefView : ControlBase, IViewControl<ResidentialValuationPrefPresenter, ResidentialValuationPrefModel>
    {
        #region Constructor
        public ResidentialValuationPrefView()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        public void Initialize(ResidentialValuationPrefPresenter presenter)
        {
            DataContext = presenter;
            // No null check comes before this call, so a null presenter raises
            // NullReferenceException here, after DataContext has already been set to null.
            presenter.Initialized();
        }
        #endregion
    }
}
