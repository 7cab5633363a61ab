/*
 * Gives WindowBase fixed save-options presenter and model types for the XAML window to derive
 * from.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    public class EstimateSaveOptionsWrapper :
        Core.UI.WindowBase<Ixrerio.MP.EWD.Presenter.EstimateSaveOptionsPresenter, EstimateSaveOptionsModel>
    {
        public EstimateSaveOptionsWrapper() { }
    }
}
