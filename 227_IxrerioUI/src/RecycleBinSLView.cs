/*
 * Shows recycle-bin entries in a WPF smart list and sends user actions to the presenter. Restore
 * comes from the Restore button or a list double-click and sends the selected keys; Delete sends
 * the selected rows and Empty sends all rows. The presenter answers through events, which this
 * view turns into message boxes, a modeless progress window, a modal error-log dialog or closing
 * the window. OnInitialize wires the list and the events before calling base.OnInitialize, so
 * _presenter must already be set when it runs.
 */
namespace Ixrerio.UI
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Model.UI;
    using Ixrerio.MP.Proj.Presenter;
    using Ixrerio.MP.Proj.Presenter.UI;
    using Core.UI;
    using Core.MP.Model.UI;
    using Core.MP.Presenter.UI;

    public class RecycleBinSLViewWrapper : Core.UI.WindowBase<RecycleBinSLPresenter, RecycleBinSLModel> { }

    /// <summary>
    /// Interaction logic for RecycleBinSLView.xaml
    /// </summary>
    public partial class RecycleBinSLView : RecycleBinSLViewWrapper
    {

        public RecycleBinSLView()
        {
            InitializeComponent();
            
            // Only the width follows the content; the height stays as the XAML or the user sets
            // it.
            this.SizeToContent = SizeToContent.Width;
            
            // Convert a windows native Icon into a WPF Bitmap.
            _icon.Source = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle,
                                                               Int32Rect.Empty,
                                                               BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// The list and the handlers are hooked up first, so nothing the presenter raises during
        /// base initialization goes unheard.
        /// </summary>
        protected override void OnInitialize(RecycleBinSLPresenter presenter)
        {
            InitSmartList();
            InitEvents();
            base.OnInitialize(presenter);
        }

        private void InitSmartList()
        {
            // The list is driven by the presenter's own list presenter, which holds the selection
            // that Restore, Delete and Empty later read.
            _smartList.Initialize(_presenter.SlPresenter);
        }


        private void InitEvents()
        {
            // A double-click arrives as a presenter event rather than as a WPF event on the
            // control.
            _presenter.SlPresenter.MouseDoubleClick += _presenter_MouseDoubleClick;

            _presenter.CloseForm += _presenter_CloseForm;
            _presenter.WarningMessage += _presenter_WarningMessage;
            _presenter.InfoMessage += _presenter_InfoMessage;
            _presenter.YesNoQuestion += _presenter_YesNoQuestion;
            _presenter.OpenRecycleBinErrorLog += _presenter_OpenRecycleBinErrorLog;
            _presenter.progressFormShow += _presenter_ProgressFormShow;
        }

        private void DoRestore()
        {
            // The cast works only if SelectedKeys is really a List<object[]>; any other type
            // throws InvalidCastException here.
            _presenter.RestoreButtonClicked((List<object[]>) _smartList.SelectedKeys);
        }


        private void _presenter_ProgressFormShow(ProgressFormPresenter progressFormPresenter) 
        {
            // The progress window is owned by this window and shown modelessly, so this handler
            // returns at once.
            ProgressFormView ProgressFormView = new ProgressFormView();
            ProgressFormView.Owner = this;
            ProgressFormView.Initialize(progressFormPresenter);
            ProgressFormView.Show();
        }

        private void _presenter_MouseDoubleClick(object sender, System.EventArgs e)
        {
            // If the double-click did not come from a non-select state, 
            // then restore the selected file.
            if (!_presenter.SlPresenter.SetNoSelect)
            {
                DoRestore();
            }
       }

        void _presenter_WarningMessage(string message)
        {
            MessageBoxNew.Warning(this, message);
        }

        void _presenter_YesNoQuestion(string message)
        {
            // The answer comes later through the callback, not as a return value.
            MessageBoxNew.YesNoQuestion(this, message, ConfirmEmptyMessageBoxClosed);
        }

        private void ConfirmEmptyMessageBoxClosed(Core.MP.Model.Result result, MessageBoxModel msgdialog)
        {
            // Any result other than Yes, such as No or closing the box, is passed on as false.
            _presenter.EmptyConfirmed(result == Core.MP.Model.Result.Yes);
        }

        void _presenter_InfoMessage(string message)
        {
            MessageBoxNew.Info(this, message);
        }

        private void _presenter_CloseForm(bool dialogresult)
        {
            // DialogResult is set before Close, so whoever opened the window can read the outcome.
            DialogResult = dialogresult;
            this.Close();
        }


        private void _presenter_OpenRecycleBinErrorLog(Ixrerio.MP.Proj.Presenter.UI.RecycleBinErrorLogPresenter recycleBinErrorLogPresenter)
        {
            var des = new Ixrerio.UI.RecycleBinErrorLogView();
            // The error log gets this window's owner as its owner, not this window, and ShowDialog
            // blocks until it closes.
            des.SetOwner(this.GetOwner());
            des.Initialize(recycleBinErrorLogPresenter);
            des.ShowDialog();
        }


        private void _btnRestore_Click(object sender, RoutedEventArgs e)
        {
            DoRestore();
        }

        private void _btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Delete sends whole selected rows, while Restore sends only their keys.
            _presenter.DeleteButtonClicked(_smartList.GetSelectedRows());
        }

        private void _btnShowErrors_Click(object sender, RoutedEventArgs e)
        {
            _presenter.ShowErrorsButtonClicked();
        }

        private void _btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void _btnEmpty_Click(object sender, RoutedEventArgs e)
        {
            _presenter.EmptyButtonClicked(_smartList.GetAllRows());
        }
    }
}
