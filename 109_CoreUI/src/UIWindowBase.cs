using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using Core.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Win32;
using static Core.Win32.Structures;
using WindowsPresentationCursors = System.Windows.Input.Cursors;
using WindowsPresentationPoint = System.Windows.Point;
using WindowsPresentationRect = System.Windows.Rect;

namespace Core.UI
{
    /// <summary>
    /// Base window for the application; it exposes its native handle to both WPF and Windows Forms
    /// callers so either kind can own or be owned by it.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class UIWindowBase : Window, System.Windows.Interop.IWin32Window, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Index passed to GetWindowLong/SetWindowLong to read and write the window style bits; the
        /// three masks below are the minimize, maximize and system-menu bits within it.
        /// </summary>
        public const int WIN_STYLE = -16;
        public const int WIN_STYLE_MAXBOX = 0x00010000;
        public const int WIN_STYLE_MINBOX = 0x00020000;
        public const int WIN_STYLE_CLOSEBOX = 0x00080000;

        protected WindowInteropHelper _helper;

        /// <summary>
        /// Cached per thread because an ImageSource created on one UI thread cannot be used by
        /// windows on another.
        /// </summary>
        [ThreadStatic]
        private static ImageSource _windowIcon;

        #region Properties

        /// <summary>
        /// These flags are only applied in OnSourceInitialized, so they must be set before the
        /// window is shown to have any effect.
        /// </summary>
        public bool CanMaximize { get; set; }
        public bool CanMinimize { get; set; }
        public bool CanClose { get; set; }

        /// <summary>
        /// The window's chrome (WPF's attached WindowChrome); Ixrerio.UI.Low's WindowHeader sets one to draw its own title bar.
        /// </summary>
        public System.Windows.Shell.WindowChrome WindowChrome
        {
            get { return System.Windows.Shell.WindowChrome.GetWindowChrome(this); }
            set { System.Windows.Shell.WindowChrome.SetWindowChrome(this, value); }
        }

        /// <summary>
        /// Zero until the native window exists, and always zero after CleanUp has released the
        /// interop helper.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                if (_helper != null)
                    return _helper.Handle;

