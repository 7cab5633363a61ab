namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// This class may be used to pass a value out of a method.
    /// </summary>
    public class Out<T>
    {
        /// <summary>
        /// Holds the value a method hands back to its caller.
        /// </summary>
        public T Value
        {
            get;
            set;
        }
    }
}
