namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Error fields shared by all responses; an empty ErrorMessage alone does not prove success.
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// Holds the ErrorText from PIP_CheckInstanceLicense.  If set and IsSuccess is false, then the operation failed so far.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Holds the specific error code.  
        /// </summary>
        public ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Holds any variable portions of the error code
        /// </summary>
        public object[] ErrorParams { get; set; }
    }

    /// <summary>
    /// Same error fields with a typed payload; T is limited to reference types, so Content can be
    /// null.
    /// </summary>
    public class BaseResponse<T> : BaseResponse where T : class
    {
        public T Content { get; set; }
    }
}
