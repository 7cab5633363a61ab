#pragma warning disable 1591

namespace Ixrerio.UI.Low {
    using System;
    
    
    /// <summary>
    /// ActionBar
    /// </summary>
    public partial class ActionBar : Core.UI.ControlBase {
        
        private static readonly System.Windows.DependencyProperty ActionItemsProperty = System.Windows.DependencyProperty.Register(
                "ActionItems",
                typeof(System.Collections.ObjectModel.ObservableCollection<Ixrerio.MP.Low.Presenter.ActionItem>),
                typeof(Ixrerio.UI.Low.ActionBar));
        
        private static readonly System.Windows.DependencyProperty IsOpenProperty = System.Windows.DependencyProperty.Register(
                "IsOpen",
                typeof(bool),
                typeof(Ixrerio.UI.Low.ActionBar),
                new System.Windows.PropertyMetadata(false));

        /// <summary>
        /// ActionItems
        /// </summary>
        [Core.Sys.NoRes.NotNull()]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.MP.Low.Presenter.ActionItem> ActionItems {
            get {
                return ((System.Collections.ObjectModel.ObservableCollection<Ixrerio.MP.Low.Presenter.ActionItem>)(this.GetValue(ActionItemsProperty)));
            }
            set {
                this.SetValue(ActionItemsProperty, value);
            }
        }

        /// <summary>
        /// IsOpen
        /// </summary>
        [Core.Sys.NoRes.NotNull()]
        public bool IsOpen {
            get {
                return ((bool)(this.GetValue(IsOpenProperty)));
            }
            set {
                this.SetValue(IsOpenProperty, value);
            }
        }

        /// <summary>
        /// ActionBar Constructor
        /// </summary>
        public ActionBar() {
            this.InitializeComponent();
        }
    }
}

namespace Ixrerio.UI.Low {
    using System;
    
    
    /// <summary>
    /// WindowHeader
    /// </summary>
    public partial class WindowHeader : Core.UI.ControlBase {
        
        private static readonly System.Windows.Thickness NormalWindowBorderThickness = new System.Windows.Thickness(1);
        
        private static readonly System.Windows.Thickness MaximizedWindowBorderThickness = new System.Windows.Thickness(0);
        
        private bool IsMoving { get; set; }
        
        private bool IsCursorOverCloseButton { get; set; }
        
        /// <summary>
        /// IsMaximizeVisible
        /// </summary>
        public bool IsMaximizeVisible {
            get {
                return (this.ParentUIWindow != null)
                            && this.ParentUIWindow.CanMaximize
                            && (this.WindowState != System.Windows.WindowState.Maximized);
            }
        }
        
        /// <summary>
        /// IsRestoreVisible
        /// </summary>
        public bool IsRestoreVisible {
            get {
                return (this.ParentUIWindow != null)
                            && this.ParentUIWindow.CanMaximize
                            && (this.WindowState != System.Windows.WindowState.Normal);
            }
        }
        
        /// <summary>
        /// IsMinimizeVisible
        /// </summary>
        public bool IsMinimizeVisible {
            get {
                return (this.ParentUIWindow != null) && this.ParentUIWindow.CanMinimize;
            }
        }
        
        private System.Windows.WindowState WindowState {
            get {
                return this.ParentUIWindow.WindowState;
            }
            set {
                this.ParentUIWindow.WindowState = value;
            }
        }
        
        [Core.Sys.NoRes.NotNull()]
        private Core.UI.UIWindowBase ParentUIWindow { get; set; }
        
        /// <summary>
        /// WindowHeader Constructor
        /// </summary>
        public WindowHeader() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// CleanUpControl
        /// </summary>
        public override void CleanUpControl() {
            base.CleanUpControl();
            if ((this.ParentUIWindow != null)) {
                this.ParentUIWindow.StateChanged -= new System.EventHandler(this.HandleStateChanged);
            }
        }
        
        private void SwitchWindowState() {
            switch (this.WindowState) {
                case System.Windows.WindowState.Normal:
                    this.WindowState = System.Windows.WindowState.Maximized;
                    break;
                case System.Windows.WindowState.Maximized:
                    this.WindowState = System.Windows.WindowState.Normal;
                    break;
            }
        }
        
