using System.Windows;
using System.Windows.Forms;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.Contact.Presenter;
using Core.UI.Extended;


namespace Ixrerio.UI.Proj
{
    public partial class EBRCBSettingsView : EBRCBSettingsWindowWrapper
    {
        #region Constructor

        public EBRCBSettingsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// This cleanup mirrors OnInitialize. Each handler added there must be removed here, or the
        /// presenter keeps the closed window alive.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            _presenter.ShowEbrcbDocSL -= ShowEBRCBDocSL;
            _presenter.ShowRtfEditorDialog -= ShowRtfEditorDialog;
            _presenter.OpenPCAForm -= OpenPCAForm;
            _presenter.ShowLoginDialog_ -= ShowLoginDialog;
            _presenter.CleanupPresenter();

            base.OnClosedCleanUp();
        }

        protected override void OnInitialize([NotNull] EBRCBSettingsPresenter presenter)
        {
            // Manual sizing is set before base initialization, so the smart list can fill the star
            // row instead of the window shrinking to fit its content.
            base.SizeToContent = SizeToContent.Manual;

            base.OnInitialize(presenter);

            _EBRCBSettingsSL.Initialize(presenter.SLPresenter);
            presenter.OpenPCAForm += OpenPCAForm;
            presenter.ShowLoginDialog_ += ShowLoginDialog;
            presenter.ShowEbrcbDocSL += ShowEBRCBDocSL;
            presenter.ShowRtfEditorDialog += ShowRtfEditorDialog;
           // A read-only presenter hides the editors, buttons and labels for EBRCB, fraud and SDCP
           // wording. Only the policy type, the list and the publish/close row stay visible.
           if (presenter.ReadOnly)
           {
               _sfEBRCB.Visibility = Visibility.Collapsed;
               _sfFraud.Visibility = Visibility.Collapsed;
               _sfSDCP.Visibility = Visibility.Collapsed;
               _btnApplyChanges.Visibility = Visibility.Collapsed;
               _btnFraud.Visibility = Visibility.Collapsed;
               _btnSDCP.Visibility = Visibility.Collapsed;
               _lblFraudLanguage.Visibility = Visibility.Collapsed;
               _lblSDCP.Visibility = Visibility.Collapsed;
               _lblEBRCB.Visibility = Visibility.Collapsed;
           }

        }

        #endregion

        #region Events

        /// <summary>
        /// Nothing is shown when mlDoc is null. The using block disposes the Windows Forms dialog
        /// after it closes.
        /// </summary>
        private void OpenPCAForm(MultLangTextDoc mlDoc, string policyString, string code, bool modify, bool readOnly)
        {
#if false // PCAForm is written against another version of RtfEditorForm and its EditFlags (Edit, Save, Exit); 100 leaves it out.
            using (var pcaForm = new PCAForm())
            {
                if (mlDoc != null)
                {
                    pcaForm.Initialize(mlDoc, policyString, code, modify, readOnly,_presenter.Xm8State);
                    pcaForm.ShowDialog(this);
                }
            }
#endif
        }

        /// <summary>
        /// Returns true only when SetPCAModifyCredentials accepts the entered credentials.
        /// Cancelling the dialog leaves the result false.
        /// </summary>
        private bool ShowLoginDialog(string user)
        {
            GenericLoginForm_Model model = new GenericLoginForm_Model();
            GenericLoginForm_Presenter prefEBPresenter = new GenericLoginForm_Presenter(model);

            prefEBPresenter.UserName = user;
            // The user name is fixed to the caller's value, and only the password can be entered.
            prefEBPresenter.UserEnabled = false;
            prefEBPresenter.Title = "EBRCB Login";

            bool result = false;
            // The callback runs during the modal ShowDialog call, so result is set before it is
            // returned.
            prefEBPresenter.OnDialogAccepted = (userName, password) =>
            {
                string msg;
                result = _presenter.Xm8State.Xm8Tables.SetPCAModifyCredentials(userName, password,out msg);
                if (!result)
                    MessageBoxOld.Warning(this,Core.Data.Res.RS.LOGIN_FAILURE_STR+"\n\n"+msg);
            };
            GenericLoginForm_View dialog = new GenericLoginForm_View();
            dialog.SetOwner(this);
            dialog.ShowDialog(prefEBPresenter);

            return result;
        }

        private void ShowRtfEditorDialog(RtfEditorDialogPresenter presenter)
        {
            var view = new RtfEditorDialogView();
            view.Initialize(presenter);
            // No owner is set, unlike the other dialogs opened from this window.
            view.ShowDialog();
        }
        
        private void ShowEBRCBDocSL(EBRCBDocSLPresenter presenter)
        {
            EBRCBDocSLView view = new EBRCBDocSLView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        #endregion
    }

    public class EBRCBSettingsWindowWrapper : WindowBase<EBRCBSettingsPresenter, MP.Proj.Model.EBRCBSettingsModel>
    {
    }
}
