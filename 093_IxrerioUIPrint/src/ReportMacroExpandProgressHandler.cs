using System;
using System.Windows.Threading;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.UI.Reporting;

namespace Ixrerio.UI.Print {
	#region class ReportMacroExpandProgressHandler
	/// ----------------------------------------------------------------------
	/// <summary>
	/// This class holds the logic around handling the progress bar for expanding
	/// report images and/or zipping up all report images.
	/// </summary>
	/// <remarks>
	/// The progress bar can be shown either with WPF or with WinForms,
	/// depending on which overload of DoAsyncExpansion is called.
	/// </remarks>
	/// ----------------------------------------------------------------------
	public class ReportMacroExpandProgressHandler : IDisposable {
		#region private fields

		// ----------------------------------------------------------------------
		/// <summary>The caller's call-back method that gets called when expanding finishes</summary>
		/// ----------------------------------------------------------------------
		private ReportMacroExpander.ExpandFinished _finishCb;

		// ----------------------------------------------------------------------
		/// <summary>Macro used to expand report stuff, holds the data</summary>
		/// ----------------------------------------------------------------------
		private ReportMacroExpander _macro;

		// ----------------------------------------------------------------------
		/// <summary>The WinForms Control that owns this progress bar</summary>
		/// ----------------------------------------------------------------------
		private Control _winFormsParent;

		// ----------------------------------------------------------------------
		/// <summary>The WPF Control that owns this progress bar</summary>
		/// ----------------------------------------------------------------------
		private DispatcherObject _wpfParent;

		// ----------------------------------------------------------------------
		/// <summary>WinForms Form that holds the progress bar</summary>
		/// ----------------------------------------------------------------------
		private ProgressForm _winFormsProgressBar;

		// ----------------------------------------------------------------------
		/// <summary>WPF window that holds the progress bar, with its presenter and model</summary>
		/// ----------------------------------------------------------------------
		private ProgressFormView _wpfProgressBar;
		private ProgressFormPresenter _wpfProgressPresenter;
		private ProgressFormModel _wpfProgressModel;

		// ----------------------------------------------------------------------
		/// <summary>If the expanding went to plan</summary>
		/// ----------------------------------------------------------------------
		private bool _success;

		// ----------------------------------------------------------------------
		/// <summary>If the user cancelled the expanding process</summary>
		/// ----------------------------------------------------------------------
		private bool _cancelled;

		// ----------------------------------------------------------------------
		/// <summary>Whether to use WPF or WinForms progress bar</summary>
		/// ----------------------------------------------------------------------
		private bool _useWpf;
		#endregion

		/// ----------------------------------------------------------------------
		/// <summary>Asynchronously handles the expand ammo</summary>
		/// <param name="parent">WinForms Control parent, used to get progress bar form to show up in the right place</param>
		/// <param name="macro">The macro data used to move the report files around</param>
		/// <param name="finishCb">Function to call when this is finished with</param>
		/// ----------------------------------------------------------------------
		public void DoAsyncExpansion(Control parent, ReportMacroExpander macro, ReportMacroExpander.ExpandFinished finishCb) {
			DoAsyncExpansion(parent, macro, null, true, finishCb);
		}

		// ----------------------------------------------------------------------
		/// <summary>Asynchronously handles the expand ammo</summary>
		/// <param name="parent">WinForms Control parent, used to get progress bar form to show up in the right place</param>
		/// <param name="macro">The macro data used to move the report files around</param>
		/// <param name="imageFilterIDs">IDs of the images to filter, passed on to the expander</param>
		/// <param name="includeMergedInDesc">Passed on to the expander</param>
		/// <param name="finishCb">Function to call when this is finished with</param>
		/// ----------------------------------------------------------------------
		public void DoAsyncExpansion(Control parent, ReportMacroExpander macro, SysDictionary<string> imageFilterIDs, bool includeMergedInDesc, ReportMacroExpander.ExpandFinished finishCb) {
			// If the progress bar was already made and not finished, we cannot start another operation - this is non-blocking
			if ((_winFormsProgressBar != null) || (macro == null)) {
				// A second call while a run is active is ignored silently: finishCb is never
				// called, so the caller gets no notice.
				return;
			}

			// Stored so OnExpandComplete can marshal the caller's callback back onto this
			// control's thread.
			_winFormsParent = parent;

			// Prep what we'll do when finished with expanding
			SetUpMacro(macro, finishCb);

			// Set up the progress bar
			_winFormsProgressBar = new ProgressForm {
				ShowProcessedCount = false,
				CancelEventHandler = OnExpandCancelled
			};

			// Activate it
			_macro.ExpandAsync(OnExpandProgress, OnExpandComplete, includeMergedInDesc, imageFilterIDs);

			// ShowDialog blocks here until OnExpandComplete closes the form, so ExpandAsync must
			// already be running before this call or nothing would ever close it.
			_winFormsProgressBar.ShowDialog(parent);
		}

