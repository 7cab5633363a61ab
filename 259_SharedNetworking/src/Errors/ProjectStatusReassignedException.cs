/*
 * ProjectStatusException subclass adding no members; callers can catch it apart from other status
 * failures.
 */
using System;

namespace Shared.Networking.Errors
{
    public class ProjectStatusReassignedException : ProjectStatusException
    {
        public ProjectStatusReassignedException(string message, Exception innerException = null) : base(message, innerException) { }
    }
}
