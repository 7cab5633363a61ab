/*
 * Exception that carries the key of the estimate it concerns and an error code, defaulting to
 * None, alongside the usual message and inner exception.
 */
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class ProjectException : System.Exception
    {
        public ProjectException(EstimateKeyPlus estKey, ErrorCode errorCode = ErrorCode.None, string message = "", System.Exception innerException = null) : base(message, innerException)
        {
            EstKey = estKey;
            ErrorCode = errorCode;
        }

        public EstimateKeyPlus EstKey { get; private set;}
        public ErrorCode ErrorCode { get; private set;}
    }
}
