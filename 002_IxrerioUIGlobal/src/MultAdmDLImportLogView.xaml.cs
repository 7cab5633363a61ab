/*
 * Window for MultAdmDLImportLogPresenter and its model. A non-generic WindowBase subclass serves
 * as its XAML base type, and the window's only own behavior is closing when the close button is
 * clicked.
 */
using System.Windows;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for MultAdmDLImportLogView.xaml
    /// </summary>
    public class MultAdmDLImportLogViewWrapper : Core.UI.WindowBase<MultAdmDLImportLogPresenter,
                                                                    MultAdmDLImportLogModel>
    {
    }

    public partial class MultAdmDLImportLogView : MultAdmDLImportLogViewWrapper
    {
        public MultAdmDLImportLogView()
        {
            InitializeComponent();
        }

        private void _closeBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
