/*
 * Code-behind for the import-inventory window. After the XAML loads, it fills _infoIcon with the
 * system Information icon, converting the Win32 icon handle into a WPF bitmap source.
 */
using Core.MP.Presenter;
using Core.UI;
using Core.Sys.MVVM;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.EWD
{
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Windows.Interop;
    using System.Drawing;
    /// <summary>
    /// Interaction logic for ImportInventory.xaml
    /// </summary>
    public partial class ImportInventory
    {
        public ImportInventory()
        {
            // This call must come first, because _infoIcon only exists once the XAML is loaded.
            InitializeComponent();

            //load information icon
            _infoIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
