/*
 * WPF shape drawing a line from tail to tip with an open arrowhead. Setting either point to a new
 * value rebuilds the cached geometry through ArrowExtensions.GetGeometry and invalidates the
 * visual. A stroke thickness change only clears the cache, so DefiningGeometry rebuilds it on
 * demand. The points are internal fields so ArrowExtensions.MoveArrow can shift both before a
 * single rebuild.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;



namespace Ixrerio.UI.Global.Shapes
{
    public class Arrow: Shape
    {
        #region private variables

        internal Point _tip;
        internal Point _tail;
        Geometry _cachedGeometry;

        #endregion

        #region public properties

        public Point ArrowTipPoint
        {
            set
            {
                // An equal value is ignored, so a redundant set skips the rebuild and redraw.
                if (value != _tip)
                {
                    _tip = value;
                    UpdateGeometry();
                }
            }
            get
            {
                return _tip;
            }
        }

        public Point ArrowTailPoint
        {
            set
            {
                if (value != _tail)
                {
                    _tail = value;
                    UpdateGeometry();
                }
            }
            get
            {
                return _tail;
            }
        }

        #endregion

        #region internal methods

        internal void UpdateGeometry()
        {
            this._cachedGeometry = ArrowExtensions.GetGeometry(this);

            InvalidateVisual();
        }

        #endregion

        #region overridden methods

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            //The arrowhead depends on the stroke thickness, so rebuild it on the next draw
            if (e.Property == StrokeThicknessProperty)
            {
                _cachedGeometry = null;
            }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                //Do not attempt to draw the geometry if the points are the same
                if (ArrowTipPoint == ArrowTailPoint)
                {
                    // Coincident tip and tail draw nothing: an empty geometry is returned without
                    // building or touching the cache.
                    return new PathGeometry();
                }

                //Create the geometry from the points
                if (_cachedGeometry == null)
                {
                    _cachedGeometry = ArrowExtensions.GetGeometry(this);
                }

                return _cachedGeometry;
            }
        }

        #endregion
    }
}
