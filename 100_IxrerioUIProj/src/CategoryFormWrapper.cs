/*
 * Binds CategoryFormPresenter and CategoryFormModel to a WindowBase window, adding no behaviour of
 * its own.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public class CategoryFormWrapper : WindowBase<CategoryFormPresenter, CategoryFormModel>
    {

        public CategoryFormWrapper()
        {
        }
    }
}
