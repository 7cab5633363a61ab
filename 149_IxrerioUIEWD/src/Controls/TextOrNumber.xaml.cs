/*
 * Code-behind for a control that shows either a text control or a number box: non-empty Text shows
 * the text and hides the number box, while empty or null Text does the reverse. Number binds
 * two-way by default and is kept in step with the inner number box in both directions.
 */
using Core.UI;
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.EWD.Controls
{
    public partial class TextOrNumber : UserControl
    {
        public TextOrNumber()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextOrNumber),
            new FrameworkPropertyMetadata(string.Empty, OnTextChanged));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { }
        }

        /// <summary>
        /// Copies the new text into the inner text control, then picks which child is visible;
        /// visibility is recomputed only here, when Text changes.
        /// </summary>
        static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs propChangedArgs)
        {
            var textOrNumber = (TextOrNumber)obj;
            textOrNumber._textControl.Text = (string)propChangedArgs.NewValue;
            textOrNumber.SetVisibilityOfChildren();
        }

        void SetVisibilityOfChildren()
        {
            // Both lines test the same condition, so exactly one child is visible: Text "N/A"
            // shows the text, while "" or null shows the number.
            _textControl.Visibility = string.IsNullOrEmpty(_textControl.Text) ? Visibility.Collapsed : Visibility.Visible;
            _numberControl.Visibility = string.IsNullOrEmpty(_textControl.Text) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Two-way by default, so an edit made in the inner number box reaches whatever Number is
        /// bound to.
        /// </summary>
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(double), typeof(TextOrNumber),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnNumberChanged));

        static void OnNumberChanged(DependencyObject textOrNumber, DependencyPropertyChangedEventArgs propChangedArgs)
        {
            ((TextOrNumber)textOrNumber)._numberControl.DoubleVal = (double)propChangedArgs.NewValue;
        }

        public double Number
        {
            get { return (double)GetValue(NumberProperty); }
            set { }
        }

        /// <summary>
        /// Carries user edits outward: when the number box reports that DoubleVal changed, that
        /// value becomes Number; other property names are ignored.
        /// </summary>
        void _numberControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DoubleVal")
            {
                SetValue(NumberProperty, ((NumberBoxWPF)sender).DoubleVal);
            }
        }
    }
}
