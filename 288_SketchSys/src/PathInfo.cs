/*
 * Records drawing commands as PathItem entries grouped into Figure lists. Every Add method appends
 * to whichever figure is current, so the order of calls is the order of items within a figure.
 * StartFigure begins a new group, and Clear resets everything to a single empty figure.
 * ProjectToScreen is only stored here, as a flag set through the constructor or the property.
 */
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// PathInfo keeps a history of the objects to Draw.
    /// </summary>
    [Serializable]
    [System.Reflection.DefaultMember("Item")]
    public class PathInfo
    {
        /// <summary>
        /// Never empty: the constructor and Clear each leave one figure in it, and its last entry
        /// is always _currentFigure.
        /// </summary>
        List<Figure> _figures;
        Figure _currentFigure;

        /// <summary>
        /// Initializes a new instance of the PathInfo class.
        /// </summary>
        public PathInfo() : this(false) { }

        public PathInfo(bool project)
        {
            _figures = new List<Figure>(1);
            _currentFigure = new Figure();
            _figures.Add(_currentFigure);
            ProjectToScreen = project;
        }

        public void StartFigure()
        {
            // An empty current figure is reused, so repeated StartFigure calls never add empty
            // figures.
            if (_currentFigure.Count > 0)
            {
                _currentFigure = new Figure();
                _figures.Add(_currentFigure);
            }
        }

        public void AddLine(PointD[] points)
        {
            _currentFigure.Add(new PathItem(PathItemType.Line, points));
        }

        public void AddPolygon(PointD[] points)
        {
            _currentFigure.Add(new PathItem(PathItemType.Polygon, points));
        }

        public void AddLines(PointD[] points)
        {
            _currentFigure.Add(new PathItem(PathItemType.Lines, points));
        }

        public void AddBezier(PointD[] points)
        {
            _currentFigure.Add(new PathItem(PathItemType.Bezier, points));
        }

        public void AddEllipse(double x, double y, double width, double height, double angle)
        {
            _currentFigure.Add(new PathItem(PathItemType.Ellipse, x, y, width, height, angle, 0.0));
        }

        public void AddArc(in Arc arc, bool reversed)
        {
            double r = arc.Radius;
            if (reversed == false)
                AddArc(arc.Center.X, arc.Center.Y, r, r, arc.StartAngle, arc.SweepAngle);
            else
            {
                // The reversed arc starts at EndAngle and sweeps by the negated SweepAngle, e.g. a
                // sweep of 60 becomes -60.
                AddArc(arc.Center.X, arc.Center.Y, r, r, arc.EndAngle, -arc.SweepAngle);
                // Relies on the AddArc call just above having appended its item as the last one in
                // the current figure.
                _currentFigure[_currentFigure.Count - 1].Reversed = true; // last addition.
            }
        }

        public void AddArc(double x, double y, double width, double height, double startAngle, double sweepAngle)
        {
            _currentFigure.Add(new PathItem(PathItemType.Arc, x, y, width, height, startAngle, sweepAngle));
        }

        /// <summary>
        /// An arc from start to end on an ellipse of radii rx, ry, turning sweepAngle degrees (the
        /// WPF renderer's arc segment): X/Y hold the start, Width/Height the radii.
        /// </summary>
        public void AddArc(PointD start, PointD end, double rx, double ry, double sweepAngle)
        {
            // The start angle is passed as 0; the end point is carried separately in endPt.
            _currentFigure.Add(new PathItem(PathItemType.Arc, start.X, start.Y, rx, ry, 0, sweepAngle) { endPt = end });
        }

        public void AddMove(PointD startPt)
        {
            _currentFigure.Add(new PathItem(PathItemType.Move, startPt.X, startPt.Y));
        }

        public void Clear()
        {
            _figures.Clear();
            // Empties and re-adds the same figure object, so _currentFigure stays valid and the
            // list again holds exactly one empty figure.
            _currentFigure.Clear();
            _figures.Add(_currentFigure);
        }

        public List<Figure> Figures
        {
            // Returns the live list, so changes made by callers affect this path directly.
            get { return _figures; }
        }

        public bool ProjectToScreen { get; set; }
    }
}
