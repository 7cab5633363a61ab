/*
 * Attached boolean property that scrolls a grid's scroll viewer while something is dragged near
 * its edges. Setting it true registers a Telerik drag-over handler on the element, and any other
 * value removes it. On each drag-over, the handler finds a GridViewScrollViewer under the element
 * and measures the pointer against it. Inside a 40-unit band along any edge, it scrolls toward
 * that edge by up to 20 units per event. The speed grows linearly as the pointer nears the edge.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Core.UI.WPF {
    public class DragDropAutoScroll : DependencyObject {
        public static readonly DependencyProperty DragDropAutoScrollProperty = DependencyProperty.RegisterAttached(
            "DragDropAutoScroll",
            typeof( bool ),
            typeof( DragDropAutoScroll ),
            new PropertyMetadata( false, OnDragDropAutoScrollChanged )
        );

        private static void OnDragDropAutoScrollChanged( DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args ) {
            // The final true argument lets the handler run even when the drag-over event was
            // already handled.
            if ( args.NewValue is bool && (bool)args.NewValue ) {
                Telerik.Windows.DragDrop.DragDropManager.AddDragOverHandler( dependencyObject, CheckForScroll, true );
            } else {
                Telerik.Windows.DragDrop.DragDropManager.RemoveDragOverHandler( dependencyObject, CheckForScroll );
            }
        }

        private static void CheckForScroll( object sender, Telerik.Windows.DragDrop.DragEventArgs dragEventArgs ) {
            UIElement element = sender as UIElement;
            // If the sender is not a UIElement or no GridViewScrollViewer is found, the drag-over
            // is ignored.
            GridViewScrollViewer scrollViewer = element == null ? null : element.FindChildByType<GridViewScrollViewer>();
            if ( scrollViewer != null ) {
                Point point = dragEventArgs.GetPosition( scrollViewer );
                DoNeededScrolling( scrollViewer, point );
            }
        }

        private static void DoNeededScrolling( GridViewScrollViewer scrollViewer, Point relative ) {
            // Top band, where Y must be strictly greater than 0 so a pointer above the viewer does
            // nothing. For example, Y = 10 scrolls up by 20 * (30 / 40) = 15, and Y = 39 by only
            // 0.5.
            if ( relative.Y > 0 && relative.Y < 40 ) {
                scrollViewer.ScrollToVerticalOffset( scrollViewer.VerticalOffset - ( 20 * ( ( 40 - relative.Y ) / 40 ) ) );
            }

            // Bottom band: with ActualHeight 300 and Y = 290, the distance to the edge is 10, so
            // the view scrolls down by 20 * (30 / 40) = 15.
            if ( relative.Y > scrollViewer.ActualHeight - 40 && relative.Y < scrollViewer.ActualHeight ) {
                scrollViewer.ScrollToVerticalOffset( scrollViewer.VerticalOffset + ( 20 * ( ( 40 - ( scrollViewer.ActualHeight - relative.Y ) ) / 40 ) ) );
            }

            // The horizontal checks run independently of the vertical ones, so a pointer in a
            // corner scrolls along both axes.
            if ( relative.X > 0 && relative.X < 40 ) {
                scrollViewer.ScrollToHorizontalOffset( scrollViewer.HorizontalOffset - ( 20 * ( ( 40 - relative.X ) / 40 ) ) );
            }

            if ( relative.X > scrollViewer.ActualWidth - 40 && relative.X < scrollViewer.ActualWidth ) {
                scrollViewer.ScrollToHorizontalOffset( scrollViewer.HorizontalOffset + ( 20 * ( ( 40 - ( scrollViewer.ActualWidth - relative.X ) ) / 40 ) ) );
            }
        }

        public static void SetDragDropAutoScroll( UIElement element, bool value ) {
            element.SetValue( DragDropAutoScrollProperty, value );
        }

        public static bool GetDragDropAutoScroll( UIElement element ) {
            return (bool)element.GetValue( DragDropAutoScrollProperty );
        }
    }
}
