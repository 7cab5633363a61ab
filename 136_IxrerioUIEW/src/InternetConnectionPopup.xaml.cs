/*
 * Shows an internet-connection message as a small control. The constructor puts the system
 * Information icon, scaled to 16 by 16, into the info image. SetContext makes the message the data
 * context for the bindings.
 */
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Ixrerio.MP.EW.Presenter.Messages;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.EW
{
    /// <summary>
    /// Interaction logic for InternetConnectionPopup.xaml
    /// </summary>
    public partial class InternetConnectionPopup : UserControl
    {
        public InternetConnectionPopup()
        {
            InitializeComponent();

            // The icon is set only when the image element exists.
            if (_infoImage != null)
            {
                _infoImage.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromWidthAndHeight(16, 16));
            }
        }

        public void SetContext(InternetConnectionMessage msg)
        {
            this.DataContext = msg;
        }
    }
}
