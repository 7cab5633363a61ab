using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Core.Sys;

namespace Core.UI {
    /// <summary>
    /// Action that will Upper Case the 
    /// text present in the Action's AssosiatdObject.
    /// </summary>
    public class UppercaseActionTextBox : TriggerAction<TextBox> {
        /// <summary>
        /// Caculates the text in the AssosiatedObject to be
        /// all upper case
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter) {
            // Replacing Text moves the caret to the start, so the selection is saved first and
            // restored afterwards. ToUpper follows the current culture.
            var cursorPos = AssociatedObject.SelectionStart;
            var selectedTextLength = AssociatedObject.SelectionLength;

            AssociatedObject.Text = AssociatedObject.Text.ToUpper();
            AssociatedObject.SelectionStart = cursorPos;
            AssociatedObject.SelectionLength = selectedTextLength;
        }
    }
}
