/*
 * A window listing EBRCB documents in a smart list. OnInitialize subscribes three presenter
 * events, each opening a modal dialog owned by this window: policy type, RTF editor for PCA text,
 * and login. It also copies the presenter's title and binds the smart list before base
 * initialization. EBRCBDocSLViewWrapper closes the generic WindowBase over the presenter and model
 * types, giving the partial class a non-generic base.
 */
using System.Windows;
using System.Windows.Forms;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;

namespace Ixrerio.UI.Proj
{
    public partial class EBRCBDocSLView : EBRCBDocSLViewWrapper
    {
        #region Constructor

        public EBRCBDocSLView()
        {
            InitializeComponent();
        }

        #endregion

        #region Override Methods
        protected override void OnInitialize([NotNull] MP.Proj.Presenter.EBRCBDocSLPresenter presenter)
        {
            presenter.ShowPCAType += ShowPCADialog;
            presenter.ShowPolicyType += ShowPolicyType;
            presenter.ShowLogin += ShowLogin;
            base.Title = presenter.Title;
            // Reads _presenter rather than the parameter, so it relies on _presenter being set
            // before this override runs.
            _smartList.Initialize(_presenter.SLPresenter);
            base.OnInitialize(presenter);
        }

        #endregion

        #region Private Methods

        private void ShowPolicyType([NotNull] MP.Proj.Presenter.PolicyTypePresenterDialog policyTypePresenterDialog)
        {
            PolicyTypeView view = new PolicyTypeView();
            view.Initialize(policyTypePresenterDialog);
            // Owning the dialog keeps it above this window while ShowDialog blocks.
            view.Owner = this;
            view.ShowDialog();
        }

        private void ShowPCADialog([NotNull] MP.Proj.Presenter.PCADialogPresenter pcaDialogPresenter)
        {
            // The PCA presenter is displayed in the general RTF editor view.
            RtfEditorDialogView rtfEditorDialogView = new RtfEditorDialogView();
            rtfEditorDialogView.Initialize(pcaDialogPresenter);
            rtfEditorDialogView.Owner = this;
            rtfEditorDialogView.ShowDialog();
        }

        private void ShowLogin([NotNull]GenericLoginForm_Presenter loginPresenter)
        {
            var view = new GenericLoginForm_View();
            view.Initialize(loginPresenter);
            view.Owner = this;
            view.ShowDialog();
        }

        #endregion
    }

    public class EBRCBDocSLViewWrapper : WindowBase<MP.Proj.Presenter.EBRCBDocSLPresenter, MP.Proj.Model.EBRCBDocSLModel>
    {
    }
}
