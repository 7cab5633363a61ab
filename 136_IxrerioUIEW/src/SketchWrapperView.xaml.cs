using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using GalaSoft.MvvmLight.Messaging;
using Res = Sketch.Interface.SktRC;
using Sketch.Interface;
using Telerik.Windows.Controls;
using System.Windows.Media;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Low;
using DataRes = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.EW
{
    /// <summary>
    /// Interaction logic for SketchWrapperView.xaml
    /// </summary>
    public partial class SketchWrapperView : ControlBase, ISaveLayout
    {
        /// <summary>
        /// Set by Initialize; every method that uses it except CleanUpControl and
        /// UpdatbrimeRelViewWindows assumes Initialize has already run.
        /// </summary>
        EstimateWriterPresenter _presenter;
        /// <summary>
        /// The quick access button that toggles the ribbon between expanded and minimized; null
        /// until a quick access bar containing MM_SK_BTN_RIBBON_BAR has been built.
        /// </summary>
        RadRibbonButton _ribbonStateBtn;

        public event EventHandler RefSearchWindowClosing;

        //Save aerial sketch pane state
        bool _searchPaneVisibleBeforeAerialSketch;
        bool _itemPaneVisibleBeforeAerialSketch;
        bool _photosPaneVisibleBeforeAerialSketch;
        bool _symbolsPaneVisibleBeforeAerialSketch;

        /// <summary>
        /// Remembered so that toggling the ribbon state can rebuild the same tab.
        /// </summary>
        string _currentTab;

        // separate quick access bar buttons from ribbon
        private Panel _quickAccessPnl;
        // quick access bar buttons
        private readonly List<ContentControl> _quickAccessBtns;

        public SketchWrapperView()
        {
            InitializeComponent();

            _buttons.Background = new SolidColorBrush(Color.FromArgb(255, 241, 245, 251));
            _quickAccessBtns = new List<ContentControl>();
            // Nearest-neighbor scaling keeps the small button icons sharp instead of blurred when
            // they are scaled.
            RenderOptions.SetBitmapScalingMode(_buttons, BitmapScalingMode.NearestNeighbor);
        }
        internal Ixrerio.MP.EWD.Presenter.IEstimateWriterTab GetSketchViewIEstimateWriterTab()
        {
            return _sketchView.DataContext as Ixrerio.MP.EWD.Presenter.IEstimateWriterTab;
        }
        private void ToolButtonClick(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                ContentControl cc = sender as ContentControl;
                if (cc != null )
                {
                    // Tag is set to a MESSAGE_ID when the button is built, so the cast holds for
                    // buttons created in SetupSketchQuickAccessBar.
                    MESSAGE_ID msg = (MESSAGE_ID)cc.Tag;
                    List<Object> data = new List<object>();
                    // Floor and wall are toggle buttons, so the workspace gets the control itself
                    // to read or change its checked state.
                    if (
#if false // MESSAGE_ID holds no floor button (MM_SK_BTN_FLOOR is another version's; none of that meaning).
                        msg == MESSAGE_ID.MM_SK_BTN_FLOOR ||
#endif
                        msg == MESSAGE_ID.SKE_WALL)
                    {
                        data.Add(cc);
                    }
                    _presenter.SketchPresenter.Workspace.SendSketchMessage(msg, data);
                }

            }
        }
        //Section Sketch
        public void Initialize(EstimateWriterPresenter presenter)
        {
            _presenter = presenter;

            _sketchView.Initialize(presenter.SketchPresenter);
            _sketchView.LoadLayout(presenter.EstimateUIDoc);
            _sketchView.RefSearchWindowClosing += OnRefSearchWindowClosing;
            _sketchView.RibbonStateClickedEvent += RibbonStateBtnClicked;
            _sketchView.MacroSmartlistEvent += LoadMarcoSmartlist;

            // Unsubscribed in CleanUpControl; the workspace would otherwise keep this view alive.
            _presenter.SketchPresenter.Workspace.ExitAerialSketchEvent += ExitAerialSketch;
        }
        public override void CleanUpControl()
        {
            if (_sketchView != null)
            {
                _sketchView.RefSearchWindowClosing -= OnRefSearchWindowClosing;
                _sketchView.RibbonStateClickedEvent -= RibbonStateBtnClicked;
                _sketchView.MacroSmartlistEvent -= LoadMarcoSmartlist;
                // Runs only when _sketchView is not null and assumes Initialize set _presenter.
                _presenter.SketchPresenter.Workspace.ExitAerialSketchEvent -= ExitAerialSketch;


                _sketchView.CleanUpControl();
            }

            // Quick access buttons are created in code, so their Click handlers are detached here
            // by hand.
            foreach (var rc in _quickAccessBtns)
            {
                var rb = rc as RadRibbonButton;
                if (rb != null)
                {
                    rb.Click -= ToolButtonClick;
                }
                else
                {
                    var tb = rc as RadRibbonToggleButton;
                    if (tb != null)
                    {
                        tb.Click -= ToolButtonClick;
                    }
                }
            }

            base.CleanUpControl();
        }

        public void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            if (RefSearchWindowClosing != null)
                RefSearchWindowClosing(sender, e);
        }

        public void HandleKeyDown(KeyEventArgs e)
        {
            if (_sketchView != null)
            {
                _sketchView.HandleKeyDown(e);
            }
        }

        public void LoadLayout(EstimateUIDoc doc)
        {
            _sketchView.LoadLayout(doc);   
        }

        public void SaveLayout(EstimateUIDoc doc)
        {
            _sketchView.SaveLayout(doc);   
        }

        public void ResetLayout(EstimateUIDoc doc)
        {
            // The default layout is saved straight away so the document matches what is shown.
            _sketchView.ResetToDefaultLayout();   
            _sketchView.SaveLayout(doc);
        }

        /// <summary>
        /// Rebuilds the sketch ribbon for the given tab, rebuilds the quick access bar, and handles
        /// entering or failing to enter aerial sketch.
        /// </summary>
        public void ResetSketchTab(string tab)
        {
            _currentTab = tab;
            // ResetSketchTab, UpdateRibbonBarState, UpdatbrimeRelViewWindows and QuickReferenceButtons are the WPF
            // workspace's (042's Daddy), not the platform-neutral ISketchWorkspace's.
            (_presenter.SketchPresenter.Workspace as Sketch.UI.Daddy)?.ResetSketchTab(_buttons, tab, _presenter.EstData.Info.IsMetric,
                                                                           _presenter.SketchPresenter.IsSearchPaneVisible,
                                                                           _presenter.SketchPresenter.IsItemPaneVisible,
                                                                           _presenter.SketchPresenter.IsPhotosPaneVisible,
                                                                           _presenter.SketchPresenter.IsSymbolsPaneVisible);

            // Needs GivbrimeRelQuickAccessPannel or an earlier call to have set the panel; a null
            // panel throws in SetupSketchQuickAccessBar.
            SetupSketchQuickAccessBar(_quickAccessPnl);
            _presenter.SketchPresenter.Workspace.IsReadOnly = _presenter.EstData.IsReadOnlyStatus();

            _presenter.SketchPresenter.EstData.SketchLoaded = true;

            // The current pane visibility is saved before the callback below changes it, so it can
            // be put back later.
            if (tab == Res.GetString("AERIAL_SKETCH") && !_presenter.SketchPresenter.PhotosPresenter.InAerialSketch)
            {
                _searchPaneVisibleBeforeAerialSketch = _presenter.SketchPresenter.IsSearchPaneVisible;
                _itemPaneVisibleBeforeAerialSketch   = _presenter.SketchPresenter.IsItemPaneVisible;
                _photosPaneVisibleBeforeAerialSketch = _presenter.SketchPresenter.IsPhotosPaneVisible;
                _symbolsPaneVisibleBeforeAerialSketch = _presenter.SketchPresenter.IsSymbolsPaneVisible;

                _sketchView.SearchPaneVisibleBeforeAerialSketch = _searchPaneVisibleBeforeAerialSketch;
                _sketchView.ItemPaneVisibleBeforeAerialSketch = _itemPaneVisibleBeforeAerialSketch;
                _sketchView.PhotoPaneVisibleBeforeAerialSketch = _photosPaneVisibleBeforeAerialSketch;
                _sketchView.SymbolPaneVisibleBeforeAerialSketch = _symbolsPaneVisibleBeforeAerialSketch;

                // Panes are pinned for aerial sketch so the photos pane stays docked beside the
                // sketch.
                _presenter.SketchPresenter.IsItemPanePinned = true;
                _presenter.SketchPresenter.IsSearchPanePinned = true;
                _presenter.SketchPresenter.IsPhotosPanePinned = true;
                _presenter.SketchPresenter.IsSymbolsPanePinned = true;
            }

            // The callback runs when the workspace reports whether the tab switch worked; success
            // shows only the photos pane, failure goes back to the tools tab and restores panes.
            _presenter.SketchPresenter.Workspace.RibbonBarTabChanged(tab, success =>
                                                                    {
                                                                        if (success)
                                                                        {
                                                                            _presenter.SketchPresenter.IsSearchPaneVisible = false;
                                                                            _presenter.SketchPresenter.IsItemPaneVisible = false;
                                                                            _presenter.SketchPresenter.IsPhotosPaneVisible = true;
                                                                            _presenter.SketchPresenter.IsSymbolsPaneVisible = false;
                                                                            _presenter.SketchPresenter.IsPhotosPaneSelected = true;

                                                                            _presenter.SketchPresenter.PhotosPresenter.InAerialSketch = true;
                                                                            _presenter.SketchPresenter.PhotosPresenter.RefreshImages();
                                                                            _presenter.SketchPresenter.Workspace.UpdateAerialSketchToolBar();
                                                                            _presenter.SketchPresenter.CheckIfAerialImageAllowed();
                                                                        }
                                                                        else
                                                                        {
                                                                            if (tab == Res.GetString("AERIAL_SKETCH"))
                                                                            {
                                                                                // Falls back to the tools tab; this re-enters
                                                                                // ResetSketchTab with a different tab, so it cannot
                                                                                // loop on aerial sketch.
                                                                                ResetSketchTab(DataRes.MENU_TOOLS);
                                                                                _presenter.SelectSketchToolTab();
                                                                            }
                                                                            
                                                                            // If aerial sketch was never entered, these fields
                                                                            // still hold their defaults (false), which hides all
                                                                            // four panes.
                                                                            _presenter.SketchPresenter.IsSymbolsPaneVisible = _symbolsPaneVisibleBeforeAerialSketch;
                                                                            _presenter.SketchPresenter.IsSearchPaneVisible = _searchPaneVisibleBeforeAerialSketch;
                                                                            _presenter.SketchPresenter.IsItemPaneVisible = _itemPaneVisibleBeforeAerialSketch;
                                                                            _presenter.SketchPresenter.IsPhotosPaneVisible = _photosPaneVisibleBeforeAerialSketch;

                                                                            _presenter.SketchPresenter.PhotosPresenter.InAerialSketch = false;
                                                                            _presenter.SketchPresenter.PhotosPresenter.RefreshImages();
                                                                        }
                                                                    });

            _sketchView.SetSketchViewReadOnly();
        }

        private void LoadMarcoSmartlist(List<object> data)
        {

            _presenter.SketchPresenter.Workspace.CloseMacroBtnDropDown();

            // -1 is sent when the event carries no index.
            int itemIndex = -1;
            if (data != null && data.Count > 0)
                itemIndex = (int)data[0];
            _presenter.SketchPresenter.MacroSmartList(itemIndex);
        }

        /// <summary>
        /// Mirrors the failure branch of the RibbonBarTabChanged callback: back to the tools tab,
        /// then restore panes saved on entry.
        /// </summary>
        private void ExitAerialSketch()
        {
            ResetSketchTab(DataRes.MENU_TOOLS);
            _presenter.SelectSketchToolTab();

            _presenter.SketchPresenter.IsSymbolsPaneVisible = _symbolsPaneVisibleBeforeAerialSketch;
            _presenter.SketchPresenter.IsSearchPaneVisible = _searchPaneVisibleBeforeAerialSketch;
            _presenter.SketchPresenter.IsItemPaneVisible   = _itemPaneVisibleBeforeAerialSketch;
            _presenter.SketchPresenter.IsPhotosPaneVisible = _photosPaneVisibleBeforeAerialSketch;

            _presenter.SketchPresenter.PhotosPresenter.InAerialSketch = false;
            _presenter.SketchPresenter.PhotosPresenter.RefreshImages();
        }

        private void RibbonStateBtnClicked()
        {
            // Any state other than Expanded or Condensed is left unchanged.
            switch ( _presenter.SketchToolbarState )
            {
                case RibbonBarState.Expanded:
                    _presenter.SketchToolbarState = RibbonBarState.Condensed;
                    break;
                case RibbonBarState.Condensed:
                    _presenter.SketchToolbarState = RibbonBarState.Expanded;
                    break;
            }

            if (_presenter.SketchPresenter != null && _presenter.SketchPresenter.Workspace != null)
            {
                (_presenter.SketchPresenter.Workspace as Sketch.UI.Daddy)?.UpdateRibbonBarState(_presenter.SketchToolbarState);
            }

            UpdateRibbonStateImage();
            // The tab is rebuilt so its buttons follow the new toolbar state.
            ResetSketchTab(_currentTab);
        }

        private void UpdateRibbonStateImage()
        {
            // Returns quietly when the quick access bar has no ribbon-state button.
            if (_ribbonStateBtn == null)
                return;

            switch ( _presenter.SketchToolbarState )
            {
                case RibbonBarState.Expanded:
                    _ribbonStateBtn.SmallImage = Res.GetImageResource("_16.full.png");
                    ToolTipService.SetToolTip(_ribbonStateBtn, Res.GetString("RIBBON_BAR_MINIMIZE"));
                    break;
                case RibbonBarState.Condensed:
                    _ribbonStateBtn.SmallImage = Res.GetImageResource("_16.condensed.png");
                    ToolTipService.SetToolTip(_ribbonStateBtn, Res.GetString("RIBBON_BAR_EXPAND"));
                    break;
            }
        }

        /// <summary>
        /// Applies the given presenter's pane flags to the workspace; does nothing before
        /// Initialize.
        /// </summary>
        public void UpdatbrimeRelViewWindows([NotNull] Ixrerio.MP.EWD.Presenter.SketchPresenter presenter)
        {
            if (this._presenter != null && this._presenter.SketchPresenter != null && this._presenter.SketchPresenter.Workspace != null)
            {
                (_presenter.SketchPresenter.Workspace as Sketch.UI.Daddy)?.UpdatbrimeRelViewWindows(presenter.IsSearchPaneVisible,
                                                                             presenter.IsItemPaneVisible,
                                                                             presenter.IsPhotosPaneVisible,
                                                                             presenter.IsSymbolsPaneVisible);
            }
        }

        /// <summary>
        /// Stores the panel only; the buttons are built on the next ResetSketchTab.
        /// </summary>
        public void GivbrimeRelQuickAccessPannel(Panel tb)
        {
            _quickAccessPnl = tb;
        }

        /// <summary>
        /// Rebuilds the quick access buttons from scratch each time; old handlers are detached
        /// first so discarded buttons do not stay wired to this view.
        /// </summary>
        public void SetupSketchQuickAccessBar(Panel tb)
        {
            _quickAccessPnl = tb;

            // Clear and setup quick access buttons
            tb.Children.Clear();

            if (_quickAccessBtns.Any())
            {
                // remove existing/old quick access buttons
                _quickAccessBtns.OfType<RadRibbonToggleButton>().ForEach(rtb => rtb.Click -= ToolButtonClick);
                _quickAccessBtns.OfType<RadRibbonButton>().ForEach(rrb => rrb.Click -= ToolButtonClick);
            }
            // clear collection
            _quickAccessBtns.Clear();
            // NOTE: must be kept in line with ribbon toolbar
            var buttons = _presenter.GetQuickAccesButtons();
            foreach (var imb in buttons)
            {
                // Floor and wall must be toggle buttons to match ToolButtonClick, which passes
                // them to the workspace.
                if (
#if false // MESSAGE_ID holds no floor button (MM_SK_BTN_FLOOR is another version's; none of that meaning).
                    imb.Msg == MESSAGE_ID.MM_SK_BTN_FLOOR ||
#endif
                    imb.Msg == MESSAGE_ID.SKE_WALL)
                {
                    RadRibbonToggleButton b = new RadRibbonToggleButton();
                    
                    ToolTipService.SetToolTip(b, imb.ToolTip);
                    b.SmallImage = Res.GetImageResource(imb.IconSource);
                    b.Tag = imb.Msg;
                    b.Click += ToolButtonClick;
                    b.Background = new SolidColorBrush(Colors.Transparent);

                    if (_presenter.SketchPresenter != null && _presenter.SketchPresenter.Workspace != null)
                    {
                        var available = _presenter.SketchPresenter.Workspace.IsMessageAvailable(imb.Msg);
                        var valid = _presenter.SketchPresenter.Workspace.IsMessageValid(imb.Msg);

                        b.Visibility = available ? Visibility.Visible : Visibility.Collapsed;
                        // A button that is available but not valid stays visible but disabled.
                        b.IsEnabled = available && valid;

                        // Buttons are tracked only when a workspace exists; untracked buttons
                        // still show and are still wired, but their handlers are not detached on
                        // cleanup.
                        _quickAccessBtns.Add(b);
                    }

                    tb.Children.Add(b);
                }
                else
                {
                    RadRibbonButton b = new RadRibbonButton();
                    
                    ToolTipService.SetToolTip(b, imb.ToolTip);
                    b.SmallImage = Res.GetImageResource(imb.IconSource);
                    b.Tag = imb.Msg;
                    b.Click += ToolButtonClick;
                    b.Background = new SolidColorBrush(Colors.Transparent);

                    if (_presenter.SketchPresenter != null && _presenter.SketchPresenter.Workspace != null)
                    {
                        var available = _presenter.SketchPresenter.Workspace.IsMessageAvailable(imb.Msg);
                        var valid = _presenter.SketchPresenter.Workspace.IsMessageValid(imb.Msg);

                        b.Visibility = available ? Visibility.Visible : Visibility.Collapsed;
                        b.IsEnabled = available && valid;

                        _quickAccessBtns.Add(b);
                    }

                    tb.Children.Add(b);

                    // Expanding/condensing sketch ribbon button
                    if (imb.Msg == MESSAGE_ID.SKE_RIBBON_BAR_STATE)
                    {
                        // If several entries carry this message, the last one wins.
                        _ribbonStateBtn = b;
                    }
                }
            }

            // Add buttons to the class containing the buttons, keeps SketchWrapperView (class) lean by offloading code/visibility to RibbonWorkspace (class) 
            if (_presenter.SketchPresenter != null && _presenter.SketchPresenter.Workspace != null)
            {
                // The workspace's list is replaced, not merged, so it always matches the buttons
                // now on screen.
                var rtbs = (_presenter.SketchPresenter.Workspace as Sketch.UI.Daddy)?.QuickReferenceButtons;
                rtbs?.Clear();
                rtbs?.AddRange(_quickAccessBtns);
            }

            // Sets the icon and tooltip of the newly built ribbon-state button to the current
            // toolbar state.
            UpdateRibbonStateImage();
        }
    }
}
