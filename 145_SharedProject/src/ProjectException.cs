/*
 * Exception that carries the affected project's GUID, name and an ErrorCode alongside the message
 * and inner exception; all three are set once by the constructor and are read-only afterwards.
 */
using System;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project
{
 
    public class ProjectException : Exception
    {
        public ProjectException(string projectGUID, string name = null, ErrorCode errorCode = ErrorCode.None, string message = "", Exception innerException = null) : base(message, innerException)
        {
            ProjectGUID = projectGUID;
            ProjectName = name;
            ErrorCode = errorCode;
        }


        public string ProjectGUID { get; private set; }
        public string ProjectName { get; private set; }
        public ErrorCode ErrorCode { get; private set; }
    }
}
