/*
 * A collection of activity entries for one line item, with reference and labor-minimum IDs, a
 * removed flag, a category and the last user.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataItemDoc : ICollectionDoc<IQrDataItemActDoc>
    {
        int LineItemReferenceID { get; set; }
        int LaborMinimumID { get; set; }
        bool Removed { get; set; }
        string Category { get; set; }
        string LastModifiedUser { get; set; }
    }
}