        private void RestoreWindow(System.Windows.Input.MouseEventArgs e) {
            this.ParentUIWindow.BorderThickness = NormalWindowBorderThickness;
            double widthDifference = this.ParentUIWindow.ActualWidth - this.ActualWidth;
            double restoredX = e.GetPosition(this).X / (this.ActualWidth - this._headerControlsPanel.ActualWidth) * this.ParentUIWindow.RestoreBounds.Width;
            double maxOffsetX = this.ParentUIWindow.RestoreBounds.Width - this._headerControlsPanel.ActualWidth - 5;
            double offsetX = (restoredX < widthDifference) ? (restoredX + widthDifference) : restoredX;
            offsetX = (offsetX > maxOffsetX) ? maxOffsetX : offsetX;
            double offsetY = e.GetPosition(this).Y;
            System.Drawing.Point mousePosition = System.Windows.Forms.Control.MousePosition;
            this.ChangeWindowState(System.Windows.WindowState.Normal);
            this.ParentUIWindow.Left = mousePosition.X - offsetX;
            this.ParentUIWindow.Top = mousePosition.Y - offsetY;
        }
        
        private void DragMoveWindow() {
            this.IsMoving = true;
            try {
                this.ParentUIWindow.DragMove();
            }
            catch (System.InvalidOperationException) {
            }
            this.IsMoving = false;
        }
        
        private void HeaderMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (this.ParentUIWindow.CanMaximize) {
                e.Handled = true;
                this.SwitchWindowState();
            }
        }
        
        private void HeaderMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (this.WindowState == System.Windows.WindowState.Maximized) {
                return;
            }
            this.DragMoveWindow();
        }
        
        private void HeaderMouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            if ((this.WindowState == System.Windows.WindowState.Maximized)
                        && (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                        && !this.IsCursorOverCloseButton) {
                this.RestoreWindow(e);
                System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;
                System.Threading.Tasks.Task.Factory.StartNew(() => {
                    uiContext?.Send(state => this.DragMoveWindow(), null);
                });
            }
        }
        
        private void HandleStateChanged(object sender, System.EventArgs e) {
            this.ParentUIWindow.BorderThickness = (this.ParentUIWindow.WindowState == System.Windows.WindowState.Maximized)
                        ? MaximizedWindowBorderThickness
                        : NormalWindowBorderThickness;
            this.OnChange(() => this.IsMaximizeVisible);
            this.OnChange(() => this.IsRestoreVisible);
        }
        
        private void ChangeWindowState(System.Windows.WindowState windowState) {
            this.ParentUIWindow.WindowState = windowState;
        }
        
        private void OnMinimizeClick(object sender, System.Windows.RoutedEventArgs e) {
            this.ChangeWindowState(System.Windows.WindowState.Minimized);
        }
        
        private void OnMaximizeClick(object sender, System.Windows.RoutedEventArgs e) {
            this.ChangeWindowState(System.Windows.WindowState.Maximized);
        }
        
        private void OnRestoreClick(object sender, System.Windows.RoutedEventArgs e) {
            this.ChangeWindowState(System.Windows.WindowState.Normal);
        }
        
        /// <summary>
        /// SimulateCloseClick
        /// </summary>
        public void SimulateCloseClick(object args = null) {
            this.OnCloseClick(null, null);
        }
        
        private void OnCloseClick(object sender, System.Windows.RoutedEventArgs e) {
            this.ParentUIWindow.Close();
        }
        
        private void OnWindowHeaderLoaded(object sender, System.Windows.RoutedEventArgs e) {
            this.ParentUIWindow = Telerik.Windows.Controls.ParentOfTypeExtensions.ParentOfType<Core.UI.UIWindowBase>(this);
            if ((this.ParentUIWindow == null)) {
                return;
            }
            this.ParentUIWindow.WindowChrome = new System.Windows.Shell.WindowChrome {
                    CaptionHeight = 0,
                    GlassFrameThickness = new System.Windows.Thickness(0),
                    CornerRadius = new System.Windows.CornerRadius(0),
                    ResizeBorderThickness = new System.Windows.Thickness(5, 1, 5, 5)};
            this.ParentUIWindow.StateChanged += new System.EventHandler(this.HandleStateChanged);
            this.ParentUIWindow.WindowStyle = System.Windows.WindowStyle.None;
            this.ParentUIWindow.ShowInTaskbar = true;
            this.OnChange(() => this.IsMaximizeVisible);
            this.OnChange(() => this.IsRestoreVisible);
            this.OnChange(() => this.IsMinimizeVisible);
        }
        
        private void _closeBtn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            this.IsCursorOverCloseButton = true;
        }
        
        private void _closeBtn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            this.IsCursorOverCloseButton = false;
        }
    }
}

