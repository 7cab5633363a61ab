using System;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.UI;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.Global
{
	public partial class SelectPLView : UIWindowBase
	{
		private SelectPLViewModel _viewModel;

		public SelectPLView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets up the view by initializing it with a specific <see cref="SelectPLViewModel"/>
		/// </summary>
		public void Initialize(SelectPLViewModel viewModel)
		{
			_viewModel = viewModel;
			DataContext = _viewModel;

			// Events for SelectPLViewModel
			_viewModel.ViewPLInfo += OpenPLInfo;
			_viewModel.ShowInfoWithNoParentEvent += OpenMessageBox;
			_viewModel.Warning += viewModel_Warning;
			_viewModel.OpenRequestPLDialog += OpenRequestWindow;
			// Open, so that OK, Cancel and None (which set it false) close the window.
			_viewModel.IsViewOpen = true;
		}

		private void viewModel_Warning(string message, System.Action onComplete)
		{
			// Show the message box with parameters for the callback
			MessageBoxNew.Warning(this, message,
				// Called when the user closes the message box
				(result, vm) =>
				{
					// If the caller has passed an on complete function
					if (onComplete != null)
					{
						// Invoke it
						onComplete();
					}
				}
			);
		}

		private void OpenMessageBox(string message)
		{
			MessageBoxNew.Info(this, message, (r, m) => { });
		}

		#region Handle View Request
		/// <summary>
		/// Fired when the <see cref="SelectPLViewModel.ViewPLInfo"/> is triggered
		/// </summary>
		private void OpenPLInfo(PLInfoPresenter plPresenter)
		{
			// Instantiate the view
			PLInfoView plInfoView = new PLInfoView();

			plInfoView.Initialize(plPresenter);

			plInfoView.SetOwner(this);

			// Show the dialog
			plInfoView.ShowDialog();
		}
		#endregion

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			this.Focus();
		}

		protected override void OnClosedCleanUp()
		{
			if (this._viewModel != null)
			{
				this._viewModel.ViewPLInfo -= OpenPLInfo;
				this._viewModel.ShowInfoWithNoParentEvent -= OpenMessageBox;
				this._viewModel.Warning -= this.viewModel_Warning;
				_viewModel.OpenRequestPLDialog -= OpenRequestWindow;
			}
			base.OnClosedCleanUp();
		}

		private void OpenRequestWindow(AddressDoc address, Action callback)
		{
			var estimateMessenger = EstimateMessenger.GetMessenger(_viewModel.ED);
			estimateMessenger.Send(new RequestPLMessage(address, callback, this));
		}
	}
}
