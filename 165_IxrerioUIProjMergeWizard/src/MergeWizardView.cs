/*
 * Merge wizard window that connects its embedded projects control to the wizard presenter.
 * OnInitialize passes the presenter's ProjCtrlPresenter to the control, relays the control's
 * smart-list requests outward through ShowProjectSmartList with this window as sender, and
 * installs ShowProgForm on the presenter. OnClosedCleanUp undoes both hookups.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Model.MergeWizard;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.MergeWizard;

namespace Ixrerio.UI.ProjMergeWizard
{
	public partial class MergeWizardView : MergeWizardWrapper
	{
		public event Action<MergeWizardView, ProjectSmartListDialogPresenter> ShowProjectSmartList; 

		public MergeWizardView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(MergeWizardPresenter presenter)
		{
			base.OnInitialize(presenter);

			((ProjectsControlView)_projCtrl).Initialize(_presenter.ProjCtrlPresenter);
			_projCtrl.ShowProjectSmartList += ShowProjectSL;

			_presenter.ShowProgForm = ShowProgForm;
		}

		private void ShowProgForm()
		{
		}

		private void ShowProjectSL(ProjectSmartListDialogPresenter smartListDialogPresenter)
		{
			// Copying the event to a local keeps the null check and the call on the same delegate
			// if a subscriber detaches in between.
			var handler = ShowProjectSmartList;
			if (handler != null)
				handler(this, smartListDialogPresenter);
		}

        public void SendFocusToPage(object sender, RadRoutedEventArgs radRoutedEventArgs)
        {
        }

        protected override void OnClosedCleanUp()
        {
			_projCtrl.ShowProjectSmartList -= ShowProjectSL;
			_presenter.ShowProgForm = null;
        }
	}
}
