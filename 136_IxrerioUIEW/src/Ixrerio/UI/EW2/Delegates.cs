/*
 * Delegate types for callbacks that carry a navigation target, a required field or two bool flags;
 * two take no arguments and return a bool to the invoker.
 */
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EW2
{
    public delegate void GroupTotalDelegate();

    public delegate void NavigateDelegate( EWDestination dest );

    public delegate void NavigateReqDelegate( RequiredField field );

    public delegate void SetNavErrIconDelegate( bool adm, bool prm );

    public delegate bool StateChanged();

    public delegate bool PostalChangedDelegate();
}
