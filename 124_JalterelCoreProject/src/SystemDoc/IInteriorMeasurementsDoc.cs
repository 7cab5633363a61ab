using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// The imported interior measurements of the project.
    /// </summary>
    public interface IInteriorMeasurementsDoc : ICollectionDoc<IInteriorMeasurementDoc>
    {
    }
}
