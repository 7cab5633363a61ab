namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Fields shared by person and company contacts. The collection members are read-only
    /// references, so callers change their contents and never swap the collections themselves.
    /// Photo is a string reference, unlike the byte data in Photos.
    /// </summary>
    public interface IContactBaseDoc
    {
        /// <summary>
        /// Retrieve the string representation of the user's AXN address.
        /// </summary>
        string XactNetAddress { get; set; }
        /// <summary>
        /// Retrieve the string representation of the status of the user.
        /// </summary>
        string Status { get; set; }
        /// <summary>
        /// Retrieve the directory link of the profile photo of the user.
        /// </summary>
        string Photo { get; set; }
        /// <summary>
        /// Retrieve the string representation of the name of the user.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Retrieve the string representation of the user's quick code used for CRM.
        /// </summary>
        string QuickCode { get; set; }
        /// <summary>
        /// Retrieve the reference value of the user.
        /// </summary>
        string Reference { get; set; }
        /// <summary>
        /// Retrieve a collection of the user's addresses.
        /// </summary>
        IAddressesDoc Addresses { get; }
        /// <summary>
        /// Retrieve a collection of the user's contact methods.
        /// </summary>
        IContactMethodsDoc ContactMethods { get; }
        /// <summary>
        /// Retrieve a collection of the user's notes written for the client.
        /// </summary>
        IContactNotesDoc Notes { get; }
        /// <summary>
        /// Retrieve a collection of the groups that the user is currently in on the CRM.
        /// </summary>
        IContactGroupsDoc Groups { get; }
        /// <summary>
        /// Retrieve the information of the list of photos that the user has created.
        /// </summary>
        IContactPhotosDoc Photos { get; }
    }
}
