/*
 * Loss of use expense kinds; Food and Other have no explicit value, so they continue the count as
 * 10 and 11.
 */
namespace Jalterel.Core.Project
{
    using global::Sketch.CoreEnumerations;
   

    [XamlGenerateEnum]
    public enum LossOfUseExpenseType
    {
        Rent = 0,
        Motel = 1,
        Gas = 2,
        Electric = 3,
        Phone = 4,
        Cable = 5,
        Laundry = 6,
        Kennel = 7,
        Parking = 8,
        PublicTransportation = 9,
        Food,
        Other
    }
}
