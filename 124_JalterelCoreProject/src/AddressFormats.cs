namespace Jalterel.Core.Project
{
    /// <summary>
    /// Enumerations used for addresses.
    /// </summary>
    public enum AddressFormats
    {
        /// <summary>
        /// NorthAmerica is 0, so an unset field reads as NorthAmerica. UK is 1.
        /// </summary>
        NorthAmerica = 0,
        UK
    };
}
