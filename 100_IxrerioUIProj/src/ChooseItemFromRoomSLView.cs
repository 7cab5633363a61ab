/*
 * Hosts a smart list in a window and connects it to the list presenter that
 * ChooseItemFromRoomSLPresenter exposes.
 */
#region Using directives

using System;
using Ixrerio.MP.Proj.Presenter;

#endregion

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for ChooseItemFromRoomSLView.xaml
	/// </summary>
	public partial class ChooseItemFromRoomSLView : ChooseItemFromRoomSLWrapper
	{
		public ChooseItemFromRoomSLView()
		{
			this.InitializeComponent();
		}

		protected override void OnInitialize(ChooseItemFromRoomSLPresenter presenter)
		{
			// A null presenter throws before the list is touched.
			if (null == presenter) throw new ArgumentNullException("presenter");

			this._smartList.Initialize(presenter.SLPresenter);
		}
	}
}
