/*
 * Address layouts; zero, and so the default, is NorthAmerica.
 */
namespace Jalterel.Core.Project
{
    public enum AddressFormats
    {
        NorthAmerica = 0, 
        UK = 1
    }
}
