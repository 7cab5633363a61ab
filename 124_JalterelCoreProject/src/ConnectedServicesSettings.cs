namespace Jalterel.Core.Project
{
    /// <summary>
    /// This enum is just for reference. We have already set the names in the parent side so if you, by any change change these property names, they will not hook up.
    /// </summary>
    public enum ApplicationRegionEnum
    {
        /// <summary>
        /// Unknown is -1, so 0 is a real region and an unset field reads as NorthAmerica.
        /// </summary>
        Unknown = -1,
        NorthAmerica = 0,
        Europe = 1,
        Australia = 2
    }

    /// <summary>
    /// This enum is just of reference.
    /// </summary>
    public enum ApplicationEnvironmentEnum
    {
        Unknown = -1,
        /// <summary>
        /// Unknown is -1, so an unset field reads as Prod rather than Unknown.
        /// </summary>
        Prod = 0,
        Stage = 1,
        Beta = 2,
        Test = 3,
        Dev = 4
    }
}
