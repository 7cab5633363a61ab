namespace Ixrerio.Models.Addresses
{
    /// <summary>
    /// Base of a contact's typed address; nothing here reads its fields.
    /// </summary>
    public class Address
    {
    }
}
