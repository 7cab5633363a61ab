/*
 * Only asks whether the implementer is of a given type ID.
 */
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface ICanHostShape
    {
        bool IsA(TypeID typeId);
    }
}
