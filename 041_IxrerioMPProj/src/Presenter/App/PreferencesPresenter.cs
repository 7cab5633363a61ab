/*
 * Wraps a PreferencesModel in the base Presenter and adds no behavior; Initialized does nothing.
 */
using Ixrerio.MP.Proj.Model.App;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.App
{
	public class PreferencesPresenter : Presenter<PreferencesModel>
	{
		public PreferencesPresenter(PreferencesModel model)
			: base(model)
		{
		}

		public override void Initialized()
		{
		}
	}
}
