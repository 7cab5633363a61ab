/*
 * Declares a callback signature that receives PhoneTypeDelEventArgs when a phone type is deleted.
 */
namespace Ixrerio.MP.Contact.Model
{
    public delegate void PhoneTypeDeletedDelegate(PhoneTypeDelEventArgs args); 
}
