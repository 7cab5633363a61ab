/*
 * Shows an image in a borderless window sized to its content. The window closes as soon as the
 * mouse leaves it, a button is pressed on it, or it loses activation. Several of these triggers
 * can fire together or while the window is already closing, so DoClose uses _isClosing to call
 * Close once. After closing, the owner window is reactivated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Interaction logic for BorderlessImageWindow.xaml
    /// </summary>
    public partial class BorderlessImageWindow : UIWindowBase
    {
        bool _isClosing;
        public BorderlessImageWindow()
        {
            InitializeComponent();

            SizeToContent = SizeToContent.WidthAndHeight;

            _isClosing = false;
        }

        public void Initialize(object image)
        {
            if (image == null)
            {
                DoClose();
                return;
            }

            // Only the Source of the passed Image is taken, so the caller's control is not
            // reparented into this window.
            _image.Source = (image as Image).Source;
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            DoClose();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DoClose();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            DoClose();
        }

        private void _window_Closed(object sender, EventArgs e)
        {
            Owner.Activate();
        }

        private void DoClose()
        {
            if (_isClosing)
                return;

            _isClosing = true;

            Close();
        }
    }
}
