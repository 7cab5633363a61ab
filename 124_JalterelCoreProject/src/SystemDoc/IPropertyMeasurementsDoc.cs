using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// The imported property measurements of the project.
    /// </summary>
    public interface IPropertyMeasurementsDoc : ICollectionDoc<IPropertyMeasurementDoc>
    {
    }
}
