using System;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {

	/// <summary>
	/// Provides a generic wrapper of delgates within IRelayCommandBase interface that can map to a corresponding view.
	/// This command will allow you to control the enable/disable within your view model.
	/// </summary>
	public class RelayCommand : RelayCommandBase {
		/// <summary>
		/// Shared instance, so disabling it affects every binding that uses it.
		/// </summary>
		public static readonly RelayCommand DoNothingCommand = new RelayCommand(() => {});
		private readonly Action _handler;

		/// <summary>
		/// Creates a relay command with an action
		/// </summary>
		/// <param name="handler"> the action to invoke </param>
		public RelayCommand([CanBeNull] Action handler) {
			// A null handler leaves the command disabled, so bound controls stay inert.
			_handler = handler;
			if (_handler != null) {
				// Sets the field directly, so no CanExecuteChanged or PropertyChanged is raised
				// from the constructor.
				_isEnabled = true;
			}
		}

		/// <summary>
		/// inherited from command, this function will execute the action
		/// </summary>
		/// <param name="parameter">unused argument</param>
		public override void Execute(object parameter) {
			// Ignores the parameter; it throws if the command is executed with a null handler
			// despite CanExecute.
			_handler();
		}
	}
}
