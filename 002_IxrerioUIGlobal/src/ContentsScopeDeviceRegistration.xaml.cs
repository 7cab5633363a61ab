/*
 * Code-behind for a device registration view that takes its behavior from a
 * ContentsScopeRegistrationViewModel. Initialize makes the view model the DataContext, asks it to
 * load devices, and subscribes to its error and yes/no question events. CleanUpControl removes
 * those subscriptions. Errors are shown as warning boxes on the UI thread. The register link opens
 * an email registration dialog that shares the same view model.
 */
using System.Windows;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.Data.Res;
using RS = Core.Data.Res.RS;

namespace Ixrerio.UI.Global
{
	/// <summary>
	/// Interaction logic for ContentsScopeDeviceRegistration.xaml
	/// </summary>
	public partial class ContentsScopeDeviceRegistration 
	{
	    private ContentsScopeRegistrationViewModel _viewModel;

        public ContentsScopeDeviceRegistration()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull] ContentsScopeRegistrationViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;

            _viewModel.LoadDevices();
            _viewModel.ShowErrorEvent += _viewModel_ShowErrorEvent;
            _viewModel.YesNoQuestion += AskYesNoQuestion;
        }

        private void _viewModel_ShowErrorEvent(string message)
        {
            System.Action action = () => MessageBoxNew.Warning( this,
                                             message
                                            );

            // The view model may raise the event from another thread, so off the UI thread the
            // warning box is queued with BeginInvoke instead of shown directly.
            if (Dispatcher.CheckAccess())
                action();
            else
                Dispatcher.BeginInvoke(action);
        }

        public override void CleanUpControl()
        {
            // The null check lets CleanUpControl run safely even if Initialize was never called.
            if (_viewModel != null)
            {
                _viewModel.ShowErrorEvent -= _viewModel_ShowErrorEvent;
                _viewModel.YesNoQuestion -= AskYesNoQuestion;    
            }

            base.CleanUpControl();
        }

        private void RegisterLink_LinkClicked(object sender, RoutedEventArgs e)
        {
            var dlg = new ContentsScopeRegisterEmailDialog();
            // The dialog gets this view's own view model instance, so registration state and
            // events are shared between the two.
            dlg.Initialize(_viewModel);
            dlg.SetOwner(this);
            dlg.ShowDialog();
        }
	}
}
