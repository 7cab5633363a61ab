namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// This class may be used to pass a reference to an object that cannot otherwise be
    /// passed as a reference.
    /// </summary>
    public class Ref<T>
    {
        /// <summary>
        /// Lets a value be shared and reassigned by reference where ref parameters are not allowed.
        /// </summary>
        public Ref(T value)
        {
            this.Value = value;
        }

        public T Value
        {
            get;
            set;
        }
    }

    public static class Ref
    {
        /// <summary>
        /// Allows the type argument to be inferred from the value.
        /// </summary>
        public static Ref<T> Create<T>(T value)
        {
            return new Ref<T>(value);
        }
    }
}
