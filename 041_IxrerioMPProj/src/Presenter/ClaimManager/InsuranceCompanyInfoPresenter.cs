/*
 * Read-only dialog presenter that passes an insurance company's name, street, city-state-zip line
 * and attention field straight through from its model, and closes the window on OK without setting
 * any result.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model.ClaimManager;

namespace Ixrerio.MP.Proj.Presenter.ClaimManager
{
    public class InsuranceCompanyInfoPresenter : PresenterDialog<InsuranceCompanyInfoModel>
    {
        public InsuranceCompanyInfoPresenter([NotNull]InsuranceCompanyInfoModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        public string Name { get { return _model.Name; } }
        public string Street { get { return _model.Street; } }
        public string CityStateZip { get { return _model.CityStateZip; } }
        public string Attention { get { return _model.Attention; } }

        public void DoOkClick()
        {
            CloseWindow();
        }
    }
}
