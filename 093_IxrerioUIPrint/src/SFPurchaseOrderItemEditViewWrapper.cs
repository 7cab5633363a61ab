/*
 * Gives SFPurchaseOrderItemEditView a member-less non-generic base, from which it inherits the
 * OnInitialize and _presenter it uses.
 */
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    public class SFPurchaseOrderItemEditViewWrapper : WindowBase<SFPurchaseOrderItemEditPresenter, SFPurchaseOrderItemEditModel>
    {
        #region Constructors
        #endregion
    }
}
