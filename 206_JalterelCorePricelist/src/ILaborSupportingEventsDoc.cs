namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's labor supporting events.
    /// </summary>
    public interface ILaborSupportingEventsDoc : ICollectionDoc<ILaborSupportingEventDoc>
    {
    }
}
