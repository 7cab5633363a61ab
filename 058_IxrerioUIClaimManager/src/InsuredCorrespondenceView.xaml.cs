/*
 * Code-behind for the insured correspondence view, typed by AdminFlag. After the base
 * initialization it sets up the embedded rich-text editor with a presenter obtained from its own
 * presenter.
 */
using System.Windows;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ClaimManager
{
    public class InsuredCorrespondenceViewWrapper : ClaimManagerView<InsuredCorrespondencePresenter, InsuredCorrespondenceModel, AdminFlag>
    {
    }
    /// <summary>
    /// Interaction logic for InsuredCorrespondenceView.xaml
    /// </summary>
    public partial class InsuredCorrespondenceView : InsuredCorrespondenceViewWrapper
    {
        public InsuredCorrespondenceView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the base initialization first. The editor is set up only when both the XAML-named
        /// field and Presenter exist. MaxLength is set before the editor receives its presenter.
        /// </summary>
        protected override void InitializeImpl()
        {
            base.InitializeImpl();
            if (_correspondenceRft != null && Presenter != null)
            {
                _correspondenceRft.MaxLength = 32767;
                _correspondenceRft.Initialize(Presenter.GetRtfEditorPresenter());
            }
        }
    }
}
