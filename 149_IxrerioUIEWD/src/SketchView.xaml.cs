/*
 * Hosts a sketch workspace inside a RadDocking layout with search, quick-entry item, photos and
 * symbols panes, and turns presenter and workspace requests into modal dialogs owned by this view.
 * Initialize must run first: it stores the presenter, wires presenter callbacks and events,
 * creates the workspace through the sketch UI module, places it in the document host pane and sets
 * the presenter as DataContext. Layout state moves to and from an EstimateUIDoc: SaveLayout writes
 * docking bytes and pane flags, and LoadLayout restores the docking bytes on the dispatcher, then
 * applies pane flags after a 50 ms timer. A focus flag set by the pane focus handlers stops
 * HandleKeyDown from forwarding keys to the workspace while a side pane has focus. CleanUpControl
 * detaches handlers and cleans up the presenter and workspace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Data;
using static Core.MP.Model.MessageBoxModel;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Sketch.Interface;
using Sketch.CoreInterface;
using Telerik.Windows.Controls.Docking;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.GlobalChanges;
using Ixrerio.UI.Proj;
using Ixrerio.UI.WizardPrefs;
using ImageDownloaderView = Ixrerio.UI.Proj.ImageDownloaderView;
using Ixrerio.UI.EWD.Search;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for SketchView.xaml
    /// </summary>
    public partial class SketchView : EstimateChild, IViewControl<SketchPresenter, Ixrerio.MP.EWD.Model.SketchModel>
    {
        public SketchView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only by Initialize; most members below use it without a null check, so they rely on
        /// Initialize having run.
        /// </summary>
        private SketchPresenter _presenter;
        /// <summary>
        /// Created in Initialize from the sketch UI module and shown as the content of the document
        /// host pane.
        /// </summary>
        private ISketchWorkspace _sketchWorkspace;
        /// <summary>
        /// True while the search, quick entry, photos or symbols pane holds focus; HandleKeyDown
        /// reads it to keep keys away from the workspace.
        /// </summary>
        private bool _sketchViewHasFocus;
        /// <summary>
        /// Holds the document given to LoadLayout so LoadLayoutTick can apply its pane flags once
        /// the timer fires.
        /// </summary>
        private EstimateUIDoc _estimateUIDoc;
        /// <summary>
        /// Replaced with a new window on each CreateStairRefWinEvent call and handed to the
        /// workspace.
        /// </summary>
        public SketchStaircaseRefWin _stairRefWin;

        #region IViewControl<SketchPresenter,SketchModel> Members
        public void Initialize([NotNull] SketchPresenter presenter)
        {
            _presenter = presenter;
            // Symbols are available only when EstData, its Xm8State and the SymbolLibraries flag
            // are all present; a null at any step gives false, which hides the pane and clears the
            // flag.
            var isSymbolAvailable = _presenter.EstData != null && _presenter.EstData.Xm8State != null && _presenter.EstData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SymbolLibraries);
            _presenter.IsSymbolsPaneVisible = isSymbolAvailable;
            _presenter.SymbolsFlagOn = isSymbolAvailable;
            _sketchDocking.AllowUnsafeMode = true;

            // Each Initialize*Presenter call receives a lambda that binds the matching child
            // control to the sub-presenter the presenter exposes.
            _presenter.InitializeSearchPadPresenter(() => _searchPad.Initialize(_presenter.SearchPadViewModel));
            _presenter.InitializePhotosPresenter(() => _photosWindow.Initialize(_presenter.PhotosPresenter));

            #region Quick Entry Pad
            _presenter.IntializeQuickEntryPresenter(() =>
            {
                _quickEntryPad.Initialize(presenter.QuickEntryPresenter);
                // Lets the quick entry pad ask for the full line item dialog for its current
                // selection.
                _quickEntryPad.UseLineItemPad += OpenLineItemDlgFromQuickEntry;
            });
            #endregion

            // Events are joined with +=, while the delegate properties below are assigned with =,
            // so each assignment replaces any handler set on them before.
            _presenter.LoadMacroSmartList += LoadMacroSmartList;
            _presenter.ShowImageDownloader += OnShowImageDownloader;
            _presenter.ShowConfirmImageDownloadMessage += _presenter_ShowConfirmImageDownloadMessage;
            _presenter.ShowImportImages += ShowImportImagesOpenFileDialog;
            _presenter.Warning += SendWarning;
            _presenter.EstimateStatusChangedEvent += EstimateStatusChanged;
            _presenter.OpenPdfWindow += OpenWindow;
            _presenter.ResetToDefaultLayoutEvent += ResetToDefaultLayout;
            _presenter.ShowPlAskUserAction += ShowPLAskUser;
            _presenter.FixGoogleImageBytes = GoogleImageBytesFixer.FixBytes;
            _presenter.ShowWarning = ShowWarning;
            _presenter.OnShowPlAskUser = ShowPLAskUser;
            _presenter.OnMacroSave = ShowMacroSaveForm;
            _presenter.OnMacroRetrieve = ShowMacroRetrieveSL;
            _presenter.ShowLinDupView = ShowLinDupView;
            _presenter.ShowVariationSL = ShowVariationSL;


            var module = Sketch.Interface.Hook.GetUIModule();
            // The workspace is built for the presenter's Doc; every workspace event below is
            // handled either here or directly by a presenter method.
            _sketchWorkspace = module.CreateWorkspace(presenter.Doc, new WorkspaceCreateParams());

            _sketchWorkspace.AddLineItemEvent += SketchWorkspaceAddLineItemEvent;
            _sketchWorkspace.GlobalEstChangeEvent += LaunchGlobalEstimateChange;
            _sketchWorkspace.GetStairRefWinEvent += CreateStairRefWinEvent;
            _sketchWorkspace.SingleImageViewerEvent += SingleImageViewer;
            _sketchWorkspace.SetBusyEstimateEvent += _presenter.SetBusyEstimate;
            _sketchWorkspace.SaveEstimateEvent += _presenter.SaveEstimate;
            _sketchWorkspace.RefreshLinListEvent += _presenter.RefreshItemList;
            _sketchWorkspace.WkspMouseDownEvent += WkspMouseDown;
            _sketchWorkspace.MacroSmartlistEvent += MacroSmartListLoad;
            _sketchWorkspace.AerialImageDownloadEvent += _presenter.ShowAerialImage;
            _sketchWorkspace.RibbonStateBtnClickedEvent += RibbonStateClicked;

            // Forwards every resize of this view to the workspace as new bounds.
            SizeChanged += SketchView_SizeChanged;

            // The workspace becomes the document host content before the presenter is given it as
            // its host workspace.
            _documentHostPane.Content = _sketchWorkspace;
            _presenter.SetSketchHostWorskpace(_sketchWorkspace);

            // Starts read-only when the estimate's status says so; EstimateStatusChanged updates
            // it later.
            _sketchWorkspace.IsReadOnly = _presenter.EstData.IsReadOnlyStatus();
            // Without a search pad view model, price list submissions are not wired at all.
            if (_presenter.SearchPadViewModel != null)
                _presenter.SearchPadViewModel.SubmitPriceListItemsForEntry += SubmitPriceListItemsForEntry;

            _searchPad.RefSearchWindowClosing += OnRefSearchWindowClosing;

            DataContext = _presenter;

            // Symbols presenter is initialized last, after DataContext is set.
            _presenter.InitializeSymbolsPresenter(() => _symbolsWindow.Initialize(_presenter.SymbolsPresenter));
        }
        #endregion

        public event Action RibbonStateClickedEvent;
        /// <summary>
        /// Re-raises the workspace ribbon click to this view's subscribers; with none attached
        /// nothing happens.
        /// </summary>
        void RibbonStateClicked() { if (RibbonStateClickedEvent != null) RibbonStateClickedEvent(); }

        public event Action<List<object>> MacroSmartlistEvent;
        /// <summary>
        /// Passes the workspace's macro smartlist list on unchanged to this view's subscribers.
        /// </summary>
        private void MacroSmartListLoad(List<object> obj) { if (MacroSmartlistEvent != null) MacroSmartlistEvent(obj); }

        public event EventHandler RefSearchWindowClosing;
        public void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot leave it null.
            var handler = RefSearchWindowClosing;
            if (handler != null) handler(sender, e);
        }

        #region WkspMouseDown
        private void WkspMouseDown()
        {
            // A mouse press inside the workspace makes the document host pane the active docking
            // pane.
            _sketchDocking.ActivePane = _documentHostPane;
        }
        #endregion

        /// <summary>
        /// Disables the search, photos and symbols panes for a read-only estimate; the quick entry
        /// pad and the workspace itself are not changed here.
        /// </summary>
        public void SetSketchViewReadOnly()
        {
            var isReadOnly = _presenter.EstData.IsReadOnlyStatus();
            _searchPad.IsEnabled = !isReadOnly;
            _photosWindow.IsEnabled = !isReadOnly;
            _symbolsWindow.IsEnabled = !isReadOnly;
        }

        #region Quick Entry Pad
        /// <summary>
        /// Opens the line item dialog, and passes the all the selected items.
        /// </summary>
        private void OpenLineItemDlgFromQuickEntry(object sender, EventArgs e)
        {
            /* If any selected records is already from a line item, then we do not need to add the line item. 
             * Within OpenLineItemDlg, we will open the details dialog for the line item. */
            var firstSelection = _presenter.QuickEntryPresenter.SelectedTransferItemRows.FirstOrDefault();
            // A row ID of -1 marks a quick entry row with no line item yet; for ID 12 the row's
            // TransferItemDoc is passed and the dialog treats it as existing, for ID -1 null is
            // passed and the flag is false.
            TransferItemDoc tranItemDocs = null;

            if (firstSelection.ID != -1)
                tranItemDocs = firstSelection.TransferItemDoc;

            var quickEntryIsForExistingLineItem = firstSelection.ID > -1;

            LinPadDlgView dlg = new LinPadDlgView();
            // No groupings or related items are given; the final true differs from the false
            // passed by SketchWorkspaceAddLineItemEvent.
            var presenter = _presenter.GetLinPadDlgPresenter(quickEntryIsForExistingLineItem, null, tranItemDocs, null, true);
            dlg.Initialize(presenter);
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlg.SetOwnerControl(this);
            // Modal, so this handler returns only after the dialog closes.
            dlg.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Your host can call this function when it wants to handle a key down event
        /// </summary>
        /// <remarks>This typically is not called on UIElements except in higher level situations, but called on the document or the window of the application.</remarks>
        public void HandleKeyDown(KeyEventArgs e)
        {
            // Keys reach the workspace only when the presenter and its workspace exist and no side
            // pane has focus, so typing in a pane is not also handled by the sketch.
            if (_presenter != null && _presenter.Workspace != null && !_sketchViewHasFocus)
            {
                _presenter.Workspace.HandleKeyDown(e);
            }
        }

        private void SubmitPriceListItemsForEntry([CanBeNull] List<string> codes)
        {
            // A null list or an uninitialized view does nothing.
            if (codes == null || _presenter == null) return;
            foreach (var itemCode in codes)
            {
                string stdCode, itemDesc;
                // Splits each submitted code into its standard code and description, which are
                // then looked up in the presenter's EDPL price list.
                Item.ExtractCodePieces(itemCode, out stdCode, out itemDesc);
                var tItemDoc = SearchPadUtils.GetTransferItemDocFromPL(_presenter.EDPL, stdCode, itemDesc);
                // Codes with no match in the price list are skipped without notice.
                if (tItemDoc != null)
                {
                    // Each matched code opens its own modal line item dialog in turn, as a new
                    // item with no groupings and an empty related list; if the price list is
                    // unavailable, each code shows the warning instead.
                    SketchWorkspaceAddLineItemEvent(false, null, tItemDoc, new List<ISketchTransferItemDoc>());
                }
            }
        }

        private static void ShowWarning(string message, MessageBoxDialogClosed callback)
        {
            // Static and shown with a null owner, so the box is not tied to this view.
            MessageBoxNew.Warning(null, message, callback);
        }

        private void ShowPLAskUser(PLAskUserPresenter presenter)
        {
            // Each dialog helper below follows the same order: create the view, initialize it with
            // the given presenter, set this view as owner, then show it modally.
            PLAskUserView view = new PLAskUserView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        #region Ixrerio.UI.MacroView

        public void ShowMacroRetrieveSL(MacroSLDialogPresenter presenter)
        {
            Ixrerio.UI.EWD.MacroSLDialogView view = new Ixrerio.UI.EWD.MacroSLDialogView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        public void ShowMacroSaveForm(MacroSavePresenter presenter)
        {
            Ixrerio.UI.EWD.MacroSaveView view = new Ixrerio.UI.EWD.MacroSaveView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        #endregion

        public void ShowLinDupView(LinDupPresenter presenter)
        {
            LinDupView view = new LinDupView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        public void ShowVariationSL(VariationSLPresenter presenter)
        {
            VariationSLView view = new VariationSLView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        #region EstimateStatusChanged
        /// <summary>
        /// Sets flag so read only on screen
        /// </summary>
        private void EstimateStatusChanged()
        {
            // Only the workspace's read-only state follows the status here; the panes are handled
            // by SetSketchViewReadOnly.
            _sketchWorkspace.IsReadOnly = _presenter.EstData.IsReadOnlyStatus();
        }
        #endregion

        #region SketchView_SizeChanged
        /// <summary>
        /// Handle the size changes.  Grow the view but limit the view size to be the 
        /// size of the window that owns us
        /// </summary>
        private void SketchView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The workspace gets this view's actual size on every resize.
            // SetSketchViewBounds is the WPF workspace's (042's Daddy), not the platform-neutral ISketchWorkspace's.
            (_sketchWorkspace as Sketch.UI.Daddy)?.SetSketchViewBounds(this, ActualWidth, ActualHeight);
        }
        #endregion

        #region SingleImageViewer
        private void SingleImageViewer(int imageID)
        {
            // The presenter is built for the single image ID and is passed to ShowDialog rather
            // than to an Initialize call.
            ImageViewerControlPresenter pres = _presenter.GetImageViewerPresenterForSingleView(imageID);
            ImageViewerControlView view = new ImageViewerControlView();
            // Single-view formatting is applied before the window is shown, centered on this view.
            view.FormatForSingleView();
            view.SetOwnerControl(this);
            view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            view.ShowDialog(pres);
        }
        #endregion

        #region _presenter_ShowConfirmImageDownloadMessage
        /// <summary>
        /// Presenter has requested a confirmation message
        /// </summary>
        private void _presenter_ShowConfirmImageDownloadMessage(string msg, System.Action action)
        {
            var dlg = new ConfirmImageDownloadDialog();
            // The dialog gets the message, the action to run and the presenter's method for more
            // aerial download details; the action is handed on, not run here.
            dlg.Initialize(msg, action, _presenter.GetMoreAerialDownloadDetails);

            dlg.SetOwnerControl(this);
            dlg.ShowDialog();
        }
        #endregion

        #region CreateStairRefWin
        /// <summary>
        /// Create the staircase reference window.  The Workspace is required to get this window
        /// </summary>
        private void CreateStairRefWinEvent()
        {
            // Every request builds a fresh window bound to the presenter's staircase presenter,
            // replacing the one held in the field.
            _stairRefWin = new SketchStaircaseRefWin();
            _stairRefWin.InitializePresenter(_presenter.StairRefWinPresenter);
            _sketchWorkspace.IStairRefWindow = _stairRefWin;
        }
        #endregion

        #region LaunchGlobalEstimateChange
        /// <summary>
        /// Launches global estimate change from sketch itself
        /// </summary>
        private void LaunchGlobalEstimateChange()
        {
            // The presenter builds the global changes presenter and then calls
            // OnShowGlobalEstChange with it.
            _presenter.InitializeGlobalChangePresenter(OnShowGlobalEstChange);
        }
        private void OnShowGlobalEstChange([NotNull] GlobalChangesPresenter globalEstChangePresenter)
        {
            // The presenter's RefreshItemList is given to the manager as its callback, with null
            // as the last argument.
            GlobalChangesViewManager viewManager = new GlobalChangesViewManager(globalEstChangePresenter, _presenter.RefreshItemList, null);
            viewManager.Launch(this);
        }
        #endregion

        #region SketchWorkspaceAddLineItemEvent
        /// <summary>
        /// We need a line item added.  We will see if the PriceList is available and then bring up the Line Item dialog
        /// </summary>
        private void SketchWorkspaceAddLineItemEvent(bool modify, [CanBeNull] GroupingElementCollection grps, [CanBeNull] ISketchTransferItemDoc item, [CanBeNull] List<ISketchTransferItemDoc> relatedItems)
        {
            // We cannot do this unless the PriceList is available
            if (_presenter.EstData.PriceListAvailable)
            {
                // The dialog opens only when the estimate's price list is available; otherwise a
                // warning owned by this view shows the PRICE_LIST_NEEDED resource text.
                LinPadDlgView linDlg = new LinPadDlgView();
                LinPadDlgPresenter presenter = _presenter.GetLinPadDlgPresenter(modify, grps, item, relatedItems, false);
                linDlg.Initialize(presenter);
                linDlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                linDlg.SetOwnerControl(this);
                linDlg.ShowDialog();
            }
            else
            {
                MessageBoxNew.Warning(this, RC.GetStr("PRICE_LIST_NEEDED"), null);
            }
        }
        #endregion SketchWorkspaceAddLineItemEvent

        #region CleanUp
        /// <summary>
        /// Cleanup before we close the window
        /// </summary>
        public override void CleanUpControl()
        {
            // Presenter handlers are removed and FixGoogleImageBytes cleared before CleanUp, which
            // cleans up both the presenter and the workspace.
            if (_presenter != null)
            {
                _presenter.LoadMacroSmartList -= LoadMacroSmartList;
                _presenter.ShowImageDownloader -= OnShowImageDownloader;
                _presenter.Warning -= SendWarning;
                _presenter.EstimateStatusChangedEvent -= EstimateStatusChanged;
                _presenter.OpenPdfWindow -= OpenWindow;
                _presenter.ResetToDefaultLayoutEvent -= ResetToDefaultLayout;
                _presenter.ShowPlAskUserAction -= ShowPLAskUser;
                _presenter.FixGoogleImageBytes = null;

                if (_presenter.SearchPadViewModel != null)
                    _presenter.SearchPadViewModel.SubmitPriceListItemsForEntry -= SubmitPriceListItemsForEntry;

                CleanUp();
            }
            // The explicit ControlBase cast assumes the workspace derives from ControlBase; any
            // other type throws InvalidCastException here.
            if (_sketchWorkspace != null)
            {
                _sketchWorkspace.AddLineItemEvent -= SketchWorkspaceAddLineItemEvent;
                _sketchWorkspace.GlobalEstChangeEvent -= LaunchGlobalEstimateChange;
                _sketchWorkspace.GetStairRefWinEvent -= CreateStairRefWinEvent;
                _sketchWorkspace.SingleImageViewerEvent -= SingleImageViewer;
                _sketchWorkspace.WkspMouseDownEvent -= WkspMouseDown;
                ((ControlBase)_sketchWorkspace).CleanUpControl();
                _sketchWorkspace.MacroSmartlistEvent -= MacroSmartListLoad;
                _sketchWorkspace.RibbonStateBtnClickedEvent -= RibbonStateClicked;
            }
            // These handlers were built from presenter methods, so they can be removed only when
            // both the presenter and the workspace exist.
            if (_presenter != null && _sketchWorkspace != null)
            {
                _sketchWorkspace.SetBusyEstimateEvent -= _presenter.SetBusyEstimate;
                _sketchWorkspace.SaveEstimateEvent -= _presenter.SaveEstimate;
                _sketchWorkspace.RefreshLinListEvent -= _presenter.RefreshItemList;
                _sketchWorkspace.AerialImageDownloadEvent -= _presenter.ShowAerialImage;
            }
            // Pane focus handlers are detached so focus changes no longer reach
            // SetSketchViewFocus.
            _searchPad.GotFocus -= Search_GotFocus;
            _searchPad.LostFocus -= Search_LostFocus;
            _searchPad.RefSearchWindowClosing -= OnRefSearchWindowClosing;

            _quickEntryPad.GotFocus -= Items_GotFocus;
            _quickEntryPad.LostFocus -= Items_LostFocus;
            _quickEntryPad.UseLineItemPad -= OpenLineItemDlgFromQuickEntry;

            if (_photosWindow != null)
            {
                _photosWindow.GotFocus -= Photo_GotFocus;
                _photosWindow.LostFocus -= Photo_LostFocus;
                // The photos window is null-checked, and its popup is closed before the view goes
                // away.
                _photosWindow.ClosePopup();
            }
            _symbolsWindow.GotFocus -= Symbol_GotFocus;
            _symbolsWindow.LostFocus -= Symbol_LostFocus;
        }

        private void LoadMacroSmartList(int inx, MacroSLDialogPresenter macroSLPresenter)
        {
            // Shows the given macro smartlist presenter modally; the index argument is not passed
            // on.
            Ixrerio.UI.EWD.MacroSLDialogView slView = new Ixrerio.UI.EWD.MacroSLDialogView();

            slView.Initialize(macroSLPresenter);
            slView.SetOwnerControl(this);
            slView.ShowDialog();
        }

        /// <summary>
        /// Dereferences both the presenter and the workspace, so both must already be set.
        /// </summary>
        public void CleanUp()
        {
            _presenter.CleanUp();
            _sketchWorkspace.CleanUp();
        }
        #endregion CleanUp

        #region Properties
        /// <summary>
        /// Casts EstData to EstimateDoc; any other implementation throws InvalidCastException.
        /// </summary>
        public EstimateUIDoc EstimateUIDoc { get { return ((EstimateDoc)_presenter.EstData).UI; } }
        public SketchPhotosView PhotosWindow
        {
            get { return _photosWindow; }
        }
        #endregion

        #region ResetToDefaultLayout
        public void ResetToDefaultLayout()
        {
            // Each pane is detached from its current parent first, because a WPF element can have
            // only one logical parent and adding it to a new group while attached throws.
            if (_itemPane.Parent != null) _itemPane.RemoveFromParent();
            if (_searchPane.Parent != null) _searchPane.RemoveFromParent();
            if (_photosPane.Parent != null) _photosPane.RemoveFromParent();
            if (_symbolsPane.Parent != null) _symbolsPane.RemoveFromParent();
            if (_documentHostPane.Parent != null) _documentHostPane.RemoveFromParent();
            _sketchDocking.Items.Clear();

            // The rebuilt layout puts the workspace pane in the document host, the item pane in a
            // bottom split, and the search, symbols and photos panes together in a left split.
            var splitRight = new Telerik.Windows.Controls.RadSplitContainer();
            var paneGroupRight = new Telerik.Windows.Controls.RadPaneGroup();
            paneGroupRight.Items.Add(_documentHostPane);
            splitRight.Items.Add(paneGroupRight);

            var documentHost = new DocumentHost();
            documentHost.AddSplitItem(splitRight);

            var splitLeft = new Telerik.Windows.Controls.RadPaneGroup();
            splitLeft.Items.Add(_itemPane);

            var splitBottom = new Telerik.Windows.Controls.RadSplitContainer
            {
                InitialPosition = DockState.DockedBottom,
                Orientation = Orientation.Horizontal
            };
            splitBottom.Items.Add(splitLeft);

            var floating = new Telerik.Windows.Controls.RadPaneGroup();
            floating.Items.Add(_searchPane);
            floating.Items.Add(_symbolsPane);
            floating.Items.Add(_photosPane);
            
            // Search is the selected tab of the left group after a reset.
            _searchPane.IsSelected = true;

            var splitLeft2 = new Telerik.Windows.Controls.RadSplitContainer
            {
                InitialPosition = DockState.DockedLeft,
                Orientation = Orientation.Vertical
            };
            splitLeft2.Items.Add(floating);            

            _sketchDocking.Items.Add(documentHost);
            _sketchDocking.Items.Add(splitBottom);
            _sketchDocking.Items.Add(splitLeft2);

            // The new default layout becomes the stored snapshot.
            SaveDockingLayoutToUndoFloating();
        }

        /// <summary>
        /// Serializes the current docking layout and keeps the bytes in the docking control's Tag;
        /// each call overwrites the previous snapshot.
        /// </summary>
        private void SaveDockingLayoutToUndoFloating()
        {
            using (var mstream = new MemoryStream())
            {
                _sketchDocking.SaveLayout(mstream);
                var initialState = mstream.ToArray();
                _sketchDocking.Tag = initialState;
            }
        }
        #endregion

        #region Layout & Panes
        public void SaveLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            // A null document saves nothing, neither docking bytes nor pane flags.
            if (uiDoc == null)
                return;

            using (var mstream = new MemoryStream())
            {
                _sketchDocking.SaveLayout(mstream);
                uiDoc.SketchDockingState = mstream.ToArray();
            }
            // Docking bytes are written first, then the pane flags.
            SavePanes(uiDoc);
        }

        /// <summary>
        /// Most flags are stored negated (Unpinned, Deselected, Invisible), so a pinned, visible
        /// search pane saves SketchSearchPaneUnpinned false and SketchSearchPaneInvisible false;
        /// photo and symbol selection are stored as is.
        /// </summary>
        private void SavePanes([CanBeNull] EstimateUIDoc uiDoc)
        {
            if (uiDoc == null || _presenter == null) return;
            
            uiDoc.SketchSearchPaneUnpinned = !_presenter.IsSearchPanePinned;
            uiDoc.SketchSearchPaneDeselected = !_presenter.IsSearchPaneSelected;

            uiDoc.SketchPhotoPaneUnpinned = !_presenter.IsPhotosPanePinned;
            uiDoc.SketchPhotoPaneSelected = _presenter.IsPhotosPaneSelected;

            uiDoc.SketchSymbolPaneUnpinned = !_presenter.IsSymbolsPanePinned;
            uiDoc.SketchSymbolPaneSelected = _presenter.IsSymbolsPaneSelected;

            uiDoc.SketchItemsPaneUnpinned = !_presenter.IsItemPanePinned;

            // During an aerial sketch, visibility comes from the BeforeAerialSketch properties
            // rather than the current panes, so the saved state is the one from before the aerial
            // sketch began.
            if (_presenter != null && _presenter.PhotosPresenter != null &&
                _presenter.PhotosPresenter.InAerialSketch)
            {
                uiDoc.SketchSearchPaneInvisible =
                    !SearchPaneVisibleBeforeAerialSketch;

                uiDoc.SketchPhotoPaneInvisible =
                    !PhotoPaneVisibleBeforeAerialSketch;

                uiDoc.SketchItemsPaneInvisible =
                    !ItemPaneVisibleBeforeAerialSketch;

                uiDoc.SketchSymbolPaneInvisible =
                   !SymbolPaneVisibleBeforeAerialSketch;
            }
            else
            {
                uiDoc.SketchSearchPaneInvisible = !_presenter.IsSearchPaneVisible;
                uiDoc.SketchPhotoPaneInvisible = !_presenter.IsPhotosPaneVisible;
                uiDoc.SketchSymbolPaneInvisible = !_presenter.IsSymbolsPaneVisible;
                uiDoc.SketchItemsPaneInvisible = !_presenter.IsItemPaneVisible;
            }
        }

        /// <summary>
        /// These four values are set from outside this class and are read only by SavePanes while
        /// an aerial sketch is active.
        /// </summary>
        public bool SearchPaneVisibleBeforeAerialSketch { get; set; }
        public bool ItemPaneVisibleBeforeAerialSketch { get; set; }
        public bool PhotoPaneVisibleBeforeAerialSketch { get; set; }
        public bool SymbolPaneVisibleBeforeAerialSketch { get; set; }

        /// <summary>
        /// Applies the saved pane flags to the presenter, reversing the negations made by
        /// SavePanes; a null document or presenter does nothing.
        /// </summary>
        private void LoadPanes(EstimateUIDoc uiDoc)
        {
            if (uiDoc == null || _presenter == null) return;

            _presenter.IsSearchPanePinned = !uiDoc.SketchSearchPaneUnpinned;
            _presenter.IsSearchPaneVisible = !uiDoc.SketchSearchPaneInvisible;
            _presenter.IsSearchPaneSelected = !uiDoc.SketchSearchPaneDeselected;
            _presenter.IsPhotosPanePinned = !uiDoc.SketchPhotoPaneUnpinned;
            _presenter.IsPhotosPaneSelected = uiDoc.SketchPhotoPaneSelected;
            _presenter.IsPhotosPaneVisible = !uiDoc.SketchPhotoPaneInvisible;
            _presenter.IsSymbolsPanePinned = !uiDoc.SketchSymbolPaneUnpinned;
            _presenter.IsSymbolsPaneSelected = uiDoc.SketchSymbolPaneSelected;
            // A symbols pane saved as visible still stays hidden when SymbolLibraries is
            // unavailable; for example, SketchSymbolPaneInvisible false without that library gives
            // false.
            _presenter.IsSymbolsPaneVisible = !uiDoc.SketchSymbolPaneInvisible && _presenter.EstData != null && _presenter.EstData.Xm8State != null && _presenter.EstData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SymbolLibraries);
            _presenter.IsItemPanePinned = !uiDoc.SketchItemsPaneUnpinned;
            _presenter.IsItemPaneVisible = !uiDoc.SketchItemsPaneInvisible;
        }

        public void LoadLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            // The docking bytes are read now; a null document or null state skips the docking
            // restore, but the timer and pane load still run.
            var ds = uiDoc == null ? null : uiDoc.SketchDockingState;
            Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // When SafeLoadLayout reports success, the workspace is set again as the
                    // document host pane content.
                    if (ds != null && _sketchDocking.SafeLoadLayout(ds))
                    {
                        _documentHostPane.Content = _sketchWorkspace;
                    }
                    // The pane flags are applied 50 ms after the docking restore, through
                    // LoadLayoutTick.
                    var timer = new System.Windows.Threading.DispatcherTimer();
                    timer.Tick += LoadLayoutTick;
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                    timer.Start();

                    // Set within the same dispatcher action that starts the timer, so it is in
                    // place before the first tick can run on that thread.
                    _estimateUIDoc = uiDoc;
                }));
        }

        private void LoadLayoutTick(object sender, EventArgs e)
        {
            // The timer is unhooked and stopped on its first tick, so pane flags are applied once
            // per LoadLayout call.
            var timer = sender as System.Windows.Threading.DispatcherTimer;
            if (timer != null)
            {
                timer.Tick -= LoadLayoutTick;
                timer.Stop();
            }
            LoadPanes(_estimateUIDoc);
            // The restored layout becomes the stored snapshot after the pane flags are applied.
            SaveDockingLayoutToUndoFloating();
        }
        #endregion

        #region OnShowImageDownloader
        private void OnShowImageDownloader([NotNull] ImageDownloaderPresenter imageDownloaderPresenter)
        {
            // The downloader presenter is passed to ShowDialog; the dialog is owned by this view.
            var imageDownloaderView = new ImageDownloaderView();
            imageDownloaderView.SetOwnerControl(this);
            imageDownloaderView.ShowDialog(imageDownloaderPresenter);
        }
        #endregion

        #region ShowImportImagesOpenFileDialog
        private static void ShowImportImagesOpenFileDialog([NotNull] FileDialogArgs dialogArgs, [NotNull] Action<FileDialogArgs> onComplete)
        {
            // Allows several files, requires each one to exist, and starts on the first filter
            // (FilterIndex is 1-based).
            var dialog = new Microsoft.Win32.OpenFileDialog
                             {
                                 Title = dialogArgs.DialogTitle,
                                 CheckFileExists = true
                             };
            dialog.Filter = dialogArgs.Filter;
            dialog.FilterIndex = 1;
            dialog.Multiselect = true;

            var result = dialog.ShowDialog();
            // FileInfos is cleared even on cancel, so a cancelled dialog passes an empty list
            // while onComplete is still called; picking three files gives three FileInfo entries.
            dialogArgs.FileInfos.Clear();
            if (result == true)
            {
                foreach (var file in dialog.FileNames)
                {
                    dialogArgs.FileInfos.Add(new FileInfo(file));
                }
            }
            onComplete(dialogArgs);
        }
        #endregion

        #region OpenWindow - Pdf Report
        /// <summary>
        /// Callback to open a report in the preview window
        /// </summary>
        internal void OpenWindow([NotNull] string fileName)
        {
            // The preview form is disposed by the using block once its modal window closes.
            using (var frm = new FrmPreview())
            {
                frm.Init(_presenter.EstData.Xm8State, fileName, string.Empty, true);
                frm.ShowDialog();
            }
        }
        #endregion

        #region _sketchDocking_PreviewShowCompass
        /// <summary>
        /// RadDocking function used to hide the compass
        /// </summary>
        private void _sketchDocking_PreviewShowCompass(object sender, PreviewShowCompassEventArgs e)
        {
            // Without a target group the compass is left unchanged.
            var paneGroup = e.TargetGroup;
            if (paneGroup != null)
            {
                var compass = e.Compass;
                // Over a group inside the document host or the workspace, every indicator is
                // hidden and the compass collapsed, so no docking targets appear there; elsewhere
                // all five indicators are shown.
                if (paneGroup.IsInDocumentHost || IsControlInSketchWorkspace(paneGroup))
                {
                    compass.IsBottomIndicatorVisible = compass.IsTopIndicatorVisible = compass.IsLeftIndicatorVisible = compass.IsRightIndicatorVisible = compass.IsCenterIndicatorVisible = false;
                    compass.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    compass.IsBottomIndicatorVisible = compass.IsTopIndicatorVisible = compass.IsLeftIndicatorVisible = compass.IsRightIndicatorVisible = compass.IsCenterIndicatorVisible = true;
                    compass.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        #endregion

        #region Docking panes and SketchView Focus

        private void SetFocusToWorkspace()
        {
            // Does nothing until the presenter and its workspace exist.
            if (_presenter != null && _presenter.Workspace != null)
                _presenter.Workspace.SetFocus();
        }

        private bool IsControlInSketchWorkspace([CanBeNull] FrameworkElement element)
        {
            // Walks up the logical Parent chain; it returns true on reaching the workspace and
            // false at the root or at a parent that is not a FrameworkElement.
            if (element == _sketchWorkspace) return true;
            return element != null && IsControlInSketchWorkspace(element.Parent as FrameworkElement);
        }

        #endregion Docking panes and SketchView Focus

        private void Docking_LayoutChangeEnded(object sender, EventArgs e)
        {
            // The snapshot is updated only when no pane is floating, so Tag keeps the last fully
            // docked layout.
            var notUndocking = _sketchDocking.Panes.All(pane => !pane.IsFloating);
            if (notUndocking)
            {
                SaveDockingLayoutToUndoFloating();
            }
        }

        #region Other controls SketchView Focus
        /// <summary>
        /// Every pane focus handler below only reports focus gained (true) or lost (false) to
        /// SetSketchViewFocus.
        /// </summary>
        private void Search_GotFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(true);
        }

        private void Search_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(false);
        }

        private void Items_GotFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(true);
        }

        private void Items_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(false);
        }

        private void Photo_GotFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(true);
        }

        private void Photo_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(false);
        }

        private void Symbol_GotFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(true);
        }

        private void Symbol_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSketchViewFocus(false);
        }

        private void SetSketchViewFocus(bool focus)
        {
            // The field changes at once so HandleKeyDown sees it immediately, while the workspace
            // flag is queued on the dispatcher; moving focus between two panes queues false then
            // true, leaving it true.
            _sketchViewHasFocus = focus;
            Dispatcher.BeginInvoke(new System.Action(() => _presenter.Workspace.SketchNeedsFocus = focus));
        }
        #endregion

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The cast assumes the sender is a CheckBox; an unchecked or indeterminate (null)
            // state hides the symbol labels.
            var showLabel = ((CheckBox)sender).IsChecked == true;
            _symbolsWindow.ChangeSymbolView(showLabel);
        }
    }
}
