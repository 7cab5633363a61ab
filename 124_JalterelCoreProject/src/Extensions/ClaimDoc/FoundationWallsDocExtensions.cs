/*
 * Copies the wall part of a foundation document by direct assignment of each material value and
 * the OtherDesc text.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class FoundationWallsDocExtensions
    {
        public static void CopyTo(this IFoundationWallsDoc source, IFoundationWallsDoc dest)
        {
            dest.Block = source.Block;
            dest.Brick = source.Brick;
            dest.Other = source.Other;
            dest.ReinforcedConcrete = source.ReinforcedConcrete;
            dest.ReinforcedConcreteShear = source.ReinforcedConcreteShear;
            dest.TreatedPlywood = source.TreatedPlywood;
            // OtherDesc is set before UnreinforcedBlock here, but each line is an independent
            // assignment, so the order between them carries no meaning.
            dest.OtherDesc = source.OtherDesc;
            dest.UnreinforcedBlock = source.UnreinforcedBlock;
        }
    }
}
