/*
 * Copies a phase level entry's ID and predecessor ID onto another entry, overwriting both.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PhaseLevDocExtensions
    {
        public static void CopyTo(this IPhaseLevDoc source, IPhaseLevDoc dest)
        {
            dest.ID = source.ID;
            dest.PredID = source.PredID;
        }
    }
}
