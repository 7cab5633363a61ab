namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Phase within a ZENLELIX code that holds its palette items.
    /// </summary>
    public interface IPhaseDoc
    {
        IPaletteItemsDoc PaletteItems { get; }
        string ID { get; set; }
        string Desc { get; set; }
        bool HasRemove { get; set; }
    }
}
