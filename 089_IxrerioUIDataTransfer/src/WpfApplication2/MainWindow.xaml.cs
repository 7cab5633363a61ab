using System.Windows;

namespace WpfApplication2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ResourceDictionary
    {
        /// <summary>
        /// Code-behind for a ResourceDictionary that holds no resources, so nothing runs at
        /// construction.
        /// </summary>
        public MainWindow()
        {
        }
    }
}
