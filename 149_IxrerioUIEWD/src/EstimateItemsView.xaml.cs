/*
 * Hosts the estimate items screen. Initialize connects the grouping, macro, line item and search
 * panes to sub-presenters of the given presenter. It then assigns view callbacks on the presenter
 * so the presenter can open modal dialogs owned by this control. After that it calls Initialized,
 * binds the presenter as data context and restores the saved docking layout. A request to replace
 * a missing macro line item asks the user first; on Yes it opens a line item dialog seeded with
 * the pending transfer item. Cleanup undoes this wiring, and layouts are kept as bytes on the
 * EstimateUIDoc.
 */
using System;
using System.Text;
using System.Windows;
using System.IO;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using System.Windows.Controls;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.EWD.Search;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for EstimateItemsView.xaml
    /// </summary>
    public partial class EstimateItemsView
        : Ixrerio.UI.EWD.EstimateChild
        , Ixrerio.UI.Low.ISaveLayout
    {
        #region Fields
        /// <summary>
        /// Set by Initialize and null before it runs, which is why Cleanup checks it.
        /// </summary>
        Ixrerio.MP.EWD.Presenter.EstimateItemViewPresenter _presenter;
        #endregion

        #region Construction
        public EstimateItemsView() { this.InitializeComponent(); }
        public void Initialize(Ixrerio.MP.EWD.Presenter.EstimateItemViewPresenter presenter
            )
        {
            this._presenter = presenter;

            this._groupingControl.Initialize(presenter.EstimateItemsGroupingControlPresenter);

            this._macroSLPad.Initialize(presenter.LinPadMacroSLPresenter);
            // Removed again in Cleanup; the handler stores the transfer item and asks the user.
            this._presenter.MacroHelper.ReplacementDialogRequested += OnReplacementDialogRequested;
            // Price list used later when building the replacement dialog; ShowMacroRetrieveSL can
            // overwrite it.
            this._edpl = presenter.EstDataPriceList;

            this._linPadContainerItem.Initialize(presenter.LinPadContainerItemPresenter);

            // The search pad is initialized inside the callback, so the presenter decides when its
            // view model is ready for the pad.
            presenter.InitializeSearchPadPresenter(delegate
            {
                this._searchPad.Initialize(presenter.SearchPadViewModel);
            });

            // The presenter calls these to show UI; each one is cleared in Cleanup so the
            // presenter stops calling into this view. ShowPLAskUser is attached both as an event
            // handler and as a delegate.
            this._presenter.ShowWarning = ShowWarning;
            this._presenter.ShowPlAskUserAction += ShowPLAskUser;
            this._presenter.OnShowPlAskUser = ShowPLAskUser;
            this._presenter.OnMacroSave = ShowMacroSaveForm;
            this._presenter.OnMacroRetrieve = ShowMacroRetrieveSL;
            this._presenter.ShowLinDupView = ShowLinDupView;
            this._presenter.ShowVariationSL = ShowVariationSl;
            this._presenter.CompareItemsAction = OnCompareItems;

            this._presenter.ResetLayout = ResetLayout;
            this._presenter.SetLowResLayout = SetLowResLayout;

            // Called only after every callback is assigned, so the presenter can use them as soon
            // as it is notified.
            this._presenter.Initialized();

            this.DataContext = this._presenter;

            // Restores the docking layout stored on the estimate document's UI data.
            this.LoadLayout(((Ixrerio.Data.ProjDoc.EstimateDoc)presenter.EstDataPriceList.ED).UI);
            _searchPad.SetTabNavigationToCycle();
            _searchPad.RefSearchWindowClosing += OnRefSearchWindowClosing;
            _macroSLPad.SetTabNavigationToCycle();
            _groupingControl.SetTabNavigationToCycle();
            _lineItemEntryPane.HeaderTemplate = (DataTemplate) FindResource("LinPadHeaderTemplate");

        }

        #endregion

        #region Methods

        public event EventHandler RefSearchWindowClosing;
        /// <summary>
        /// Relays the search pad's event to this control's subscribers, keeping the original
        /// sender.
        /// </summary>
        public void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            var handler = RefSearchWindowClosing;
            if (handler != null) handler(sender, e);
        }

        void OnCompareItems(ItemFeatureComparisonViewModel viewModel)
        {
            // BeginInvoke queues the dialog on the dispatcher, so the presenter's call returns
            // before the modal loop starts.
            Dispatcher.BeginInvoke(new Action(delegate
            {
                var view = new Ixrerio.UI.EWD.XactContents.ItemComparison.ItemFeatureComparison();
                view.Initialize(viewModel);
                view.SetOwnerControl(this);
                view.ShowDialog();
            }));
        }

        private void ShowVariationSl(VariationSLPresenter presenter)
        {
            var view = new VariationSLView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowWarning(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.Warning(this, message, callback);
        }

        private void ShowPLAskUser(PLAskUserPresenter presenter)
        {
            var view = new PLAskUserView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        public void ShowMacroSaveForm(MacroSavePresenter presenter)
        {
            MacroSaveView view = new MacroSaveView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        public void ShowMacroRetrieveSL(MacroSLDialogPresenter presenter)
        {
            // The retrieve dialog's macro manager can also request replacements. Taking its price
            // list means a replacement dialog built afterwards uses that price list.
            presenter.MacroManager.ReplacementDialogRequested += OnReplacementDialogRequested;
            this._edpl = presenter.EstDataPriceList;
            var view = new MacroSLDialogView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void OnReplacementDialogRequested(object sender, ReplacementDialogRequestedEventArgs e)
        {
            // Kept in a field because the message box reports its answer through a callback, where
            // the item is needed.
            this._transferItemDoc = e.TransferItemDoc;
            AskAboutReplacingItem(e.ItemToReplace);
        }
        #endregion

        #region Missing Macro Line Item Replacement
        EDPL _edpl;
        TransferItemDoc _transferItemDoc;


        /// <summary>
        /// This will display the dialog to show user missing line item to confirm or add.
        /// </summary>
        /// <param name="itemToReplace">Item Doc not in the estimate</param>
        public void AskAboutReplacingItem(Ixrerio.Data.ProjDoc.MacroLineItemDoc itemToReplace)
        {
            // The question names the missing item's Cat and Sel values.
            MessageBoxNew.YesNoQuestion(this, RS.EWD2_MISSING_LIN_ITEM_REPLACE(itemToReplace.Cat, itemToReplace.Sel),
                OnReplacementDialogClosed);
        }

        void OnReplacementDialogClosed(Result result, MessageBoxModel messageBoxModel)
        {
            // On any answer other than Yes nothing opens, and _transferItemDoc keeps its value
            // until the next request overwrites it.
            if (result == Result.Yes)
            {
                // Only categories allowed by the estimate's line item label filter are offered in
                // the dialog.
                LinPadDlgModel dlgModel = new LinPadDlgModel(false, this._edpl,
                    new System.Collections.ObjectModel.ObservableCollection<CategoryInfo>(this._edpl.GetValidCategoriesList(((EstimateDoc)this._edpl.ED).UI.LINLabelFilter)), true);

                var presenter = new LinPadDlgPresenter(dlgModel, Dispatcher, this._transferItemDoc, null);
                presenter.WindowClosedEvent += (LinPadDlgModel model) =>
                {
                    // Reloads the items after the dialog closes so a newly added item appears.
                    this._presenter.Refresh();
                };
                // Cleared once the presenter holds the item, so the next request starts without a
                // leftover item.
                this._transferItemDoc = null;
                presenter.IsRelatedItemsVisible = false;
                var view = new LinPadDlgView();
                view.Initialize(presenter);
                view.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                view.SetOwnerControl(this);
                view.ShowDialog();
            }
        }
        #endregion

        #region LinDup
        public void ShowLinDupView(LinDupPresenter presenter)
        {
            LinDupView view = new LinDupView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }
        #endregion

        #region LinPad
        public void ShowLinPadView(LinPadDlgPresenter presenter)
        {
            var view = new LinPadDlgView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Raised at most once by Cleanup and then cleared.
        /// </summary>
        public event Action CleanUpEvent;
        public override void CleanUpControl()
        {
            // This control's own cleanup runs before the base class cleanup.
            this.Cleanup();
            base.CleanUpControl();
        }

        public void Cleanup()
        {
            _linPadContainerItem.CleanUpControl();

            if (_presenter != null)
            {
                this._presenter.MacroHelper.ReplacementDialogRequested -= OnReplacementDialogRequested;
                // Clearing the callbacks drops the presenter's references to this view.
                this._presenter.ShowWarning = null;
                this._presenter.ShowPlAskUserAction -= ShowPLAskUser;
                this._presenter.OnShowPlAskUser = null;
                this._presenter.OnMacroSave = null;
                this._presenter.OnMacroRetrieve = null;
                this._presenter.ShowLinDupView = null;
                this._presenter.ShowVariationSL = null;
                this._presenter.CompareItemsAction = null;
                this._presenter.ResetLayout = null;
                this._presenter.SetLowResLayout = null;
            }

            if (this._searchPad != null)
            {
                this._searchPad.RefSearchWindowClosing -= OnRefSearchWindowClosing;
                // Setting the pad to null makes a second Cleanup call skip this block.
                this._searchPad = null;
            }

            var cleanUp = CleanUpEvent;
            if (cleanUp != null)
            {
                cleanUp();
                this.CleanUpEvent = null;
            }
        }

        public void LoadLayout(EstimateUIDoc uiDoc)
        {
            // With no UI document or no saved state, the layout defined in XAML stays in place.
            var dockingState = uiDoc != null ? uiDoc.EstimateItemsDockingState : null;
            if (dockingState != null)
                Dispatcher.BeginInvoke(new Action(() => this._dock.SafeLoadLayout(dockingState)));
        }
        public void SaveLayout(EstimateUIDoc uiDoc)
        {
            if (uiDoc != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // Serializes the current dock layout into the document, then lets the line
                    // item container save its own layout.
                    this._dock.SaveLayout(stream);
                    uiDoc.EstimateItemsDockingState = stream.ToArray();
                }

                _linPadContainerItem.SaveLayout();
            }
        }

        public void ResetLayout(EstimateUIDoc uiDoc)
        {
            // A fresh view's dock still has the default layout from XAML. Saving that layout into
            // uiDoc and loading it here replaces the user's layout with the default.
            var dockingView = new EstimateItemsView();

            if (uiDoc != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        dockingView._dock.SaveLayout(stream);
                        uiDoc.EstimateItemsDockingState = stream.ToArray();
                    }
                    this._dock.SafeLoadLayout(uiDoc.EstimateItemsDockingState);
                }));
            }
        }

        private void SetLowResLayout(EstimateUIDoc uiDoc)
        {
            // A fixed layout: grouping pane docked left at width 287; search and macros panes as
            // tabs docked top at height 180; the line items pane pinned at the bottom. It
            // overwrites any saved state.
            uiDoc.EstimateItemsDockingState = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><Xm8Docking><SplitContainers><RadSplitContainer Dock=\"DockedLeft\" Width=\"287\" RelativeWidth=\"100\" RelativeHeight=\"100\" IsAutoGenerated=\"True\"><Items><RadPaneGroup RelativeWidth=\"100\" RelativeHeight=\"100\" IsAutoGenerated=\"True\" SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"GroupingPane\" IsDockable=\"True\" Header=\"Grouping\" CanUserClose=\"True\" /></Items></RadPaneGroup></Items></RadSplitContainer><RadSplitContainer Dock=\"DockedTop\" Height=\"180\" Orientation=\"Horizontal\"><Items><RadPaneGroup RelativeWidth=\"35\" RelativeHeight=\"100\" SelectedIndex=\"-1\"><Items /></RadPaneGroup><RadPaneGroup SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"SearchPane\" IsDockable=\"True\" Header=\"Search\" CanUserClose=\"True\" /><RadPane SerializationTag=\"ItemsPane\" IsDockable=\"True\" Header=\"Macros\" CanUserClose=\"True\" /></Items></RadPaneGroup></Items></RadSplitContainer><RadSplitContainer Dock=\"DockedBottom\" Orientation=\"Horizontal\"><Items><RadPaneGroup SelectedIndex=\"0\"><Items><RadPane SerializationTag=\"LineItemsPane\" IsPinned=\"True\" IsDockable=\"True\" CanUserClose=\"False\" CanUserPin=\"False\" /></Items></RadPaneGroup></Items></RadSplitContainer></SplitContainers></Xm8Docking>");
            this._dock.SafeLoadLayout(uiDoc.EstimateItemsDockingState);
        }


        public override bool NavigateToDestination(EWDestination destination)
        {
            switch (destination)
            {
                case EWDestination.Items_SearchPad:
                    break;
                case EWDestination.Items_MacroSLPane:
                    break;

            }

            return base.NavigateToDestination(destination);
        }
    }
}
