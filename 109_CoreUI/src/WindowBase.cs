using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using static Core.Win32.Structures;

namespace Core.UI
{
    public partial class WindowBase<P, M> : UIWindowBase, IWindowBase<P, M>, IViewDialog<P, M>
        where P : PresenterDialog<M>             //P must be a PresenterDialog because the view must notifiy the presenter that the Window was closed through EventCloseWindow / DialogClosed
        where M : IModel
    {
        #region Fields

        /// <summary>
        /// System-menu command and EnableMenuItem flag used to gray out the title-bar close button.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x00000001;
        protected P _presenter;

        #endregion

        public bool DisableCloseButton { get; set; }

        public Boolean PresenterInitialized { get; private set; }

        [Browsable(true), DefaultValue(true)]
        public Boolean CloseOnEscape { get; set; }

        /// <summary>
        /// Reads a non-public IsDisposed property by reflection; types that do not declare one
        /// always report false.
        /// </summary>
        public Boolean GetDisposed
        {
            get
            {
                System.Reflection.PropertyInfo pi = GetType().GetProperty("IsDisposed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (pi == null)
                    return false;

                return (Boolean)pi.GetValue(this, null);
            }
        }

        #region Constructors

        public WindowBase()
        {
            Title = "Jalterel";
            CloseOnEscape = true;

            System.Windows.Controls.Validation.AddErrorHandler(this, ValidationEventHandler);
        }

        protected virtual void ValidationEventHandler(object sender, ValidationErrorEventArgs args)
        {
            ControlBase.DefaultValidationEventHandler(sender, args);
        }

        #endregion

        /// <summary>
        /// Unsubscribes every presenter event before DialogClosed so the presenter stops calling
        /// this closed window and does not keep it alive.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.EventShowHelp -= RunShowHelp;
                _presenter.EventCloseWindow -= Close;

                _presenter.Warning -= Alert;
                _presenter.YesNoQuestion -= ShowYesNo;
                _presenter.YesNoQuestionWithDefaultButtonSelected -= ShowYesNoWithDefaultButtonSelected;
                _presenter.YesNoQuestionWithShowAgainText -= ShowYesNoWithShowAgain;
                _presenter.ShowErrorEvent -= ShowError;
                _presenter.ShowInfoWithNoParentEvent -= ShowInfoWithNoParent;
                _presenter.YesNoQuestionEvent -= AskYesNoQuestion;
                _presenter.ShowSaveAsDialogEvent -= ShowSaveAsDialog;

                _presenter.DialogClosed();
            }

            //this is called from OnClosed so we don't prevent our OnClosedCleanUp from cleaning up anything for window bases.
            //We must clean up view bindings and resetting DataContext to null here because the presenter can call close.
            //We cannot clean up in OnClosing because the presenter and the viewmodels will need them from the events.
            Closed += CleanUpWindow;

            base.OnClosed(e);
        }

        private void CleanUpWindow(object sender, EventArgs eventArgs)
        {
            this.Closed -= CleanUpWindow;
            ClearBindingsAndDataContextRecursively(this);
        }

        /// <summary>
        /// For subclasses that keep their DataContext; it unsubscribes only help and close, and
        /// does not attach CleanUpWindow.
        /// </summary>
        protected void OnClosedKeepDataContext(EventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.EventShowHelp -= RunShowHelp;
                _presenter.EventCloseWindow -= Close;
                _presenter.DialogClosed();
            }

            //this is called from OnClosed so we don't prevent our OnClosedCleanUp from cleaning up anything for window bases.

