using System;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.Busi;


namespace Ixrerio.MP.Proj.Presenter.Preferences
{
#if false // No caller creates it, and its UserOptionsModel stands nowhere in the tree.
	/// <summary>
	/// Preferences page that exposes the user's scrollbar display option.
	/// </summary>
	public class UserOptionsPresenter : PreferencePagePresenter<UserOptionsModel>
	{
		public UserOptionsPresenter(UserOptionsModel model) : base(model){}

		public Boolean ShowScrollbar
		{
			get { return this._model.ShowScrollbar; }
			// The model is updated first, so listeners read the new value.
			set { this._model.ShowScrollbar = value; OnChange("ShowScrollbar"); }
		}

	}
#endif
}
