/*
 * Names three primitive classes, Face, GableHip and MultiFace, valued zero to two by declaration
 * order.
 */
using Sketch.Busi;

namespace Sketch.Busi
{
    public enum PrimClassEnum
    {
        Face,
        GableHip,
        MultiFace,
    }
}
