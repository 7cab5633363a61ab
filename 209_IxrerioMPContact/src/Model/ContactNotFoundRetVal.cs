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
        CNF_CANCEL  = 3,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Back = 4,
        Search = 5,
    }
}
