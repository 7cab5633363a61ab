/*
 * Copies the three values of the "other" foundation part (concrete slab, other, wood posts) from
 * source to dest by direct assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class FoundationOtherDocExtensions
    {
        public static void CopyTo(this IFoundationOtherDoc source, IFoundationOtherDoc dest)
        {
            dest.ConcreteSlab = source.ConcreteSlab;
            dest.Other = source.Other;
            dest.WoodPosts = source.WoodPosts;
        }
    }
}
