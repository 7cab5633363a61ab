/*
 * Puts five square handles on a framework element that sits on a canvas: one at the middle of each
 * edge to resize it and one at its centre to move it. Each drag reads the element's
 * Canvas.Left/Top and actual size. It then clamps the change so the element stays inside the
 * canvas bounds given to the constructor, and writes back Width/Height and the Canvas position.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;

namespace Ixrerio.UI.Global
{
    internal class FrameworkManipulationAdorner : System.Windows.Documents.Adorner
    {
        const int THUMBWIDTH = 8;
        const int THUMBHEIGHT = 8;
        /// <summary>
        /// Smallest gap, in layout units, kept between opposite edges while resizing.
        /// </summary>
        const int ENCROACHMENT = 2 ;
        /// <summary>
        /// Canvas bounds used to clamp every move and resize; they are fixed at construction.
        /// </summary>
        double _canvasWidth;
        double _canvasHeight;

        VisualCollection visualCollection;
        FrameworkElement _element;
        Thumb _leftThumb;
        Thumb _rightThumb;
        Thumb _topThumb;
        Thumb _bottomThumb;
        Thumb _moveThumb;

        public FrameworkManipulationAdorner(FrameworkElement element, double canvasWidth , double canvasHeight )
            : base(element)
        {
            visualCollection = new VisualCollection(this);
            _canvasHeight = canvasHeight;
            _canvasWidth = canvasWidth;
            _element = element;
            // The sizing thumbs go into the collection first, so the move thumb, added last,
            // renders above them where they overlap.
            BuildSizingThumbs();
            BuildMovingThumb();
        }

        void BuildMovingThumb()
        {
            _moveThumb = BuildCommonThumb();
            _moveThumb.Cursor = Cursors.SizeAll;
            _moveThumb.DragDelta += new DragDeltaEventHandler(OnMoveThumbChange);
            visualCollection.Add(_moveThumb);
        }

        void BuildSizingThumbs()
        {
            _leftThumb = BuildCommonThumb();
            _leftThumb.Cursor = Cursors.SizeWE;
            _leftThumb.DragDelta += new DragDeltaEventHandler(OnLeftThumbChange);

            _rightThumb = BuildCommonThumb();
            _rightThumb.Cursor = Cursors.SizeWE;
            _rightThumb.DragDelta += new DragDeltaEventHandler(OnRightThumbChange);

            _topThumb = BuildCommonThumb();
            _topThumb.Cursor = Cursors.SizeNS;
            _topThumb.DragDelta += new DragDeltaEventHandler(OnTopThumbChange);

            _bottomThumb = BuildCommonThumb();
            _bottomThumb.Cursor = Cursors.SizeNS;
            _bottomThumb.DragDelta += new DragDeltaEventHandler(OnBottomThumbChange);

            visualCollection.Add(_leftThumb);
            visualCollection.Add(_rightThumb);
            visualCollection.Add(_topThumb);
            visualCollection.Add(_bottomThumb);
        }

        void OnMoveThumbChange(object sender, DragDeltaEventArgs e)
        {
            double verticalChange = e.VerticalChange;
            double horizontalChange = e.HorizontalChange;
            
            // Canvas.Left and Canvas.Top must be set on the element, because the arithmetic below
            // uses them directly.
            double left = Canvas.GetLeft(_element);
            double right = left + _element.ActualWidth;
            double top = Canvas.GetTop(_element);
            double bottom = top + _element.ActualHeight;

            // Shrinks a rightward change so the element stops at the canvas edge. For example,
            // left 90, width 20, canvas width 120 and a drag of +15 give right 110; 125 > 120, so
            // the change becomes 10.
            if (horizontalChange > 0)
            {
                horizontalChange = ((horizontalChange + right) > _canvasWidth) ? (_canvasWidth - right) : horizontalChange;
            }
            else
            {
                // Leftward: with left 5, a drag of -8 would go negative, so the change becomes -5
                // and the element lands at 0.
                horizontalChange = ((left + horizontalChange < 0) ? (-1 * left) : horizontalChange);
            }

            if (verticalChange > 0)
            {
                verticalChange = ((verticalChange + bottom) > _canvasHeight) ? (_canvasHeight - bottom) : verticalChange;
            }
            else
            {
                verticalChange = ((top + verticalChange < 0 ) ? ( -1* top) : verticalChange);
            }

            Canvas.SetTop(_element, top + verticalChange);
            Canvas.SetLeft(_element, left + horizontalChange);
            
        }

        void OnTopThumbChange(object sender, DragDeltaEventArgs e)
        {
            // The bottom edge stays fixed and only the top moves, so the height absorbs the
            // change.
            double height = _element.ActualHeight;

            double upper = Canvas.GetTop(_element);
            double lower = upper+height ;
            
            double newTop = LowerBoundChange(upper, lower, _canvasHeight, e.VerticalChange);

            // Height is set explicitly because ActualHeight only catches up after the next layout
            // pass.
            _element.Height = lower - newTop ;
            Canvas.SetTop(_element, newTop );
        }

        void OnBottomThumbChange(object sender, DragDeltaEventArgs e)
        {
            double height = _element.ActualHeight;

            double upper = Canvas.GetTop(_element);
            double lower = upper + height;

            // The top stays fixed, and the height becomes the new bottom, clamped by
            // UpperBoundChange, minus the top.
            _element.Height = UpperBoundChange(upper, lower, _canvasHeight, e.VerticalChange) - upper;

        }

        void OnLeftThumbChange(object sender, DragDeltaEventArgs e)
        {
            double width = _element.ActualWidth;

            double left = Canvas.GetLeft(_element);
            double right = left + width;

            double newLeft = LowerBoundChange(left, right, _canvasWidth, e.HorizontalChange);

            _element.Width = right - newLeft;
            Canvas.SetLeft(_element, newLeft);
        }

        void OnRightThumbChange(object sender, DragDeltaEventArgs e)
        {
            double width = _element.ActualWidth;

            double left = Canvas.GetLeft(_element);
            double right = left + width;

            // For example, left 10, right 60, canvas width 100 and a drag of +70 give 130, which
            // is clamped to 100, so the width becomes 90.
            _element.Width = UpperBoundChange(left, right, _canvasWidth, e.HorizontalChange) - left;
        }

        /// <summary>
        /// Moves a low edge by delta and keeps it at least ENCROACHMENT below the high edge, then
        /// clamps it to 0..maxUpper. For example, top 50, bottom 100 and a drag of +60 give 110,
        /// which is pulled back to 98, so the height becomes 2.
        /// </summary>
        static double LowerBoundChange(double lower, double upper, double maxUpper , double delta)
        {
            double newLower = lower + delta;
            if(upper-newLower<ENCROACHMENT)
            {
                newLower = upper - ENCROACHMENT;
            }

            newLower = (0>newLower)? 0 : (newLower > maxUpper ? maxUpper : newLower);
            return newLower;

        }

        /// <summary>
        /// Mirror of LowerBoundChange for a high edge: it is kept at least ENCROACHMENT above the
        /// low edge, then clamped to 0..maxUpper so it never passes the canvas size.
        /// </summary>
        static double UpperBoundChange(double lower, double upper, double maxUpper, double delta)
        {

            double newUpper = upper+ delta;
            if(newUpper-lower < ENCROACHMENT)
            {
                newUpper = lower + ENCROACHMENT ;
            }

            newUpper = (0 > newUpper) ? 0 : (newUpper > maxUpper ? maxUpper : newUpper);
            return newUpper;
        }

        private static Thumb BuildCommonThumb()
        {
            Thumb thumb = new Thumb()
            {
                Width = THUMBWIDTH,
                Height = THUMBHEIGHT,
                Background = Brushes.YellowGreen
            };
            return thumb;
        }
    
    
        /// <summary>
        /// Exposing the collection lets WPF measure, render and hit-test the thumbs as this
        /// adorner's children.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return visualCollection.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visualCollection[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Adorner coordinates match the element's, so the element's own top-left corner is the
            // origin.
            double xLeft, xRight, yTop, yBottom; 
            double width = _element.ActualWidth;
            double height = _element.ActualHeight;
            xLeft = 0;
            xRight = xLeft + width;
            yTop = 0;
            yBottom = yTop + height;

            double calcX = xLeft + width / 2;
            double calcY = yTop + height / 2;

            // Each rect is centred on its anchor, and THUMBWIDTH / 2 is integer division giving 4.
            // For example, width 100 and height 40 put the left thumb at (-4, 16) and the move
            // thumb at (46, 16).
            _leftThumb.Arrange(new Rect(xLeft - THUMBWIDTH / 2, calcY - THUMBHEIGHT / 2, THUMBWIDTH, THUMBHEIGHT));
            _rightThumb.Arrange(new Rect(xRight - THUMBWIDTH / 2, calcY - THUMBHEIGHT / 2, THUMBWIDTH, THUMBHEIGHT));
            _topThumb.Arrange(new Rect(calcX - THUMBWIDTH / 2, yTop - THUMBHEIGHT / 2, THUMBWIDTH, THUMBHEIGHT));
            _bottomThumb.Arrange(new Rect(calcX - THUMBWIDTH / 2, yBottom - THUMBHEIGHT / 2, THUMBWIDTH, THUMBHEIGHT));
            _moveThumb.Arrange(new Rect(calcX - THUMBWIDTH / 2, calcY - THUMBHEIGHT / 2, THUMBWIDTH, THUMBHEIGHT));

            return finalSize;
        }
    }
}
