using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Deliverer
{
    /// <summary>
    /// Interaction logic for notificationwindow.xaml
    /// </summary>
    public partial class NotificationWindow : Window
    {
        public NotificationWindow()
        {
            InitializeComponent();
        }

        private void On_OK(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private ImageSource _sourceCache;
        /// <summary>
        /// The button stands in for a check box: clearing the image means unchecked, and the cached
        /// source restores it.
        /// </summary>
        private void _fauxCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (_realImage.Source != null)
            {
                 _sourceCache = _realImage.Source;
                _realImage.Source = null;
            }
            else
            {
                _realImage.Source = _sourceCache;
            }
        }

        /// <summary>
        /// True when the check image is shown; the window opens with its image set
        /// (notificationwindow.xaml), so this starts true.
        /// </summary>
        public bool RestartJalterel
        {
            get { return _realImage.Source != null; }
        }
    }
}
