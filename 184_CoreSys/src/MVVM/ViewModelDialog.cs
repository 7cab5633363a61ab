/*
 * Adds the dialog window's events to the view-model base: closing the window, showing help for
 * _helpId, and a DialogResult that notifies the view. CleanUpMemory clears these events before the
 * base clears its own.
 */
using System;

namespace Core.Sys.MVVM
{
	public abstract class ViewModelDialog<EventArgsType> : ViewModelBase<EventArgsType>
		where EventArgsType : ViewModelBaseEventArgs
	{
		public event Action WindowClosedEvent;
		public delegate void ShowHelpAction(int helpId);
		public event Action<int> ShowHelpEvent;
		public event Action CloseWindowEvent;
		/// <summary>
		/// Sent unchanged to ShowHelpEvent subscribers; a derived dialog sets its own value.
		/// </summary>
		protected int _helpId = -10;

		public override void CleanUpMemory()
		{
			this.WindowClosedEvent = null;
			this.ShowHelpEvent = null;
			this.CloseWindowEvent = null;
			base.CleanUpMemory();
		}

		#region DialogResult

		private bool? _dialogResult;

		public bool? DialogResult
		{
			get { return this._dialogResult; }
			protected set
			{
				this._dialogResult = value;
				// Notifies the view so it can pick up the new result.
				this.OnChange("DialogResult");
			}
		}

		#endregion

		public virtual bool OnClosing()
		{
			return true;
		}

		public virtual void ShowHelp()
		{
			SysAction.RunAction(ShowHelpEvent, _helpId);
		}

		public virtual void CloseWindow()	//We need a separate closewindow routine as one for our own code to deal with the ShowDialog counting
		{
			// Asks the view to close, then raises the closed notice.
			SysAction.RunAction(CloseWindowEvent);
			this.DialogClosed();
		}

		/// <summary>
		/// Every WindowClosedEvent handler is called once and then unsubscribed, so a second call
		/// does nothing.
		/// </summary>
		public virtual void DialogClosed()
		{
			Action handlers = WindowClosedEvent;
			if (handlers != null)
			{
				handlers();
				foreach (Action a in handlers.GetInvocationList())
					this.WindowClosedEvent -= a;
			}
		}
	}
}
