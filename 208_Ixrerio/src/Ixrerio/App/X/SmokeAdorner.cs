/*
 * Adorner that draws one transparent rectangle the size of its DesiredSize, starting at the
 * origin, over the element it adorns; the window adds it to the layer of its dimming border.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Colors = System.Windows.Media.Colors;

namespace Ixrerio.App.X
{
    public class SmokeAdorner : Adorner
    {
        public SmokeAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = Colors.Transparent;

            drawingContext.DrawRectangle(brush, null, new Rect(new System.Windows.Point(0, 0), this.DesiredSize));

            base.OnRender(drawingContext);
        }
    }
}
