/*
 * Dialog window for a preview image whose bytes the caller supplies, closed by the escape handler.
 */
using System.Windows;
using Core.UI;

namespace Ixrerio.UI.ControlCenter.ProjectPreview
{
    /// <summary>
    /// Interaction logic for ImagePreview.xaml
    /// </summary>
    public partial class ImagePreview : UIWindowBase
    {
        /// <summary>
        /// Set by the caller when the window is created, before ShowDialog.
        /// </summary>
        public byte[] ImageBytes { get; set; }

        public ImagePreview()
        {
            InitializeComponent();
        }

        private void EscapeClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
