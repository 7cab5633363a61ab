/*
 * ProjectStatusException subclass that only forwards message and inner exception, so callers can
 * catch it separately.
 */
using System;

namespace Shared.Networking.Errors
{
    public class ProjectStatusProjectNotFoundException : ProjectStatusException
    {
        public ProjectStatusProjectNotFoundException(string message, Exception innerException = null) : base(message, innerException) { }
    }
}
