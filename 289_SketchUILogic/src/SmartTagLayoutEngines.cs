/*
 * Provides two anchor policies that a container uses when it adds a child, and both reject a null
 * reference or a null child. The preset policy leaves the child where it is and accepts it only if
 * its anchor is at or right of and below the reference anchor and its size is non-zero. The strip
 * policy moves the child's screen anchor along one axis after the reference's current extent and
 * centres a small child within a minimum cell.
 */
using System;

using Sketch.Sys;

namespace Sketch.UI.Logic
{
    internal class UsePresetAnchorsLayoutEngine : SmartTagContainerLayoutEngine
    {
        public bool SetAnchor(SmartTagComponent? reference, SmartTagComponent? component)
        {
            if (reference == null || component == null)
            {
                return false;
            }

            // A child with zero width or height is rejected, as is one whose anchor lies left of
            // or above the reference anchor.
            return component.ScreenAnchor.X >= reference.ScreenAnchor.X &&
                   component.ScreenAnchor.Y >= reference.ScreenAnchor.Y &&
                   (component.ScreenSize.X > 0) &&
                   (component.ScreenSize.Y > 0);
        }
    }

    internal class StripLayoutEngine : SmartTagContainerLayoutEngine
    {
        private readonly double _minDimension;
        private readonly double _gap;
        private readonly bool _orientationHorizontal;

        public StripLayoutEngine(int minDimension, int gap, bool orientationHorizontal)
        {
            // Negative minimum size and gap are clamped to 0.
            _minDimension = Math.Max(0, minDimension);
            _gap = Math.Max(0, gap);
            _orientationHorizontal = orientationHorizontal;
        }

        public bool SetAnchor(SmartTagComponent? reference, SmartTagComponent? component)
        {
            if (reference == null || component == null)
            {
                return false;
            }

            // The reference size is read before the child joins it. Worked case: horizontal strip,
            // reference 50 wide, minimum 20, gap 4 gives 54, and a child 10 wide adds
            // 0.5*(20-10)=5, so x is anchor.X+59. The first child gets offset 0 plus only the
            // centring.
            var xGap = (_orientationHorizontal && reference.ChildrenCount > 0) ? Math.Max(reference.ScreenSize.X, _minDimension) + _gap : 0;
            if (_minDimension > 0 && component.ScreenSize.X < _minDimension)
            {
                xGap += 0.5 * (_minDimension - component.ScreenSize.X);
            }

            // Same rule on Y for a vertical strip; the centring on the cross axis applies whatever
            // the orientation.
            var yGap = (!_orientationHorizontal && reference.ChildrenCount > 0) ? Math.Max(reference.ScreenSize.Y, _minDimension) + _gap : 0;
            if (_minDimension > 0 && component.ScreenSize.Y < _minDimension)
            {
                yGap += 0.5 * (_minDimension - component.ScreenSize.Y);
            }

            var x = reference.ScreenAnchor.X + xGap;
            var y = reference.ScreenAnchor.Y + yGap;
            // Z is taken from the reference, so the child stays on the same plane.
            var z = reference.ScreenAnchor.Z; // don't ignore the 3rd dimension

            component.ScreenAnchor = new PointD(x, y, z);
            return true;
        }
    }
}
