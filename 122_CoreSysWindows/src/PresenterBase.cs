using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {
	/// <summary>
	/// Base presenter that handles the INotifyPropertyChanged implementation.
	/// </summary>
	public abstract class PresenterBase : DataErrorInfoBase, IPresenter, INotifyPropertyChangedHandler, INotifyPropertyChanged {
		/// <summary>
		/// Delegate for the EventRunValidation
		/// </summary>
		/// <returns>True if validation is successful</returns>
		public delegate bool ValidationAction();

		/// <summary>
		/// EventRunValidation will run before any crud events and allow you to return true if you wish to allow the crud events to occur
		/// and false if you do not wish the crud operations
		/// </summary>
		public ValidationAction EventRunValidation;

		public event ShowMessageDelegate ShowMessage;

		public event Action<string> ShowSnackbarEvent;

		public event Action<string, string, RelayCommandBase, object> ShowSnackbarWithActionEvent;

		public event Action<SaveAsArgs, Action<SaveAsArgs>> ShowSaveAsDialogEvent;

		/// <summary>
		/// Every Show helper is a no-op when the view has not subscribed, so calls made before the
		/// view attaches are silently dropped.
		/// </summary>
		protected void ShowMessageBox(MessageType type, string message, MessageBoxInfo info = null, MessageBoxAutoId autoId = default(MessageBoxAutoId)) {
			if (ShowMessage != null) {
				ShowMessage(type, message, info, autoId);
			}
		}

		protected void ShowSnackbar(string info) {
			if (ShowSnackbarEvent != null) {
				ShowSnackbarEvent(info);
			}
		}

		protected void ShowSnackbarWithAction(string info, string actionText, RelayCommandBase actionCommand, object actionParameter) {
			if (ShowSnackbarWithActionEvent != null) {
				ShowSnackbarWithActionEvent(info, actionText, actionCommand, actionParameter);
			}
		}

		/// <summary>
		/// onComplete is handed to the view's handler; if no handler is attached it is never
		/// called.
		/// </summary>
		protected void ShowSaveAsDialog([NotNull] SaveAsArgs args, [NotNull] Action<SaveAsArgs> onComplete) {
			if (ShowSaveAsDialogEvent != null) {
				ShowSaveAsDialogEvent(args, onComplete);
			}
		}

		/// <summary>
		/// Returns true if any argument is null; an empty argument list returns false.
		/// </summary>
		public bool AnyNullEvents(params object[] args) {
			return args.Any(arg => arg == null);
		}

		/// <summary>
		/// Only writes a console line, so unattached events are reported but never throw.
		/// </summary>
		public void TestEventList(params object[] args) {
			if (args.Any(arg => arg == null)) {
				Console.WriteLine("Not all events attached in '{0}'.", ToString());
			}
		}

		/// <summary>
		/// Throws NullReferenceException if EventRunValidation was never assigned or was cleared by
		/// CleanUpMemory.
		/// </summary>
		protected bool RunValidation() {
			return EventRunValidation();
		}

		public virtual void Refresh() {}

		/// <summary>
		/// IPresenter implementation.
		/// </summary>
		public virtual void Initialized() {}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Drops every subscriber at once, including bindings the view made.
		/// </summary>
		public void ResetPropertyChangedSubscribers() {
			PropertyChanged = null;
		}

		/// <summary>
		/// Called with no name from a property's setter, it names that property.
		/// </summary>
		public void OnChange([System.Runtime.CompilerServices.CallerMemberName] string name = null) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// The expression form lets callers name the property without a string.
		/// </summary>
		public void OnChange<T>(Expression<Func<T>> propertyExpression) {
			INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
		}
	}
}
