#region using

using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI.WPF;

#endregion

namespace Core.UI.Extended
{
    public class XactTimeUpDown : XactUpDownEditorBase<XactTimeUpDownPresenter, XactTimeUpDownModel>
    {
        #region Dependency Properties

        #region Time property

        public static DependencyProperty TimeProperty = DependencyProperty.Register(
            "Time", typeof(XWDateTime), typeof(XactTimeUpDown),
            new FrameworkPropertyMetadata(
                null, // Default
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(TimeChangedCallback)));

        public XWDateTime Time
        {
            get { return (XWDateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// A null Time leaves the text as it is; clearing the box is handled in OnTextChanged.
        /// </summary>
        private static void TimeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var xactTimeUpDown = d as XactTimeUpDown;
            XWDateTime time = e.NewValue as XWDateTime;
            if (xactTimeUpDown != null && time != null && xactTimeUpDown._presenter != null && xactTimeUpDown._maskedTextBox != null)
            {
                xactTimeUpDown._maskedTextBox.Text = xactTimeUpDown._presenter.GetFieldFromTime(time);
            }
        }

        #endregion

        #region MilitaryTime and TwentyFourHourTime

        public bool MilitaryTime
        {
            get { return (bool)GetValue(MilitaryTimeProperty); }
            set { SetValue(MilitaryTimeProperty, value); }
        }

        /// <summary>
        /// MinuteIncrement and AllowEmpty only forward to the presenter. They are not dependency
        /// properties, so they cannot be binding targets.
        /// </summary>
        public int MinuteIncrement
        {
            get { return _presenter.MinuteIncrement; }
            set { _presenter.MinuteIncrement = value; }
        }

        public static DependencyProperty MilitaryTimeProperty = DependencyProperty.Register(
            "MilitaryTime", typeof(bool), typeof(XactTimeUpDown), new PropertyMetadata(false, MilitaryTimeChangedCallback));

        private static void MilitaryTimeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactTimeUpDown;
            if (source != null && e.NewValue != null && source._presenter != null)
            {
                bool newBool = (bool)e.NewValue;
                string valueString = string.Empty;
                if (source._maskedTextBox != null)
                {
                    // The text is converted using the old mode, before the presenter switches and
                    // the mask is rebuilt. Reversing these steps would convert text that is
                    // already in the new layout.
                    valueString = source._maskedTextBox.Text;
                    valueString = newBool
                                      ? source._presenter.GetMilitaryTimeFromStandardTime(valueString)
                                      : source._presenter.GetStandardTimeFromMilitaryTime(valueString);
                }

                source._presenter.MilitaryTime = (bool)e.NewValue;
                source.SetupMask();

                if (!string.IsNullOrEmpty(valueString))
                {
                    source.UpdateValueDependencyProperty(valueString);
                }
            }
        }
        #endregion

        #region AllowDoubleClick

        /// <summary>
        /// Defaults to true.  When this UI element has focus, doubleclicking the left mouse button
        /// will fill it with the current date/time.
        /// </summary>
        public static readonly DependencyProperty AllowDoubleClickProperty = DependencyProperty.Register(
            "AllowDoubleClick", typeof(bool), typeof(XactTimeUpDown), new PropertyMetadata(true));

        public bool AllowDoubleClick
        {
            get { return (bool)GetValue(AllowDoubleClickProperty); }
            set { SetValue(AllowDoubleClickProperty, value); }
        }

        #endregion

        #region AllowEmpty

        public bool AllowEmpty
        {
            get { return _presenter.AllowEmpty; }
            set { _presenter.AllowEmpty = value; }
        }
        #endregion

        #endregion

        #region Ctors

        public XactTimeUpDown() : base(new XactTimeUpDownPresenter())
        {
            VerticalContentAlignment = VerticalAlignment.Center;
            // handledEventsToo is true, so the double click arrives even if the inner text box has
            // marked it handled.
            AddHandler(MouseDoubleClickEvent, new MouseButtonEventHandler(LeftDoubleClick), true);
        }

        #endregion

        public void SetToCurrentTime()
        {
            // Uses local time.
            SafelySetDependencyProperty(TimeProperty, new XWDateTime(DateTime.Now, SaveFormat.DateTime));
        }

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Time != null)
            {
                _maskedTextBox.Text = _presenter.GetFieldFromTime(Time);
            }

            _maskedTextBox.TextChanged += OnTextChanged;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_maskedTextBox.Text == null)
            {
                Time = null;
            }
            else
            {
                // Masked text made only of spaces, colons or carets counts as empty and clears
                // Time. Any other character leaves Time untouched; a typed time is committed
                // through UpdateValueDependencyProperty.
                if (NonEmptyTimeRegEx.Match(_maskedTextBox.MaskedText).Success)
                {
                    return;
                }

                Time = null;
            }
        }

        private void LeftDoubleClick([CanBeNull] object sender, [CanBeNull] MouseButtonEventArgs e)
        {
            if (!AllowDoubleClick)
            {
                return;
            }
            object target = e.Device.Target;

            // Fills in the time only over the text box, and never overwrites a time that is
            // already set.
            if (target is TextBox && Time == null)
            {
                SetToCurrentTime();
            }
        }

        protected override void UpdateValueDependencyProperty(string text)
        {
            // Empty text never reaches TimeProperty here; clearing goes through OnTextChanged
            // instead.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            SafelySetDependencyProperty(TimeProperty, _presenter.GetTimeFromField(text));
        }

        #endregion

        #region Validation

        /// <summary>
        /// The class [^ ^:] matches any character other than space, caret or colon.
        /// </summary>
        static private Regex NonEmptyTimeRegEx = new Regex("[^ ^:]+?"); //[^ ^:]+? => Is anything there?

        #endregion
    }
}
