/*
 * Pairs an array of points with a DrawingElement in plain get/set storage, with no checks or logic
 * of its own.
 */
using Ixrerio.Busi.ProjMan;
using System.Windows;
using Core.Sys;

namespace Ixrerio.UI.ProjMan
{
    public class ClickableArea
    {
        /// <summary>
        /// Both fields stay null until assigned, and the getters hand back the stored references as
        /// they are, so callers share the same array.
        /// </summary>
        private Point[] _points;
        DrawingElement _drawingElement;

        public Point[] Points
        {
            [NotNull]
            get
            {
                return _points;
            }

            [NotNull]
            set
            {
                _points = value;
            }
        }
        public DrawingElement DrawingElement
        {
            [NotNull]
            get
            {
                return _drawingElement;
            }

            [NotNull]
            set
            {
                _drawingElement = value;
            }
        }

    }

}
