/*
 * Point cloud geometry whose points live in a GeomD, with the bounding cube computed once at
 * construction. Named palettes give per-point colors, and their names are the rendering modes.
 * When no palette exists, only the default mode is offered. GetView selects a palette by name or
 * falls back to uniform grey.
 */
using Sketch.Data.Res;

namespace Sketch.Geometry
{
    /// <summary>
    /// Represents a point cloud external geometry.
    /// </summary>
    public class PointCloud : IExternalGeometry
    {
        public static readonly string RENDERING_MODE_DEFAULT = RS.RENDER_MODE_DEFAULT;
        private readonly string _uniqueID;
        private readonly GeomD _points;
        private readonly BoundingCube _boundingCube;
        /// <summary>
        /// Palette name to color list, with one color per point, as AddPalette requires.
        /// </summary>
        private readonly Dictionary<string, List<int>> _pointColors;

        public int NumPoints => _points.Count;
        public int NumLines => 0;
        public int NumFaces => 0;

        public IList<PointD> Points => _points.GetPoints_ReadOnly();
        public string UniqueID => _uniqueID;
        public BoundingCube BoundingCube => _boundingCube;

        /// <summary>
        /// Made by PointCloudImporter from the points it read; as for ObjFile, the file name is the
        /// unique ID. The bounding cube spans the points; there are no palettes yet.
        /// </summary>
        internal PointCloud(int numPoints, string uniqueID, List<PointD> points)
        {
            _uniqueID = uniqueID;
            _points = new GeomD(numPoints);
            _points.AddPoints(points);
            // Computed once, since points are not added after construction.
            _boundingCube = _points.GetBoundingCube();
            _pointColors = new Dictionary<string, List<int>>();
        }

        internal void AddPalette(string paletteName, List<int> colors)
        {
            // Duplicate names and lists whose length differs from the point count are dropped
            // without notice. For example, 999 colors for 1000 points are ignored.
            if (!_pointColors.ContainsKey(paletteName) && colors.Count == _points.Count)
            {
                _pointColors.Add(paletteName, colors);
            }
        }

        public string[] RenderingModes()
        {
            string[] renderingModes;

            // Once any palette exists, the default mode is no longer listed, and modes follow the
            // dictionary's key order.
            if (_pointColors.Count > 0)
            {
                var allKeys = _pointColors.Keys;
                renderingModes = new string[allKeys.Count];
                allKeys.CopyTo(renderingModes, 0);
            }
            else
            {
                renderingModes = new string[] { RENDERING_MODE_DEFAULT };
            }

            return renderingModes;
        }

        public IExternalGeometryView GetView(string renderingMode)
        {
            List<int> colors;
            // Any unknown name, including the default mode, falls back to a new all-grey list of
            // 0xcccccc for each point.
            if (_pointColors.ContainsKey(renderingMode))
            {
                colors = _pointColors[renderingMode];
            }
            else
            {
                colors = new List<int>();
                for (int i = 0; i	 < _points.Count; i++)
    {
                    colors.Add(0xcccccc);
                }
            }
            
            // The view shares _points and has no lines or faces.
            ExternalGeometryView view = new ExternalGeometryView(_points, colors, null, null, _boundingCube);
            return view;
        }
    }
}
