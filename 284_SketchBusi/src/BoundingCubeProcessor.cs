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

        /// <summary>
        /// Grows the bounds by the bounding cube of each listed object found in the document
        /// (measured with the processor's display parameters); IDs not found are skipped.
        /// </summary>
        public ResultCodes Process(Document doc)
        {
            foreach (SktID id in _ids)
            {
                Base obj = doc.GetByID<Base>(id);
                if (obj != null)
                    _bc = _bc + obj.GetBoundingCube(_dp);
            }
            return ResultCodes.RC_OK;
        }

        public BoundingCube GetBounds()
        {
            return _bc;
        }
    }
}
