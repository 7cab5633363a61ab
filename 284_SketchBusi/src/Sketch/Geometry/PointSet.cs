/*
 * A renderable set of points with a parallel list of colors, copied in on construction and on
 * every Update.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Geometry
{
    public class PointSet : RenderableGeometry
    {
        private PointD[] _points;
        private List<int> _palette;

        public PointD[] Points
        {
            get
            {
                return _points;
            }
        }

        public List<int> Palette
        {
            get
            {
                return _palette;
            }
        }

        public PointSet(IList<PointD> points, IList<int> palette, SktID sktId, string name) : base(sktId, name)
        {
            Update(points, palette);
        }

        /// <summary>
        /// Both inputs are copied, so later changes to the caller's lists do not reach the set, and
        /// the geometry is flagged for rebuild.
        /// </summary>
        public void Update(IList<PointD> points, IList<int> palette)
        {
            _points = points.ToArray();
            _palette = palette.ToList();
            InvalidateGeometry();
        }

        public void Clear()
        {
            _points = new PointD[0];
        }
    }
}
