/*
 * Company contact details extended with a client description text.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IClientInfoDoc : ICompanyDoc
    {
        string ClientDesc { get; set; }
    }
}