		// ----------------------------------------------------------------------
		/// <summary>Asynchronously handles the expand ammo</summary>
		/// <param name="parent">WPF UI Control parent, used to get progress bar form to show up in the right place</param>
		/// <param name="macro">The macro data used to move the report files around</param>
		/// <param name="finishCb">Function to call when this is finished with</param>
		/// ----------------------------------------------------------------------
		public void DoAsyncExpansion(ControlBase parent, ReportMacroExpander macro, ReportMacroExpander.ExpandFinished finishCb) {
			DoAsyncExpansion(parent, macro, null, true, finishCb);
		}

		// ----------------------------------------------------------------------
		/// <summary>Asynchronously handles the expand ammo</summary>
		/// <param name="parent">WPF UI Control parent, used to get progress bar form to show up in the right place</param>
		/// <param name="macro">The macro data used to move the report files around</param>
		/// <param name="imageFilterIDs">IDs of the images to filter, passed on to the expander</param>
		/// <param name="includeMergedInDesc">Passed on to the expander</param>
		/// <param name="finishCb">Function to call when this is finished with</param>
		/// ----------------------------------------------------------------------
		public void DoAsyncExpansion(ControlBase parent, ReportMacroExpander macro, SysDictionary<string> imageFilterIDs, bool includeMergedInDesc, ReportMacroExpander.ExpandFinished finishCb) {
			// If the progress bar was already made and not finished, we cannot start another operation - this is non-blocking
			if ((_wpfProgressBar != null) || (macro == null)) {
				// Guards on _wpfProgressBar only, so this overload cannot see a WinForms run
				// started on the same instance, and the reverse also holds.
				return;
			}

			// Once set, this flag is never cleared, so a later WinForms call on the same instance
			// would still take the WPF paths in the callbacks.
			_useWpf = true;
			_wpfParent = parent;

			// Prep what we'll do when finished with expanding
			SetUpMacro(macro, finishCb);

			// Set up the progress bar - use the number of files to estimate the progress bar steps
			CreateWpfProgressBar(parent, macro.Files.Count);

			// Move the files, etc.
			_macro.ExpandAsync(OnExpandProgress, OnExpandComplete, includeMergedInDesc, imageFilterIDs);

			// Show as a non-modal form
			_wpfProgressBar.Show();
		}

		#region binky
		// ----------------------------------------------------------------------
		/// <summary>Standard prep before starting out to expand the report images</summary>
		/// <param name="macro">The macro data used to move the report files around</param>
		/// <param name="finishCb">Function to call when this is finished with</param>
		/// ----------------------------------------------------------------------
		private void SetUpMacro(ReportMacroExpander macro, ReportMacroExpander.ExpandFinished finishCb) {
			_finishCb = finishCb;
			_macro = macro;
		}

		// ----------------------------------------------------------------------
		/// <summary>Prepares progbar resources</summary>
		/// <param name="parent">WPF Control parent of the progress bar</param>
		/// <param name="count">Number of files being handled</param>
		/// ----------------------------------------------------------------------
		private void CreateWpfProgressBar(ControlBase parent, int count) {

			// set the progress form model,view and presenter
			_wpfProgressModel = new ProgressFormModel("", count, false);
			// The presenter is kept so OnExpandComplete can call CloseForm on it after the model
			// is closed.
			_wpfProgressPresenter = new ProgressFormPresenter(_wpfProgressModel);

			_wpfProgressBar = new ProgressFormView();
			_wpfProgressBar.Initialize(_wpfProgressPresenter);

			_wpfProgressBar.SetOwnerControl(parent);
			// Borderless window; closing is left to OnExpandComplete or the form's own cancel
			// path.
			_wpfProgressBar.WindowStyle = System.Windows.WindowStyle.None;
		}

