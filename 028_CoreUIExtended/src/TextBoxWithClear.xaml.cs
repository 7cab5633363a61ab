using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Core.UI.Extended
{
    /// <summary>
    /// This represents a custom text box whose background around the text box 
    /// will have a border and a clear (X) button on the right side
    /// of the text box.
    /// </summary>
    public partial class TextBoxWithClear
    {
        #region Constructor

        /// <summary>
        /// Default constructor initializes component and 
        /// keeps inner margin of zero thickness
        /// </summary>
        public TextBoxWithClear()
        {
            // This local value of zero overrides the registered default of 2. It is set before
            // InitializeComponent so the border padding binding starts out at zero. A value given
            // in the markup that uses this control is applied after the constructor and replaces
            // it.
            this.InnerMargin = new Thickness();
            this.InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// This responds to the text box event changed.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            var textBox = sender as TextBox;

            // A sender that is not a TextBox is ignored, and the button state is left unchanged.
            if (textBox is null)
                return;

            // This refreshes only the button and HasText. Text itself is already updated through
            // the inner box's binding.
            this.SetClearButtonVisibilityandHasText(textBox.Text);
        }

        /// <summary>
        /// This responds to the password box event changed.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            // A sender that is not a PasswordBox is ignored, so Text is not touched.
            if (passwordBox is null)
                return;

            // In password mode Text is written from the password box. Because Text binds two-way
            // by default, any bound source receives the password as a plain string.
            this.Text = passwordBox.Password;
            this.SetClearButtonVisibilityandHasText(passwordBox.Password);
        }

        /// <summary>
        /// This sets the visibility of the clear button and the has text state.
        /// </summary>
        /// <param name="text">The current text of the control.</param>
        private void SetClearButtonVisibilityandHasText(string text)
        {
            // Null and empty are both treated as no text, which matches the two hint-text triggers
            // that show the hint for "" and for null.
            var isVisible = !string.IsNullOrEmpty(text);

            this._clearBtn.Visibility = 
                isVisible 
                    ? Visibility.Visible 
                    : Visibility.Collapsed;

            // HasText has a private setter, and this method is the only code here that writes it,
            // so it always matches the clear button's visibility.
            this.HasText = isVisible;
        }

        /// <summary>
        /// User clicked the clear button so set focus to the text box/back.
        /// </summary>
        private void OnClearClicked(object sender, RoutedEventArgs e)
        {
            // Clearing the password box raises PasswordChanged, which sets Text to empty and hides
            // the button. Clearing the text box pushes an empty Text through its PropertyChanged
            // binding. Focus goes back to the box that was cleared so typing can continue.
            if (this.IsPassword)
            {
                this._password.Clear();
                this._password.Focus();
            }
            else
            {
                this._nameTB.Clear();
                this._nameTB.Focus();
            }
        }

        #endregion

        #region Dependency Property support

        /// <summary>
        /// Used to change the border thickness between inner
        /// text box and outer textbox.
        /// </summary>
        public static DependencyProperty BorderThicknessProperty =
            DependencyProperty.Register("BorderThickness", typeof(Thickness), typeof(TextBoxWithClear), new PropertyMetadata(new Thickness(1.0)));

        /// <summary>
        /// Used to change the amount of rounding for the corners
        /// of the background
        /// </summary>
        public static DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TextBoxWithClear), new PropertyMetadata(new CornerRadius(2.0)));

        /// <summary>
        /// Used to find out if the text box has text (for external databinding support)
        /// </summary>
        public static DependencyProperty HasTextProperty =
            DependencyProperty.Register("HasText", typeof(bool), typeof(TextBoxWithClear));

        /// <summary>
        /// This sets the text for the hint text when the text box has no
        /// text present (hint style support text)
        /// </summary>
        public static DependencyProperty HintTextProperty =
            DependencyProperty.Register("HintText", typeof(string), typeof(TextBoxWithClear), new UIPropertyMetadata(null));

        /// <summary>
        /// This sets the hint text color
        /// </summary>
        public static DependencyProperty HintTextColorProperty =
            DependencyProperty.Register("HintTextColor", typeof(Brush), typeof(TextBoxWithClear), 
                new UIPropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        /// <summary>
        /// Used to support the inner margin. This needs to be provided as you cannot
        /// two way databind to an existing margin of an element
        /// </summary>
        public static DependencyProperty InnerMarginProperty =
            DependencyProperty.Register("InnerMargin", typeof(Thickness), typeof(TextBoxWithClear), new PropertyMetadata(new Thickness(2)));

        /// <summary>
        /// Used to change between password mode for this text box.
        /// </summary>
        public static DependencyProperty IsPasswordProperty =
            DependencyProperty.Register("IsPassword", typeof(bool), typeof(TextBoxWithClear));

        /// <summary>
        /// Used to change read-only mode between read-only and editable for this text box - default is editable
        /// </summary>
        public static DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextBoxWithClear), new PropertyMetadata(false));

        /// <summary>
        /// Used to set the Maximum length of the text box - 32767 is the default.
        /// </summary>
        public static DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(TextBoxWithClear), new PropertyMetadata(32767));

        /// <summary>
        /// Used to support text as a dependency property within the rest of the application
        /// </summary>
        public static DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextBoxWithClear), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Used to support the inner background color of the text box
        /// </summary>
        public static DependencyProperty TextBoxBackgroundProperty =
            DependencyProperty.Register("TextBoxBackground", typeof(Color), typeof(TextBoxWithClear));

        /// <summary>
        /// Overall width of the the control
        /// </summary>
        public static DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(double), typeof(TextBoxWithClear), new PropertyMetadata(125.0));

                
        /// <summary>
        /// This is used to support two way databinding of the border thickness property
        /// </summary>
        public Thickness BorderThickness
        {
            get { return (Thickness)this.GetValue(BorderThicknessProperty); }
            set { this.SetValue(BorderThicknessProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding of the corner radius for the border
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding to see if the text box has text.
        /// </summary>
        public bool HasText
        {
            get { return (bool)this.GetValue(HasTextProperty); }
            private set { this.SetValue(HasTextProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding to support the hint text
        /// </summary>
        public string HintText
        {
            get { return (string)this.GetValue(HintTextProperty); }
            set { this.SetValue(HintTextProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding to support the brush for
        /// the hint text
        /// </summary>
        public Brush HintTextColor
        {
            get { return (Brush)this.GetValue(HintTextColorProperty); }
            set { this.SetValue(HintTextColorProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding to support an
        /// inner margin for the border of the inner text box
        /// </summary>
        public Thickness InnerMargin
        {
            get { return (Thickness)this.GetValue(InnerMarginProperty); }
            set { this.SetValue(InnerMarginProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding to support the ability to
        /// change the UX whether or not this text box is for password input
        /// </summary>
        public bool IsPassword
        {
            get { return (bool)this.GetValue(IsPasswordProperty); }
            set { this.SetValue(IsPasswordProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding to support the ability to
        /// change the UX whether or not this text box is in read-only or
        /// editable mode.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// This is used to support maximum length on the text for the text box.
        /// </summary>
        public int MaxLength
        {
            get { return (int)this.GetValue(MaxLengthProperty); }
            set { this.SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// This is used to support two way data-binding for the user text 
        /// input into the text box
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// This is used to support two way databinding for the background color
        /// of the text box
        /// </summary>
        public Color TextBoxBackground
        {
            get { return (Color)this.GetValue(TextBoxBackgroundProperty); }
            set { this.SetValue(TextBoxBackgroundProperty, value); }
        }
        
        /// <summary>
        /// This is used to support two way databinding for the width of the entire control
        /// </summary>
        public double Width
        {
            get { return (double)this.GetValue(WidthProperty); }
            set { this.SetValue(WidthProperty, value); }
        }
        #endregion

        #region Irregular Methods

        /// <summary>
        /// This overrides the standard apply template - in this case 
        /// setting the clear button and password focus.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // This state is set up here because Text may already hold a value from markup or a
            // binding before any change event has fired.
            base.OnApplyTemplate();

            //Default the has text state
            this.SetClearButtonVisibilityandHasText(this.Text);

            // The password box has no binding to Text, so the current Text is copied into it once
            // here. Setting Password raises PasswordChanged, which writes the same value back to
            // Text.
            if (this.IsPassword)
                this._password.Password = this.Text;
        }

    
        #endregion

        #region Public exposed methods

        /// <summary>
        /// This exposes the focus state, as nested elements are no visible to
        /// the end user.
        /// </summary>
        public bool HasFocus()
        {
            // Only the box that matches IsPassword is checked, because the other one is collapsed.
            // Focus on the clear button cannot count, since that button is not focusable.
            if (IsPassword)
                return _password.IsFocused;
            else
                return _nameTB.IsFocused;
        }

        /// <summary>
        /// This targets the intent of focusing this textbox.
        /// As nested elements arne ot visible to the end user we do this for them here.
        /// </summary>
        public bool Focus()
        {
            // This returns the result of the inner Focus call, so false means the visible box
            // could not take keyboard focus.
            if (IsPassword)
                return _password.Focus();
            else
                return _nameTB.Focus();
        }

        /// <summary>
        /// This exposes selecting all of the text (if applicable)
        /// as nested elements are not visible to the end user.
        /// 
        /// </summary>
        public void SelectAll(bool overrideFocus = true)
        {
            // NOTE: The check below is to prevent the focus from being taken away from
            // the textbox whenever it is externally focused during a validation chain, 
            // as the Dispatcher call was moving the focus of the keyboard after ~ 1ms.
            if (!overrideFocus)
            {
                // With overrideFocus false, nothing is queued when the visible inner box already
                // has focus, so the existing focus and caret are left as they are.
                if ((this.IsPassword && this._password.IsFocused)
                    || (!this.IsPassword && this._nameTB.IsFocused))
                    return;
            }

            // The work is queued at Loaded priority so it runs after this call returns and after
            // pending layout and loading work, so the focus and selection take hold even when this
            // is called before the inner box is ready to take focus.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // IsPassword is read when the queued action runs, not when SelectAll was called,
                // so a mode switch in between changes which box gets focus.
                if (this.IsPassword)
                {
                    this._password.Focus();
                    this._password.SelectAll();
                }
                else
                {
                    this._nameTB.Focus();
                    this._nameTB.SelectAll();
                }
            }), DispatcherPriority.Loaded);
        }
        #endregion
    }
}
