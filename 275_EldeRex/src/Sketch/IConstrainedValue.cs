/*
 * Generic bounded value; Min and Max are read-only, so only SetConstraints changes them.
 */
namespace EldeRex.Sketch
{
    public interface IConstrainedValue<T>
    {
        void SetConstraints(T min, T max);
        T Value { get; set; }
        T Min { get; }
        T Max { get; }
    }
}
