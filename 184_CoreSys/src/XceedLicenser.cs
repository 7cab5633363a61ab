/*
 * Sets the library license key that XactZipCompression's constructor applies before use.
 */
namespace Core.Sys
{
    using FenraTor;

    using JetBrains.Annotations;

    public class XceedLicenser
    {
        public static void InitZipLicense()
        {
            Licenser.LicenseKey = @"<FENRATOR-LICENSE-KEY>";
        }
    }
}
