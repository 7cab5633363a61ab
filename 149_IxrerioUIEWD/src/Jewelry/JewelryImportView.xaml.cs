/*
 * Binds WindowBase to JewelryImportViewModel and JewelryImportModelStub for the jewelry import
 * window, adding nothing beyond loading its markup.
 */
using Core.UI;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public class JewelryImportViewWrapper : WindowBase<JewelryImportViewModel, JewelryImportModelStub>
    {
        public JewelryImportViewWrapper()
        {
        }
    }

    public partial class JewelryImportView : JewelryImportViewWrapper
    {
        public JewelryImportView()
        {
            InitializeComponent();
        }
    }
}
