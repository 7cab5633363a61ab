/*
 * Wraps a managed value in a Java.Lang.Object; Value is set only at construction.
 */
using Java.Lang;

namespace EldeRex.AndroidShared.Utilities
{
    public class JavaObject<T> : global::Java.Lang.Object
    {
        public JavaObject(T obj)
        {
            Value = obj;
        }

        public T Value { get; private set; }
    }
}
