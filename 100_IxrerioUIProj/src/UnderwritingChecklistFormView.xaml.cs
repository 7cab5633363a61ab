/*
 * Shows an underwriting checklist form bound to its presenter. The presenter's WaitingOnData flag
 * is true from initialization until the checklist invokes the callback passed to InitForm, which
 * clears it.
 */
using System;
using System.Windows;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
	public class UnderwritingChecklistFormViewWrapper : Core.UI.WindowBase<UnderwritingChecklistFormPresenter, UnderwritingChecklistFormModel>
	{
	}

	/// <summary>
	/// Interaction logic for UnderwritingChecklistFormView.xaml
	/// </summary>
	public partial class UnderwritingChecklistFormView
	{
		#region Constructor
		public UnderwritingChecklistFormView()
		{
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace(this);
		}

		#endregion Constructor

		protected override void OnInitialize(UnderwritingChecklistFormPresenter presenter)
		{
			DataContext = presenter;
			// The flag is raised before InitForm starts and cleared only by its callback, so it
			// stays true until the checklist invokes that callback.
			presenter.WaitingOnData = true;
			this._checkList.Initialize(_presenter.UnderwritingChecklistPresenter);
			this._checkList.InitForm(() =>
			{
				presenter.WaitingOnData = false;
			});
			base.OnInitialize(presenter);
		}
    }
}
