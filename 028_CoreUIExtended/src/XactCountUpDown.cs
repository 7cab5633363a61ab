using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using Core.Sys;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;

namespace Core.UI.Extended
{
    #region XactCounUpDown class

    /// <summary>
    /// Marked obsolete as an error, so any reference to this type fails to compile.
    /// </summary>
    [Obsolete("This class has problems with various number formats.  Please use RadNumericUpDown, NumberBoxWPF, or RadMaskedInput controls", true)]
    public class XactCountUpDown : XactNumberUpDownBase<XactCountUpDownPresenter, XactCountUpDownModel>
    {
        #region Properties

        #region Accessor Properties

        public int DecimalPlacesToShow
        {
            get { return (int)GetValue(DecimalPlacesToShowProperty); }
            set { SetValue(DecimalPlacesToShowProperty, value); }
        }

        public NumberBoxFormat Format
        {
            get { return (NumberBoxFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        public bool ConstrainInputRealTime
        {
            get { return (bool)GetValue(ConstrainInputRealTimeProperty); }
            set { SetValue(ConstrainInputRealTimeProperty, value); }
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty DecimalPlacesToShowProperty = DependencyProperty.Register(
            "DecimalPlacesToShow",
            typeof(int),
            typeof(XactCountUpDown),
            new PropertyMetadata(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalDigits,
                                 OnDecimalPlacesToShowChanged));

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format",
            typeof(NumberBoxFormat),
            typeof(XactCountUpDown),
            new PropertyMetadata(NumberBoxFormat.Number, OnFormatChanged));

        public static readonly DependencyProperty ConstrainInputRealTimeProperty = DependencyProperty.Register(
            "ConstrainInputRealTime",
            typeof(bool),
            typeof(XactCountUpDown),
            new PropertyMetadata(true, OnConstrainInputRealTimeChanged));

        #endregion

        #region Callbacks

        [SuppressMessage("Microsoft.Design", "CA1062")]
        private static void OnDecimalPlacesToShowChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactCountUpDown;
            if (source != null && source._presenter != null && e.NewValue != null)
            {
                source._presenter.DecimalPlacesToShow = (int)e.NewValue;
                if (source._maskedTextBox != null)
                {
                    // Re-parses the current text so Value is re-rounded to the new number of
                    // places.
                    source.UpdateValueDependencyProperty(source._maskedTextBox.Text);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062")]
        private static void OnFormatChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactCountUpDown;
            if (source != null && source._presenter != null && e.NewValue != null)
            {
                source._presenter.Format = (NumberBoxFormat)e.NewValue;
                // The mask is rebuilt before formatting, so the text fits the new format.
                source.SetupMask();

                var r = source._presenter.FormatText(source.Value) ?? string.Empty;
                if (source._maskedTextBox != null)
                {
                    // SetCurrentValue keeps any binding on TextProperty in place; a local value
                    // would replace it.
                    source._maskedTextBox.SetCurrentValue(XactMaskedTextBox.TextProperty, r);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062")]
        private static void OnConstrainInputRealTimeChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactCountUpDown;

            if (source != null && source._presenter != null && e.NewValue != null)
            {
                source._presenter.ConstrainInputRealTime = (bool)e.NewValue;
            }
        }

        #endregion

        #endregion

        public XactCountUpDown()
            : base(new XactCountUpDownPresenter())
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _maskedTextBox.XactMaskedTextBoxInput += OnXactTextInput;
            _maskedTextBox.PreDeleteHandler += OnPreDeleteHandler;
        }

        [SuppressMessage("Microsoft.Design", "CA1062")]
        private void OnXactTextInput([NotNull] object sender, [CanBeNull] XactMaskedTextBoxInputEventArgs e)
        {
            // Events are raised from the Input pipeline.
            // All modifications have to happen here.
            if (e != null && e.NewData != null)
            {
                string newDataText = e.NewData.Text;

                //  Provide keyboard layout independent method of entry.
                if (newDataText == _presenter.DecimalSeparator)
                {
                    // Input consisting only of the decimal separator is taken as "0".
                    newDataText = "0";
                }
                if (_presenter.TwoOrMoreDecimalPlaces(newDataText))
                {
                    // With two separators, the one farther from the separator already in the box
                    // is removed. The caret is then placed after the one that remains.
                    newDataText = CorrectDecimalIssues(newDataText, _maskedTextBox.Text.IndexOf(_presenter.DecimalSeparator, StringComparison.Ordinal), _presenter.DecimalSeparator);
                    e.NewData.Start = newDataText.IndexOf(_presenter.DecimalSeparator, StringComparison.Ordinal) + 1;
                }

                double value = _presenter.ParseText(newDataText, Value);

                string s = _presenter.FormatText(value);

                e.NewData.Text = s;

#pragma warning disable 612,618
                e.Success = _presenter.ValidateText(e.NewData.Text);
#pragma warning restore 612,618

                if (e.Success)
                {
                    // The caret moves only when the input was accepted.
                    e.NewData.Start = _presenter.IncrementStart(e.NewData.Start, newDataText, s);
                }
            }
        }

        /// <summary>
        /// Requires input to contain at least two separators. For example, "12.3.4" with a
        /// preferred index of 2 gives distances 0 and 2, so the second separator goes and the
        /// result is "12.34". On a tie, the first separator is removed.
        /// </summary>
        private static string CorrectDecimalIssues(string input, int prefferedIndex, string decimalSep)
        {
            int firstIndexOf = input.IndexOf(decimalSep, StringComparison.Ordinal);
            int secondIndexOf = input.IndexOf(decimalSep, firstIndexOf + 1, StringComparison.Ordinal);

            if (Math.Abs(firstIndexOf - prefferedIndex) < Math.Abs(secondIndexOf - prefferedIndex))
            {
                input = input.Remove(secondIndexOf, 1);
            }
            else
            {
                input = input.Remove(firstIndexOf, 1);
            }
            return input;
        }

        [SuppressMessage("Microsoft.Design", "CA1062")]
        private void OnPreDeleteHandler(bool isDelete, TextBoxData textBoxData)
        {
            if (_presenter != null)
            {
                _presenter.DeletePreHandler(isDelete, textBoxData);
            }
        }
    }

    #endregion
}
