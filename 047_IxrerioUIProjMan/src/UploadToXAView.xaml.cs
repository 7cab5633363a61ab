/*
 * Drives the upload window. It subscribes to its presenter's events to show messages, open a modal
 * upload assignment window, and build schedule details through GanttChartViewHelper. It also
 * mirrors the busy indicator's IsBusy state into a dependency property. The presenter field is set
 * and the handlers are wired before the base initialization runs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xaml;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    public class UploadToXAViewWrapper : WindowBase<UploadToXAPresenter, UploadToXAModel>
    {
    }

    public partial class UploadToXAView : UploadToXAViewWrapper,
        IViewControl<UploadToXAPresenter, UploadToXAModel>
    {
        #region Constructor

        public UploadToXAView() 
        {
            InitializeComponent();
            // A one-way binding from _busyIndicator.IsBusy keeps MyProperty equal to the
            // indicator's busy state. Each change of that state reaches CallBack through the
            // property metadata.
            SetBinding(MyPropertyProperty, new System.Windows.Data.Binding("IsBusy") { Source = _busyIndicator });   
        }
        public bool MyProperty
        {
            get { return (bool)GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }

        /// <summary>
        /// Registered with a change callback, so every new value invokes CallBack.
        /// </summary>
        public static readonly DependencyProperty MyPropertyProperty =
            DependencyProperty.Register("MyProperty", typeof(bool), typeof(UploadToXAView),
            new PropertyMetadata(CallBack));

        private static void CallBack(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            System.Threading.Thread.Sleep(400);
        }

        #endregion

        #region Protected

        protected override void OnInitialize(UploadToXAPresenter presenter)
        {
            _presenter = presenter;
            _presenter.ShowUploadAssignmentDialog += OnShowUploadAssignmentDialog;
            _presenter.CreateScheduleDetails += OnCreateScheduleDetails;
            _presenter.ShowInfo += ShowInfo;
            base.OnInitialize(presenter);
        }

        /// <summary>
        /// When error is true the message is shown as a warning and the method returns; otherwise
        /// it is shown as information. Both message boxes ignore the result they report.
        /// </summary>
        private void ShowInfo(bool error, string message)
        {
            if (error)
            {
                MessageBoxNew.Warning(this, message, (result, model) => { });
                return;
            }
            MessageBoxNew.Info(this, message, (result, model) => { });
        }
        #endregion

        #region Private

        private void OnShowUploadAssignmentDialog([NotNull] UploadAssignmentSLManagerPresenter presenter)
        {
            var window = new UploadAssignmentSLView();
            window.Initialize(presenter);
            // When the assignment window closes, the presenter gets the same assignment presenter
            // back so it can read the outcome.
            window.Closed += (sender, args) => _presenter.UploadAssignmentResult(presenter);
            window.ShowDialog(presenter);
        }

        private void OnCreateScheduleDetails(List<ScheduleListPresenter> scheduleListPresenters)
        {
            // Schedule detail creation goes to the shared helper, together with this view's
            // presenter.
            GanttChartViewHelper.CreateScheduleDetails(_presenter, scheduleListPresenters);
        }

        #endregion
    }
}
