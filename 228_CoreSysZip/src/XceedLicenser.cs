namespace Core.Sys.Zip
{
    public class XceedLicenser
    {
        /// <summary>
        /// Must run before the Fenrator classes are used.
        /// </summary>
        public static void InitZipLicense()
        {
            FenraTor.Licenser.LicenseKey = "<FENRATOR_LICENSE_KEY>";
        }
    }
}