namespace Ixrerio.UI.Low.Menu {
    
    
    /// <summary>
    /// ActionItemTemplateSelector
    /// </summary>
    public class ActionItemTemplateSelector : System.Windows.Controls.DataTemplateSelector {
        
        /// <summary>
        /// SelectTemplate
        /// </summary>
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container) {
            Ixrerio.MP.Low.Presenter.ActionItem actionItem = item as Ixrerio.MP.Low.Presenter.ActionItem;
            if ((actionItem == null)) {
                return null;
            }
            if ((actionItem.ButtonType == Ixrerio.MP.Low.Presenter.ActionItemType.Normal)) {
                return this.Button;
            }
            else {
                if ((actionItem.ButtonType == Ixrerio.MP.Low.Presenter.ActionItemType.Toggle)) {
                    return this.ToggleButton;
                }
            }
            return null;
        }

        /// <summary>
        /// Button
        /// </summary>
        public System.Windows.DataTemplate Button { get; set; }

        /// <summary>
        /// ToggleButton
        /// </summary>
        public System.Windows.DataTemplate ToggleButton { get; set; }
    }
}

namespace Ixrerio.UI.Low {
    
    
    /// <summary>
    /// ErrorMessageConverter
    /// </summary>
    public static class ErrorMessageConverter {
        
        private static System.Collections.Generic.Dictionary<string, System.Func<string>> _friendlyErrors;

        /// <summary>
        /// ConvertForUser
        /// </summary>
        /// <param name="error">error</param>
        /// <returns></returns>
        public static Core.Sys.Result<string> ConvertForUser(string error) {
            string lowCaseError = error.ToLowerInvariant();
            if (!FriendlyErrors.ContainsKey(lowCaseError)) {
                return Core.Sys.Result<string>.Fail();
            }
            return Core.Sys.Result<string>.OK(FriendlyErrors[lowCaseError].Invoke());
        }
        
        private static System.Collections.Generic.Dictionary<string, System.Func<string>> MakeFriendlyErrors() {
            return new System.Collections.Generic.Dictionary<string, System.Func<string>>() {
                {
                        "outlook can't do this because a dialog box is open. please close it and try again.",
                        () => { return Ixrerio.Data.Res.RS.CLOSE_OUTLOOK_DIALOG; }}};
        }

        private static System.Collections.Generic.Dictionary<string, System.Func<string>> FriendlyErrors {
            get {
                if (_friendlyErrors == null) {
                    _friendlyErrors = MakeFriendlyErrors();
                }
                return _friendlyErrors;
            }
        }
    }
}

namespace Ixrerio.UI.Low {
    using System;
    using System.Windows;
    
    
    /// <summary>
    /// NavigationControl
    /// </summary>
    public abstract class NavigationControl : NotifyControl {
        
        private static readonly DependencyProperty SelectedControlProperty = DependencyProperty.Register(
                "SelectedControl",
                typeof(NotifyControl),
                typeof(Ixrerio.UI.Low.NavigationControl),
                new PropertyMetadata(new PropertyChangedCallback(OnSelectionChangedHandler)));

        private readonly System.Collections.Generic.Dictionary<Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase, NotifyControl> _pageCache =
            new System.Collections.Generic.Dictionary<Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase, NotifyControl>();
        private readonly object _pageCacheLock = new object();

        /// <summary>
        /// PageCache
        /// </summary>
        protected System.Collections.Generic.Dictionary<Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase, NotifyControl> PageCache {
            get {
                if (GetPageCache != null) {
                    return GetPageCache();
                }
                return _pageCache;
            }
        }
        
        /// <summary>
        /// GetPageCache
        /// </summary>
        protected Func<System.Collections.Generic.Dictionary<Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase, NotifyControl>> GetPageCache;

        /// <summary>
        /// GetControl
        /// </summary>
        /// <returns></returns>
        public delegate NotifyControl GetControl(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem);

        /// <summary>
        /// GetControlFunc
        /// </summary>
        public GetControl GetControlFunc {get; set;}

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        public Action OnSelectionChanged { get; set; }

        private static void OnSelectionChangedHandler(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            NavigationControl navigationControl;
            if ((navigationControl = d as NavigationControl) != null) {
                navigationControl.OnSelectionChanged?.Invoke();
            }
        }
        
