using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Core.Sys.Windows {
	/// <summary>
	/// The base of our RelayCommand that implements the ICommand interface
	/// </summary>
	public abstract class RelayCommandBase : ICommand, INotifyPropertyChanged {

		/// <summary>
		/// Derived classes may set this field directly, skipping both notifications raised by
		/// IsEnabled.
		/// </summary>
		protected internal bool _isEnabled;

		#region ICommand Members

		/// <summary>
		/// The main execute function that executes the commands action
		/// </summary>
		/// <param name="parameter">the optional parameter you wish to include with this command</param>
		public abstract void Execute(object parameter);

		public event EventHandler CanExecuteChanged;

		public bool IsEnabled {
			get { return _isEnabled; }
			set {
				// Notifications fire only on a real change; setting the same value twice raises
				// nothing.
				if (value != _isEnabled) {
					_isEnabled = value;
					// CanExecuteChanged is raised before PropertyChanged, so command sources
					// re-query first.
					InvalidateCanExecute();
					OnChange("IsEnabled");
				}
			}
		}

		/// <summary>
		/// Determines if this command can execute
		/// </summary>
		/// <param name="parameter">the optional parameter associated with this command</param>
		/// <returns></returns>
		public virtual bool CanExecute(object parameter) {
			// The parameter is ignored; enablement depends only on IsEnabled.
			return IsEnabled;
		}

		/// <summary>
		/// Invalidates the command and causes it to call CanExecute again
		/// </summary>
		public void InvalidateCanExecute() {
			SysEventHandler.RunEvent(CanExecuteChanged, this, EventArgs.Empty);
		}

		/// <summary>
		/// We store control so we can retrieve and invalidate commands after they are executed (sometimes needed when reiterating through lists of RelayCommands)
		/// </summary>
		public Control Control {
			get;
			set;
		}
		#endregion

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnChange(string propName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}

		#endregion
	}
}