                return IntPtr.Zero;
            }
        }

        #endregion

        #region IsViewOpen

        public static readonly DependencyProperty IsViewOpenProperty =
            DependencyProperty.Register("IsViewOpen", typeof(bool), typeof(UIWindowBase),
                                        new PropertyMetadata(false, PropertyChangedCallback));

        /// <summary>
        /// Closes the window only on a true-to-false change, so setting false while already false
        /// does nothing, and a window with no DataContext is never closed this way.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            UIWindowBase viewBase = dependencyObject as UIWindowBase;
            if (viewBase != null && viewBase.DataContext != null) // DataContext is not set for round drops
            {
                if ((bool)dependencyPropertyChangedEventArgs.NewValue == false && (bool)dependencyPropertyChangedEventArgs.OldValue == true) // close the window
                    viewBase.Close();
            }
        }

        public Boolean IsViewOpen
        {
            get { return (Boolean)GetValue(IsViewOpenProperty); }
            set { SetValue(IsViewOpenProperty, value); }
        }

        #endregion

        #region ManualSizing

        public static readonly DependencyProperty ManualSizingProperty =
            DependencyProperty.Register("ManualSizing", typeof(bool), typeof(UIWindowBase),
                                        new PropertyMetadata(false, ManualSizingChangedCallback));

        /// <summary>
        /// True lets the user size the window; false sizes it to its content in both directions.
        /// </summary>
        private static void ManualSizingChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            UIWindowBase viewBase = dependencyObject as UIWindowBase;
            if (viewBase != null && dependencyPropertyChangedEventArgs.NewValue is bool)
            {
                viewBase.SizeToContent = ((bool)(dependencyPropertyChangedEventArgs.NewValue)) ? SizeToContent.Manual : (SizeToContent.Height | SizeToContent.Width);
            }
        }

        public Boolean ManualSizing
        {
            get { return (Boolean)GetValue(ManualSizingProperty); }
            set { SetValue(ManualSizingProperty, value); }
        }

        #endregion

        #region ClosingCommand DependencyProperty

        public static readonly DependencyProperty ClosingCommandProperty =
            DependencyProperty.Register("ClosingCommand", typeof(ICommand), typeof(UIWindowBase),
                                        new PropertyMetadata(null));

        public ICommand ClosingCommand
        {
            get { return (ICommand)GetValue(ClosingCommandProperty); }
            set { SetValue(ClosingCommandProperty, value); }
        }

        #endregion

        #region ClosedCommand DependencyProperty

        public static readonly DependencyProperty ClosedCommandProperty =
            DependencyProperty.Register("ClosedCommand", typeof(ICommand), typeof(UIWindowBase),
                                        new PropertyMetadata(null));

        public ICommand ClosedCommand
        {
            get { return (ICommand)GetValue(ClosedCommandProperty); }
            set { SetValue(ClosedCommandProperty, value); }
        }

        #endregion

        #region Construction

        /// <summary>
        /// The order matters: style and shared resources are merged before the icon, language and
        /// sizing are applied, and the helper is created so owner handles can be set before the
        /// window is shown.
        /// </summary>
        public UIWindowBase()
        {
            Style = (Style)ResourceDictionaryBase.GetResource(typeof(Window));

            if (!Resources.MergedDictionaries.Contains(ResourceDictionaryBase.SharedDirectory))
            {
                Resources.MergedDictionaries.Add(ResourceDictionaryBase.SharedDirectory);
            }

            string assemblyName = GetType().Assembly.GetName().Name;
            string resourceString = string.Format("/{0};component/themes/generic.xaml", assemblyName);
            // An assembly without a themes/generic.xaml throws here; the window then keeps only
            // the shared styles.
            try
            {
                var dictionary = ResourceDictionaryBase.GetDictionaryFromAssembly(resourceString);
                if (!Resources.MergedDictionaries.Contains(dictionary))
                    Resources.MergedDictionaries.Add(dictionary);
            }
            catch (Exception)
            {
                //This is fine, we just dont have a style
            }

            // Created here so SetOwner(IntPtr) and GetOwner can be used before the native window
            // exists.
            _helper = new WindowInteropHelper(this);
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The width and height limits start at the work area so a size-to-content window
            // cannot grow past the desktop; OnContentRendered lifts them again.
            ShowInTaskbar = false;
            CanClose = true;

            SetWindowIcon();

            SetLanguage();
            SizeToContent = SizeToContent.WidthAndHeight;

            WindowsPresentationRect workarea = SystemParameters.WorkArea;
            MaxHeight = workarea.Height;
            MaxWidth = workarea.Width;
        }

        private void SetLanguage()
        {
            Language = ControlBase.GetXmlLanguage();
        }

        #endregion 

        /// <summary>
        /// When the owner is set only as a native handle, the owner's screen rectangle is used to
        /// center this window, e.g. an owner at (100,100)-(900,700) gives a center of (500,400).
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            SetWindowStyle();

            //https://stackoverflow.com/questions/439758/how-can-i-have-a-window-appear-at-a-certain-location-relative-to-another-window
            //this will fix the issue where your window locations get screwed up when the owner window is minimized then maximised
            RECT rect = new RECT();
            // Runs only when the owner was given as a handle; a WPF Owner is centered by WPF
            // itself.
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner && Owner == null && _helper != null && _helper.Owner != IntPtr.Zero && User32.GetWindowRect(new HandleRef(this, _helper.Owner), ref rect))
            {
                WindowsPresentationPoint center = new WindowsPresentationPoint((rect.left + rect.right) / 2d, (rect.top + rect.bottom) / 2d);
                Left = center.X - (ActualWidth / 2);
                Top = center.Y - (ActualHeight / 2);
            }
        }

        public void SetWindowStyle()
        {
            // A borderless window has no title-bar buttons, so its style bits are left alone.
            if (WindowStyle != WindowStyle.None)
            {
                var wndStyle = User32.GetWindowLong(Handle, WIN_STYLE);
                SetFlag(ref wndStyle, WIN_STYLE_MINBOX, CanMinimize);
                SetFlag(ref wndStyle, WIN_STYLE_MAXBOX, CanMaximize);
                SetFlag(ref wndStyle, WIN_STYLE_CLOSEBOX, CanClose);
                User32.SetWindowLong(Handle, WIN_STYLE, wndStyle);
            }
        }

        /// <summary>
        /// Sets the flag bits when enabled and clears them otherwise, leaving every other bit
        /// unchanged.
        /// </summary>
        protected static void SetFlag(ref int value, int flag, bool enabled)
        {
            /* The C# compiler doesn't allow unary bitwise complement operators on enumerated types, 
             * so passing a WindowStyle enum to a method that accepts a flag breaks the build. 
             * Changing the parameter type to int allows the build to run. However, this can allow 
             * unintended usage of the argument that did not compile prior to the proposed change, 
             * such as bitwise XOR operations; however, I am not aware of these being used in Jalterel.
             */

            if (enabled)
                value = value | flag;
            else
                value = value & ~flag;
        }

        #region Overrides of Window

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// After the first render the window stops sizing to content so later content changes do
        /// not resize it while the user works.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // Rendering a window switches the application out of silent mode.
            ApplicationData.Silent = false;
            SizeToContent = System.Windows.SizeToContent.Manual;
            WindowsPresentationRect workarea = SystemParameters.WorkArea;

            //if the maximum size is basically the same size as the desktop, let it get as big as it wants to
            if (MaxHeight.EQ(workarea.Height) && MaxWidth.EQ(workarea.Width))
                MaxWidth = MaxHeight = Double.PositiveInfinity;
        }

        /// <summary>
        /// CleanUp is attached to Closed here, so it runs when base.OnClosed raises the event,
        /// after ClosedCommand and OnClosedCleanUp.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Closed += CleanUp;

            if (ClosedCommand != null)
            {
                ClosedCommand.Execute(null);
            }

            OnClosedCleanUp();
            base.OnClosed(e);
        }

        /// <summary>
        /// ClosingCommand receives the CancelEventArgs and can cancel the close before the base
        /// handlers run.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (ClosingCommand != null)
            {
                ClosingCommand.Execute(e);
            }

            base.OnClosing(e);
        }

        protected virtual void OnClosedCleanUp() { }

        #endregion

        #region Overrides of UIElement

        /// <summary>
        /// Returning null turns off UI Automation for this window when the application setting asks
        /// for it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (ApplicationData.DisableUIAutomation)
                return null;

            return base.OnCreateAutomationPeer();
        }

        #endregion

        /// <summary>
        /// The icon is loaded once per thread for the current product and then reused; XA and any
        /// other product use the same icon.
        /// </summary>
        private void SetWindowIcon()
        {
            switch (BuildType.Product)
            {
                case BuildProductEnum.XE:
                    if (_windowIcon == null)
                        _windowIcon = XRIcon;
                    break;

                case BuildProductEnum.XA:
                default:
                    if (_windowIcon == null)
                        _windowIcon = Xm8Icon;
                    break;
            }

            if (_windowIcon != null)
                Icon = _windowIcon;
        }

        [CanBeNull]
        private static ImageSource Xm8Icon
        {
            // Windows versions with a major version of 5 or lower get the separate xp icon file.
            get
            {
                //http://stackoverflow.com/questions/859716/determine-os-version-using-c-net
                Uri iconUri = new Uri(
                    Environment.OSVersion.Version.Major > 5 ? 
                    "pack://application:,,,/Core.UI;component/Resources/xm.ico" :
                    "pack://application:,,,/Core.UI;component/Resources/xmxp.ico",
                    UriKind.RelativeOrAbsolute);
                return GetIcon(iconUri);
            }
        }

        [CanBeNull]
        private static ImageSource XRIcon
        {
            get
            {
                //http://stackoverflow.com/questions/859716/determine-os-version-using-c-net
                Uri iconUri = new Uri(
                    Environment.OSVersion.Version.Major > 5 ?
                    "pack://application:,,,/Core.UI;component/Resources/xr.ico" :
                    "pack://application:,,,/Core.UI;component/Resources/xrxp.ico",
                    UriKind.RelativeOrAbsolute);
                return GetIcon(iconUri);
            }
        }

        [CanBeNull]
        private static ImageSource GetIcon(Uri iconUri)
        {
            return System.Windows.Media.Imaging.BitmapFrame.Create(iconUri);
        }

        /// <summary>
        /// Removes bindings, command bindings, merged resources and local values so closed windows
        /// can be garbage collected; it also detaches itself so it runs once.
        /// </summary>
        private void CleanUp(object sender, EventArgs eventArgs)
        {
            //If we don't do this, garbage collection wont get rid of our window.

            this.Closed -= CleanUp;
            BindingOperations.ClearAllBindings(this);
            this.CommandBindings.Clear();
            this.Resources.MergedDictionaries.Clear();
            this.ClearValue(MaxWidthProperty);
            this.ClearValue(MaxHeightProperty);
            this.ClearValue(WidthProperty);
            this.ClearValue(HeightProperty);
            this.ClearValue(SizeToContentProperty);

            this.ClearValue(VisibilityProperty);
            this.ClearValue(NameProperty);

            this.ClearValue(Canvas.LeftProperty);
            this.ClearValue(Canvas.TopProperty);
            this.ClearValue(OpacityProperty);
            this.ClearValue(System.Windows.Navigation.BaseUriHelper.BaseUriProperty);
            this.ClearValue(System.Windows.NameScope.NameScopeProperty);
            this.ClearValue(XmlAttributeProperties.XmlNamespaceMapsProperty);
            this.ClearValue(XmlAttributeProperties.XmlnsDictionaryProperty);

            // After this, Handle returns zero and the owner methods that use the helper must not
            // be called.
            this._helper = null;
        }

        public void SetOwner([CanBeNull] System.Windows.Forms.IWin32Window formControl)
        {
            if (formControl != null)
            {
                SetOwner(formControl.Handle);
            }
        }

        /// <summary>
        /// Hides Window.Show so that Windows Forms keyboard input keeps working when this window is
        /// hosted beside Windows Forms windows.
        /// </summary>
        public new void Show()
        {
            // This gets around a clipboard limitation when dinamically loading other
            // viewers that are also windows 
            // WHERE: When using the print preview of a report
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(this);
            base.Show();
        }

        /// <summary>
        /// Only a hidden or collapsed window is shown modally; a window that is already visible is
        /// shown modelessly instead, because ShowDialog fails on a visible window.
        /// </summary>
        public void ShowModal()
        {
            if (Visibility == Visibility.Hidden || Visibility == Visibility.Collapsed)
                this.ShowDialog();
            else
            {
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(this);
                base.Show();
            }
        }

        /// <summary>
        /// You can do 'someObj1.SetOwner(someObj2), where someObj2 becomes the owner of someObj1.
        /// </summary>
        /// <param name="old"></param>
        public void SetOwner([NotNull] UIWindowBase old)
        {
            Owner = old;
        }

        public void SetOwner([NotNull] Window window)
        {
            Owner = window;
        }

        public void SetOwnerToTopmost(DependencyObject control)
        {
            SetOwner(GetTopParent(control));
        }

        /// <summary>
        /// Uses the native owner handle, so it reflects owners given as handles rather than the WPF
        /// Owner property.
        /// </summary>
        public System.Windows.Forms.IWin32Window GetOwner()
        {
            return new DummyWindow(_helper.Owner);
        }

        /// <summary>Dims the window while a dialog it owns is shown over it.</summary>
        public void ApplyOpacity()
        {
            ApplyOpacity(this);
        }

        /// <summary>Takes the dimming of ApplyOpacity off again.</summary>
        public void RemoveOpacity()
        {
            RemoveOpacity(this);
        }

        /// <summary>Shows a dialog (showDialog) over the window, dimmed while the dialog is open.</summary>
        public void ApplyAndRemoveOpacity(Func<bool?> showDialog)
        {
            ApplyAndRemoveOpacity(this, () => showDialog());
        }

        public void ApplyAndRemoveOpacity(Action action)
        {
            ApplyAndRemoveOpacity(this, action);
        }

        public static void ApplyOpacity([CanBeNull] UIElement element)
        {
            if (element != null)
            {
                element.Opacity = 0.5;
            }
        }

        public static void RemoveOpacity([CanBeNull] UIElement element)
        {
            if (element != null)
            {
                element.ClearValue(OpacityProperty);
            }
        }

        /// <summary>Runs action (a dialog shown over element) with element dimmed, and undims it afterwards.</summary>
        public static void ApplyAndRemoveOpacity([CanBeNull] UIElement element, Action action)
        {
            ApplyOpacity(element);
            try
            {
                action();
            }
            finally
            {
                RemoveOpacity(element);
            }
        }

        public static void ApplyAndRemoveOpacity([CanBeNull] UIElement element, Func<bool?> showDialog)
        {
            ApplyAndRemoveOpacity(element, () => { showDialog(); });
        }

        public void SetOwnerControl(UIElement controlBase)
        {
            SetOwner(controlBase);
        }

        /// <summary>
        /// Uses the WPF window that holds the control; otherwise it falls back to the handle of the
        /// control's presentation source, for example a Windows Forms host.
        /// </summary>
        public void SetOwner([NotNull] UIElement wpfControl)
        {
            Window window = Window.GetWindow(wpfControl);
            if (window != null)
            {
                Owner = window;
            }
            else
            {
                System.Windows.Interop.IWin32Window win32 = PresentationSource.FromVisual(wpfControl) as System.Windows.Interop.IWin32Window;
                if (win32 != null)
                    SetOwner(win32.Handle);
            }
        }

        protected void SetOwner(IntPtr windowHandle)
        {
            this._helper.Owner = windowHandle;
        }

        /// <summary>
        /// Grows the window to the work-area size without changing WindowState, so the result
        /// counts as a Normal window when it is saved.
        /// </summary>
        public void MaximizeWindow()
        {
            WindowsPresentationRect workarea = SystemParameters.WorkArea;
            Height = workarea.Height;
            Width = workarea.Width;
        }

        #region Static Members

        /// <summary>
        /// Walks up the visual tree from the control and returns the first Window; returns null
        /// when the tree ends first, and never returns the control itself.
        /// </summary>
        public static Window GetTopParent(DependencyObject control)
        {
            DependencyObject parent = control;
            do
            {
                parent = VisualTreeHelper.GetParent(parent);

                if (parent == null)
                    return null;
            } while ((parent as Window) == null);

            return parent as Window;
        }

        #endregion

        /// <summary>
        /// Sets WindowInfo into the window.  When setPos is true the information will be set allowing the window
        /// to be set on a particular screen with a specific size.  This is typically done for windows that are cached
        /// in memory or windows that you don't want to appear as being in the center of the parent window.  
        /// 
        /// When setPos is false the dimensions will be ignored and the window will appear in the center of the parent window
        /// with the dimensions size to content.
        /// 
        /// Use this method when you have a window that you need to appear with specific dimensions on a specific screen or 
        /// when you want to cache a window in memory and don't want the window to appear out of bounds when shown.
        /// </summary>
        /// <param name="wi">Storage structure for window dimensions.</param>
        /// <param name="setPos">Informs the method to update the dimensions with the setting stored in the WindowInfo structure.</param>
        public void SetWindowInfo([NotNull] WindowInfo wi, bool setPos)
        {
            // Any other stored state leaves WindowState unchanged.
            switch (wi.WindowState)
            {
                case WindowInfo.WindowInfoState.Maximized:
                    WindowState = System.Windows.WindowState.Maximized;
                    break;
                case WindowInfo.WindowInfoState.Minimized:
                    WindowState = System.Windows.WindowState.Minimized;
                    break;
                case WindowInfo.WindowInfoState.Normal:
                    WindowState = System.Windows.WindowState.Normal;
                    break;
            }

            // A stored position needs manual sizing and manual startup location, or WPF would
            // override it with content size or owner centering.
            if (setPos)
            {
                SizeToContent = System.Windows.SizeToContent.Manual;
                WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                System.Drawing.Rectangle r = ConvertRectangle.ToSystemDrawingRectangle(wi.Rectangle);
                Left = r.Left;
                Top = r.Top;
                Width = r.Width;
                Height = r.Height;
            }
            else
            {
                SizeToContent = SizeToContent.WidthAndHeight;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        [NotNull]
        public WindowInfo GetWindowInfo()
        {
            WindowInfo windowInfo = new WindowInfo();

            // Minimized and maximized windows store RestoreBounds, so restoring brings back the
            // normal size. The values are cast to Int32, so fractions are cut off, e.g. 10.7
            // becomes 10.
            switch (this.WindowState)
            {
                case System.Windows.WindowState.Normal:
                    windowInfo.WindowState = WindowInfo.WindowInfoState.Normal;
                    windowInfo.Rectangle = new WindowInfo.WindowInfoRectangle((Int32)this.Left, (Int32)this.Top, (Int32)this.Width, (Int32)this.Height);
                    break;
                case System.Windows.WindowState.Minimized:
                    windowInfo.WindowState = WindowInfo.WindowInfoState.Minimized;
                    windowInfo.Rectangle = new WindowInfo.WindowInfoRectangle((Int32)this.RestoreBounds.Left, (Int32)this.RestoreBounds.Top, (Int32)this.RestoreBounds.Width, (Int32)this.RestoreBounds.Height);
                    break;
                case System.Windows.WindowState.Maximized:
                    windowInfo.WindowState = WindowInfo.WindowInfoState.Maximized;
                    windowInfo.Rectangle = new WindowInfo.WindowInfoRectangle((Int32)this.RestoreBounds.Left, (Int32)this.RestoreBounds.Top, (Int32)this.RestoreBounds.Width, (Int32)this.RestoreBounds.Height);
                    break;
                default:
                    break;
            }

            return windowInfo;
        }
    }
}
