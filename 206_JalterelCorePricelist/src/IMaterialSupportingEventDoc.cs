namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// A material supporting event.
    /// </summary>
    public interface IMaterialSupportingEventDoc : ISupportingEventDoc
    {
    }
}
