/*
 * Dialog presenter that talks to its view only through events: the view subscribes to the
 * show-help, close-window and closed events, and the presenter raises them. DialogClosed hands the
 * model to the closed handlers once.
 */
using System;

namespace Core.Sys.Windows {

	public abstract class PresenterDialog<M> : Presenter<M> where M : IModel {
		private bool? _dialogResult;
		public delegate void ShowHelpAction(int helpId);
		public event ShowHelpAction EventShowHelp;
		public delegate void CloseWindowAction();
		public event CloseWindowAction EventCloseWindow;
		public new event ClosedAction WindowClosedEvent;

		public virtual void CleanUpMemory() {
			EventRunValidation = null;
			WindowClosedEvent = null;
			EventShowHelp = null;
			EventCloseWindow = null;
			MemoryCleaned = true;
		}

		public bool MemoryCleaned {
			get;
			private set;
		}

		public bool? DialogResult {
			get { return _dialogResult; }
			protected set {
				_dialogResult = value;
				OnChange("DialogResult");
			}
		}

		/// <summary>
		/// Passed unchanged to EventShowHelp handlers unless a subclass assigns another id.
		/// </summary>
		protected int _helpId = -10;

		protected PresenterDialog(M model)
			: base(model) {
		}

		public virtual bool OnClosing() {
			return true;
		}

		public virtual void ShowHelp() {
			// Does nothing if no view subscribed to EventShowHelp.
			if (EventShowHelp != null) {
				EventShowHelp(_helpId);
			}
		}

		public virtual void CloseWindow() {
			if (EventCloseWindow != null) {
				EventCloseWindow();
			}
		}

		public virtual void DialogClosed() {
			// Handlers run first with the model, then each one is unsubscribed, so a second
			// DialogClosed call invokes nothing unless handlers subscribe again.
			ClosedAction handlers = WindowClosedEvent;
			if (handlers != null) {
				handlers(_model);
				//note: only called once, remove the events after running ..
				foreach (Delegate tempLoopVar_d in handlers.GetInvocationList()) {
					WindowClosedEvent -= (ClosedAction)tempLoopVar_d;
				}
			}
		}
	}
}
