/*
 * Base class for panels: keeps the shared resource dictionary merged while the panel is loaded,
 * keeps Tab navigation local, and shows validation errors as tooltips. It tracks focus so a
 * derived panel learns when it was entered with Tab, and caches a Win32 owner handle, which it
 * drops on unload. It also provides message box helpers, dialog openers that set this panel as
 * owner, a currency-aware language lookup and a dispatcher helper. CleanUpControl calls
 * OnDetachEvents and then removes the base unload handler.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Core.MP;
using Core.MP.Model;
using System.Windows.Markup;
using System.Globalization;
using Telerik.Windows.Controls;

namespace Core.UI
{
    public class ControlBase : UserControl, INotifyPropertyChangedHandler
    {
        /// <summary>
        /// Raised by OnChange for the plain (non-dependency) properties of a panel that its own XAML
        /// binds to (SmartFieldSearch, MaterialFolderBrowser).
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnChange([CanBeNull] string propertyName)
        {
            // Copying the handler first means an unsubscribe between the check and the call cannot
            // leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public void OnChange<T>([CanBeNull] System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        /// <summary>
        /// Filled lazily by Win32Window and cleared on unload.
        /// </summary>
        private System.Windows.Forms.IWin32Window _win32Window;

        public ControlBase()
        {
            // Merged here as well as on Loaded so resources are available while a derived
            // constructor runs InitializeComponent, which happens after this constructor finishes.
            OnLoadedRestoreSharedDictionary(this, null);

            this.Unloaded += new RoutedEventHandler(OnUnloaded);
            this.Loaded += new RoutedEventHandler(OnLoadedRestoreSharedDictionary);
            
            // Local mode keeps Tab and Ctrl+Tab ordering within this panel's own subtree.
            KeyboardNavigation.SetControlTabNavigation(this, KeyboardNavigationMode.Local);
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);

            // Validation errors raised inside the panel bubble here and become tooltips via
            // ValidationEventHandler.
            System.Windows.Controls.Validation.AddErrorHandler(this, ValidationEventHandler);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Returning no peer keeps this panel out of the UI Automation tree when automation is
            // turned off.
            return ApplicationData.DisableUIAutomation ? (AutomationPeer)null : base.OnCreateAutomationPeer();
        }

        /// <summary>
        /// Derived unhooking runs before the base unload handler is removed.
        /// </summary>
        public virtual void CleanUpControl()
        {
            OnDetachEvents();
            DetachControlBaseEvents();
        }

        /// <summary>
        /// Panels unhook their presenter's events here when they are cleaned up.
        /// </summary>
        protected virtual void OnDetachEvents()
        {
        }

        /// <summary>
        /// Shows a message for this panel in Core.Sys.Windows' terms (the signature of its presenters' ShowMessage
        /// event); the panel owns the message box unless the info names an owner.
        /// </summary>
        public void ShowMessage(Core.Sys.Windows.MessageType type, string message, [CanBeNull] Core.Sys.Windows.MessageBoxInfo info = null,
            Core.Sys.Windows.MessageBoxAutoId relativeAutoIdOffset = default(Core.Sys.Windows.MessageBoxAutoId))
        {
            if (info == null)
                info = new Core.Sys.Windows.MessageBoxInfo();
            if (info.Owner == null)
                info.Owner = this;
            MessageBoxNew.Show(type, message, info, relativeAutoIdOffset);
        }

        protected virtual void ValidationEventHandler(object sender, ValidationErrorEventArgs args)
        {
            DefaultValidationEventHandler(sender, args);
        }

        internal static void DefaultValidationEventHandler(object sender, ValidationErrorEventArgs args)
        {
            FrameworkElement source = args.OriginalSource as FrameworkElement;
            // Errors already handled elsewhere, and sources that are not FrameworkElements, are
            // left alone.
            if (args.Handled || source == null)
            {
                return;
            }
            // An added error sets the tooltip to its content and a removed one sets it to null, so
            // any other tooltip on that element is replaced.
            source.ToolTip = args.Action == ValidationErrorEventAction.Added ? args.Error.ErrorContent : null;
        }

        private void DetachControlBaseEvents()
        {
            // A new delegate over the same method and target compares equal, so this removes the
            // handler the constructor added.
            this.Unloaded -= new RoutedEventHandler(OnUnloaded);
        }
        protected void OnUnloaded(object sender, RoutedEventArgs eventArgs)
        {
            // Only the shared dictionary is removed on unload; the Loaded handler adds it back
            // when the control is loaded again.
            Resources.MergedDictionaries.Remove(ResourceDictionaryBase.SharedDirectory);

            // The handler removes itself, so this body runs on the first unload only; the
            // constructor is the only place that adds it.
            this.Unloaded -= new RoutedEventHandler(OnUnloaded);

            // The wrapper is cleared and the cache dropped, so the next Win32Window read wraps the
            // window the panel is in at that time.
            if (_win32Window is DummyWindow)
            {
                ((DummyWindow)_win32Window).Clear();
            }
            _win32Window = null;
        }

        private void OnLoadedRestoreSharedDictionary(object sender, RoutedEventArgs eventArgs)
        {
            // The check stops the constructor call and later Loaded events from merging the
            // dictionary twice.
            if (!Resources.MergedDictionaries.Contains(ResourceDictionaryBase.SharedDirectory))
            {
                Resources.MergedDictionaries.Add(ResourceDictionaryBase.SharedDirectory);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Runs once the element has finished initializing, after its XAML content has been
            // applied, so the replacer sees the full content.
            LanguageReplacer.Replace(this);
        }

        public System.Windows.Forms.IWin32Window Win32Window
        {
            get
            {
                // The hosting Window is preferred; otherwise the HWND of the panel's presentation
                // source is used, for example when the panel is hosted outside a WPF Window. With
                // neither, null is returned and not cached, so a later read tries again.
                if (_win32Window == null)
                {
                    Window window = Window.GetWindow(this);

                    if (window != null)
                    {
                        _win32Window = new DummyWindow(window);
                    }
                    else
                    {
                        System.Windows.Interop.IWin32Window winHandle = PresentationSource.FromVisual(this) as System.Windows.Interop.IWin32Window;
                        if (winHandle != null)
                        {
                            _win32Window = new DummyWindow(winHandle);
                        }
                    }
                }

                return _win32Window;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Set on both keyboard and logical focus; the next key-up decides whether the panel
            // was entered with Tab.
            _justGotFocus = true;

            base.OnGotKeyboardFocus(e);
        }

        public bool ContainsKeyboardFocus()
        {
            // Only a FrameworkElement with focus can count as inside; with no focused element the
            // result is false.
            FrameworkElement element = Keyboard.FocusedElement as FrameworkElement; //Using FrameworkElement may fail for some part of the elements in the container. Using DependencyObject will solve them but I opt use FrameworkElement
            return element != null && ContainsDescendant(element);
        }

        /// <summary>
        /// Checks whether the control contains the possible descendent as its child object
        /// </summary>
        /// <param name="possibleDescendant"></param>
        /// <returns></returns>
        public bool ContainsDescendant([NotNull]FrameworkElement possibleDescendant)
        {
            return IsElementSameOrContainedIn(this, possibleDescendant);
        }

        /// <summary>
        /// Walks up the visual parents of the candidate until it meets possibleParent (true), or
        /// hits a null, a non-FrameworkElement or a UIWindowBase (false). A search therefore never
        /// passes through a window boundary.
        /// </summary>
        private static bool IsElementSameOrContainedIn([NotNull]FrameworkElement possibleParent, [CanBeNull]FrameworkElement possibleDescendant)
        {
            if (possibleDescendant == null || possibleDescendant is UIWindowBase)
            {
                return false;
            }
            else if (possibleParent == possibleDescendant)
            {
                return true;
            }
            else
            {
                DependencyObject parentObject = VisualTreeHelper.GetParent(possibleDescendant);
                return IsElementSameOrContainedIn(possibleParent, parentObject as FrameworkElement);
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            _justGotFocus = true;

            base.OnGotFocus(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // The first key-up after focus arrives is checked: Tab, whose key-up lands after focus
            // has moved here, triggers OnTabFocused, and any other key just clears the flag.
            if (_justGotFocus)
            {
                if (e.Key == Key.Tab)
                {
                    OnTabFocused();
                }

                _justGotFocus = false;
            }

            base.OnKeyUp(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // A mouse click clears the flag, so focus gained by clicking is not later taken as a
            // Tab entry.
            _justGotFocus = false;

            base.OnMouseLeftButtonUp(e);
        }

        protected virtual void OnTabFocused()
        {

        }

        /// <summary>
        /// Shared by the focus overrides above; derived panels can read or reset it.
        /// </summary>
        protected bool _justGotFocus = false;

        #region Helper

        /// <summary>
        /// Returns the XmlLanguage of the current culture unless that language's specific culture
        /// shows a different currency symbol than the one configured. In that case the symbol picks
        /// the language: "$" gives en-AU for a European culture name or en-US otherwise, "€" gives
        /// de-DE, "£" gives en-GB, and any other symbol gives XmlLanguage.Empty. For example, with
        /// a European culture configured with "$", the result is en-AU whenever that culture's own
        /// symbol is not "$".
        /// </summary>
        protected internal static XmlLanguage GetXmlLanguage()
        {
            CultureInfo currentInfo = Cultures.CurrentInfo;
            string currencySymbol = currentInfo.NumberFormat.CurrencySymbol;
            XmlLanguage language = XmlLanguage.GetLanguage(currentInfo.Name);
            CultureInfo specificCulture = language.GetSpecificCulture();
            if (specificCulture.NumberFormat.CurrencySymbol != currencySymbol)
            {
                bool flag = Core.Data.Language.IsEuropean(currentInfo.Name);
                string name;
                switch (currencySymbol)
                {
                    case "$":
                        name = flag ? "en-AU" : "en-US";
                        break;
                    case "€":
                        name = "de-DE";
                        break;
                    case "£":
                        name = "en-GB";
                        break;
                    default:
                        name = "";
                        break;
                }
                language = !(name.Length == 0) ? XmlLanguage.GetLanguage(name) : XmlLanguage.Empty;
            }
            return language;
        }

        #endregion

        /// <summary>
        /// A separate hook from OnDetachEvents; CleanUpControl does not call it.
        /// </summary>
        internal void DetatchEvents()
        {
            this.OnDetatchEvents();
        }

        protected virtual void OnDetatchEvents()
        {
        }

        protected void SendWarning([NotNull]string warning, Action onClosed = null)
        {
            // onClosed is passed to SysAction.RunAction when the box closes, whatever button
            // closed it.
            MessageBoxNew.Warning(this, warning, string.Empty, (result, model) => 
            {
                SysAction.RunAction(onClosed);
            });
        }

        protected void AskYesNoQuestion([NotNull]string message, [NotNull]Action<bool> onQuestionAnswered)
        {
            MessageBoxNew.YesNoQuestion(
                this,
                message,
                (r, m) =>
                {
                    // Only Yes maps to true; any other result maps to false.
                    onQuestionAnswered(m.Result == Result.Yes);
                });
        }

        protected void ShowYesNoWithShowAgain(string message, string showagaintext, [NotNull]Action<bool, bool> callback)
        {
            MessageBoxNew.YesNoQuestionWithShowAgain(this, message, showagaintext, (result, model) => 
            {               
                callback(result == Result.Yes, model.IsShowAgainChecked);
            });
        }

        protected void ShowYesNoCancelWithShowAgain(string message, string showagaintext, [NotNull]Action<bool, bool> callback)
        {
            MessageBoxNew.YesNoCancelQuestionWithShowAgain(this, message, showagaintext, (result, model) =>
            {
                // Cancel and No both report false; the show-again checkbox state is passed in
                // every case.
                callback(result == Result.Yes, model.IsShowAgainChecked);
            });
        }
        
        protected void ShowError(string errorMsg)
        {
            MessageBoxNew.SeriousError(this, errorMsg, null);
        }

        protected void ShowInfo(string info, Action onClosed = null)
        {
            MessageBoxNew.Info(this, info, string.Empty, (r, m) => SysAction.RunAction(onClosed));
        }

        protected void ShowInfoWithNoParent(string info)
        {
            MessageBoxNew.InfoNoParent(info);
        }

        /// <summary>
        /// Shows a presenter's short notice (its ShowSnackbarEvent) for this panel; a panel has no snackbar strip,
        /// so the notice is an information box the user closes with OK.
        /// </summary>
        protected void ShowSnackbar(string message)
        {
            MessageBoxNew.Info(this, message, null);
        }

        /// <summary>
        /// Shows a presenter's notice that offers an action (its ShowSnackbarWithActionEvent, e.g. undo a delete) for this
        /// panel; with no snackbar strip the notice is a yes/no box, and Yes runs the action with its parameter.
        /// </summary>
        protected void ShowSnackbarWithAction(string message, string actionText, Core.Sys.Windows.RelayCommandBase actionCommand, object actionParameter)
        {
            MessageBoxNew.YesNoQuestion(this, message, (r, m) =>
            {
                // The action runs only when Yes is chosen, a command exists and it can execute
                // with the given parameter.
                if (r == Result.Yes && actionCommand != null && actionCommand.CanExecute(actionParameter))
                {
                    actionCommand.Execute(actionParameter);
                }
            });
        }
        
        public void OpenDialog<DM, DV, DP>(DP presenter) where DM : IModel
            where DV : IWindowBase<DP, DM>, new()
            where DP : PresenterDialog<DM>
        {
            var dialog = new DV();

            // The owner is set before the dialog is shown, so ShowDialog opens it with this
            // panel's owner already in place.
            dialog.SetOwnerControl(this);

            dialog.ShowDialog(presenter);
        }
    
        /// <summary>The window the panel sits in (null before it is loaded into a UIWindowBase).</summary>
        public UIWindowBase ParentWindow
        {
            get { return Window.GetWindow(this) as UIWindowBase; }
        }

        /// <summary>Opens a dialog for presenter owned by this panel, with the panel's window dimmed while it is open.</summary>
        public void OpenDialogWithOpaqueParent<DV, DP, DM>(DP presenter) where DM : IModel
            where DV : UIWindowBase, IWindowBase<DP, DM>, new()
            where DP : PresenterDialog<DM>
        {
            OpenDialogWithOpaqueParent<DV, DP, DM>(presenter, null);
        }

        /// <summary>As above; beforeShow sets the dialog up before it is shown.</summary>
        public void OpenDialogWithOpaqueParent<DV, DP, DM>(DP presenter, Action<DV> beforeShow) where DM : IModel
            where DV : UIWindowBase, IWindowBase<DP, DM>, new()
            where DP : PresenterDialog<DM>
        {
            var dialog = new DV();

            dialog.SetOwnerControl(this);
            // beforeShow sees the dialog after its owner is set but before it is shown.
            if (beforeShow != null)
            {
                beforeShow(dialog);
            }

            // ShowDialog runs inside ApplyAndRemoveOpacity on the panel's window, which is null
            // until the panel is loaded into a UIWindowBase.
            UIWindowBase.ApplyAndRemoveOpacity(ParentWindow, () => dialog.ShowDialog(presenter));
        }

        public void OpenDialogVM<V, T, VM>(VM viewModel) where V : Core.UI.WindowBaseVM<T, VM>, new()
            where T : ViewModelBaseEventArgs
            where VM : ViewModelBase<T> 
        {
            var dialog = new V();            
            
            dialog.SetOwnerControl(this);

            // The view model is attached before ShowDialog, so the dialog is bound when it first
            // appears.
            dialog.Initialize(viewModel);
            dialog.ShowDialog();
        }

        public static void BeginInvokeIfNeeded(
            [CanBeNull] System.EventHandler asyncCompletedHandler, 
            [CanBeNull] Control control,
            VoidDelegate invokeMethod)
        {
            // A null control means no dispatcher to use, so nothing runs.
            if (control == null)
            {
                return;
            }

            System.Windows.Threading.Dispatcher dispatcher = control.Dispatcher;
            // On the control's own thread the method runs at once; from another thread it goes
            // through the dispatcher.
            if (dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                if (asyncCompletedHandler == null)
                {
                    // With no completion handler, the call blocks until the UI thread has run the
                    // method.
                    dispatcher.Invoke(invokeMethod);
                }
                else
                {
                    // Queued at Inactive, which the dispatcher does not run, so the Completed
                    // handler is attached before the operation can finish; raising the priority to
                    // Normal then lets it run.
                    System.Windows.Threading.DispatcherOperation dispatcherOperation = dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Inactive, invokeMethod);
                    dispatcherOperation.Completed += asyncCompletedHandler;
                    dispatcherOperation.Priority = System.Windows.Threading.DispatcherPriority.Normal;
                }
            }
            else
            {
                invokeMethod();
            }
        }
    }
}
