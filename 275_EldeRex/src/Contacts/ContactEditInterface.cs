/*
 * Starts editing with a ContactData and is told when the editing is finished.
 */
namespace EldeRex.Contacts
{
    public interface ContactEditInterface
    {
        void EditContact(ContactData data);
        void ContactEditFinished();
	}
}
