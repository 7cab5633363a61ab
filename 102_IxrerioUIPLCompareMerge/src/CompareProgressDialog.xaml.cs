/*
 * Declares the compare-progress dialog window, with a wrapper class that fixes the presenter and
 * model type arguments so the XAML partial class can derive from a non-generic base.
 */
using Ixrerio.MP.PLCompareMerge.Presenter;
using Ixrerio.MP.PLCompareMerge.Model;

namespace Ixrerio.UI.PLCompareMerge {
   public class CompareProgressDialogWrapper : Core.UI.WindowBase<CompareProgressPresenter, CompareProgressModel> {}
    /// <summary>
    /// Interaction logic for CompareProgressDialog.xaml
    /// </summary>
    public partial class CompareProgressDialog :CompareProgressDialogWrapper{
        public CompareProgressDialog() {
            InitializeComponent();
        }
    }
}
