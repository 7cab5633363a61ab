/*
 * Immutable pair of an object definition name and a variable name, set only by the constructor.
 */
namespace Sketch.CoreInterface
{
    public struct AttachTo
    {
        public readonly string ObjDefName;
        public readonly string Variable;

        public AttachTo(string objDefName, string variable)
        {
            ObjDefName = objDefName;
            Variable = variable;
        }
    }
}
