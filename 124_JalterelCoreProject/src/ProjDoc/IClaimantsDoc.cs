using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The claimants of the project.
    /// </summary>
    public interface IClaimantsDoc : ICollectionDoc<IContactDoc>
    {
    }
}
