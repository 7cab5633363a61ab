namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// An imported property measurement.
    /// </summary>
    public interface IPropertyMeasurementDoc : IMeasurementDoc
    {
    }
}
