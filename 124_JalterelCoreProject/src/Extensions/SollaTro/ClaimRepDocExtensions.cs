/*
 * Copies every claim representative field onto the destination, from name and position through
 * address, phone, email and Lcid. It only assigns properties, so the destination object itself is
 * kept and nothing nested is rebuilt.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ClaimRepDocExtensions
    {
        public static void CopyTo(this IClaimRepDoc source, IClaimRepDoc dest)
        {
            dest.Name = source.Name;
            dest.Position = source.Position;
            dest.Company = source.Company;
            dest.Street1 = source.Street1;
            dest.Street2 = source.Street2;
            dest.City = source.City;
            dest.State = source.State;
            dest.PostalCode = source.PostalCode;
            dest.Country = source.Country;
            dest.Phone = source.Phone;
            dest.Email = source.Email;
            dest.Lcid = source.Lcid;
        }
    }
}
