/*
 * Dialog presenter for an AddProfileDlgModel: it forwards the model's property changes through
 * OnChange and creates relay commands that bind OK and Cancel to OnOkCommand and OnCancelCommand.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
	public class AddProfileDlgPresenter : PresenterDialog<AddProfileDlgModel>
	{
		public AddProfileDlgPresenter([NotNull] AddProfileDlgModel model)
			: base(model)
		{
			_model.PropertyChanged += OnChange;
			InitializeCommands();
		}

		/// <summary>
		/// Delegates to the overload with testEvents set to true.
		/// </summary>
		public override void Initialized()
		{
			Initialized(true);
		}

		public void Initialized(bool testEvents)
		{
		}

		private void InitializeCommands()
		{
			OkCommand = new RelayCommand(OnOkCommand);
			CancelCommand = new RelayCommand(OnCancelCommand);
		}

		[NotNull]
		public RelayCommandBase FeatureCommand { get; set; }

		public void OnFeatureCommand()
		{
		}

		[NotNull]
		public RelayCommandBase OkCommand { get; set; }

		public void OnOkCommand()
		{
		}

		[NotNull]
		public RelayCommandBase CancelCommand { get; private set; }

		public void OnCancelCommand()
		{
		}
	}
}
