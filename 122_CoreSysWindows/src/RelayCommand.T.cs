using System;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {
	/// <summary>
	/// Provides a generic wrapper of delgates within IRelayCommandBase interface that can map to a corresponding view.
	/// This command will allow you to control the enable/disable within your view model.
	/// </summary>
	/// <typeparam name="T">The object type passed into the Execute method, nullable to support reference or value types</typeparam>
	public class RelayCommand<T> : RelayCommandBase {
		private Action<T> _handler;

		/// <summary>
		/// Creates a relay command with an action
		/// </summary>
		/// <param name="handler">The action to take with this command</param>
		public RelayCommand([CanBeNull] Action<T> handler) {
			_handler = handler;
			if (_handler != null) {
				// Goes through the property, so notifications run, though no listener can exist
				// during construction yet.
				IsEnabled = true;
			}
		}

		/// <summary>
		/// inherited from command, this function will execute the action
		/// </summary>
		/// <param name="parameter">Type casted as defined in constructor</param>
		public override void Execute(object parameter) {
			// A null parameter cast to a value type T throws NullReferenceException; a wrong type
			// throws InvalidCastException.
			SysAction.RunAction(_handler, (T)parameter);
		}
	}
}
