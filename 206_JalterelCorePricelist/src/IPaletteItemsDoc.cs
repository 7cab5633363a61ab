namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The palette entries under a phase.
    /// </summary>
    public interface IPaletteItemsDoc : ICollectionDoc<IPaletteItemDoc>
    {
    }
}
