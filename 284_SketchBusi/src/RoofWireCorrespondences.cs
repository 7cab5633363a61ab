/*
 * A list of roof wire correspondences with a lookup by image ID.
 */
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class RoofWireCorrespondences : List<RoofWireCorrespondence>
    {
        public RoofWireCorrespondences() { }

        public RoofWireCorrespondences(int capacity) : base(capacity) { }

        public RoofWireCorrespondences(IEnumerable<RoofWireCorrespondence> collection) : base(collection) { }

        /// <summary>
        /// Scans in list order and returns the first entry whose ImageID matches, so later
        /// duplicates are never reached; returns null when none matches.
        /// </summary>
        public RoofWireCorrespondence GetCorrespondenceByImageID(long imageID)
        {
            foreach (var w in this)
            {
                if (w.ImageID == imageID) return w;
            }
            return null;
        }
    }
}
