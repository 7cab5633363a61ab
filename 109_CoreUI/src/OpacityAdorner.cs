/*
 * Paints a single translucent rectangle over an adorned element to dim it, black at half opacity
 * unless given otherwise.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Core.UI
{
    public class OpacityAdorner : Adorner
    {
        private readonly double _opacity;
        private readonly Color _color;

        public OpacityAdorner(UIElement adornedElement, Color color, double opacity = 0.5)
            : base(adornedElement)
        {
            this._color = color;
            this._opacity = opacity;
        }

        public OpacityAdorner(UIElement adornedElement, double opacity = 0.5)
            : this(adornedElement, Colors.Black, opacity)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var semiTransparentBrush = new SolidColorBrush();
            semiTransparentBrush.Color = _color;
            semiTransparentBrush.Opacity = _opacity;
            // The rectangle starts at the origin and spans DesiredSize, so it covers the adorner's
            // measured area; opacity is applied through the brush, not the element.
            drawingContext.DrawRectangle(semiTransparentBrush, null, new Rect(DesiredSize));
            base.OnRender(drawingContext);
        }
    }
}
