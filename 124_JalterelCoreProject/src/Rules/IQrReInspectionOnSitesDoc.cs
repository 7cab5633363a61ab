using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The qr re inspection on site list of the document.
    /// </summary>
    public interface IQrReInspectionOnSitesDoc : ICollectionDoc<IQrReInspectionOnSiteDoc>
    {
    }
}
