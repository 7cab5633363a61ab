/*
 * Copies every listed field of one warranty document to another. This includes the identifier, the
 * creation and last-modified date and user fields, length and unit, purchase details, provider and
 * notes, so the destination ends up with the source's identity as well.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XactInfoWarrantyDocExtensions
    {
        public static void CopyTo(this VelroFenInfoWarrantyDoc source, VelroFenInfoWarrantyDoc dest)
        {
            dest.CRDate = source.CRDate;
            dest.CRUser = source.CRUser;
            dest.Features = source.Features;
            // ID is copied too, so the two warranties share an identifier afterward.
            dest.ID = source.ID;
            dest.Length = source.Length;
            dest.LengthUnit = source.LengthUnit;
            dest.LMDate = source.LMDate;
            dest.LMUser = source.LMUser;
            dest.Name = source.Name;
            dest.NumberOrType = source.NumberOrType;
            dest.Objects = source.Objects;
            dest.Provider = source.Provider;
            dest.PurchaseDate = source.PurchaseDate;
            dest.PurchaseLocation = source.PurchaseLocation;
            dest.PurchaseLocationAddress = source.PurchaseLocationAddress;
            dest.PurchaseLocationURL = source.PurchaseLocationURL;
            dest.PurchasePrice = source.PurchasePrice;
            dest.Notes = source.Notes;
        }
    }
}
