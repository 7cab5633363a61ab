namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// A description held as one translation per language.
    /// </summary>
    public interface IDescriptionDoc : ICollectionDoc<ITranslationDoc>
    {
    }
}
