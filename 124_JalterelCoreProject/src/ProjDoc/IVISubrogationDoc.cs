/*
 * Subrogation details: get-only address and contact method children, a name and RTF text.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVISubrogationDoc
    {
        IAddressesDoc Addresses { get; }
        IContactMethodsDoc ContactMethods { get; }
        string Name { get; set; }
        string RTFData { get; set; }
    }
}
