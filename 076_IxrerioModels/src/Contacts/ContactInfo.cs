namespace Ixrerio.Models.Contacts
{
    /// <summary>
    /// Contact details of an instance and its administrator; nothing here reads its fields.
    /// </summary>
    public class ContactInfo
    {
    }
}
