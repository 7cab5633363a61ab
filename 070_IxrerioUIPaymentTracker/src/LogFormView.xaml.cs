/*
 * Log window that subscribes on initialization to the presenter's close and print events. Closing
 * unsubscribes its own handler and then closes the window. Printing sends the given error text
 * straight to the printer, using the presenter's state.
 */
using Core.UI;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.UI.PrintLib;
using System;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Interaction logic for LogFormView.xaml
    /// </summary>
    public class PaymentTrackerLogFormViewWrapper :
        WindowBase<PaymentTrackerLogFormPresenter, PaymentTrackerLogFormModel>
    {
    }

    public partial class LogFormView
    {
        #region Constructors

        public LogFormView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the loaded controls exist when their language text
            // is replaced.
            LanguageReplacer.Replace(this);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="presenter"></param>
        protected override void OnInitialize(PaymentTrackerLogFormPresenter presenter)
        {
            _presenter.CloseDialog += _presenter_CloseDialog;
            _presenter.EventPrint += OnEventPrint;
        }

        private void _presenter_CloseDialog()
        {
            // Unsubscribes before closing, so this handler runs at most once per subscription.
            _presenter.CloseDialog -= _presenter_CloseDialog;
            Close();
        }

        void OnEventPrint(string errors)
        {
            PrintLibUI.DirectPrintFromString(errors, _presenter.Xm8State, null);
        }
        
        #endregion
    }
}
