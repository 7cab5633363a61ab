using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// The imported roof measurements of the project.
    /// </summary>
    public interface IRoofMeasurementsDoc : ICollectionDoc<IRoofMeasurementDoc>
    {
    }
}
