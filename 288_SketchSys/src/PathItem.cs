/*
 * Holds one segment of a figure's path: a type tag plus either a point array or a position with
 * optional size and angles. Each constructor fills only its own subset, so the other fields keep
 * their defaults and Points stays null unless the array constructor is used.
 */
using System;

namespace Sketch.Sys
{
    [Serializable]
    public class PathItem
    {
        public PathItemType PathItemType;
        public double X, Y, Width, Height, StartAngle, SweepAngle;
        public bool Reversed;
        /// <summary>The end point of an arc item given by its start (X, Y) and end points.</summary>
        public PointD endPt;

        private PointD[] _points;
        /// <summary>
        /// Get the points
        /// </summary>
        public PointD[] Points
        {
            get { return _points; }
        }


        /// <summary>
        /// Keeps the caller's array reference, so later edits to that array show through Points.
        /// </summary>
        public PathItem(PathItemType type, PointD[] points)
        {
            this.PathItemType = type;
            _points = points;
        }

        public PathItem(PathItemType type, double x, double y)
        {
            this.PathItemType = type;
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// No constructor sets Reversed or endPt; callers assign them directly.
        /// </summary>
        public PathItem(PathItemType type, double x, double y, double width, double height, double startAngle, double sweepAngle)
        {
            this.PathItemType = type;
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
        }
    }
}
