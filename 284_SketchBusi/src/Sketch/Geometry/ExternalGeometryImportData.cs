/*
 * Pairs imported geometry with the auxiliary files it used, keyed by name. A null dependency map
 * becomes an empty one, so Dependencies is never null.
 */
namespace Sketch.Geometry
{
    /// <summary>
    /// Gathers information imported from an external geometry.
    /// </summary>
    public class ExternalGeometryImportData
    {
        private readonly IExternalGeometry _geometry;
        private readonly Dictionary<string, byte[]> _dependencies;

        public ExternalGeometryImportData(IExternalGeometry geometry, Dictionary<string, byte[]> dependencies = null)
        {
            _geometry = geometry;
            _dependencies = dependencies ?? new Dictionary<string, byte[]>();
        }

        public IExternalGeometry Geometry => _geometry;
        public Dictionary<string, byte[]> Dependencies => _dependencies;
    }
}
