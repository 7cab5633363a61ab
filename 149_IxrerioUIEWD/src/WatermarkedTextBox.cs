/*
 * Shows a watermark TextBlock from the control template while Text is empty and hides it
 * otherwise, and hands focus on to an inner text box from the template. Visibility is refreshed on
 * every text change and once more when the template is applied, because the template parts do not
 * exist before then.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Reference: http://www.codeproject.com/KB/WPF/PromptedTextBox.aspx
    /// </summary>
    public class WatermarkedTextBox : TextBox
    {
        /// <summary>
        /// Defaults to null; this class only stores the value and never reads it.
        /// </summary>
        public static readonly DependencyProperty EmptyTextProperty = DependencyProperty.Register(
            "EmptyText", typeof(string), typeof(WatermarkedTextBox), new PropertyMetadata(null));

        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        public WatermarkedTextBox()
        {
            // Visibility is updated on text changes and again when the template is applied.
            TextChanged +=OnTextChanged;
        }

        private TextBlock PartWatermark
        {
            get { return GetTemplateChild("PART_WaterMark") as TextBlock; }
        }

        private TextBox PartTextBox
        {
            get { return GetTemplateChild("PART_TextBox") as TextBox; }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // update watermark visibility
            var watermark = PartWatermark;
            // Null before the template is applied or when the template has no TextBlock named
            // PART_WaterMark, and then nothing changes.
            if (watermark != null)
            {
                watermark.Visibility = string.IsNullOrEmpty(Text) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The null event args are safe here because OnTextChanged never reads them.
            OnTextChanged(this, null);
        }

        /// <summary>
        /// Once this runs, the watermark keeps whatever visibility it last had, because no handler
        /// is added back.
        /// </summary>
        public void Cleanup()
        {
            TextChanged -= OnTextChanged;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
               base.OnGotFocus(e);

               // give focus to text part
               var textBox = PartTextBox;
               if (textBox != null)
               {
                   textBox.Focus();
                   // Puts the caret after the existing text with nothing selected; for the text
                   // "abc" the caret lands at index 3.
                   textBox.Select(textBox.Text.Length, 0);
               }
        }

    }
}
