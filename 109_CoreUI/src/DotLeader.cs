/*
 * A panel that draws a dotted line across its full arranged width, at its bottom edge, typically
 * to fill the space between two texts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Core.UI
{
    public class DotLeader: StackPanel
    {
        Size lastSize;

        public DotLeader()
        {
            SnapsToDevicePixels = true;
            Margin = new Thickness(5, 2, 5, 2);
        }

        /// <summary>
        /// Asks for the whole available width and a height of 2; it asks for nothing if less than 2
        /// is allowed or if the width is unbounded.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            var height = 2.0;
            if (height > constraint.Height)
                height = 0.0;
            var width = constraint.Width;
            if (double.IsInfinity(width) || double.IsNaN(width) || height < 1.0)
                width = 0.0;
            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // See if anything to do. 
            // Workaround: ArrangeOverrideInternal not being called when size has previously been set, but changes in content alignment.
            if (arrangeSize == lastSize)
                return arrangeSize;

            lastSize = arrangeSize;

            var y = arrangeSize.Height;
            if (arrangeSize.Width < 1.0 || y < 1.0)
            {
                // Resetting to zero means the next usable size always differs from lastSize and
                // triggers a rebuild.
                lastSize = new Size(0, 0);
                return lastSize;
            }

            var line = new System.Windows.Shapes.Line
            {
                X1 = Math.Truncate(arrangeSize.Width),
                X2 = 0,
                Y1 = y,
                Y2 = y,
                StrokeDashArray = new DoubleCollection {1, 5},
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            line.Measure(arrangeSize);
            line.Arrange(new Rect(0, 0, arrangeSize.Width, arrangeSize.Height));

            // The old line is discarded, so the panel only ever holds one child.
            Children.Clear();
            Children.Add(line);

            return arrangeSize;
        }

    }
}
