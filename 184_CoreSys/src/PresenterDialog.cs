/*
 * Adds a dialog lifecycle to Presenter. The view subscribes to the close, help and closed events.
 * Setting DialogResult raises a change notification, and DialogClosed hands the model to the
 * closed subscribers and then detaches them. CleanUpMemory clears these handlers along with the
 * validation handler and sets MemoryCleaned.
 */
namespace Core.Sys
{
	public abstract class PresenterDialog<M> : Presenter<M> where M : IModel
	{
		public delegate void ShowHelpAction(int helpId);

		public event ShowHelpAction EventShowHelp;

		public delegate void CloseWindowAction();

		public event CloseWindowAction EventCloseWindow;

		public virtual void CleanUpMemory()
		{
			EventRunValidation = null;
			WindowClosedEvent = null;
			EventShowHelp = null;
			EventCloseWindow = null;
			MemoryCleaned = true;
		}

		public bool MemoryCleaned { get; private set; }

		private bool? _dialogResult;
		public bool? DialogResult
		{
			get { return _dialogResult; }
			protected set { _dialogResult = value; OnChange("DialogResult"); }
		}

		/// <summary>
		/// A subclass that never assigns a help id passes -10 to the help handler.
		/// </summary>
		protected int _helpId = -10;

		protected PresenterDialog(M model) : base(model)
		{}

		public event ClosedAction WindowClosedEvent;

		public virtual bool OnClosing()
		{
			return true;
		}

		public virtual void ShowHelp()
		{
			// Does nothing when no handler is attached, including after CleanUpMemory.
			var handler = EventShowHelp;
			if (handler != null)
			{
				handler(_helpId);
			}
		}

		public virtual void CloseWindow()
		{
			var handler = EventCloseWindow;
			if (handler != null)
			{
				handler();
			}
		}

		public virtual void DialogClosed()
		{
			var handler = WindowClosedEvent;
			if (handler != null)
			{
				handler(_model);
				// Unsubscribing each entry after the call means a second DialogClosed finds no
				// handler and passes nothing on.
				foreach (var info in handler.GetInvocationList())
				{
					WindowClosedEvent -= (ClosedAction)info;
				}
			}
		}
	}
}
