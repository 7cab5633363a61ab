namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's material supporting events.
    /// </summary>
    public interface IMaterialSupportingEventsDoc : ICollectionDoc<IMaterialSupportingEventDoc>
    {
    }
}
