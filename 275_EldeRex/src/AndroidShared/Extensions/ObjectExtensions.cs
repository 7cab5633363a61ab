/*
 * Wraps any .NET value in a Java.Lang.Object so it can pass through Java-typed APIs, and unwraps
 * it again. ToJavaObject puts the value in a JavaHolder. ToNetObject casts the held instance back
 * and disposes the wrapper in a finally block, even when the cast throws.
 */
using Java.Lang;

namespace EldeRex.AndroidShared.Extensions
{
    public static class ObjectExtensions
    {
        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
            {
                return default;
            }

            if (!(value is JavaHolder))
            {
                throw new System.InvalidOperationException(
                    "Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted."
                );
            }

            try
            {
                return (TObject)((JavaHolder)value).Instance;
            }
            finally
            {
                value.Dispose();
            }
        }

        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // A null reference becomes null, but a value type's default, such as 0, is still
            // wrapped.
            if (Equals(value, default(TObject)) && !typeof(TObject).IsValueType)
            {
                return null;
            }

            return new JavaHolder(value);
        }
    }

    public class JavaHolder : Java.Lang.Object
    {
        public readonly object Instance;

        public JavaHolder(object instance)
        {
            Instance = instance;
        }
    }
}
