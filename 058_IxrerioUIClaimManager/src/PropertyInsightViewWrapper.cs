/*
 * Fixes the generic claim manager view's type arguments to the property insight presenter, model
 * and claim manager type, adding no members.
 */
using Ixrerio.MP.ClaimManager;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class PropertyInsightViewWrapper : ClaimManagerView<PropertyInsightPresenter, PropertyInsightModel, ClaimManagerType>
    {
    }
}
