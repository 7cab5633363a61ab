/*
 * Sets three display flags on a state document as its defaults: ShowSummary, IncludeRC and
 * GrpColsExpanded.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTStateDocExtensions
    {
        public static void SetDefaults(this IPTStateDoc source)
        {
            source.ShowSummary = true;
            source.IncludeRC = true;
            source.GrpColsExpanded = true;
        }
    }
}
