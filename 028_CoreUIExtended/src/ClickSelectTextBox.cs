/*
 * A TextBox that selects all of its text when it gains keyboard focus or is double-clicked. A
 * first click on an unfocused box only focuses it, so the caret doesn't land where the mouse was.
 * All three handlers are registered with handledEventsToo set to true, so they still run after
 * other handlers have marked the event handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Core.UI.Extended
{
    public class ClickSelectTextBox : TextBox
    {
        public ClickSelectTextBox()
        {
            AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            AddHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            AddHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to the nearest TextBox. If that box
        /// doesn't yet hold focus, it is focused and the click is marked handled, so the default
        /// click handling can't collapse the selection made by SelectAllText on focus.
        /// </summary>
        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            DependencyObject parent = e.OriginalSource as UIElement;
            for (; parent != null && !(parent is TextBox); parent = VisualTreeHelper.GetParent(parent))
            {
            }
            if (parent != null)
            {
                TextBox depObject = (TextBox)parent;
                if (!depObject.IsKeyboardFocusWithin)
                {
                    depObject.Focus();
                    e.Handled = true;
                }
            }
        }

        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            // The event may come from an inner element, and then nothing is selected.
            TextBox originalSource = e.OriginalSource as TextBox;
            if (originalSource == null)
            {
                return;
            }
            originalSource.SelectAll();
        }
    }
}
