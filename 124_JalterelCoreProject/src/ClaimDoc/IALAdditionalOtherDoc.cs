using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The al other list of the document.
    /// </summary>
    public interface IALAdditionalOtherDoc : ICollectionDoc<IALOtherDoc>
    {
    }
}
