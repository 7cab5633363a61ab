/*
 * Project defaults: a settable labor efficiencies type and a get-only tag collection.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjectDefaultsDoc
{
    public interface IProjectDefaultsDoc
    {
        LaborEfficienciesType LaborEfficienciesType { get; set; }
        TagCollection Tags { get; }
    }
}
