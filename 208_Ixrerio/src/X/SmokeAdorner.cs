/*
 * Draws a transparent rectangle over the adorner's desired size, giving the adorner a hit-testable
 * surface that adds no visible color.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace X
{
    public class SmokeAdorner : Adorner
    {
        public SmokeAdorner(UIElement adornedElement) : base(adornedElement)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var solidColorBrush = new SolidColorBrush { Color = Colors.Transparent };
            var renderRectangle = new Rect(new Point(0.0, 0.0), this.DesiredSize);

            drawingContext.DrawRectangle(solidColorBrush, null, renderRectangle);

            base.OnRender(drawingContext);
        }
    }
}
