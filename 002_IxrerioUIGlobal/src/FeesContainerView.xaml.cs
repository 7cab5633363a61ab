/*
 * Shows a list of fee editors for a FeesContainerPresenter. Initialize hooks the presenter's
 * events; AddFee and RemoveFee then add or remove a FeeControlView at a given index. _feeControls
 * holds the same controls in the same order as _pnlFeesStack.Children, so one index serves both
 * when a fee is removed or focused. Clicks go the other way: the add link and each fee's remove
 * link are passed to the presenter, which raises the matching event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;
using System.Collections.Generic;
using Core.UI;


namespace Ixrerio.UI.Global
{
    public partial class FeesContainerView : ControlBase, IViewControl<FeesContainerPresenter, FeesContainerModel>
    {
        public int MinFeesWidth { get { return 800; } }

        private List<FeeControlView> _feeControls;
        private FeesContainerPresenter _presenter;

        public FeesContainerView()
        {
            this.InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public void Initialize(FeesContainerPresenter presenter)
        {
            // The list is created once and emptied on every call, so a second Initialize forgets
            // the controls it tracked before.
            if (_feeControls == null)
            {
                _feeControls = new List<FeeControlView>();
            }

            _feeControls.Clear();
            if (presenter != null)
            {
                this._presenter = presenter;
                DataContext = _presenter;

                this._presenter.SetInitialPosition += this.SetInitialPositionHandler;
                this._presenter.AddFee += this.AddFeeHandler;
                this._presenter.RemoveFee += this.RemoveFeeHandler;
                this._presenter.ShowMessage += ShowMessageHandler;

                // This call comes after all handlers are attached, so events the presenter raises
                // while it initializes are already received.
                this._presenter.Initialized();
            }
        }

        void SetInitialPositionHandler(int rightVisibleCol)
        {
            FeeControlView feeControlView = new FeeControlView();
            feeControlView.Initialize(_presenter.getFeeControlPresenter());
        }

        void AddFeeHandler([NotNull]FeeControlPresenter feePresenter, int modelIdx)
        {
            FeeControlView feeControlView = new FeeControlView();
            // A read-only presenter produces disabled fee controls.
            feeControlView.IsEnabled = ! _presenter.ReadOnly;
            feeControlView.Initialize(feePresenter);
            // The view subscribes to each fee's remove link so it can turn the clicked control
            // into an index for the presenter.
            feePresenter.RemoveLinkClicked += FeeCntrlRemoveLinkClicked;
            // The control is added to the panel and to _feeControls in the same order, which keeps
            // their indexes aligned for RemoveFeeHandler.
            _pnlFeesStack.Children.Add(feeControlView);
            feeControlView.Focus();
            _feeControls.Add(feeControlView);            
        }

        void RemoveFeeHandler(int idxToRemove)
        {
            _pnlFeesStack.Children.RemoveAt(idxToRemove);
            _feeControls.RemoveAt(idxToRemove);
            // Focus goes to the control now at the removed index, or to the one before it when the
            // last was removed. Example: removing index 2 of 3 leaves 2 controls and focuses index
            // 1. Removing the only control gives -1, so nothing is focused.
            int focusIdx = idxToRemove < _feeControls.Count ? idxToRemove : idxToRemove - 1;
            if (focusIdx != -1)
            {
                _feeControls[focusIdx].Focus();
            }
        }

        void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent, int FeeToFocus)
        {
            if (YesNoOption)
            {
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            }
            else
            {
                MessageBoxNew.Warning(this, RS.FIELD_CANT_BE_EMPTY(_presenter.DescText), null);
                // FeeToFocus indexes _feeControls, so it has to be in range.
                _feeControls[FeeToFocus].Focus();
            }
        }

        void LblAddLinkClicked(object sender, RoutedEventArgs e)
        {
            _presenter.LblAddLinkClicked(sender, e);
        }

        void FeeCntrlRemoveLinkClicked(object sender, EventArgs e)
        {
            FeeControlView feeCntrl = sender as FeeControlView; 
            // IndexOf gives the shared panel/list position, or -1 when the sender is not one of
            // the tracked controls.
            _presenter.RemoveFeeControlClick(_feeControls.IndexOf(feeCntrl));
        }
    }
}
