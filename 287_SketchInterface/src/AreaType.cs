/*
 * Pairs an integer id with a display name, copied by value.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public struct AreaType
    {
        public int Id;
        public string UiName;
    }
}
