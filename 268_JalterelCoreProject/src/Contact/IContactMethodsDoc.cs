using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Phone numbers make up the collection itself, while the email is a single separate member.
    /// </summary>
    public interface IContactMethodsDoc : ICollectionDoc<IPhoneDoc>
    {
        /// <summary>
        /// Retrieve a reference to the user's email information. 
        /// </summary>
        IEmailDoc Email { get; }
    }
}
