/*
 * Claim validity outcomes, with EMPTY first and COUNT last.
 */
namespace Jalterel.Core.Project
{
    public enum ClaimValidityEnum
    {
        EMPTY,
        PART_REPUDIATED,
        REFER,
        REPUDIATED,
        VALID,
        WITHDRAWN,
        /// <summary>
        /// COUNT is six, the number of members before it.
        /// </summary>
        COUNT
    }
}
