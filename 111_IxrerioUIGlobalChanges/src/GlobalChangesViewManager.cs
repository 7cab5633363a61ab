/*
 * Connects the global changes presenter to WPF windows. The constructor gives the presenter its
 * callbacks, and Launch opens the main GlobalChangesView as a modal dialog. The presenter then
 * calls back into PresentQueueItem to show an item. PresentQueueItem either shows a warning or
 * picks the post-wizard dialog that matches the presenter type, and runs the supplied callback
 * once the warning or dialog is done, so the presenter can carry on.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System;
	using System.Windows;

	using Core.MP.Model;
	using Core.UI;
	using Core.Sys;
	using Ixrerio.Data.Res;
	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;



	public class GlobalChangesViewManager
	{
		public GlobalChangesPresenter GlobalChangesPresenter {
			get;
			private set;
		}

		public ControlBase Owner {
			get;
			private set;
		}


		/// <summary>
		/// This overwrites the presenter's PresentQueueItem, ChangesFinished and CancelClicked, so
		/// the last manager built for a presenter is the one it calls. A null onComplete or
		/// onCancelClicked is stored as is.
		/// </summary>
		public GlobalChangesViewManager([NotNull] GlobalChangesPresenter presenter, [CanBeNull] Action onComplete, [CanBeNull] Action onCancelClicked = null) {
			this.GlobalChangesPresenter = presenter;
			this.GlobalChangesPresenter.PresentQueueItem = this.PresentQueueItem;
			this.GlobalChangesPresenter.ChangesFinished = onComplete;
			this.GlobalChangesPresenter.CancelClicked = onCancelClicked;
		}


		/// <summary>
		/// Owner is set first because PresentQueueItem reuses it as the owner of its warnings and
		/// item dialogs.
		/// </summary>
		public void Launch([CanBeNull] ControlBase c) {
			this.Owner = c;

			var view = new GlobalChangesView();
			view.SetOwnerControl(this.Owner);
			view.ShowDialog(this.GlobalChangesPresenter);
		}


		private void PresentQueueItem([NotNull] IPostWizardPresenter presenter, [CanBeNull] string warning, [CanBeNull]Action callBack) {
			// A non-empty warning replaces the item's dialog, and the callback runs only when the
			// message box is dismissed.
			if (!string.IsNullOrEmpty(warning)) {
				MessageBoxNew.Warning(this.Owner, warning, (o, e) => SysAction.RunAction(callBack));
				return;
			}

			IPostWizardView view = null;

			// The first matching branch wins, and a subclass matches its base type's branch. A
			// presenter of an unlisted type leaves view null, and nothing is shown.
			if (presenter is RunAutoPresenter)
				view = new RunAutoView();
			else if (presenter is PV_CoveragesPresenter)
				view = new PV_CoveragesView();
			else if (presenter is PVFactoringPresenter)
				view = new PVFactoringView();
			else if (presenter is PVTOPRBPresenter)
				view = new PVTOPRBView();
			else if (presenter is PVTagsPresenter)
				view = new PVTagsView();
			else if (presenter is PVJobTaxTypePresenter)
				view = new PVJobTaxTypeView();
			else if (presenter is PVDepreciationPresenter)
				view = new PVDepreciationView();
			else if (presenter is PVCatSelChangePresenter)
				view = new PVCatSelChangeView();
			else if (presenter is PVNotesPresenter)
				view = new PVNotesView();
			else if (presenter is PV_LaborMinimumPresenter)
				view = new PV_LaborMinimumView();

			if (view != null) {
				view.Initialize(presenter);
				view.SetOwnerControl(this.Owner);

				// The handler is declared before assignment so the lambda can unsubscribe itself;
				// it therefore fires once and runs the callback after the dialog closes.
				EventHandler onClosed = null;
				onClosed = (object c, EventArgs e) => {
					view.Closed -= onClosed;
					SysAction.RunAction(callBack);
				};

				view.Closed += onClosed;

				// When Run returns false, the dialog is never opened and Closed never fires. The
				// callback then runs here right away, not when the warning is closed, since no
				// close action is passed.
				if (presenter.Run())
					view.ShowDialog();
				else {
					MessageBoxNew.Warning(this.Owner, RS.GLOBAL_CHANGES_NO_ITEMS_IN_GROUP, null /* no functionS after */);
					SysAction.RunAction(callBack);
				}
			}
		}
	}


}
