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
        Australia,
        // Named by Core.Busi (075's Urls: the addresses of the US G1 and G2 data centres), which no
        // version of the enum held; added at the end, no number moved.
        US_G1,
        US_G2,
        // Named by the Android app (275: the loss page's Canadian file number), which no version of the enum held; added at the end, no number moved.
        CAN
    }
}
