/*
 * Holds shared fixed values: a registry path, regional support links and phone numbers, setting
 * and variable names, uninstall arguments, a config file name and a version limit.
 */
namespace XiWrapperShared
{
    public static class XiWrapperConstants
    {
        /// <summary>
        /// The verbatim string keeps the backslashes as literal registry path separators, and the
        /// trailing separator lets a subkey name be appended directly.
        /// </summary>
        public const string RegBase64 = @"SOFTWARE\Fendanex\";
        public const string USEserviceUrl = "https://www.support.example/en-us/support/overview/";
        public const string CanadaEserviceUrl = "https://www.support.example/en-ca/support/overview/ ";
        public const string UKEserviceUrl = "https://www.support.example/en-gb/support/eservice-centre/";
        public const string IrelandEserviceUrl = "https://www.support.example/en-ie/support/overview/ ";
        public const string AustraliaEserviceUrl = "https://www.support.example/en-au/support/eservice-centre/";
        public const string BelgiumEserviceUrl = "https://www.support.example/nl-be/service/overzicht/ ";
        public const string StartTourUrl = "https://www.video.example/media/product-tour/0_a1h4rteh";

        public const string USSupportNumber = "800-555-0100";
        public const string CanSupportNumber = "800-555-0101";
        public const string AusZLSupportNumber = "1300 55 0102";

        public const string Xm8Region = "Region";
        public const string Xm8Environment = "Environment";
        public const string Software = "Software";
        /// <summary>
        /// Name of the WiX Burn bundle variable that holds the folder the bundle was originally
        /// launched from.
        /// </summary>
        public const string WiXSourceFolder = "WixBundleOriginalSourceFolder";
        /// <summary>
        /// Holds two switches in one space-separated argument string.
        /// </summary>
        public const string UninstallArguments = "/drop_database /silent";

        public const string InstallLanguage = "InstallLanguage";
        public const string ConfigFile = "Config.dat";

        // update this value to the new historical minor version when the HardwareLimits or LimitedWorkstationAccess table is updated
        public const int MaxHistoricalMinorVersion = 7;
    }
}