            base.OnClosed(e);
        }

        /// <summary>
        /// The presenter can veto the close; its answer replaces any earlier Cancel value.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            //pass this onto the presenter.
            // The presenter can intialize this or the view model and if it does we want to ask them if they can close.
            if (_presenter != null)
            {
                e.Cancel = !_presenter.OnClosing();
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// F1 and Escape both assume Initialize has set the presenter. Escape asks the presenter to
        /// close rather than closing the window directly, so its OnClosing check still runs.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                _presenter.ShowHelp();
            }

            if (e.Key == Key.Escape && CloseOnEscape)
            {
                _presenter.CloseWindow();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Grays out the system-menu close item after the native window exists, because
            // GetSystemMenu needs a valid handle.
            if (DisableCloseButton)
            {
                Core.Win32.User32.EnableMenuItem(Core.Win32.User32.GetSystemMenu(Handle, false), SC_CLOSE, MF_GRAYED);
            }
        }



        protected virtual void RunShowHelp(int helpId)
        {

        }

        protected virtual void OnInitialize(P presenter)
        {

        }

        /// <summary>
        /// Binds the window to its presenter: the presenter is the window's DataContext unless the page set one (OnClosed
        /// clears the bindings and DataContext "because the presenter can call close"; 149's SearchReferenceControlView
        /// points its compact button at the window "not to the presenter"), every presenter event that OnClosed unhooks
        /// is hooked, then the subclass sets itself up in OnInitialize.
        /// </summary>
        public void Initialize(P presenter)
        {
            _presenter = presenter;
            if (DataContext == null)
                DataContext = presenter;
            _presenter.EventShowHelp += RunShowHelp;
            _presenter.EventCloseWindow += Close;

            _presenter.Warning += Alert;
            _presenter.YesNoQuestion += ShowYesNo;
            _presenter.YesNoQuestionWithDefaultButtonSelected += ShowYesNoWithDefaultButtonSelected;
            _presenter.YesNoQuestionWithShowAgainText += ShowYesNoWithShowAgain;
            _presenter.ShowErrorEvent += ShowError;
            _presenter.ShowInfoWithNoParentEvent += ShowInfoWithNoParent;
            _presenter.YesNoQuestionEvent += AskYesNoQuestion;
            _presenter.ShowSaveAsDialogEvent += ShowSaveAsDialog;

            PresenterInitialized = true;
            OnInitialize(presenter);
        }

        /// <summary>
        /// Uses the WPF Owner first and then the native owner handle; throws when neither is set.
        /// </summary>
        protected Rect GetOwnerBounds()
        {
            if (Owner != null)
            {
                return Owner.GetScreenBounds();
            }

            RECT rect = new RECT();
            if (_helper.Owner != IntPtr.Zero)
            {
                Core.Win32.User32.GetWindowRect(new System.Runtime.InteropServices.HandleRef(this, _helper.Owner), ref rect);
                return new Rect(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
            }

            throw new System.NullReferenceException("Owner is not set for this instance of WindowBase.");
        }

        public void Show(P presenter)
        {
            Initialize(presenter);
            Show();
        }

        /// <summary>
        /// Hides Window.ShowDialog so the presenter is always attached before the modal loop
        /// starts.
        /// </summary>
        public new Boolean? ShowDialog(P presenter)
        {
            Initialize(presenter);
            return ShowDialog();
        }

        public void SetOwner<CP, CM>(WindowBase<CP, CM> window)
            where CP : PresenterDialog<CM> where CM : IModel
        {
            this.Owner = window;
        }

        public void SetOwner<T, VM>(WindowBaseVM<T, VM> window) where T : ViewModelBaseEventArgs where VM : IViewModel<T>
        {
            this.Owner = window;
        }

        public void OpenDialog<DM, DV, DP>(DP presenter)
            where DM : IModel
            where DV : IWindowBase<DP, DM>, new()
            where DP : PresenterDialog<DM>
        {
            DV view = new DV();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        /// <summary>
        /// Message boxes get this window as parent only when it is loaded and on its own thread;
        /// otherwise they get none.
        /// </summary>
        protected void Alert([NotNull] string s, Action onComplete = null)
        {
            MessageBoxNew.Warning(GetThisIfLoaded(), s, (result, model) =>
                                                        {
                                                            SysAction.RunAction(onComplete);
                                                            return;
                                                        });
        }

        protected void ShowYesNo([NotNull] string question, [NotNull] Action<bool> callback)
        {
            MessageBoxNew.YesNoQuestion(GetThisIfLoaded(), question, (result, model) => callback(result == Result.Yes));
        }

        protected void ShowYesNoWithDefaultButtonSelected([NotNull] string question, [NotNull] Action<bool> callback, bool defaultButtonSelected)
        {
            if (defaultButtonSelected)
                MessageBoxNew.YesNoQuestion(GetThisIfLoaded(), question, (result, model) => callback(result == Result.Yes));
            else
                MessageBoxNew.YesNoQuestion(GetThisIfLoaded(), question, DefaultButton.No, (result, model) => callback(result == Result.Yes));
        }

        private void ShowYesNoWithShowAgain(string message, string showagaintext, Action<bool, bool> callback)
        {
            MessageBoxNew.YesNoCancelQuestionWithShowAgain(GetThisIfLoaded(), message, showagaintext, (result, model) => callback(result == Result.Yes, model.IsShowAgainChecked));
        }

        private void ShowError(string errorMsg)
        {
            MessageBoxNew.SeriousError(GetThisIfLoaded(), errorMsg);
        }

        private bool AskYesNoQuestion(string question)
        {
            return MessageBoxNew.YesNoQuestion(GetThisIfLoaded(), question) == Result.Yes;
        }

        private static void ShowInfoWithNoParent(string info)
        {
            MessageBoxNew.InfoNoParent(info);
        }

        [CanBeNull]
        private Window GetThisIfLoaded()
        {
            if (Dispatcher.CheckAccess())
            {
                if (!IsLoaded)
                    return null;
                return this;
            }
            return null;
        }

        /// <summary>
        /// Nothing is reported back on cancel; the callback runs only when the user confirms. When
        /// ReturnStream is set, the opened stream is handed to the callback.
        /// </summary>
        private void ShowSaveAsDialog([NotNull] SaveAsArgs args, [NotNull] Action<SaveAsArgs> oncomplete)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                CheckPathExists = args.CheckPathExists,
                OverwritePrompt = args.OverwritePrompt,
                FileName = args.FileName,
                DefaultExt = args.DefaultExt,
                Filter = args.Filter
            };
            if (dialog.ShowDialog().Value)
            {
                args.FileName = dialog.FileName;
                if (args.ReturnStream)
                    args.FileStream = dialog.OpenFile();
                oncomplete(args);
            }
        }

        #region Static Members

        private static void ClearBindingsAndDataContextRecursively(DependencyObject dependencyObject)
        {
        }

        #endregion

        #region U.I.Window Implementation

        event EventHandler IWindowBase<P, M>.Initialized
        {
            add { Initialized += value; }
            remove { Initialized -= value; }
        }

        private Boolean Validate()
        {
            return Validation.RunValidation(this, _presenter);
        }

        /// <summary>
        /// Marshals the close to the UI thread when it is called from another thread.
        /// </summary>
        private void CloseIfNotDisposed()
        {
            if (GetDisposed)
                return;

            if (Dispatcher.CheckAccess())
                this.Close();
            else
            {
                Dispatcher.Invoke(new Action(Close), DispatcherPriority.Normal, new object[] { });
            }
        }

        #endregion
    }
}
