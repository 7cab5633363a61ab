/*
 * Shows one progress dialog for a print run and turns a Cancel click into an exception. The first
 * init call creates and shows the form; later init calls, while it is still open, enlarge its
 * maximum instead. Step and close calls pump the message queue so a pending click can set the
 * cancel flag, then check that flag. When it is set, the check closes the form and throws
 * PrintProgressCanceledException to the caller.
 */
using System;
using Core.UI;
using Core.Rpt.Data;
using Ixrerio.Data;

namespace Ixrerio.UI.PrintLib
{
	public class PrintUIProgressHandler : IDisposable
	{
		private ProgressForm	_progBar		= null;
		private bool			_hasBeenCanceled;
	
		public void PrintUIProgressBarInit(object sender, PrintProgress e)
		{
			PrintUIProgressBarInit(sender, e, 
				Data.Res.RS.PRINT_UI_PROCESSING, true);
		}

		public void PrintUIProgressBarInit(object sender, PrintProgress e, string dialogText, bool showCancelBtn)
		{
			if (_progBar == null) 
			{
				_hasBeenCanceled	= false;
				_progBar = new ProgressForm();
				// Without a handler, OnCancelClicked is never wired, so the cancel flag can't be
				// set.
				_progBar.CancelEventHandler	= (showCancelBtn ? new Core.UI.CancelClick(OnCancelClicked) : null);
				_progBar.Text					= dialogText;
				_progBar.ShowProcessedCount	= false;
				_progBar.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;  
				_progBar.Show();
				_progBar.ChangeStep(e.Action, e.Count);
			}
			else
				_progBar.AddToProgressBarMax(checked(e.Count+1), e.KeepRelative, e.Action);
		}

		public void PrintUIProgressBarClose(string action)
		{
			if (_progBar != null)
			{
				// DoEvents lets a queued Cancel click run OnCancelClicked before the flag is read.
				System.Windows.Forms.Application.DoEvents();
				CheckHasBeenCanceled();
				_progBar.Close();
				_progBar = null;
			}
		}

		public void PrintUIProgressBarStep(object sender, PrintProgress e)
		{
			PrintUIProgressBarStep(e.Action);
		}

		public void PrintUIProgressBarStep(string action)
		{
			if (_progBar != null)
			{
				System.Windows.Forms.Application.DoEvents();
				CheckHasBeenCanceled();
	
				// action must not be null; an empty string takes the overload without an action.
				if (action.Length > 0)
					_progBar.PerformStep(action);
				else
					_progBar.PerformStep();
			}
		}

		public void CheckHasBeenCanceled()
		{
			if (_hasBeenCanceled == true)
			{
				_progBar.Close();
				_progBar = null;
				System.Windows.Forms.Application.DoEvents();
				throw new PrintProgressCanceledException();
			}
		}

		private void OnCancelClicked()
		{
			_hasBeenCanceled	= true;
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the form is released; with no finalizer, disposing false does nothing.
			if (disposing == true  &&  _progBar != null)
			{
				_progBar.Dispose();
				_progBar = null;
			}
		}
	}
}
