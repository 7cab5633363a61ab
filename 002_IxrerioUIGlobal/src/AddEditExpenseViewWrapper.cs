/*
 * Empty window subclass that binds the expense presenter and model types together.
 */
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class AddEditExpenseViewWrapper : WindowBase<AddEditExpensePresenter, AddEditExpenseModel>
    {
    }
}
