/*
 * A non-generic subclass that fixes WindowBase's type arguments, so XAML can name it as the base
 * class.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    public class LaborBurdensViewWindow : WindowBase<LaborBurdensPresenter, LaborBurdensModel>
    {
    }
}
