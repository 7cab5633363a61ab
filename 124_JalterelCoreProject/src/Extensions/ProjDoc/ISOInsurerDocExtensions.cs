/*
 * Copies an insurer's name into another insurer doc, then fills the destination's existing address
 * and contact methods through their own CopyTo extensions.
 */
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ISOInsurerDocExtensions
    {
        public static void CopyTo(this IISOInsurerDoc source, IISOInsurerDoc dest)
        {
            dest.Name = source.Name;
            source.Address.CopyTo (dest.Address);
            source.ContactMethods.CopyTo (dest.ContactMethods);
        }
    }
}
