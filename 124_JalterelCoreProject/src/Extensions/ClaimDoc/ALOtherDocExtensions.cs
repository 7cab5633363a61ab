/*
 * Copies the description and the incurred and normal amounts of one other-expense entry onto an
 * existing destination. No totals or nested objects are involved.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALOtherDoc helpers. </summary>
    public static class ALOtherDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALOtherDoc source, IALOtherDoc dest)
        {
            dest.OtherDesc = source.OtherDesc;
            dest.OtherIncurred = source.OtherIncurred;
            dest.OtherNormal = source.OtherNormal;
        }
    }
}
