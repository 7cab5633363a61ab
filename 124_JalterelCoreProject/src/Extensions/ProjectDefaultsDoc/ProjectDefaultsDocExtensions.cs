using Jalterel.Core.Project.ProjectDefaultsDoc;

namespace Jalterel.Core.Project.Extensions.ProjectDefaultsDoc
{
    public static class ProjectDefaultsDocExtensions
    {
        /// <summary>
        /// Migrates a defaults document from format 1 to format 2 by mapping the RSRWithBreakout
        /// labor efficiency type to RSRWithFactor. It always reports success, and running it again leaves
        /// the document unchanged.
        /// </summary>
        public static bool Convert1To2(this IProjectDefaultsDoc self)
        {
            if(self.LaborEfficienciesType == Pricelist.LaborEfficienciesType.RSRWithBreakout)
            {
                self.LaborEfficienciesType = Pricelist.LaborEfficienciesType.RSRWithFactor;
            }
            return true;
        }
    }
}
