namespace Xss.Busi
{
    /// <summary>
    /// A success/error tuplet with no object/payload.
    /// </summary>
    public class SuccessErrorTuplet
    {
        public bool Success { get; private set; }
        public string Error { get; private set; }

        /// <summary>
        /// Neither argument is checked, so a success with an error message is possible.
        /// </summary>
        public SuccessErrorTuplet(bool success, string error)
        {
            Success = success;
            Error = error;
        }
    }

    /// <summary>
    /// A success/error triplet containing the object/payload along with
    /// success indicator, and error message.
    /// </summary>
    public class SuccessErrorObjectTriplet<T>
    {
        public bool Success { get; private set; }

        public string Error { get; private set; }

        public T Object { get; private set; }

        /// <summary>
        /// Object may be default(T) on failure.
        /// </summary>
        public SuccessErrorObjectTriplet(bool success, string error, T obj)
        {
            Success = success;
            Error = error;
            Object = obj;
        }
    }
}
