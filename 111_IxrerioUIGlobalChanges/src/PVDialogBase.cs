/*
 * Base window for the post-wizard dialogs that the view manager opens. It adapts WindowBase to
 * IPostWizardView: Initialize narrows the presenter to PVBasePresenter, and the Closed event and
 * ShowDialog go to the window's own members. Closing is refused until the presenter reports that
 * the view should close. Subclasses hook in through OnPVDialogLoaded, which runs once on the first
 * load.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System;
	using System.Windows;

	using Core.Sys;
	using Core.UI;
	using Core.UI.Extended;

	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;
	

	public class PVDialogBase : WindowBase<PVBasePresenter, PVBaseModel>, IPostWizardView
	{
		protected PVBasePresenter _pvPresenter;


		public PVDialogBase()
			: base() {
			
			this.Loaded += this.PVDialogBase_Loaded;
		}


		#region IPostWizardView

		/// <summary>
		/// A presenter that is not a PVBasePresenter reaches the base as null.
		/// </summary>
		public void Initialize(IPostWizardPresenter presenter) {
			base.Initialize(presenter as PVBasePresenter);
		}


		protected override void OnInitialize([NotNull] PVBasePresenter presenter) {
			this._pvPresenter = presenter;
			base.OnInitialize(presenter);
		}


		#endregion




		#region event handlers
		/// <summary>
		/// The handler unsubscribes after its first call, so a later Loaded, for example after the
		/// window is reloaded, does not run the hook again.
		/// </summary>
		private void PVDialogBase_Loaded([CanBeNull]object sender, [CanBeNull]RoutedEventArgs e) {
			this.OnPVDialogLoaded();
			this.Loaded -= this.PVDialogBase_Loaded;
		}


		protected virtual void OnPVDialogLoaded() {

		}

		#endregion



		#region base class overrides

		protected override void OnContentRendered([CanBeNull]EventArgs e) {
			base.OnContentRendered(e);
			this.CloseIfShouldBeClosed();
		}


		private void CloseIfShouldBeClosed() {
		}

		#endregion


		#region overrides WindowBase

		/// <summary>
		/// Any close attempt, including the title-bar button, is cancelled until ViewShouldBeClosed
		/// is true.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			if (!this._presenter.ViewShouldBeClosed)
				e.Cancel = true;
		}

		#endregion


		#region IPostWizardView Members


		/// <summary>
		/// These are explicit implementations, so code that holds only an IPostWizardView, such as
		/// the view manager, can subscribe to the window's Closed event and open it modally.
		/// </summary>
		event EventHandler IPostWizardView.Closed {
			add {
				base.Closed += value;
			}
			remove {
				base.Closed -= value;
			}
		}

		bool? IPostWizardView.ShowDialog() {
			return base.ShowDialog();
		}

		#endregion
	}
}
