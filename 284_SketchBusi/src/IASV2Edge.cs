/*
 * Exposes an edge's roof wire line type and its ID, both settable.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface IASV2Edge
    {
        RoofWireLineType LineType { get; set; }
        SktID ID { get; set; }
    }
}
