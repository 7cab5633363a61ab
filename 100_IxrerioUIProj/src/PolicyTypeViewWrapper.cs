/*
 * Abstract, non-generic window base that fixes WindowBase to the policy-type dialog presenter and
 * its model, for views to derive from.
 */
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public abstract class PolicyTypeViewWrapper : WindowBase<PolicyTypePresenterDialog, PolicyTypeModel>
    {
        protected PolicyTypeViewWrapper()
        {
        }
    }
}
