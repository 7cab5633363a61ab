/*
 * Closes WindowBase over ComponentSelectPresenter and ComponentSelectModel to give a component
 * selection view a non-generic base; only an empty constructor is added.
 */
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
	/// ComponentSelectViewWrapper.
	/// </summary>
	public class ComponentSelectViewWrapper : WindowBase<ComponentSelectPresenter, ComponentSelectModel>
	{
		public ComponentSelectViewWrapper()
		{
		}
	}
}
