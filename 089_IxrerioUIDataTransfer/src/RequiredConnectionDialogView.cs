/*
 * A connection dialog that gives its presenter UI callbacks for XactNet work: running GetInst,
 * checking for shutdown, registering, and hiding itself or showing itself modally. The static
 * ShowStandardClient is assigned on the presenter class so that it can open the standard client
 * window. The dialog sizes to its content and raises itself to the front once rendered. Key-ups go
 * to the presenter, and the configure click opens XactNet configuration.
 */
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.Busi.XactNet;
using Core.Busi.VelmeRo;
using Core.Interface.ITables;
using Core.Data.XactNet;
using Core.UI;
using Core.MP.XactNet.Model;
using Core.MP.VelmeRo.Model;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Proj.Presenter.DataTransfer;

namespace Ixrerio.UI.DataTransfer
{
    public class RequiredConnectionDialogWrapper : WindowBase<RequiredConnectionDialogPresenter, RequiredConnectionDialogModel>
    {
    }

    public partial class RequiredConnectionDialogView : RequiredConnectionDialogWrapper
    {
        public RequiredConnectionDialogView()
        {
            InitializeComponent();

            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize([NotNull] RequiredConnectionDialogPresenter presenter)
        {
            // This is set on the class rather than on the instance, before base initialization
            // runs, so it applies to every RequiredConnectionDialogPresenter.
            RequiredConnectionDialogPresenter.ShowStandardClient = ShowStandardClient;

            base.OnInitialize(presenter);

            _presenter.DoGetInst          = DoGetInst;
            _presenter.CheckForShutDown   = CheckForShutDown;
            _presenter.DoXactNetConnectRegister = DoXactNetConnectRegister;
            _presenter.Hide               = Hide;
            // The presenter's Show maps to ShowModal, so showing through the presenter opens the
            // dialog modally.
            _presenter.Show               = ShowModal;
        }

        private void KeyUpHandler([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            if (_presenter != null)
                _presenter.KeyUpHandler(e);
        }

        private void ConfigureClick([NotNull] object sender, [NotNull] RoutedEventArgs e)
        {
            if (_presenter != null)
                XactNetConnect.DoConfiguration(this, _presenter.Xm8State);
        }

        protected override void OnContentRendered([CanBeNull] System.EventArgs e)
        {
            base.OnContentRendered(e);

            // bring the dialog to top
            Activate();
            // Setting Topmost to true and then false raises the window above others once without
            // keeping it pinned on top.
            Topmost = true;
            Topmost = false;
            Focus();
        }

        private void DoGetInst([NotNull] ConnectionResults connectionResults)
        {
            if (_presenter != null)
            {
                // don't know what to do with this object, but need to construct 
                GetInst getInstObj = new GetInst(_presenter.Xm8State);
                // The call combines the InstBilling, InstDraftRecvr and InstRpmAdmin flags into
                // one GetInst run, and results go into the given connectionResults.
                getInstObj.RunGetInst(this, InstallFlags.InstBilling | InstallFlags.InstDraftRecvr | InstallFlags.InstRpmAdmin, null, null, connectionResults);
            }
        }

        /// <summary>
        /// This function is used to display the ClientWindow XactNet dialog.
        /// IMPORTANT: This method MUST be controlled by the dependency injection.
        /// NEVER call ths method directly.
        /// </summary>
        public static bool ShowStandardClient([NotNull] ICoreState xm8State, [NotNull] ConnectionResults connectionResults)
        {
            using (var dlg = new StandardClient())
            {
                // Licensing may succeed, registration shows a message automatically if needed,
                // inventory is skipped, and both upload and download are allowed.
                var protocolParams = new ProtocolParams(LicenseStyleEnum.CanSucceed, RegisterStyleEnum.AutoShowMessageIfNecessary, InventoryStyleEnum.Skip, UploadDownloadStyleEnum.Both);
                var xnetPageParams = new ConnectionParams(protocolParams, 0, RequestForUsersEnum.All, SmartObjectTypeEnum.Unknown, string.Empty);


                dlg.Initialize(ClientStyleEnum.Normal, xnetPageParams, xm8State, connectionResults);
                // The using block disposes the client after ShowDialog returns its result.
                return dlg.ShowDialog(null, false);
            }
        }

        private bool CheckForShutDown([NotNull] SmartObjectResults soResults)
        {
            return XactNetConnect.CheckForShutdown(this, soResults);
        }

        private bool DoXactNetConnectRegister([NotNull] XfrDelegates xfrDelegates)
        {
            // Returns false without registering when no presenter is held.
            return _presenter != null && XactNetConnect.DoRegister(this, _presenter.Xm8State, xfrDelegates);
        }
    }
}
