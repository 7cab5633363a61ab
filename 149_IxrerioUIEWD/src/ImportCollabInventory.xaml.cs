using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for ImportCollabInventory . xaml
    /// </summary>
    public partial class ImportCollabInventory
    {
        public ImportCollabInventory()
        {
            InitializeComponent();
            // The system Information icon is converted from its Win32 handle to a WPF image
            // source; an empty rect takes the whole icon.
            _infoIcon.Source = Imaging.CreateBitmapSourceFromHIcon(
                    System.Drawing.SystemIcons.Information.Handle,
                    System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
        }
    }

    /// <summary>
    /// Wraps a <see cref="WindowBase{T,K}"/> for use inside the UI library. 
    /// </summary>
    public class ImportCollabInventoryWrapper : Core.UI.WindowBase<ImportOptionsPresenter, ImportOptionsModel>
    {

    }
}
