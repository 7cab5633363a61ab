/*
 * Gives CategoryForm its base class by closing WindowBase over CategoryFormPresenter and
 * CategoryFormModel; the class adds no members beyond an empty constructor.
 */
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
	#region Usings


	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;
	using Core.UI;
	using Ixrerio.MP.Proj.Presenter;
	using Ixrerio.MP.Proj.Model;

	#endregion

	/// <summary>
	/// Summary description for CategoryFormWrapper.
	/// </summary>
	public class CategoryFormWrapper : WindowBase<CategoryFormPresenter, CategoryFormModel>
	{
		public CategoryFormWrapper()
		{
		}
	}
}
