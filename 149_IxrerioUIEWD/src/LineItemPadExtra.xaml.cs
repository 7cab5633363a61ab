/*
 * Extra details panel of a line item. It binds the image view, unit price editor and depreciation
 * control to sub-presenters and reacts to two presenter events: one moves focus to the replacement
 * price field and the other rebuilds the tag editor pane. Tags load asynchronously after setup,
 * and the pane is initialised only when the presenter raises UpdateTagsInView, which is subscribed
 * before the load starts. CleanUpControl removes the subscriptions and cleans up the child
 * controls.
 */
using System;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LineItemPadExtra.xaml
    /// </summary>
    public partial class LineItemPadExtra : ControlBase, IViewControl<LineItemPadExtraPresenter, LineItemPadExtraModel>
    {
        #region Members
        private LineItemPadExtraPresenter _presenter;
        #endregion
        
        #region constructor
        public LineItemPadExtra()
        {
            InitializeComponent();
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// A null presenter leaves the panel unbound. The handlers are attached after Initialized,
        /// so events raised during Initialized do not reach this view.
        /// </summary>
        public void Initialize([CanBeNull]LineItemPadExtraPresenter presenter)
        {
            if (presenter is not null)
            {
                _presenter = presenter;
                DataContext = _presenter;

                _itemImageView.Initialize(_presenter.ItemImagePresenter);
                _unitPriceEditControl.Initialize(_presenter.UnitPriceControlPresenter);
                _depreciationControl.Initialize(_presenter.DepreciationPresenter);

                _presenter.Initialized();

                _presenter.SetFocusOnReplacePrice += SetFocusOnReplacePrice;

                _presenter.UpdateTagsInView += UpdateTagEditorPane;
                InitTags();
            }
        }
        
        public void InitTags()
        {
            _presenter.UpdateTagPaneAsync();
        }

        /// <summary>
        /// Runs on each UpdateTagsInView event and re-initialises the pane with the presenter's
        /// current TagEditorPanePresenter.
        /// </summary>
        public void UpdateTagEditorPane()
        {
            _tagEditorPane.Initialize(_presenter.TagEditorPanePresenter);
        }
      
        #endregion

        #region Event Handlers

        private void _itemAmounts_DepreciationClicked([CanBeNull]object sender, [CanBeNull] EventArgs e)
        {
            _presenter.ShowDepreciation();
        }

        /// <summary>
        /// Works with or without a bound presenter. Presenter cleanup and event removal are skipped
        /// when it is null, while the child controls are cleaned up in either case.
        /// </summary>
        public override void CleanUpControl()
        {
            _presenter?.Cleanup();
            _itemAmountsControl.DepreciationClicked -= _itemAmounts_DepreciationClicked;
            if (_presenter is not null)
            {
                _presenter.SetFocusOnReplacePrice -= SetFocusOnReplacePrice;
                _presenter.UpdateTagsInView -= UpdateTagEditorPane;
            }

            _itemAmountsControl.CleanUpControl();
            _itemImageView.CleanUpControl();

            base.CleanUpControl();
        }

        #endregion

        #region Helper Methods

        private void SetFocusOnReplacePrice()
        {
            // Runs at ApplicationIdle priority and Invoke waits for it, so focus moves only after
            // higher-priority work such as layout has finished.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                _unitPriceEditControl._activityPrice.Focus();
            }));
        }
        #endregion
    }
}
