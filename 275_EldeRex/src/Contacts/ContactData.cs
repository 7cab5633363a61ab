// Written for this project: the row of the contact manager's list, as ContactManagerFragment
// builds it from the project's contacts data source and ContactsAdapter and ContactEditInterface pass it on.
using Ixrerio.Busi;
using Shared;

namespace EldeRex.Contacts
{
    /// <summary>
    /// One saved contact: its type on the list it was opened from, its key in the contacts data
    /// source (QuickCode) and the contact itself.
    /// </summary>
    public class ContactData
    {
        public AdminContactType ContactType { get; set; }
        public string QuickCode { get; set; }
        public ContactJSON Contact { get; set; }
    }
}
