/*
 * A labelled input field whose value lives in Text and is shown either in a plain TextBox or a
 * PasswordBox taken from the template parts. Text changes reach the password box through
 * TextChanged and UpdateText only after OnApplyTemplate has run, and password edits flow back into
 * Text. Validation is delegated to the Validate callback and reports errors only once the field
 * has lost focus or when it is forced. ErrorText drives IsValid, and Enter runs Submit after
 * re-validating.
 */
using Core.Sys;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using XmConsole = System.Console;

namespace Core.UI.Extended
{
    public partial class FormInputControl : ControlBase
    {
        /// <summary>
        /// Returns validity and gives the error text and a warning flag through out parameters;
        /// Validate uses it as string in, string and bool out, bool result.
        /// </summary>
        public delegate TV ValidityCheck<in T, TU, TR, out TV>(T input, out TU errorText, out TR isWarning);

        private static readonly Type ControlType = typeof(FormInputControl);

        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), ControlType, new PropertyMetadata(32767));

        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), ControlType, new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Binds two-way by default, so edits made through this property reach the bound source.
        /// </summary>
        private static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FormInputControl), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, TextChanged));

        /// <summary>
        /// Any change recomputes IsValid: a null or empty message means valid.
        /// </summary>
        public static readonly DependencyProperty ErrorTextProperty = DependencyProperty.Register("ErrorText", typeof(string), ControlType, new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnErrorTextChanged));

        private static readonly DependencyProperty IsDarkProperty = DependencyProperty.Register("IsDark", typeof(bool), ControlType, new PropertyMetadata(true));

        private static readonly DependencyProperty IsHeaderProperty = DependencyProperty.Register("IsHeader", typeof(bool), ControlType, new PropertyMetadata(false));

        /// <summary>
        /// No metadata is given, so the default is false.
        /// </summary>
        public static readonly DependencyProperty IsPasswordProperty = DependencyProperty.Register("IsPassword", typeof(bool), ControlType, null);

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), ControlType, new UIPropertyMetadata(null));

        private bool _hasText;

        /// <summary>
        /// Set in OnApplyTemplate; until then TextChanged skips UpdateText, because the template
        /// parts are still null.
        /// </summary>
        private bool _isInitialized;

        private TextBox _plainTextBox;

        private PasswordBox _passwordBox;

        private bool _isDirty;
        private bool _isShowingPassword;

        public bool IsShowingPassword
        {
            get
            {
                return _isShowingPassword;
            }
            // Copies Text into the password box on every toggle, so the password box shows the
            // current value whichever box was edited.
            private set
            {
                _isShowingPassword = value;
                _passwordBox.Password = Text;
                OnChange(() => IsShowingPassword);
            }
        }

        public bool ShowLabel
        {
            // For example, empty and unfocused gives false; typing "a" keeps it true after focus
            // leaves.
            get { return IsKeyboardFocusWithin || HasText; }
        }

        public bool CapsLockOn
        {
            // Read fresh on each get; the focus and key handlers raise change notifications so
            // bindings query it again.
            get { return XmConsole.CapsLock; }
        }

        public Action Submit { get; set; }

        public ValidityCheck<string, string, bool, bool> Validate { get; set; }

        public int MaxLength
        {
            get
            {
                return (int)GetValue(MaxLengthProperty);
            }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }

        public bool IsValid
        {
            get
            {
                return (bool)GetValue(IsValidProperty);
            }
            set
            {
                SetValue(IsValidProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public string ErrorText
        {
            get
            {
                return (string)GetValue(ErrorTextProperty);
            }
            set
            {
                SetValue(ErrorTextProperty, value);
            }
        }

        public bool IsDark
        {
            get
            {
                return (bool)GetValue(IsDarkProperty);
            }
            set
            {
                SetValue(IsDarkProperty, value);
            }
        }

        public bool IsHeader
        {
            get
            {
                return (bool)GetValue(IsHeaderProperty);
            }
            set
            {
                SetValue(IsHeaderProperty, value);
            }
        }

        public bool IsPassword
        {
            get
            {
                return (bool)GetValue(IsPasswordProperty);
            }
            set
            {
                SetValue(IsPasswordProperty, value);
            }
        }

        public bool HasText
        {
            get { return _hasText; }
            private set
            {
                // Returns early when nothing changed, so no notifications are raised; ShowLabel is
                // notified too because it depends on HasText.
                if (_hasText == value) return;

                _hasText = value;
                OnChange(() => HasText);
                OnChange(() => ShowLabel);
            }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public FormInputControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the flag is set first, then the parts are fetched and Text is synced
        /// into them. Validation is queued at ContextIdle on the calling thread's dispatcher, so it
        /// runs after higher-priority work such as binding.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _isInitialized = true;

            _plainTextBox = GetTemplateChild("PART_PlainTextBox") as TextBox;
            _passwordBox = GetTemplateChild("PART_PasswordBox") as PasswordBox;

            UpdateText(Text);

            if (IsPassword)
            {
                _passwordBox.Password = Text;
            }

            Dispatcher.CurrentDispatcher
                .BeginInvoke(new Action(RefreshValidation), DispatcherPriority.ContextIdle);
        }

        public bool HasFocus()
        {
            // True only if one of the parts exists, is visible and holds focus.
            return IsVisibleAndFocused(_passwordBox) || IsVisibleAndFocused(_plainTextBox);
        }

        private bool IsVisibleAndFocused(Control control)
        {
            return (control != null && control.IsVisible && control.IsFocused);
        }

        /// <summary>
        /// Hides the base Focus, so a call through a base-typed reference bypasses this. The
        /// password box wins if visible. Otherwise an existing plain box is used, and false is
        /// returned if it is hidden. The base is used only when the plain box is null.
        /// </summary>
        public new bool Focus()
        {
            if (_passwordBox != null && _passwordBox.IsVisible)
            {
                return _passwordBox.Focus();
            }
            else if (_plainTextBox != null)
            {
                return _plainTextBox.IsVisible && _plainTextBox.Focus();
            }
            else
            {
                return base.Focus();
            }
        }

        public void SelectAll()
        {
            // Queued at Loaded priority, so it runs after the current input handler finishes.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_passwordBox != null && _passwordBox.IsVisible)
                {
                    _passwordBox.SelectAll();
                    return;
                }
                if (_plainTextBox != null && _plainTextBox.IsVisible)
                {
                    _plainTextBox.SelectAll();
                }
            }), DispatcherPriority.Loaded);
        }

        private static void TextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as FormInputControl;
            if (control == null)
            {
                return;
            }

            // Compares the boxed values by reference.
            if (e.NewValue == e.OldValue)
            {
                return;
            }

            if (control._isInitialized)
            {
                control.UpdateText(e.NewValue as string);
            }
        }

        private static void OnErrorTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as FormInputControl;
            if (control == null)
            {
                return;
            }

            var text = e.NewValue as string;

            // A later RefreshValidation overwrites this. For example, a validator returning false
            // with empty text first sets IsValid true here, then false.
            control.IsValid = string.IsNullOrEmpty(text);
        }

        private void UpdateText(string newVal)
        {
            // Writes only when the value differs. When OnPasswordChanged sets Text, this
            // comparison finds them equal and does not write back, which stops a PasswordChanged
            // loop.
            if (IsPassword && string.CompareOrdinal(_passwordBox.Password, newVal) != 0)
            {
                _passwordBox.Password = newVal;
            }

            HasText = !string.IsNullOrEmpty(Text);
        }

        /// <summary>
        /// Only re-validates; it copies no text.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            RefreshValidation();
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = sender as PasswordBox;
            if (box == null)
            {
                return;
            }

            // Assigning Text runs TextChanged and then UpdateText, which finds the password
            // unchanged.
            Text = box.Password;
            HasText = !string.IsNullOrEmpty(box.Password);
            RefreshValidation();
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnFormInputGotKeyboardFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            SelectAll();
            
            OnChange(() => ShowLabel);
            OnChange(() => CapsLockOn);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnFormInputLostKeyboardFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            OnChange(() => ShowLabel);
            OnChange(() => CapsLockOn);

            // Errors appear only after the user first leaves the field; later refreshes, such as
            // on typing, validate normally.
            _isDirty = true;
            RefreshValidation();
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnFormInputKeyDown(object sender, KeyEventArgs e)
        {
            var submitAction = Submit;
            // Submit runs whenever it is set and Enter is pressed, after validation has refreshed
            // ErrorText and IsValid for the current Text, whatever the result.
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (submitAction != null)
                {
                    RefreshValidation();
                    submitAction();
                }
            }

            // Raised on every key so a Caps Lock indicator follows toggling.
            OnChange(() => CapsLockOn);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnShowPasswordClicked(object sender, RoutedEventArgs e)
        {
            IsShowingPassword = !IsShowingPassword;
        }

        public void RefreshValidation()
        {
            RefreshValidation(false);
        }

        /// <summary>
        /// ignoreIsDirty forces validation before the field has lost focus; otherwise a clean field
        /// is reported valid and ErrorText is left as it is.
        /// </summary>
        public void RefreshValidation(bool ignoreIsDirty)
        {
            if (Validate == null)
            {
                return;
            }

            if (!_isDirty && !ignoreIsDirty)
            {
                IsValid = true;
                return;
            }

            string text;
            bool isWarning;
            // The validator's message goes to ErrorText, which recomputes IsValid, and the
            // returned result is then written to IsValid.
            var isValid = Validate(Text, out text, out isWarning);
            ErrorText = text;
            IsValid = isValid;
        }
    }
}
