/*
 * Wraps a single string code in an object; IsNullOrEmpty treats a null wrapper and a null or empty
 * code alike.
 */
namespace Sketch.Interface
{
    public class ResourceString
    {
        public readonly string Code;

        public ResourceString(string code)
        {
            Code = code;
        }

        public static bool IsNullOrEmpty(ResourceString resourceString)
        {
            return ((resourceString == null) || string.IsNullOrEmpty(resourceString.Code));
        }
    }
}
