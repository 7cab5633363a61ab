/*
 * Hosts the line item pad and the quick entry pad. The container presenter supplies a
 * sub-presenter to each pad and also becomes the data context.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LinPadContainer.xaml
    /// </summary>
    public partial class LinPadContainer : ControlBase, IViewControl<LinPadContainerPresenter, LinPadContainerModel>
    {
        #region Constructors
        public LinPadContainer()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Deferred through the dispatcher so the category gets focus after the current event
        /// finishes. It reads the presenter from DataContext, so Initialize must already have run.
        /// </summary>
        private void FocusOnPad(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => { ((LinPadContainerPresenter)DataContext).LineItemPadPresenter.SetFocusToCategory(); }));
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Both pads are initialised before DataContext is set.
        /// </summary>
        public void Initialize(LinPadContainerPresenter presenter)
        {
            _lineItemPad.Initialize(presenter.LineItemPadPresenter);
            _quickEntryPad.Initialize(presenter.QuickEntryPresenter);
            DataContext = presenter;
        }

        /// <summary>
        /// Layout saving is passed to the quick entry pad alone.
        /// </summary>
        public void SaveLayout()
        {
            _quickEntryPad.SaveLayout();
        }

        /// <inheritdoc />
        public override void CleanUpControl()
        {
            // The line item pad is cleaned up before the base class cleanup runs.
            _lineItemPad.CleanUpControl();
            base.CleanUpControl();
        }
        #endregion
    }
}