        /// <summary>
        /// SelectedControl
        /// </summary>
        public NotifyControl SelectedControl {
            get {
                return ((NotifyControl)(this.GetValue(SelectedControlProperty)));
            }
            set {
                this.SetValue(SelectedControlProperty, value);
            }
        }
        
        /// <summary>
        /// DetermineIfItemIsSelected
        /// </summary>
        protected bool? DetermineIfItemIsSelected(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase item) {
            NavigationControl navigationControl;
            if ((navigationControl = this.SelectedControl as NavigationControl) != null) {
                return navigationControl.DetermineIfItemIsSelected(item);
            }
            return (item.Path == this.SelectedControl?.Path);
        }
        
        /// <summary>
        /// UpdateControlAsync
        /// </summary>
        protected Ixrerio.MP.Low.Model.INotifyControl UpdateControlAsync(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem, bool changeControl = true) {
            if ((this.GetControlFunc == null)) {
                return null;
            }
            return this.UpdateFromPageCacheOrContinue(menuItem, changeControl);
        }
        
        private Ixrerio.MP.Low.Model.INotifyControl UpdateFromPageCacheOrContinue(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem, bool changeControl) {
            if (this.PageCache.ContainsKey(menuItem)) {
                menuItem.RefreshAsync();
                NotifyControl notifyControl = this.PageCache[menuItem];
                if (changeControl) {
                    this.SelectedControl = notifyControl;
                }

                if (menuItem is Ixrerio.MP.Low.Menu.MenuItem clickableItem && !clickableItem.HasSubMenu) {
                    Ixrerio.MP.Low.Menu.Performance.NavTiming.StopNavTimer(clickableItem.MenuItemType, System.Windows.Threading.Dispatcher.CurrentDispatcher);
                }

                return notifyControl;
            }
            else {
                return this.UpdateFromNavHeaderOrContinue(menuItem, changeControl);
            }
        }
        
        private Ixrerio.MP.Low.Model.INotifyControl UpdateFromNavHeaderOrContinue(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem, bool changeControl) {
            if (!changeControl) {
                return null;
            }

            bool isNavHeader = false;
            bool? isMenuItemInNavHeader = false;
            Ixrerio.UI.Low.Menu.NavigationHeader navigationHeader = null;

            var presenter = this.SelectedControl?.DataContext as Ixrerio.MP.Low.Presenter.IDashboardNav;

            isNavHeader = (navigationHeader = this.SelectedControl as Ixrerio.UI.Low.Menu.NavigationHeader) != null;
            isMenuItemInNavHeader = presenter?.MenuItem?.MenuItems?.Contains(menuItem);

            if (isNavHeader && (isMenuItemInNavHeader ?? false)) {
                return navigationHeader.ChangeSelection(menuItem);
            }
            else {
                return this.CreateNewControl(menuItem);
            }
        }
        
