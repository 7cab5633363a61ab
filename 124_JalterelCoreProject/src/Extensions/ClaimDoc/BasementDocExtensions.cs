/*
 * Copies the Elevated, Enclosure, Floodproofed and Type basement properties onto an existing
 * destination. Nothing is derived.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBasementDoc helpers. </summary>
    public static class BasementDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBasementDoc source, IBasementDoc dest)
        {
            dest.Elevated = source.Elevated;
            dest.Enclosure = source.Enclosure;
            dest.Floodproofed = source.Floodproofed;
            dest.Type = source.Type;
        }
    }
}
