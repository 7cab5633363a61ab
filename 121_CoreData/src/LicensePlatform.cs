namespace Core.Data
{
    public enum LicensePlatform
    {
        None = 0,       // Unknown or unset
        Online = 1,     // Used for the web site.
        Desktop = 2,    // Used for all desktop applications
        Mobile = 3,     // Used for mobile applications
        /// <summary>
        /// A value outside the 0 to 3 range that stands for every platform.
        /// </summary>
        All = 999
    };
}
