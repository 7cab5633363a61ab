/*
 * Closes WindowBase over ConfirmationDialogPresenter and ConfirmationDialogModel as a non-generic
 * base for ConfirmationDialogView.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public class ConfirmationDialogViewWrapper : WindowBase<ConfirmationDialogPresenter, ConfirmationDialogModel>
    {
        public ConfirmationDialogViewWrapper()
        {
        }
    }
}
