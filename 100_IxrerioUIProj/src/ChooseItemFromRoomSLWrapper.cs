/*
 * Closes WindowBase over ChooseItemFromRoomSLPresenter and ChooseItemFromRoomSLModel to form the
 * base of ChooseItemFromRoomSLView, with nothing added.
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
	/// Window base for ChooseItemFromRoomSLView.
	/// </summary>
	public class ChooseItemFromRoomSLWrapper :
		WindowBase<ChooseItemFromRoomSLPresenter, ChooseItemFromRoomSLModel>
	{
		public ChooseItemFromRoomSLWrapper()
		{
		}
	}
}
