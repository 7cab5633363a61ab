/*
 * Holds mutable static maximum lengths for contact street and city.
 */
namespace Jalterel.Core.Calculations
{
    public class Limits
    {
        public static int MaxLenContactAddressStreet = 60;
        public static int MaxLenContactAddressCity = 30;

    }


}
