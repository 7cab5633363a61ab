/*
 * Copies a foundation document in place: the description is assigned, then the Other, Piers, Piles
 * and Walls parts are each filled by their own CopyTo into dest's existing sub-objects.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class FoundationDocExtensions
    {
        public static void CopyTo(this IFoundationDoc source, IFoundationDoc dest)
        {
            dest.Description = source.Description;
            source.Other.CopyTo(dest.Other);
            source.Piers.CopyTo(dest.Piers);
            source.Piles.CopyTo(dest.Piles);
            source.Walls.CopyTo(dest.Walls);
        }
    }
}
