/*
 * Presents a manufactured home valuation preferences model through the shared valuation base
 * class, adding no properties, events or dialogs of its own.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
    using static Core.Data.PreferenceChanges;
    using Model.Preferences.Valuation;

    public class ManufacturedHomeValuationPrefPresenter : ValuationPresenterBase<ManufacturedHomeValuationPrefModel, ManufacturedHomeValuationChangeFlags>
    {
        public ManufacturedHomeValuationPrefPresenter(ManufacturedHomeValuationPrefModel model)
            : base(model)
        {
        }
    }
}
