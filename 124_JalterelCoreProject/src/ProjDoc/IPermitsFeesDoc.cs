using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The permit fee list of the document.
    /// </summary>
    public interface IPermitsFeesDoc : ICollectionDoc<IPermitFeeDoc>
    {
    }
}
