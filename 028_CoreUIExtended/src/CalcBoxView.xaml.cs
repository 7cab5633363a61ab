/*
 * Hosts either a numeric entry box or an upper-casing text box, plus a calculator popup button,
 * chosen by the format of the presenter assigned to it. Assigning the presenter through the
 * Presenter dependency property runs PresenterSet, which hooks the presenter's delegates, picks
 * and inserts one inner control, then applies bindings and alignment. User edits flow to the
 * presenter through the TextChanged and PropertyChanged handlers, and presenter-side changes come
 * back through the SetNumericValue and SetTextValue delegates. A custom number box must be
 * supplied through SetNumberBox before the presenter is set, and CleanUpControl detaches the
 * presenter and both inner controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Core.MP;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Core.UI.Extended
{
    /// <summary>
    /// Interaction logic for CalcBoxView.xaml
    /// </summary>
    public partial class CalcBoxView : ControlBase, IViewControl<CalcBoxPresenter, CalcBoxModel>
    {
        #region Private Variables

        /// <summary>
        /// Both inner controls are created in the constructor, but only the one matching the
        /// presenter format is ever added to _panel.
        /// </summary>
        private NumberBoxWPF _numberBox;
        private TextBox _textBox;
        /// <summary>
        /// Chooses which inner control FocusHandler targets; true for Currency, Rate and Number
        /// formats, false for any other format.
        /// </summary>
        private bool _isNumeric;
        /// <summary>
        /// Re-entrancy guard for Focus(), so focus changes that the presenter triggers do not
        /// recurse back into the presenter.
        /// </summary>
        private bool _isFocusing = false;

        #endregion
        #region Constructor

        public CalcBoxView()
        {
            InitializeComponent();

            _panel.DataContext = _presenter;

            _numberBox = new NumberBoxWPF();
            _textBox = new TextBox();

            // The inner boxes get no tab stop of their own and the popup button is skipped, so
            // tabbing treats the whole view as one field whose stop is bound to the presenter's
            // TabStop.
            _numberBox.IsTabStop = false;
            _numberBox.AcceptsReturn = false;
            _textBox.TabIndex = 0;
            _calcPopupBtn.IsTabStop = false;

            _numberBox.PreviewKeyDown += OnPreviewKeyDown;
            _textBox.PreviewKeyDown += OnPreviewKeyDown;

            _textBox.SelectionChanged += SelectedTextChanged;
        }

        #endregion
        #region API

        /// <summary>
        /// Assigning _presenter goes through the dependency property, so PresenterSet performs all
        /// of the wiring; the GotFocus hook forwards focus on the view itself to the presenter.
        /// </summary>
        public void Initialize(CalcBoxPresenter presenter)
        {
            _presenter = presenter;
            GotFocus += Focus;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A disabled view lets the key pass through untouched.
            if (!IsEnabled)
            {
                return;
            }

            // Simulate button click when space bar is pressed
            if (e.Key == Key.Space && Keyboard.Modifiers == ModifierKeys.None)
            {
                if (e.IsDown)
                {
                    _presenter.CalcButtonPressed();
                }

                // Marking the space handled stops it from being typed as a character, so space
                // acts only as the calculator shortcut.
                e.Handled = true;
            }
        }

        private void SelectedTextChanged(object sender, RoutedEventArgs e)
        {
            // Selects all text once, on the first selection change that leaves nothing selected
            // while the focus flag is set; clearing the flag first keeps the SelectAll call from
            // repeating this on its own selection change.
            if (_justGotFocus && _textBox.SelectedText.Length == 0)
            {
                _justGotFocus = false;
                _textBox.SelectAll();
            }
        }

        [CanBeNull] //For xaml compatibility
        public CalcBoxPresenter Presenter { get { return _presenter; } set { _presenter = value; } }

        [CanBeNull]
        private CalcBoxPresenter _presenter
        {
            // The presenter lives in a dependency property, so every assignment, including one
            // from XAML or from Initialize, runs PresenterSet whenever the value changes.
            get { return (CalcBoxPresenter) GetValue(PresenterProperty); }
            set { SetValue(PresenterProperty, value); }
        }

        public bool IsValid { get { return _presenter.IsValid; } private set { _presenter.IsValid = value; } }

        #endregion
        #region Protected and Private Methods

        /// <summary>
        /// Change callback for PresenterProperty: first it detaches the old presenter by nulling
        /// its delegates, then it wires the new one. _isNumeric is reset to true before SetupFormat
        /// because SetupFormat can only set it to false.
        /// </summary>
        private static void PresenterSet(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var view = target as CalcBoxView;
            var oldPresenter = e.OldValue as CalcBoxPresenter;
            if (oldPresenter != null)
            {
                oldPresenter.PopupCalculator = null;
                oldPresenter.FocusHandler = null;
                oldPresenter.ChangeFormat = null;
                oldPresenter.SetNumericValue = null;
                oldPresenter.SetTextValue = null;
            }
            // The focus select-all handler is removed on every presenter change and is added back
            // only when the new presenter uses the text box.
            if (view._textBox != null)
            {
                view._textBox.GotFocus -= view.OnFocus;
            }
            var presenter = e.NewValue as CalcBoxPresenter;
            if (presenter != null)
            {
                presenter.PopupCalculator += view.ShowPopupCalculator;
                presenter.FocusHandler += view.FocusHandler;
                // ChangeFormat is assigned rather than added to, so the presenter can ask for the
                // format to be reapplied and holds only this view's handler.
                presenter.ChangeFormat = view.SetupFormat;

                view._isNumeric = true;
                view.SetupFormat();

                // Example: a Rate presenter maps to Percent and keeps the number box; an Other
                // format clears _isNumeric, so the text box is added and filled with
                // presenter.Text.
                if (view._isNumeric)
                {
                    view.AddNumBox();
                    NumberBoxWPF numberBox = view._numberBox;
                    numberBox.DoubleVal = presenter.DoubleVal;
                    presenter.SetNumericValue += view.SetNumericValue;
                    numberBox.AutoAdjustToMinMax = presenter.AutoAdjustToMinMax;
                }
                else
                {
                    view.AddTextBox();
                    view._textBox.Text = presenter.Text;
                    presenter.SetTextValue += view.SetTextValue;
                    view._textBox.GotFocus += view.OnFocus;
                }

                //The below calls should always be last
                view.CreateUIBindings();
                view.SetOtherUIProperties();
            }
        }

        /// <summary>
        /// Copies the number box validity into the presenter through the private IsValid setter.
        /// </summary>
        private void NumberBoxOnIsValidChanged(object sender, EventArgs eventArgs)
        {
            IsValid = _numberBox.IsValid;
        }

        #endregion
        #region IPresenterView Members

        /// <summary>
        /// Unhooks the presenter and then each inner control, so none of them still calls into this
        /// view after it is cleaned up.
        /// </summary>
        public override void CleanUpControl()
            //can be called by close handler
        {
            if (_presenter != null)
            {
                _presenter.PopupCalculator -= ShowPopupCalculator;
                _presenter.FocusHandler -= FocusHandler;
                _presenter.SetNumericValue -= SetNumericValue;
                _presenter.SetTextValue -= SetTextValue;
                _presenter.CleanUp();
                _presenter = null;
            }

            if (_textBox != null)
            {
                _textBox.GotFocus -= OnFocus;
                _textBox.TextChanged -= _textBox_TextChanged;
                _textBox.PreviewKeyDown -= OnPreviewKeyDown;
                _textBox.SelectionChanged -= SelectedTextChanged;
                _textBox = null;
            }

            if (_numberBox != null)
            {
                _numberBox.PreviewKeyDown -= OnPreviewKeyDown;
                _numberBox.IsValidChanged -= NumberBoxOnIsValidChanged;
                _numberBox.PropertyChanged -= _numberBox_PropertyChanged;
                _numberBox.CleanUpControl();
                _numberBox = null;
            }

            if (_calcPopupBtn != null)
            {
                _calcPopupBtn.Click -= _calcPopupBtn_Click;
                _calcPopupBtn = null;
            }

            if (_panel != null)
            {
                _panel.Children.Remove(_calcPopupBtn);
                _panel.Children.Remove(_numberBox);
                _panel.Children.Remove(_textBox);

                // The panel's DataContext may hold a presenter of its own, set in the constructor;
                // it is unhooked and cleaned up the same way as _presenter.
                if (_panel.DataContext != null && _panel.DataContext is CalcBoxPresenter)
                {
                    (_panel.DataContext as CalcBoxPresenter).FocusHandler -= FocusHandler;
                    (_panel.DataContext as CalcBoxPresenter).PopupCalculator -= ShowPopupCalculator;
                    (_panel.DataContext as CalcBoxPresenter).SetNumericValue -= SetNumericValue;
                    (_panel.DataContext as CalcBoxPresenter).SetTextValue -= SetTextValue;
                    (_panel.DataContext as CalcBoxPresenter).CleanUp();
                    _panel.DataContext = null;
                }
            }
            // Undoes the GotFocus hook that Initialize added.
            GotFocus -= Focus;

            base.CleanUpControl();
        }

        private void SetOtherUIProperties()
        {
            // Alignment is applied to both inner boxes, so a later format change can swap controls
            // without losing it.
            if (_presenter != null)
            {
                switch (_presenter.TextAlign)
                {
                    case CoreHorizontalAlignment.Left:
                        _textBox.TextAlignment = TextAlignment.Left;
                        break;
                    case CoreHorizontalAlignment.Right:
                        _textBox.TextAlignment = TextAlignment.Right;
                        break;
                    case CoreHorizontalAlignment.Center:
                        _textBox.TextAlignment = TextAlignment.Center;
                        break;
                    default:
                        // Every alignment value not listed above, including unexpected ones, falls
                        // back to Justify on the text box.
                        _textBox.TextAlignment = TextAlignment.Justify;
                        break;
                }

                _numberBox.TextHorizontalAlignment = CoreHorizontalAlignmentToHorizontalAlignmentConverter.QuickConvert(
                    _presenter.TextAlign);
                _calcPopupBtn.ToolTip = _presenter.CalcBtnToolTipText;
            }
        }

        /// <summary>
        /// Binds both inner boxes and the button one-way to the presenter, so ReadOnly,
        /// ControlsEnabled, MaxLength and the min/max values follow it without any code here; the
        /// view's own tab stop follows TabStop.
        /// </summary>
        private void CreateUIBindings()
        {
            _calcPopupBtn.DataContext = _presenter;

            var readOnlyBinding = new Binding("ReadOnly") { Source = _presenter, Mode = BindingMode.OneWay };
            _textBox.SetBinding(TextBox.IsReadOnlyProperty, readOnlyBinding);

            var isTabStopBinding = new Binding("TabStop") { Source = _presenter, Mode = BindingMode.OneWay };
            SetBinding(IsTabStopProperty, isTabStopBinding);

            _numberBox.SetBinding(NumberBoxWPF.IsReadOnlyProperty, readOnlyBinding);

            var enabledBinding = new Binding("ControlsEnabled")
                { Source = _presenter, Mode = BindingMode.OneWay };

            _textBox.SetBinding(IsEnabledProperty, enabledBinding);
            _numberBox.SetBinding(IsEnabledProperty, enabledBinding);
            
            _calcPopupBtn.SetBinding(IsEnabledProperty, enabledBinding);

            var maxLengthBinding = new Binding("MaxLength") { Source = _presenter, Mode = BindingMode.OneWay };
            _textBox.SetBinding(TextBox.MaxLengthProperty, maxLengthBinding);

            // Tells the number box that the bound MinValue and MaxValue are already in percent
            // form, matching the scale the presenter uses.
            _numberBox.MaxMinsForPctAlreadyInPct = true;

            var maxValueBinding = new Binding("MaxValue") { Source = _presenter, Mode = BindingMode.OneWay };
            _numberBox.SetBinding(NumberBoxWPF.MaxValueProperty, maxValueBinding);

            var minValueBinding = new Binding("MinValue") { Source = _presenter, Mode = BindingMode.OneWay };
            _numberBox.SetBinding(NumberBoxWPF.MinValueProperty, minValueBinding);

            //must be triggered last
            _numberBox.IsValidChanged += NumberBoxOnIsValidChanged;
        }       

        /// <summary>
        /// If you ever call SetNumberBox, call it before setting the presenter
        /// </summary>
        public void SetNumberBox<NumberBoxType>() where NumberBoxType : NumberBoxWPF, new()
        {
            // The new box replaces any existing one; the old box loses its validity handler and
            // leaves the panel, so only one number box is ever shown.
            var numberBoxType = new NumberBoxType();

            if (_numberBox != null)
            {
                _numberBox.IsValidChanged -= NumberBoxOnIsValidChanged;
                _panel.Children.Remove(_numberBox);
            }

            _numberBox = numberBoxType;

            // When a presenter already exists, the format, insertion and bindings are repeated for
            // the new box, because PresenterSet configured only the box that was in place at the
            // time.
            if (Presenter != null) //If number box is set after presenter, need to do interface stuff as well
            {
                SetupFormat();
                AddNumBox();
                CreateUIBindings();
            }
        }

        private void AddNumBox()
        {
            // The Parent check keeps the box from being added to the panel twice and from getting
            // a second PropertyChanged subscription.
            if (_numberBox.Parent == null)
            {
                _numberBox.NumDecPlaces = _presenter.NumDecPlaces;
                _numberBox.NumDigits = _presenter.NumDigits;
                _numberBox.DoubleVal = _presenter.DoubleVal;
                _numberBox.PropertyChanged += _numberBox_PropertyChanged;
                _numberBox.MinValue = _presenter.MinValue;
                _numberBox.MaxValue = _presenter.MaxValue;

                // Example: a Percent box with presenter MinValue 0 and MaxValue 50 ends up with 0
                // and 0.5.
                if (NumberBoxFormat.Percent == _numberBox.Format) //NumberBox min/max values are actually in pct forms as well (ex. 50 = 50%, not 0.50)
                {
                    _numberBox.MinValue /= 100;
                    _numberBox.MaxValue /= 100;
                }

                _panel.Children.Add(_numberBox);
                // Column 0 of the panel grid holds whichever entry control is in use.
                _numberBox.SetValue(Grid.ColumnProperty, 0);
            }
        }

        private void AddTextBox()
        {
            if (_textBox.Parent == null)
            {
                _textBox.Text = _presenter.Text;
                _textBox.TextChanged += _textBox_TextChanged;
                _panel.Children.Add(_textBox);
                _textBox.SetValue(Grid.ColumnProperty, 0);
            }
        }

        private void SetupFormat()
        {
            // Maps the presenter format onto the number box: Currency to Currency, Rate to
            // Percent, Number to Number.
            switch (_presenter.Format)
            {
                case CalcBoxFormat.Currency:
                    _numberBox.Format = NumberBoxFormat.Currency;
                    break;
                case CalcBoxFormat.Rate:
                    _numberBox.Format = NumberBoxFormat.Percent;
                    break;
                case CalcBoxFormat.Number:
                    _numberBox.Format = NumberBoxFormat.Number;
                    break;
                default: //Other
                    // The number box format is left as it was; only _isNumeric changes, which
                    // makes the callers use the text box instead.
                    _isNumeric = false;
                    break;
            }
        }

        private void ShowPopupCalculator(PopupCalculatorPresenter popupCalculatorPresenter)
        {
            // ShowDialog blocks until the calculator closes, and CalculatorClosed then passes the
            // popup model back to the presenter.
            popupCalculatorPresenter.WindowClosedEvent += CalculatorClosed;
            var view = new PopupCalculatorView();
            view.Initialize(popupCalculatorPresenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        private void CalculatorClosed(PopupCalculatorModel popupModel)
        {
            _presenter.CalculatorClosed(popupModel);
        }

        private void Focus(object sender, RoutedEventArgs e)
        {
            Focus();
        }

        public void Focus()
        {
            // presenter.Focus can call FocusHandler, which focuses an inner box. That raises a
            // bubbling GotFocus on this view and calls Focus again, and the flag turns the nested
            // call into a no-op.
            if (!_isFocusing)
            {
                _isFocusing = true;

                _presenter.Focus(true);

                _isFocusing = false;
            }
        }


        #endregion
        #region UI Event Handlers

        private void _textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = _textBox.Text;
            // Text is forced to upper case. Example: typing "ab" produces "AB". When the text
            // changes, SetTextValue rewrites the box, which raises TextChanged again with "AB";
            // that second pass only forwards it to the presenter.
            string upperText = text.ToUpperInvariant();

            if (text != upperText)
            {
                SetTextValue(upperText);
            }

            _presenter.Text = upperText;
        }

        private void _numberBox_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the hosted number box is forwarded. Any property change copies its DoubleVal to
            // the presenter.
            if (sender == _numberBox)
            {
                _presenter.DoubleVal = _numberBox.DoubleVal;
            }
        }

        private void _calcPopupBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.CalcButtonPressed();
        }

        private void SetTextValue(string text)
        {
            string upperText = text.ToUpperInvariant();

            // Skipping the update when the text already matches avoids raising TextChanged again
            // and moving the caret for nothing.
            if (!upperText.Equals(_textBox.Text))
            {
                //Hold the original caret if set beyond the new text length now.
                //When doing a middle replace (like during an auto replace) the caret will 
                //always be misplaced at the end, which is undesirable.
                int currentCaretIndex = _textBox.SelectionStart;
                // Example: with "abc" and the caret at 3 (the end), setting "ABCD" puts the caret
                // at 4; with the caret at 1 it stays at 1, and the previous selection length is
                // restored.
                bool originalAtEnd = currentCaretIndex == _textBox.Text.Length;
                int currentSelectionLength = _textBox.SelectionLength;

                _textBox.Text = upperText;
                _textBox.SelectionStart = originalAtEnd ? upperText.Length : currentCaretIndex;
                _textBox.SelectionLength = currentSelectionLength;
            }
        }

        private void OnFocus(object sender, RoutedEventArgs e)
        {
            _textBox.SelectAll();
        }

        #endregion
        #region NumberBox Methods

        private void SetNumericValue(double num)
        {
            // Called by the presenter to push a value into the number box.
            _numberBox.DoubleVal = num;

            //If Text Box is empty, select it all.
            if (_presenter.SelectAllWhenZero && SysMath.CompareDoubles(_numberBox.DoubleVal, num) == 0 && SysMath.CompareDoubles(num, 0) == 0)
            {
                // Selects all only when the presenter asks for select-all on zero, the box now
                // holds exactly num, and num is zero, so typing replaces the zero.
                _numberBox.SelectAll();
            }
        }

        #endregion
        #region Other Methods

        private void FocusHandler(bool selectAll)
        {
            // Focus and the optional select-all go to whichever inner control _isNumeric says is
            // in use.
            if (_isNumeric)
            {
                _numberBox.Focus();
                if (selectAll)
                {
                    _numberBox.SelectAll();
                }
            }
            else
            {
                _textBox.Focus();
                if (selectAll)
                {
                    _textBox.SelectAll();
                }
            }
        }

        #endregion

        #region Xaml Var
        /// <summary>
        /// Registered with PresenterSet as its change callback, so assigning the presenter from
        /// XAML wires the view the same way as calling Initialize.
        /// </summary>
        public static DependencyProperty PresenterProperty = DependencyProperty.Register(
            "Presenter", typeof(CalcBoxPresenter), typeof(CalcBoxView), 
            new PropertyMetadata(PresenterSet));
        #endregion
    }
}
