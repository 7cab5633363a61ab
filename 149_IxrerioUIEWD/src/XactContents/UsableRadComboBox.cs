/*
 * Gives each item container created for the combo box delegates back into the box, so the box
 * tracks which single item is highlighted and can pass item clicks on to subclasses. ScrollToTop
 * resets the template's scroll viewer.
 */
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;

namespace Ixrerio.UI.EWD.XactContents
{
    /// <summary>
    /// Provides a telerik ComboBox control with additional convenience methods
    /// and properties as well as helpers
    /// </summary>
    public class UsableRadComboBox : RadComboBox 
    {
        #region - Attributes and props -

        protected UsableRadComboBoxItem HighlightedUIElement 
        { 
            get; 
            set; 
        }
        protected object HighlightedItem
        {
            get
            {
                // Gives the data behind the highlighted container, or null when nothing is
                // highlighted.
                if (HighlightedUIElement == null)
                    return null;
                return HighlightedUIElement.DataContext;
            }
        }

        #endregion

        #region - Event handling -

        protected virtual void HighlightedItemChanged(UsableRadComboBoxItem item, bool status)
        {
            // Only two cases act: highlighting an item that is not the current one, and
            // un-highlighting the current one. For example, when B is highlighted while A is
            // current, A is un-highlighted and B becomes current.
            if (status ? HighlightedUIElement != item : HighlightedUIElement == item)
            {
                UsableRadComboBoxItem previous = HighlightedUIElement;
                // Un-highlighting the current element clears the highlight. Un-highlighting an
                // element that is not the current one is ignored, because of the check above.
                HighlightedUIElement = status ? item : null;
                if (previous != null)
                    previous.SetIsHighlighted(false);
                if (HighlightedUIElement != null)
                    HighlightedUIElement.SetIsHighlighted(true);
            }
        }
        protected virtual bool OnMouseClickedItem(object clickedItem)
        {
            // Does nothing here and returns false; subclasses may override it.
            return false;
        }

        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {
            UsableRadComboBoxItem result = new UsableRadComboBoxItem();
            // Every container created gets these delegates, so the virtual methods above receive
            // its highlight changes and clicks.
            result.IsHighlightedChanged = HighlightedItemChanged;
            result.MouseClickedItem = OnMouseClickedItem;
            return result;
        }

        public void ScrollToTop()
        {
            // The call does nothing if the template has no ScrollViewer named PART_ScrollViewer,
            // or has not been applied yet.
            ScrollViewer DPScrollViewer = GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            if (DPScrollViewer != null)
                DPScrollViewer.ScrollToVerticalOffset(0);
        }
    }
}
