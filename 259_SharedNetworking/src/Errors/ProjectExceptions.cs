/*
 * Defines exceptions for project status and save failures. ProjectStatusClosedException and
 * ProjectStatusBrokenException both derive from ProjectStatusException, so one catch of the base
 * type handles either case. ProjectSaveFailedException stands apart and derives straight from
 * Exception.
 */
using System;

namespace Shared.Networking.Errors
{
    public class ProjectStatusException : Exception
    {
        public ProjectStatusException(string message, Exception innerException = null) :
            base(message, innerException)
        {
        }
    }

    public class ProjectStatusClosedException : ProjectStatusException
    {
        public ProjectStatusClosedException(string message, Exception innerException = null) :
            base(message, innerException)
        {
        }
    }

    public class ProjectStatusBrokenException : ProjectStatusException
    {
        public ProjectStatusBrokenException(string message, Exception innerException = null) :
            base(message, innerException)
        {
        }
    }

    public class ProjectSaveFailedException : Exception
    {
        public ProjectSaveFailedException(string message, Exception innerException = null) :
            base(message, innerException)
        {
        }
    }
}
