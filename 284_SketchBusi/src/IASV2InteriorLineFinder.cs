/*
 * Declares a Reset that takes a roof wire frame, and a query returning edges.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
    public interface IASV2InteriorLineFinder
    {
        void Reset(RoofWireFrame rwf);
        List<IASV2Edge> GetFixedEdges();
    }
}
