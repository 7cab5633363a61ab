using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Core.Sys;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.UI.WPF;

namespace Core.UI.Extended
{
    #region XactNumberUpDownBase class
    
    public abstract class XactNumberUpDownBase<TP, TM> : XactUpDownEditorBase<TP, TM> where TP : XactNumberUpDownBasePresenter<TM> where TM : XactNumberUpDownBaseModel
    {
        #region Properties

        #region Routed commands

        #region Callbacks

        /// <summary>
        /// The Value, Minimum, Maximum, Increment and MaxLength callbacks can run before a
        /// presenter exists. In that case the change is not forwarded.
        /// </summary>
        private static void IncrementPropertyCallback([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactNumberUpDownBase<TP, TM>;

            if (source != null && e.NewValue != null && source._presenter != null)
            {
                TP presenter = source._presenter;
                presenter.Increment = (double)e.NewValue;
            }
        }

        private static void MaximumPropertyCallback([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactNumberUpDownBase<TP, TM>;

            if (source != null && e.NewValue != null && source._presenter != null)
            {
                TP presenter = source._presenter;

                presenter.Maximum = (double)e.NewValue;

                BindingExpression minimumBindingExpression = source.GetBindingExpression(MinimumProperty);
                // If the new maximum is below the minimum and Minimum is two-way bound, Minimum is
                // pulled down to it. That change runs MinimumPropertyCallback, which then
                // constrains Value. Otherwise Value is clamped here directly.
                if (source._presenter.Minimum > source._presenter.Maximum && minimumBindingExpression != null &&
                    minimumBindingExpression.ParentBinding.Mode ==
                    BindingMode.TwoWay)
                {
                    source.SafelySetDependencyProperty(MinimumProperty, source._presenter.Maximum);
                }
                else
                {
                    source.SafelySetDependencyProperty(ValueProperty, source._presenter.Constrain(source.Value));
                }
            }
        }

        private static void MaxLengthPropertyCallback([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactNumberUpDownBase<TP, TM>;

            if (source != null && source._presenter != null && e.NewValue != null)
            {
                TP presenter = source._presenter;
                presenter.MaxLength = (int)e.NewValue;
                source.SetupMask();
            }
        }

        private static void MinimumPropertyCallback([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactNumberUpDownBase<TP, TM>;

            if (source != null && e.NewValue != null && source._presenter != null)
            {
                TP presenter = source._presenter;

                presenter.Minimum = (double)e.NewValue;

                BindingExpression maximumBindingExpression = source.GetBindingExpression(MaximumProperty);
                // Mirror of the maximum case: a minimum above the maximum pushes a two-way bound
                // Maximum up to match.
                if (source._presenter.Minimum > source._presenter.Maximum && maximumBindingExpression != null &&
                    maximumBindingExpression.ParentBinding.Mode ==
                    BindingMode.TwoWay)
                {
                    source.SafelySetDependencyProperty(MaximumProperty, source._presenter.Minimum);
                }
                else
                {
                    source.SafelySetDependencyProperty(ValueProperty, source._presenter.Constrain(source.Value));
                }
            }
        }

        // Enforce appropriate rounding
        private static void ValuePropertyCallback([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as XactNumberUpDownBase<TP, TM>;
            // Rounds by formatting and parsing back. For example, if the presenter shows two
            // decimals, 3.14159 becomes "3.14" and then 3.14. A fallback of 0 is used if the text
            // does not parse.
            var rawValue = (double)e.NewValue;

            if (source != null && source._presenter != null)
            {
                TP presenterSource = source._presenter;
                string formattedString = presenterSource.FormatText(rawValue);

                TP presenterParse = source._presenter;
                double properlyRounded = presenterParse.ParseText(formattedString, 0);

                BindingExpression valueBindingExpression = source.GetBindingExpression(ValueProperty);
                // Writing the rounded value re-enters this callback with a value that already
                // round-trips, so it stops after one pass. The rounded value is written back only
                // through a two-way binding; otherwise only the text is refreshed.
                if (source.Value != properlyRounded && valueBindingExpression != null &&
                    valueBindingExpression.ParentBinding.Mode == BindingMode.TwoWay)
                {
                    source.SafelySetDependencyProperty(ValueProperty, properlyRounded);
                }
                else if (source._maskedTextBox != null)
                {
                    source._maskedTextBox.Text = formattedString;
                }
            }
        }

        #endregion

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Clamp first so the text shows the constrained value. _maskedTextBox is expected to
            // exist once the base template is applied.
            SafelySetDependencyProperty(ValueProperty, _presenter.Constrain(Value));
            _maskedTextBox.Text = _presenter.FormatText(Value);
        }

        #endregion

        #region Accessors

        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        [DefaultValue(0d)]
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(XactNumberUpDownBase<TP, TM>),
            new FrameworkPropertyMetadata(
                0.0, // Default
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ValuePropertyCallback)));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment",
            typeof(double),
            typeof(XactNumberUpDownBase<TP, TM>),
            new FrameworkPropertyMetadata(
                typeof(TP) == typeof(XactCountUpDownPresenter) ? 1.0 : 127.0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(IncrementPropertyCallback)));

        public static DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(XactNumberUpDownBase<TP, TM>),
            new PropertyMetadata(999999999.99, MaximumPropertyCallback));

        public static DependencyProperty MaxLengthProperty = DependencyProperty.Register(
            "MaxLength", typeof(int), typeof(XactNumberUpDownBase<TP, TM>),
            new PropertyMetadata(17, MaxLengthPropertyCallback));

        public static DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(XactNumberUpDownBase<TP, TM>),
            new PropertyMetadata(-999999999.99, MinimumPropertyCallback));

        #endregion

        #endregion

        #endregion

        #region Construction

        protected XactNumberUpDownBase(TP presenter)
            : base(presenter)
        {
        }

        #endregion

        #region Overrides

        protected override void OnLostFocus([NotNull] object sender, [NotNull] RoutedEventArgs e)
        {
            // A blank box is shown as formatted zero before the base handles the loss of focus.
            if (string.IsNullOrEmpty(_maskedTextBox.Text.Trim()))
            {
                TP presenter = _presenter;
                _maskedTextBox.Text = presenter.FormatText(0);
            }
            base.OnLostFocus(sender, e);
        }

        protected override void UpdateValueDependencyProperty(string text)
        {
            TP presenter = _presenter;
            // Text that does not parse keeps the current Value. The text is then rebuilt from
            // Value, which the callbacks may have rounded or clamped.
            SafelySetDependencyProperty(ValueProperty, presenter.ParseText(text, Value));
            _maskedTextBox.Text = presenter.FormatText(Value);
        }

        #endregion
    }

    #endregion
}