		// ----------------------------------------------------------------------
		/// <summary>Call-back to update the progress bar</summary>
		/// <param name="rme">Report macro expansion - not used but the call-back wants this</param>
		/// <param name="stepName">Name of the entity currently being expanded</param>
		/// <param name="stepId">Position in list ie 1st entity to be worked on = 1, the second one to be worked on = 2, etc.</param>
		/// <param name="totalSteps">Count in list</param>
		/// <returns>False if user cancelled, true otherwise</returns>
		/// ----------------------------------------------------------------------
		private bool OnExpandProgress(ReportMacroExpander rme, string stepName, int stepId, int totalSteps) {
			// Only the WPF model is touched on this path; _winFormsProgressBar is null when the
			// WPF overload started the run.
			if (_useWpf) {
				// see if user cancelled
				if (!_wpfProgressModel.ManualCancel) {
					// change the displayed step 
					_wpfProgressModel.ChangeStep(stepName, totalSteps);
					// step the progress bar
					_wpfProgressModel.StepTo(stepId);
				}

				// Returning false tells the expander to stop; this re-reads ManualCancel so a
				// cancel set after the check above is still reported.
				return (!_wpfProgressModel.ManualCancel);
			}

			// see if user cancelled
			if (!_winFormsProgressBar.ManualCancel) {
				// we need to call BeginInvoke when not on the UI thread
				if (_winFormsProgressBar.InvokeRequired) {
					// BeginInvoke does not wait, so the worker keeps going and the displayed step
					// can lag one or more steps behind stepId.
					_winFormsProgressBar.BeginInvoke(new MethodInvoker(() => _winFormsProgressBar.SetStepAndProgress(stepName, stepId, totalSteps)));
				} else {
					_winFormsProgressBar.SetStepAndProgress(stepName, stepId, totalSteps);
				}
			}

			// ManualCancel is set on the UI thread by OnExpandCancelled, so this read may miss a
			// cancel that is still queued there until the next step.
			return (!_winFormsProgressBar.ManualCancel);
		}

		// ----------------------------------------------------------------------
		/// <summary>Call-back to close the progress bar and inform caller that we finished doing work</summary>
		/// <param name="rme">Report macro expansion - not used but the call-back wants this</param>
		/// <param name="success">If it was successfully expanded</param>
		/// <param name="cancelled">If the user cancelled</param>
		/// ----------------------------------------------------------------------
		private void OnExpandComplete(ReportMacroExpander rme, bool success, bool cancelled) {
			// Close the form
			if (_useWpf) {
				// The WPF window is only reachable through its own Dispatcher; closing goes model,
				// presenter, then view, all on that thread.
				_wpfProgressBar.Dispatcher.BeginInvoke(new MethodInvoker(() => {
					_wpfProgressModel.Close();
					_wpfProgressPresenter.CloseForm();
					_wpfProgressBar.ProgressFormClose();
				}));
			} else {
				// Close must run on the form's UI thread; OnExpandComplete can be called from a
				// worker thread.
				if (_winFormsProgressBar.InvokeRequired) {
					_winFormsProgressBar.BeginInvoke(new MethodInvoker(() => _winFormsProgressBar.Close()));
				} else {
					_winFormsProgressBar.Close();
				}
			}

			// Store success and cancelled
			_cancelled = cancelled;
			_success = success;

			// now call caller's method to take care of what to do next from here - note that the caller owns the _macro instance and will have to get rid of it eventually
			var action = new FinishExpandDelegate(FinishExpand);
			var args = new object[] { _macro, _success, _cancelled };
			if (_useWpf) {
				// Marshals the caller's callback back to the parent's UI thread, because
				// OnExpandComplete may run on the expander's worker thread.
				_wpfParent.Dispatcher.BeginInvoke(action, args);
			} else {
				// BeginInvoke queues FinishExpand behind the Close posted above, so the WinForms
				// dialog has returned from ShowDialog before the caller is told and the form is
				// disposed.
				_winFormsParent.BeginInvoke(action, args);
			}
		}

