/*
 * Closes WindowBase over ComponentDialogPresenter and ComponentDialogModel to form the base of
 * ComponentDialogView, with nothing added.
 */
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
	#region Usings
	using Core.UI;
	using Ixrerio.MP.Proj.Presenter;
	using Ixrerio.MP.Proj.Model;
	#endregion

	/// <summary>
	/// Window base for ComponentDialogView.
	/// </summary>
	public class ComponentDialogViewWrapper : WindowBase<ComponentDialogPresenter, ComponentDialogModel>
	{
		public ComponentDialogViewWrapper()
		{
		}
	}
}
