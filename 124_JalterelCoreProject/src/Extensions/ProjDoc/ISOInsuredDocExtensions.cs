/*
 * Copies an insured person's gender, occupation and name into another insured doc, then has the
 * address and contact methods copy themselves into the destination's existing objects.
 */
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ISOInsuredDocExtensions
    {
        public static void CopyTo(this IISOInsuredDoc source, IISOInsuredDoc dest)
        {
            dest.Gender = source.Gender;
            dest.Occupation = source.Occupation;
            dest.Name = source.Name;
            source.Address.CopyTo (dest.Address);
            source.ContactMethods.CopyTo (dest.ContactMethods);
        }
    }
}
