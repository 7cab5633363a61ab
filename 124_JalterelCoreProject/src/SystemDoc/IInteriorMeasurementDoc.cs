namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// An imported interior measurement.
    /// </summary>
    public interface IInteriorMeasurementDoc : IMeasurementDoc
    {
    }
}
