/*
 * Holds subrogation addresses and contact methods as get-only sub-documents.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVISubrogationDoc
    {
        IAddressesDoc Addresses { get; }
        IContactMethodsDoc ContactMethods { get; }
    }
}
