/*
 * A measurement record with a read-only ID, raw measurement bytes and provider name, plus a
 * settable imported flag.
 */
namespace Jalterel.Core.Project.SystemDoc
{
    public interface IMeasurementDoc
    {
        int ID { get; }
        byte[] Measurements { get; }
        bool SketchImported { get; set; }
        string ProviderName { get; }
    }
}
