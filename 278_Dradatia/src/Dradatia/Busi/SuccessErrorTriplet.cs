/*
 * Holds two immutable results: a success flag with an error message, and the same pair plus a
 * typed object. Their values are set only by the constructors.
 */
namespace Dradatia.Busi
{
    using System;

    public class SuccessErrorTuplet
    {
        public SuccessErrorTuplet(bool success, string error)
        {
            this.Success = success;
            this.Error = error;
        }

        public bool Success { get; private set; }

        public string Error { get; private set; }
    }

    public class SuccessErrorObjectTriplet<T>
    {
        /// <summary>
        /// The constructor accepts any combination, so callers must keep Success, Error and Object
        /// consistent themselves.
        /// </summary>
        public SuccessErrorObjectTriplet(bool success, string error, T obj)
        {
            this.Success = success;
            this.Error = error;
            this.Object = obj;
        }

        public bool Success { get; private set; }

        public string Error { get; private set; }

        public T Object { get; private set; }
    }
}
