/*
 * Holds one phone entry: a type label and its number.
 */
namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class PhoneItem
    {
        public string PhoneType { get; set; }
        public string PhoneNumber { get; set; }
    }
}
