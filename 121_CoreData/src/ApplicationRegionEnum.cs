namespace Core.Data
{
    public enum ApplicationRegionEnum
    {
        /// <summary>
        /// Unknown is -1 so that NorthAmerica takes the default zero value of the enum.
        /// </summary>
        Unknown = -1,
        NorthAmerica,
        Europe,
        Australia
    }
}
