/*
 * Modal calendar picker: Escape and Cancel close it with a false dialog result, OK with true, and
 * mouse capture taken by calendar parts other than buttons is released.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;

namespace Ixrerio.UI.ControlCenter
{
    /// <summary>
    /// Interaction logic for CalendarDialog.xaml
    /// </summary>
    public partial class CalendarDialog : UIWindowBase
    {
        public CalendarDialog()
        {
            InitializeComponent();
        }

        // Close dialog on ESC
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void OnCalendarGotMouseCapture(object sender, MouseEventArgs e)
        {
            // Buttons keep capture because a WPF button needs it to complete its click. Releasing
            // it elsewhere lets the next click go straight to another element.
            if (e.OriginalSource is UIElement source && !(source is Button))
            {
                source.ReleaseMouseCapture();
            }
        }
    }
}
