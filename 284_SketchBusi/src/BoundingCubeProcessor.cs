using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Both constructors start the bounds at Empty, and GetBounds hands back _bc as it stands.
    /// </summary>
    public class BoundingCubeProcessor
    {
        private SktIDs _ids;
        private DisplayParams _dp;
        private BoundingCube _bc;

        public BoundingCubeProcessor(SktIDs ids, DisplayParams dp = null)
        {
            _ids = ids;
            _dp = dp;
            _bc = BoundingCube.Empty;
        }

        public BoundingCubeProcessor(SktID objID, DisplayParams dp)
        {
            _ids = new SktIDs();
            _ids.Add(objID);
            _dp = dp;
            _bc = BoundingCube.Empty;
        }

        public BoundingCube GetBounds()
        {
            return _bc;
        }
    }
}