		// ----------------------------------------------------------------------
		/// <summary>Call-back to when the user has cancelled the expand ops</summary>
		/// ----------------------------------------------------------------------
		private void OnExpandCancelled() {
			// Only the WinForms form uses this handler; the WPF model's ManualCancel is read
			// directly in OnExpandProgress.
			if (!_useWpf) {
				// we need to call BeginInvoke when not on the UI thread
				if (_winFormsProgressBar.InvokeRequired) {
					_winFormsProgressBar.BeginInvoke(new MethodInvoker(() => _winFormsProgressBar.ManualCancel = true));
				} else {
					_winFormsProgressBar.ManualCancel = true;
				}
			}
		}

		// ----------------------------------------------------------------------
		/// <summary>Delegate used by this class to call back the caller and tell them it's done expanding and to do what they want to do next</summary>
		/// <param name="macro">Data used to do the expanding</param>
		/// <param name="success">If it was successfully expanded</param>
		/// <param name="cancelled">If the user cancelled</param>
		/// ----------------------------------------------------------------------
		private delegate void FinishExpandDelegate(ReportMacroExpander macro, bool success, bool cancelled);

		// ----------------------------------------------------------------------
		/// <summary>Call-back used by this class to call back the caller and tell them it's done expanding and to do what they want to do next</summary>
		/// <param name="macro">Data used to do the expanding</param>
		/// <param name="success">If it was successfully expanded</param>
		/// <param name="cancelled">If the user cancelled</param>
		/// ----------------------------------------------------------------------
		private void FinishExpand([NotNull] ReportMacroExpander macro, bool success, bool cancelled) {
			// Tell the original caller
			if (_finishCb != null) {
				// Passes the stored _macro, _success and _cancelled rather than the parameters;
				// both come from the same OnExpandComplete call, so they hold the same values.
				_finishCb(_macro, _success, _cancelled);
			}

			// Get rid of us	
			if (_useWpf) {
				// The WPF objects are only dropped, not disposed; the window was already closed by
				// OnExpandComplete.
				_wpfProgressModel = null;
				_wpfProgressPresenter = null;
				_wpfProgressBar = null;
			} else if (_winFormsProgressBar != null) {
				// Disposing after Close is safe here because this runs after the queued Close, on
				// the same UI thread.
				_winFormsProgressBar.Dispose();
				_winFormsProgressBar = null;
			}
			// _macro is released but not disposed here, because the caller owns it; only Dispose
			// below disposes an unfinished macro.
			_macro = null;
			_finishCb = null;
		}

		#region IDisposable Members
		// ----------------------------------------------------------------------
		/// <summary>Implen of IDisposible.Dispose</summary>
		/// ----------------------------------------------------------------------
		public void Dispose() {
			// Do the real work of disposing
			Dispose(true);
			// And stop the runtime from trying to finalize us again
			GC.SuppressFinalize(this);
		}

		// ----------------------------------------------------------------------
		/// <summary>Core of IDisposible.Dispose</summary>
		/// <param name="disposing">True if called directly by the user, false if called by the runtime finalizer</param>
		/// ----------------------------------------------------------------------
		protected virtual void Dispose(bool disposing) {
			// No unmanaged state is held, so the finalizer path (false) has nothing to release.
			if (disposing) {
				// Get rid of our beloved money makers
				if (_useWpf) {
					_wpfProgressModel = null;
					_wpfProgressPresenter = null;
					_wpfProgressBar = null;
				} else if (_winFormsProgressBar != null) {
					_winFormsProgressBar.Dispose();
					_winFormsProgressBar = null;
				}

				// Reaching here with _macro still set means FinishExpand never ran, so this
				// instance still holds the macro and disposes it.
				if (_macro != null) {
					_macro.Dispose();
					_macro = null;
				}
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
