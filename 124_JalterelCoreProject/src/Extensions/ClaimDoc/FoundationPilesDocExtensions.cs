/*
 * Copies the pile part of a foundation document field by field: the concrete, steel and wood
 * values, and Other together with its OtherDesc text.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class FoundationPilesDocExtensions
    {
        public static void CopyTo(this IFoundationPilesDoc source, IFoundationPilesDoc dest)
        {
            dest.Concrete = source.Concrete;
            dest.Steel = source.Steel;
            dest.Wood = source.Wood;
            dest.Other = source.Other;
            dest.OtherDesc = source.OtherDesc;
        }
    }
}
