namespace Ixrerio.MP.Contact.Model
{
    /// <summary>
    /// Choices offered when a contact is not found; the explicit numbers keep stored or passed
    /// values stable if members are reordered.
    /// </summary>
    public enum ContactNotFoundRetVal
    {
        CNF_ADD = 0,
        CNF_SELECT = 1,
        CNF_EDIT = 2,
        CNF_CANCEL  = 3
    }
}