        private Ixrerio.MP.Low.Model.INotifyControl CreateNewControl(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem) {
            NotifyControl notifyControl = this.GetControlFunc(menuItem);
            if ((notifyControl == null)) {
                notifyControl = this.SelectedControl;
                return notifyControl;
            } else {
                this.AddDataContextToControl(menuItem, notifyControl);
                this.AddToCache(menuItem, notifyControl);
                this.SetupMenuItem(menuItem, notifyControl);

                this.SelectedControl = notifyControl;
                menuItem.RefreshAsync();
                notifyControl = this.SelectedControl;
            }
            Ixrerio.MP.Low.Menu.Performance.NavTiming.StopNavTimer(menuItem.MenuItemType, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            return notifyControl;
        }
        
        private void AddDataContextToControl(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem, NotifyControl control) {
            var presenter = menuItem.GetDataContext();
            switch (menuItem.InitType) {
                case Ixrerio.MP.Low.Menu.MenuItemInitType.NewInit:
                // DataMigrationTool's menu items (144 MigrationMenu) are made with this init type.
                case Ixrerio.MP.Low.Menu.MenuItemInitType.FontAwesome:
                    this.SetDataContext(control, presenter);
                    break;
                case Ixrerio.MP.Low.Menu.MenuItemInitType.NavHeaderNewInit:
                    this.SetDataContext((control as Ixrerio.UI.Low.Menu.NavigationHeader)?.SelectedControl, presenter);
                    break;
                case Ixrerio.MP.Low.Menu.MenuItemInitType.NewInitWithKeys:
                    this.InitializeView(control, presenter, menuItem);
                    break;
                case Ixrerio.MP.Low.Menu.MenuItemInitType.NavHeaderNewInitWithKeys:
                    this.InitializeView((control as Ixrerio.UI.Low.Menu.NavigationHeader)?.SelectedControl, presenter, menuItem);
                    break;
                case Ixrerio.MP.Low.Menu.MenuItemInitType.NoInit:
                    this.SetDataContext(control, presenter);
                    break;
                case Ixrerio.MP.Low.Menu.MenuItemInitType.NavHeaderNoInit:
                    this.SetDataContext((control as Ixrerio.UI.Low.Menu.NavigationHeader)?.SelectedControl, presenter);
                    break;
            }
        }
        
        private void AddToCache(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem, NotifyControl control) {
            lock (_pageCacheLock) {
                if (menuItem.InitType != Ixrerio.MP.Low.Menu.MenuItemInitType.NoInit
                    && menuItem.InitType != Ixrerio.MP.Low.Menu.MenuItemInitType.NavHeaderNoInit
                    && menuItem.AllowCaching
                    && !this.PageCache.ContainsKey(menuItem)) {
                    this.PageCache.Add(menuItem, control);
                }
            }
        }

        /// <summary>
        /// SetDataContext
        /// </summary>
        protected void SetDataContext(NotifyControl control, object dc) {
            if(control == null) {
                return;
            }
            control.DataContext = dc;
        }

        /// <summary>
        /// InitializeView
        /// </summary>
        protected void InitializeView(NotifyControl control, object dc, Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem) {
            if ((control != null)) {
                control.Init(
                    dataContext: dc,
                    parentPath: menuItem.ParentPath,
                    id: menuItem.PathId);
            }
        }
        
        /// <summary>
        /// SetupMenuItem
        /// </summary>
        protected void SetupMenuItem(Ixrerio.MP.Low.Menu.MenuItemBases.MenuItemBase menuItem, NotifyControl control) {
            Ixrerio.MP.Low.Menu.MenuItem castedMenuItem;
            if ((castedMenuItem = menuItem as Ixrerio.MP.Low.Menu.MenuItem) != null) {
                Ixrerio.UI.Low.Menu.NavigationHeader castedNavigationHeader;
                if ((castedNavigationHeader = control as Ixrerio.UI.Low.Menu.NavigationHeader) != null) {
                    castedNavigationHeader.GetControlFunc = this.GetControlFunc;
                    castedNavigationHeader.InitializeMenu(castedMenuItem);
                }
            }
        }

        /// <summary>
        /// NavigateTo
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="notify">notify</param>
        /// <param name="focus">focus</param>
        /// <returns></returns>
        public override bool NavigateTo(Ixrerio.MP.Low.Data.NotifyControlData data, bool notify = true, bool focus = true) {
            return false;
        }

        /// <summary>
        /// ProcessKey
        /// </summary>
        /// <param name="data">data</param>
        /// <returns></returns>
        public override bool ProcessKey(Ixrerio.MP.Low.Model.KeyPressedData data) {
            return this.SelectedControl?.ProcessKey(data) ?? false;
        }
    }
}

namespace Ixrerio.UI.Low {
    using System;
    
    
    /// <summary>
    /// NotifyControl
    /// </summary>
    public abstract class NotifyControl : Core.UI.ControlBase, Ixrerio.MP.Low.Model.INotifyControl {
        
        /// <summary>
        /// NavigateTo
        /// </summary>
        public abstract bool NavigateTo(Ixrerio.MP.Low.Data.NotifyControlData data, bool notify = true, bool focus = true);

        /// <summary>
        /// ProcessKey
        /// </summary>
        public abstract bool ProcessKey(Ixrerio.MP.Low.Model.KeyPressedData data);
        
        private string _path;
        
        /// <summary>
        /// ParentPath
        /// </summary>
        public string ParentPath { get; set; }
        
        /// <summary>
        /// PathId
        /// </summary>
        public int PathId { get; protected internal set; }

        /// <summary>
        /// Path
        /// </summary>
        public string Path {
            get {
                if (String.IsNullOrEmpty(_path)) {
                    _path = String.IsNullOrEmpty(this.ParentPath) ? this.PathId.ToString() : string.Format("{0}{1}{2}", this.ParentPath, '|', this.PathId);
                }
                return _path;
            }
            protected internal set {
                _path = value;
            }
        }
        
