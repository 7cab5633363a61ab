/*
 * Code-behind for the installer window. It forwards clicks, hover and language changes to
 * InstallViewModel, and gives the view model delegates for showing errors and link messages and
 * for hiding and showing the window. Initialize must run before the window is shown, since every
 * handler uses _viewModel. A request to close the window becomes a cancel request on the view
 * model. When the window does close, the shared dispatcher is shut down, which ends the message
 * loop in CustomBootstrapperApplication.Run.
 */
namespace CustomUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Threading;
    using System.Globalization;
    using System.Windows.Threading;
    using Core.Sys.Windows;
    using Core.Data;
    using Core.UI;
    using Ixrerio.Interface.ITables;
    using XiWrapperShared;

    public partial class InstallView
    {
        private InstallViewModel _viewModel;

        public InstallView()
        {
            this.InitializeComponent();         
        }

        public void Initialize(InstallViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;

            viewModel.ShowErrorMessage = ShowError;
            viewModel.ShowLinkMessage = ShowLinkMessage;
            viewModel.HideWindow = Hide;
            viewModel.ShowWindow = Show;

            // Refuses every close request and calls Cancel(true) instead, so the title-bar close
            // and Alt+F4 take the same path as CloseButton_OnClick.
            Closing += (sender, args) =>
            {
                _viewModel.Cancel(true);
                args.Cancel = true;
            };

            // Clears the link-message delegate and stops the shared dispatcher, which lets Run
            // continue on to Engine.Quit.
            Closed += (sender, args) =>
            {
                viewModel.ShowLinkMessage = null;
                CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
            };
        }

        /// <summary>
        /// Returns Ok for the OK case and for any button value not handled below; for YesNo it
        /// returns the user's choice.
        /// </summary>
        private Result ShowError(string message, string detail, ErrorMessageBoxButtons buttons, bool shutDown)
        {
            switch (buttons)
            {
                case ErrorMessageBoxButtons.OK:
                    // On a 32-bit system a standard WPF MessageBox is used, with detail as the
                    // text and message as the caption, and a requested shutdown goes through
                    // Cancel; otherwise MessageBoxNew is used and its closed callback stops the
                    // dispatcher directly.
                    if (!Environment.Is64BitOperatingSystem)
                   {
                       System.Windows.MessageBox.Show(detail, message, MessageBoxButton.OK, MessageBoxImage.Error);
                        if (shutDown)
                        {
                            _viewModel.Cancel(true);
                        }
                        return Result.Ok;
                    }
                    var messageBoxInfo = new MessageBoxInfo()
                    {
                        Owner = this,
                        Title = message,
                        ClosedEvent = (r, m) =>
                        {
                            if (shutDown)
                            {
                                CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
                            }
                        }
                    };
                    MessageBoxNew.Show(MessageType.Error, detail, messageBoxInfo);

                    return Result.Ok;
                case ErrorMessageBoxButtons.YesNo:
                    // Despite its name, this holds whichever answer the user picked (the modal box hands it to
                    // its closed handler before Show returns).
                    var no = Result.No;
                    var yesNoMessageBoxInfo = new MessageBoxInfo()
                    {
                        Owner = this,
                        Title = message,
                        ClosedEvent = (r, m) => no = r
                    };

                    MessageBoxNew.Show(MessageType.YesNo, detail, yesNoMessageBoxInfo);
                    // Stays Result.No if the closed callback is never invoked.
                    return no;
            }
            return Result.Ok;
        }

        private void ShowLinkMessage(string message, string title, string linkMessage, string linkUrl)
        {
            var linkInfo = new MessageBoxInfo()
            {
                Title = title,
                LinkText = linkMessage,
                LinkUrl = linkUrl
            };

            MessageBoxNew.Show(MessageType.Warning, message, linkInfo);
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            _viewModel.Cancel(true);
        }

        private void Uninstall(object sender, RoutedEventArgs e)
        {
            _viewModel.PerformInstallOrUninstall();
        }
        /// <summary>
        /// Install starts the view model's timer before the shared install-or-uninstall call;
        /// Uninstall does not.
        /// </summary>
        private void Install(object sender, RoutedEventArgs e)
        {
            _viewModel.StartTimer();
            _viewModel.PerformInstallOrUninstall();
        }

        private void CircleOne_OnMouseEnter(object sender, MouseEventArgs e)
        {
            _viewModel.CircleOneOnMouseOver();
        }

        private void CircleTwo_OnMouseEnter(object sender, MouseEventArgs e)
        {
            _viewModel.CircleTwoOnMouseOver();
        }

        private void CircleThree_OnMouseEnter(object sender, MouseEventArgs e)
        {
            _viewModel.CircleThreeOnMouseOver();
        }

        private void CircleFour_OnMouseEnter(object sender, MouseEventArgs e)
        {
            _viewModel.CircleFourOnMouseOver();
        }

        private void CircleFive_OnMouseEnter(object sender, MouseEventArgs e)
        {
            _viewModel.CircleFiveOnMouseOver();
        }

        private void Circle_OnMouseLeave(object sender, MouseEventArgs e)
        {
            _viewModel.LeaveCircle();
        }

        private void LaunchJalterelTextBlock_OnMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            string error;
            // On a successful launch the installer's loop is stopped; on failure the error is
            // shown with shutDown set to true.
            if (_viewModel.LaunchJalterelNoWait("skipcheck", out error))
            {
                CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
                return;
            }
            _viewModel.OnShowErrorMessage(error, null, ErrorMessageBoxButtons.OK, true);
        }

        private void WindowMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag, because WPF's DragMove throws when the left
            // button is not pressed.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void NeedHelpClick(object sender, RoutedEventArgs e)
        {
            _viewModel.HelpGridVisibility = true;
        }

        private void EServiceClick(object sender, RoutedEventArgs e)
        {
            _viewModel.LaunchEserviceUrl();
        }

        private void LaunchTour(object sender, RoutedEventArgs e)
        {
           _viewModel.LaunchTourUrl();
        }

        private void LanguageSelectionCb_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The language can only change while State is NotPresent.
            if (_viewModel.State == InstallState.NotPresent)
            {
                // Queued on the dispatcher rather than run inline, so it runs after the current
                // selection event finishes; CreateSpecificCulture turns a neutral key such as "fr"
                // into a specific culture like fr-FR before both thread cultures are set and the
                // texts refreshed.
                _viewModel.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var cultureInfo = CultureInfo.CreateSpecificCulture(_viewModel.SelectedLanguage.Key);
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    _viewModel.RefreshLanguage();
                }));
            }
        }
    }
}
