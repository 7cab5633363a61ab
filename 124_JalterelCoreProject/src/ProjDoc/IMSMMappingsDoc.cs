using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The msm mapping list of the document.
    /// </summary>
    public interface IMSMMappingsDoc : ICollectionDoc<IMSMMappingDoc>
    {
    }
}
