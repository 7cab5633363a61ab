/*
 * Non-generic window class that fixes WindowBase to CatSLPresenter and PLCatModel, so the category
 * smart-list view can derive from it.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using Core.UI;

	using Ixrerio.MP.GlobalChanges.Presenter;
	using Ixrerio.MP.Proj.Model.CategorySL;


	public class CategorySmartListWrapper : WindowBase<CatSLPresenter, PLCatModel>
	{
		public CategorySmartListWrapper()
			: base() {
		}
	}
}
