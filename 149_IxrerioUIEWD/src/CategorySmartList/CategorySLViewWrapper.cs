/*
 * Window base for the category smart-list view that binds CategorySLPresenter and CategorySLModel
 * through WindowBase.
 */
using System.Windows;

using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Core.UI;
namespace Ixrerio.UI.EWD.CategorySmartList
{
    public class CategorySLViewWrapper:
       WindowBase<CategorySLPresenter, CategorySLModel>
    {
        #region Constructor
        public CategorySLViewWrapper()
        { 
        }

        #endregion Constructor
    }
}
