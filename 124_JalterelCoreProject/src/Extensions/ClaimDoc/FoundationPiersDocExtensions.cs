/*
 * Copies the pier part of a foundation document field by field. It covers each pier material flag
 * plus the free-text OtherDesc that goes with Other.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class FoundationPiersDocExtensions
    {
        public static void CopyTo(this IFoundationPiersDoc source, IFoundationPiersDoc dest)
        {
            dest.Brick = source.Brick;
            // Other and OtherDesc are copied as a pair so the flag and its description stay
            // consistent in dest.
            dest.Other = source.Other;
            dest.ReinforcedBlock = source.ReinforcedBlock;
            dest.ReinforcedConcrete = source.ReinforcedConcrete;
            dest.UnreinforcedBlock = source.UnreinforcedBlock;
            dest.OtherDesc = source.OtherDesc;
        }
    }
}
