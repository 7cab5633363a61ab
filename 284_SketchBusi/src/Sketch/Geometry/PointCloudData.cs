/*
 * Plain mutable containers for point cloud input: a list of points and a list of named palettes,
 * each holding its own list of colors. They have no behaviour, so callers must keep the lists
 * consistent themselves.
 */
namespace Sketch.Geometry
{
    internal class Palette
    {
        public readonly string name;
        public List<int> color = new List<int>();

        public Palette(string name)
        {
            this.name = name;
        }
    }

    internal class PointCloudData
    {
        public List<PointD> points = new List<PointD>();
        public List<Palette> palettes = new List<Palette>();
    }
}
