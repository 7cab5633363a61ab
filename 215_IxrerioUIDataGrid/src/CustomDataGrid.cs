/*
 * Extends the WPF DataGrid so that Return raises a parameterless event in place of the grid's own
 * key handling. It also finds the first ScrollViewer in its visual tree on demand and caches it
 * once found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixrerio.UI.DataGrid
{
    public class CustomDataGrid : System.Windows.Controls.DataGrid
    {
        public event EventHandler EnterPressed;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Copying the delegate to a local means the null check and the invoke see the same
            // handler list.
            var handler = EnterPressed;
            if (handler != null && e.Key == Key.Return)
            {
                handler.Invoke(this, EventArgs.Empty);
                // Marking it handled stops routing; the else branch is skipped, so the base grid
                // never processes Return while a subscriber exists.
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        private ScrollViewer _scrollViewer;
        public ScrollViewer ScrollViewer
        {
            get
            {
                // A null result is not cached, so the search runs again on the next access, for
                // example once the template has been applied.
                return _scrollViewer ?? (_scrollViewer = FindScrollViewer(this));
            }
        } 

        /// <summary>
        /// Find the first ScrollViewer within the visual tree of the object.
        /// </summary>
        /// <param name="obj">The object to look within.</param>
        private static ScrollViewer FindScrollViewer(DependencyObject obj)
        {
            // This is a depth-first search: each child is tested before its descendants, and an
            // earlier sibling's whole subtree wins over later siblings.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is ScrollViewer)
                {
                    return (ScrollViewer)child;
                }

                ScrollViewer sw = FindScrollViewer(child);
                if (sw != null)
                {
                    return sw;
                }
            }

            // Returns null when obj has no children or no ScrollViewer beneath it.
            return null;
        }
    }
}
