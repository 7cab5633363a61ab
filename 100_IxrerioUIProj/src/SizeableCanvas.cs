/*
 * Zooms and rotates a canvas by changing its Width and Height instead of applying transforms. The
 * canvas size at construction is kept as the minimum size, the scale stays between 1 and the
 * maximum zoom, and each new size is clamped between the minimum and the given maximum.
 * OutOfBounds reports whether the last resize hit the maximum height or width. Rotating by a
 * quarter turn swaps the minimum dimensions and the current size.
 */
using System;
using System.Windows.Controls;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;

namespace Ixrerio.UI.Proj
{
    public class SizeableCanvas : IZoomable
    {
        private Canvas _element;

        private double _angle;
        private double _maxWidth;
        private double _maxHeight;
        private double _minWidth;
        private double _minHeight;
        public double Scale { get; private set; }
        public bool OutOfBounds { get; private set; }

        #region Init
        /// <summary>
        /// The canvas must already have its Width and Height set, because they become the minimum
        /// size.
        /// </summary>
        public SizeableCanvas([NotNull]Canvas canvas, double maxHeight, double maxWidth, double maxZoom)
        {
            _element = canvas; ;
            _maxHeight = maxHeight;
            _maxWidth = maxWidth;
            _minWidth = canvas.Width;
            _minHeight = canvas.Height;
            MaxZoom = maxZoom;
            OutOfBounds = false;
            Scale = 1;
        }

        #endregion

        #region Zoom Methods

        private double MaxZoom { get; set; }

        /// <summary>
        /// The sum is rounded to two decimals, so steps of 0.1 from 1.0 give 1.1, 1.2 and so on
        /// without drift.
        /// </summary>
        public void ZoomIncremental(double zoom)
        {
            Zoom(Math.Round(this.Scale + zoom, 2));
        }

        /// <summary>
        /// Values outside 1 to MaxZoom are ignored and Scale is left unchanged. With a minimum of
        /// 200 by 100, a maximum of 500 by 300 and zoom 3, the size becomes 600 by 300, then width
        /// is clamped to 500 and OutOfBounds is true.
        /// </summary>
        public void Zoom(double newZoom)
        {
            if (SysMath.CompareDoubles(newZoom, MaxZoom) <= 0 && SysMath.CompareDoubles(newZoom, 1) >= 0)
            {
                this.Scale = newZoom;
                var height = _minHeight * Scale;
                var width = _minWidth * Scale;
                SetDimensions(height, width);
            }
        }

        private void SetDimensions(double newHeight, double newWidth)
        {
            // Reset on every call, so it only describes the latest resize.
            OutOfBounds = false;
            if (newHeight > _maxHeight)
            {
                newHeight = _maxHeight;
                OutOfBounds = true;
            }

            if (newHeight < _minHeight)
            {
                newHeight = _minHeight;
            }

            if (newWidth > _maxWidth)
            {
                OutOfBounds = true;
                newWidth = _maxWidth;
            }

            if (newWidth < _minWidth)
            {
                newWidth = _minWidth;
            }

            _element.Height = newHeight;
            _element.Width = newWidth;
        }


        #endregion

        /// <summary>
        /// Swaps only when leaving 0 for 90 or 270 in either direction, or when returning to 0 from
        /// any other angle; 90 to 180 swaps nothing. A 200 wide by 100 high canvas rotated by 90
        /// gets minimum height 200, minimum width 100 and a size of 100 wide by 200 high.
        /// </summary>
        public void Rotate(double angle)
        {
            if (SysMath.CompareDoubles(_angle, 0) == 0 && (SysMath.CompareDoubles(Math.Abs(angle), 90) == 0 || SysMath.CompareDoubles(Math.Abs(angle), 270) == 0) || SysMath.CompareDoubles(_angle, 0) != 0 && SysMath.CompareDoubles(angle, 0) == 0)
            {
                var tmpValue = _minHeight;

                // reset the mins
                _minHeight = _minWidth;
                _minWidth = tmpValue;

                // Width and Height are passed swapped into the height and width parameters, so the
                // current zoomed size turns with the canvas.
                SetDimensions(_element.Width, _element.Height);

                _angle = Math.Abs(angle);
            }
        }
    }
}
