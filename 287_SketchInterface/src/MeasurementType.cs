/*
 * Kinds of measurement; Unknown is 0, the default of an unset value.
 */
namespace Sketch.Interface
{
    public enum MeasurementType
    {
        Unknown,
        Roof,
        Property,
        Interior,
    }
}
