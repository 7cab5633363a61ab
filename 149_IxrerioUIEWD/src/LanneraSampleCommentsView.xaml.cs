/*
 * A modal dialog for editing a sample's comment text. Save or Return passes the text to
 * CallBackAction and closes the window, while Cancel or Escape closes it without calling back. On
 * close, the handlers and the callback are released.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using GalaSoft.MvvmLight.Messaging;

namespace Ixrerio.UI.EWD
{
    public class LanneraSampleCommentsViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, LanneraSampleCommentsViewModel>
    {
        
    }

    /// <summary>
    /// Interaction logic for LanneraSampleCommentsView.xaml
    /// </summary>
    public partial class LanneraSampleCommentsView : LanneraSampleCommentsViewWrapper
    {
        public LanneraSampleCommentsView()
        {
            InitializeComponent();
            Closed += CleanUpEvents;
        }

        /// <summary>
        /// Runs once on Closed. It detaches the Closed, button and key handlers and drops the
        /// callback, so the window keeps no reference to its caller.
        /// </summary>
        private void CleanUpEvents(object sender, EventArgs e)
        {
            Closed -= CleanUpEvents;
            _saveButton.Click -= _saveButton_OnClick;
            _cancelButton.Click -= _cancelButton_OnClick;
            _mainGrid.KeyDown -= KeyPressed;
            CallBackAction = null;
        }

        public System.Action<string> CallBackAction;

        private void _saveButton_OnClick(object sender, RoutedEventArgs e)
        {
            SysAction.RunAction(CallBackAction, _comments.Text);
            Close();
        }

        private void _cancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Return and Escape reuse the button handlers. Setting Handled stops the key from routing
        /// further, so other controls do not process it as well.
        /// </summary>
        private void KeyPressed(object sender, KeyEventArgs keyEventArgs)
        {
            if (keyEventArgs.Key == Key.Return)
            {
                this._saveButton_OnClick(sender, new RoutedEventArgs() );
                keyEventArgs.Handled = true;
            }
            else if(keyEventArgs.Key == Key.Escape)
            {
                this._cancelButton_OnClick(sender, new RoutedEventArgs());
                keyEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Never returns null, and a null assignment is stored as an empty string.
        /// </summary>
        [NotNull]
        public string Comments
        {
            get
            {
                return _comments.Text ?? string.Empty;
            }
            set
            {
                _comments.Text = value ?? string.Empty;
            }
        }
    }
}
