/*
 * Builds the visual shown under the pointer while dragging. It is a DragVisual whose content is
 * the first dragged item, rendered with the DraggedItemTemplate dependency property. It is placed
 * a fixed distance from the point where the drag started.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Provides a custom drag visual
    /// </summary>
    public class DragVisualProvider : DependencyObject, IDragVisualProvider
    {
        /// <summary>
        /// DraggedItemTemplate Dependency Property
        /// </summary>
        public static readonly DependencyProperty DraggedItemTemplateProperty =
            DependencyProperty.Register("DraggedItemTemplate", typeof(DataTemplate), typeof(DragVisualProvider), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the DraggedItemTemplate property.
        /// </summary>
        public DataTemplate DraggedItemTemplate {
            get { return (DataTemplate)GetValue(DraggedItemTemplateProperty); }
            set { SetValue(DraggedItemTemplateProperty, value); }
        }

        #region IDragVisualProvider Members

        public FrameworkElement CreateDragVisual(DragVisualProviderState state)
        {
            // OfType<object> drops null entries. With no items, the visual gets null content and
            // is still returned.
            object draggedItem = state.DraggedItems.OfType<object>().FirstOrDefault();
            DragVisual visual = new DragVisual {Content = draggedItem, ContentTemplate = DraggedItemTemplate};
            return visual;
        }

        public Point GetDragVisualOffset(DragVisualProviderState state)
        {
            // Shifts by a fixed (21, 6) from the start point inside the source. For example, a
            // start point of (30, 10) gives an offset of (9, 4).
            return new Point(state.RelativeStartPoint.X - 21, state.RelativeStartPoint.Y - 6);
        }

        public bool UseDefaultCursors { get; set; }

        #endregion
    }
}
