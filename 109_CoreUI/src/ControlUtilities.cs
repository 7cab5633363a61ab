using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace Core.UI
{
    public static class ControlUtilities
    {
        /// <summary>
        /// Returns the location of a FrameworkElement in screen coordinates.
        /// </summary>
        public static Rect GetScreenBounds(this FrameworkElement element)
        {
            return new Rect(element.PointToScreen(new Point()),
                            element.PointToScreen(new Point(element.ActualWidth, element.ActualHeight)));
        }

        /// <summary>
        /// Returns the location of a TextRange in screen coordinates.
        /// </summary>
        public static Rect GetScreenBounds(this TextRange range, FrameworkElement containerElement)
        {
            // Rect in the container's coordinates. It is converted through the two corners, which
            // assumes the mapping has no rotation.
            var r = GetDimentions(range);
            return new Rect(containerElement.PointToScreen(r.TopLeft),
                            containerElement.PointToScreen(r.BottomRight));
        }

        /// <summary>
        /// Union of every insertion position from Start up to End, without End. An empty range
        /// gives only the caret rect at Start.
        /// </summary>
        public static Rect GetDimentions(this TextRange range)
        {
            // Get the bounds of the first character of the selection so we can add to it.
            var bounds = range.Start.GetCharacterRect(LogicalDirection.Forward);

            // Loop from the start of the text range to the end.
            for (var pointer = range.Start.GetNextInsertionPosition(LogicalDirection.Forward);
                pointer != null && pointer.CompareTo(range.End) < 0;
                pointer = pointer.GetNextInsertionPosition(LogicalDirection.Forward))
            {
                bounds.Union(pointer.GetCharacterRect(LogicalDirection.Forward));
            }
            return bounds;
        }

        /// <summary>
        /// Scrolls a TextBox enough for a range of text to be visible.  Acts like ScrollIntoView
        /// in that it will make minimal scrolls rather than trying to "center" the range.
        /// </summary>
        public static void ScrollIntoView(this TextBoxBase box, TextRange range)
        {
            

            var boxBounds = box.GetScreenBounds();
            var r = range.GetScreenBounds(box);
            if (r.Top < boxBounds.Top)
            {
                // Negative value, plus 5 pixels of margin, so the line ends up just below the top
                // edge.
                double scrollY = r.Top - boxBounds.Top - 5;
                // Go up
                box.ScrollToVerticalOffset(box.VerticalOffset + scrollY);
            }
            else
                if (r.Bottom > boxBounds.Bottom)
                {
                    // Positive value, plus 5 pixels of margin above the bottom edge.
                    double scrollY = r.Bottom - boxBounds.Bottom + 5;
                    // Go down
                    box.ScrollToVerticalOffset(box.VerticalOffset + scrollY);
                }
        }



        /// <summary>
        /// Given a list of elements, move them all to make them aligned on the left with the deepest element (pushRight=true), or
        /// the shallowest element pushLeft=false
        /// </summary>
        public static void MakeCommonLeftAlignment(IEnumerable<FrameworkElement> childElements, Visual commonAncestor)
        {
            MakeCommonLeftAlignment(childElements, commonAncestor, true);
        }
        

        // The call is split into two pieces, so the side can optionally be controlled, for reuse
        public static void MakeCommonLeftAlignment(IEnumerable<FrameworkElement> childElements, Visual commonAncestor, bool pushRight)
        {
            // Get the location of all elements in common coordinates.  Also track the deepest, and shallowest x values
            double deepestX = Double.NaN;
            double shallowestX = Double.NaN;
            Dictionary<FrameworkElement, double> offsets = new Dictionary<FrameworkElement, double>();
            foreach (FrameworkElement element in childElements)
            {
                // If any element is not under the ancestor, nothing moves, not even elements
                // checked earlier; call again after layout.
                if (element.IsDescendantOf(commonAncestor))
                {
                    GeneralTransform tf = element.TransformToAncestor(commonAncestor);
                    double x = tf.Transform(new Point(0, 0)).X;
                    offsets.Add(element, x);
                    if (Double.IsNaN(deepestX) || x > deepestX)
                        deepestX = x;
                    if (Double.IsNaN(shallowestX) || x < shallowestX)
                        shallowestX = x;
                }
                else
                {
                    // One of the elements isn't in the tree at the moment.  Lets try again when layout is more complete.
                    return;
                }
            }

            foreach (FrameworkElement element in offsets.Keys)
            {
                // PUSH RIGHT - Change the side that things get pushed to
                double o = pushRight ? deepestX - offsets[element] : shallowestX - offsets[element];
                Thickness t = element.Margin;
                // Update it's margins to correspond to the largest X offset
                element.Margin = new Thickness(t.Left + o, t.Top, t.Right, t.Bottom);
            }
        }
    }
}
