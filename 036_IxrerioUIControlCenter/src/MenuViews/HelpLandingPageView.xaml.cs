using System.Windows;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.UI.Extended;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter.MenuViews
{
    public partial class HelpLandingPageView
    {
        private HelpLandingPresenter _presenter;
        private LoadingDialog _dialog;

        public HelpLandingPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false because this page never handles navigation or key presses itself.
        /// </summary>
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }

        public void OnHelpLandingDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The delegate and events are wired to whichever presenter is new; a presenter
            // replaced without CleanUpControl keeps these handlers.
            _presenter = e.NewValue as HelpLandingPresenter;
            if (_presenter != null)
            {
                _presenter.ShowAboutJalterel = ShowAboutJalterel;
                _presenter.ShowMessage += ShowMessage;
                _presenter.ShowLoadingDialog += ShowLoadingDialog;
                _presenter.CloseLoadingDialog += CloseLoadingDialog;
            }
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            if (_presenter != null)
            {
                // Unhooks exactly what the DataContext change wired up, so the presenter no longer
                // calls back into this view.
                _presenter.ShowAboutJalterel = null;
                _presenter.ShowMessage -= ShowMessage;
                _presenter.ShowLoadingDialog -= ShowLoadingDialog;
                _presenter.CloseLoadingDialog -= CloseLoadingDialog;
            }
        }

        private void ShowAboutJalterel(HelpLandingModel model, string xactNetAddress)
        {
#if false // AboutDialog's XAML is in no part (the class stays out).
            var presenter = new AboutPresenter(new AboutModel(model.HelpXm8State, xactNetAddress));
            OpenDialogWithOpaqueParent<AboutDialog, AboutPresenter, AboutModel>(presenter);
#endif
        }

        private void ShowLoadingDialog()
        {
            // One loading dialog is reused until it is closed, so repeated calls do not stack
            // dialogs.
            if (_dialog == null)
            {
                _dialog = new LoadingDialog(ParentWindow);
                var presenter = new LoadingDialogPresenter(new LoadingDialogModel(RS.DOWNLOAD_HELP_FILE));
                _dialog.Initialize(presenter);
            }
            // The parent window is dimmed on every call; CloseLoadingDialog removes it again only
            // when the dialog can close.
            UIWindowBase.ApplyOpacity(ParentWindow);
            _dialog.Show();
        }

        private void CloseLoadingDialog()
        {
            if (_dialog != null && _dialog.CanClose)
            {
                _dialog.Close();
                UIWindowBase.RemoveOpacity(ParentWindow);
                // Clearing the field makes the next ShowLoadingDialog build a fresh dialog.
                _dialog = null;
            }
        }
    }
}
