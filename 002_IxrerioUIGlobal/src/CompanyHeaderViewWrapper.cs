/*
 * Empty window subclass that binds the company header presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class CompanyHeaderViewWrapper : WindowBase<CompanyHeaderPresenter, 
        CompanyHeaderModel>
    {
    }
}
