using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The iso insured list of the document.
    /// </summary>
    public interface IISOInsuredsDoc : ICollectionDoc<IISOInsuredDoc>
    {
    }
}
