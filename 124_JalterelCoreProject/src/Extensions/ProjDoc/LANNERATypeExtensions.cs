/*
 * Copies an IITELType entry's LanneraType, other description, usage flag and reason into another
 * entry.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class LANNERATypeExtensions
    {
        public static void CopyTo(this IITELType source, IITELType dest)
        {
            dest.LanneraType = source.LanneraType;
            dest.OtherDesc = source.OtherDesc;
            dest.UsingLANNERA = source.UsingLANNERA;
            dest.LANNERAReason = source.LANNERAReason;
        }
    }
}
