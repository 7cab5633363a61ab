namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// An imported roof measurement.
    /// </summary>
    public interface IRoofMeasurementDoc : IMeasurementDoc
    {
    }
}