        private System.Collections.Generic.List<string> _resourceDescriptions;
        
        /// <summary>
        /// ResourceDescriptions
        /// </summary>
        public System.Collections.Generic.List<string> ResourceDescriptions {
            get {
                return this._resourceDescriptions ?? (this._resourceDescriptions = new System.Collections.Generic.List<string>());
            }
        }
        
        /// <summary>
        /// SearchDescriptionKey
        /// </summary>
        public string SearchDescriptionKey { get; set; }
        
        /// <summary>
        /// SearchTitleKey
        /// </summary>
        public string SearchTitleKey { get; set; }
        
        /// <summary>
        /// Init
        /// </summary>
        public virtual void Init(object dataContext, string parentPath, int id) {
            this.ParentPath = parentPath;
            this.PathId = id;
            this.DataContext = dataContext;
        }
        
        /// <summary>
        /// SetSearchDoc
        /// </summary>
        public void SetSearchDoc([Core.Sys.NoRes.NotNull()] Ixrerio.Data.SearchPathsDoc searchPathsDoc) {
            Ixrerio.Data.SearchPathDoc searchPath = new Ixrerio.Data.SearchPathDoc {
                    Title = this.SearchTitleKey,
                    Desc = this.SearchDescriptionKey,
                    Path = this.Path};
            searchPath.AddSearchableResKeys((System.Collections.Generic.IEnumerable<string>)this.ResourceDescriptions);
            searchPathsDoc.Add(searchPath);
        }

        public override void CleanUpControl() {
            (DataContext as Ixrerio.MP.Low.Menu.MenuPresenterBase)?.Cleanup();
            base.CleanUpControl();
        }
    }
}

namespace Ixrerio.UI.Low {
    
    
    /// <summary>
    /// SketchImagePopupViewManager
    /// </summary>
    public class SketchImagePopupViewManager {
        
        private SketchImagePopupView _instance;

        private Ixrerio.MP.Low.Presenter.SketchImagePopupPresenter _presenter;
        
        /// <summary>
        /// SketchImagePopupViewManager Constructor
        /// </summary>
        public SketchImagePopupViewManager() {
            this._instance = null;
        }

        /// <summary>
        /// ModelessDisplayInit
        /// </summary>
        public void ModelessDisplayInit(System.Windows.Point loc, byte[] imageBytes) {
            if ((this._instance == null)) {
                Ixrerio.MP.Low.Model.SketchImagePopupModel model = new Ixrerio.MP.Low.Model.SketchImagePopupModel();
                this._presenter = new Ixrerio.MP.Low.Presenter.SketchImagePopupPresenter(model);
                this._presenter.WindowClosedEvent += new Core.Sys.Presenter<Ixrerio.MP.Low.Model.SketchImagePopupModel>.ClosedAction(this.InstanceClosed);
                this._instance = new SketchImagePopupView();
                this._instance.Initialize(this._presenter);
            }
            this._instance.Display(loc, imageBytes);
        }

        /// <summary>
        /// SetLocation
        /// </summary>
        public void SetLocation(System.Windows.Point loc) {
            if ((this._instance != null)) {
                this._instance.SetLocation(loc);
            }
        }

        /// <summary>
        /// Close
        /// </summary>
        public void Close() {
            if ((this._instance != null)) {
                this._instance.Close();
            }
        }

        private void InstanceClosed(Ixrerio.MP.Low.Model.SketchImagePopupModel model) {
            if ((this._presenter != null)) {
                this._presenter.WindowClosedEvent -= new Core.Sys.Presenter<Ixrerio.MP.Low.Model.SketchImagePopupModel>.ClosedAction(this.InstanceClosed);
            }
            this._instance = null;
        }
    }
}

namespace Ixrerio.UI.Low {
    
    
    /// <summary>
    /// WindowsOSUtilities
    /// </summary>
    public static class WindowsOSUtilities {
        
        /// <summary>
        /// IsWindows8OrNewer
        /// </summary>
        public static bool IsWindows8OrNewer() {
            return ((System.Environment.OSVersion.Platform == System.PlatformID.Win32NT) 
                        && (System.Environment.OSVersion.Version >= WIN_8_VERSION));
        }
        
        /// <summary>
        /// WIN_8_VERSION
        /// </summary>
        public static readonly System.Version WIN_8_VERSION = new System.Version(6, 2, 9200, 0);
    }
}

#pragma warning restore 1591
