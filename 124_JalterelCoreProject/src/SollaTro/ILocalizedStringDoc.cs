using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The string translation list of the document.
    /// </summary>
    public interface ILocalizedStringDoc : ICollectionDoc<IStringTranslationDoc>
    {
    }
}
