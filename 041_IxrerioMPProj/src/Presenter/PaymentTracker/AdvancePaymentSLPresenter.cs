/*
 * Presenter for the smart list that picks a project and records an advance payment against it. The
 * view gets the list presenter from GetSmartListPresenter, which wires its add, double-click and
 * cancel events to this class. Add builds payment-tracker information for the project and opens
 * the payment dialog over its coverage list. When that dialog closes, an accepted payment is
 * posted and the list refreshed, and a tracker built only for this run is cleared back to its
 * payments. CleanUpMemory, hooked to window close in Initialized, removes these handlers.
 */
using System;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.Rpt.DataParse.PaymentTracker;
using Core.MP.Presenter;

namespace Ixrerio.MP.Proj.Presenter.PaymentTracker
{
    public class AdvancePaymentSLPresenter : PresenterDialog<AdvancePaymentSLModel>
    {
        private SmartListPresenter _slPresenter;
        private AdvancePaymentPresenter _apPresenter;
        private PTInfo _ptInfo;
        private PTCoverageList _covList;
        private bool _created;

        public event Action<AdvancePaymentPresenter> ShowAdvancePaymentWindow;

        public AdvancePaymentSLPresenter(AdvancePaymentSLModel model) : base(model)
        {
        }

        public override void Initialized()
        {
            EventCloseWindow += CleanUpMemory;
        }

        private void SLPresenterOnCancelButtonClick(object sender, EventArgs eventArgs)
        {
            CloseWindow();
        }

        private void PresenterOnMouseDoubleClick(object sender, EventArgs eventArgs)
        {
            AddButtonClick(sender, eventArgs);
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            // _created records whether a tracker was built for this call; a new, not-yet-generated
            // tracker gets the minimum date as its last generation time.
            _created = _model.CreatePaymentTracker(out _ptInfo);
            if (!_ptInfo.PaymentTracker.Generated && _created)
            {
                _ptInfo.PaymentTracker.LastGenerated = XWDateTime.MinValue;
            }
            _covList = _ptInfo.GetCoverageList();
            // With no coverage there is nothing to pay against, so only a warning is shown and no
            // payment dialog opens.
            if (_covList.Count == 0)
            {
                SendWarning(RS.PMT_TRACKER_ADVANCE_PMNT);
                return;
            }
            // The payment dialog is opened through the ShowAdvancePaymentWindow event, and its
            // close event is handled below.
            _apPresenter = new AdvancePaymentPresenter(new AdvancePaymentModel(_covList, false, _ptInfo, true));
            _apPresenter.WindowClosedEvent += ApPresenterOnWindowClosedEvent;
            SysAction.RunAction(ShowAdvancePaymentWindow, _apPresenter);
        }

        private void ApPresenterOnWindowClosedEvent(AdvancePaymentModel m)
        {
            if (m.Result)
            {
                // Posts the payment using the date, check and note entered in the dialog, marks
                // the estimate data changed and refreshes the list.
                PTReport.PostAdvancedPayment(_ptInfo, m.Date, m.Check, m.Note, _covList, null);
                _ptInfo.EstData.Changed = true;
                _model.Refresh();
            }
            // Runs whether or not the payment was accepted, so a tracker built only for this run
            // keeps nothing but its payments.
            if (_created)
            {
                _ptInfo.ClearAllButPayments();
            }
        }

        public SmartListPresenter GetSmartListPresenter()
        {
            _slPresenter = new SmartListPresenter(_model, false);
            _slPresenter.CancelButtonClick += SLPresenterOnCancelButtonClick;
            _slPresenter.AddButtonClick += AddButtonClick;
            _slPresenter.MouseDoubleClick += PresenterOnMouseDoubleClick;

            return _slPresenter;
        }

        /// <summary>
        /// Removes each handler this class added, so closed presenters are not kept alive by event
        /// links.
        /// </summary>
        public override void CleanUpMemory()
        {
            EventCloseWindow -= CleanUpMemory;
            if (_slPresenter != null)
            {
                _slPresenter.CancelButtonClick -= SLPresenterOnCancelButtonClick;
                _slPresenter.AddButtonClick -= AddButtonClick;
                _slPresenter.MouseDoubleClick -= PresenterOnMouseDoubleClick;
            }
            if (_apPresenter != null)
            {
                _apPresenter.WindowClosedEvent -= ApPresenterOnWindowClosedEvent;
            }
            base.CleanUpMemory();
        }
    }
}
