/*
 * Email registration dialog bound to the shared ContentsScopeRegistrationViewModel. On
 * OnInitialize it listens for RegisterComplete, then shows an info message on the UI thread and
 * closes once that message is dismissed. When the window closes, by Cancel or after registration,
 * it removes its own handlers.
 */
using System;
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.ViewModel;
using Mp = Ixrerio.MP.Global.Model;
using Am = Core.Sys.MVVM;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Fixes the generic window base to these event-args and view-model types; it adds no members.
    /// </summary>
    public class ContentsScopeRegisterEmailDialogWrapper : WindowBaseVM<Am.ViewModelBaseEventArgs, ContentsScopeRegistrationViewModel>
    {
    }

    /// <summary>
    /// Interaction logic for ContentsScopeRegisterEmailDialog.xaml
    /// </summary>
    public partial class ContentsScopeRegisterEmailDialog 
    {
        public ContentsScopeRegisterEmailDialog()
        {
            InitializeComponent();
            // The Closed handler is attached here, so cleanup runs however the window ends up
            // closed.
            Closed += ContentsScopeRegisterEmailDialog_Closed;
        }

        public override void OnInitialize(ContentsScopeRegistrationViewModel viewModel)
        {
            base.OnInitialize(viewModel);

            // This subscribes after the base call, because _viewModel is not assigned in this
            // class.
            _viewModel.RegisterComplete += _viewModel_RegisterComplete;    
        }

        private void _viewModel_RegisterComplete()
        {
            // Close is passed as the message box callback, so the dialog stays open until the user
            // acknowledges the message.
            ThreadSafeAction(() => MessageBoxNew.Info(this,
                                                      RS.CS_REGISTRATION_SENT,
                                                      (result, model) => Close()));
        }

        private void ContentsScopeRegisterEmailDialog_Closed(object sender, EventArgs e)
        {
            // The handler unsubscribes itself and drops its view-model subscriptions. Without
            // this, the view model, which is also held by the registration view, would keep
            // referencing the closed dialog.
            Closed -= ContentsScopeRegisterEmailDialog_Closed;
            DisconnectEventHanders(_viewModel);

            if (_viewModel != null)
            {
                _viewModel.RegisterComplete -= _viewModel_RegisterComplete;
            }
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ThreadSafeAction(Action action)
        {
            if (Dispatcher.CheckAccess())
                action();
            else
                Dispatcher.BeginInvoke(action);
        }
    }
}
