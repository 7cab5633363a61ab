namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's custom graphics.
    /// </summary>
    public interface ICustomGraphics : ICollectionDoc<ICustomGraphic>
    {
    }
}
