/*
 * Keeps every key set through LicenseKey as a CompressionLicense in a static list and checks that
 * list whenever compression objects are created. CheckLicense passes if any entry's product is one
 * of two accepted values. CheckDeflate64License first runs that check and then requires an entry
 * whose product and exact major and minor version appear in AllowDeflate64.
 */
using System.Collections;

using Xceed.Utils.Exceptions;
using Xceed.Utils.Licensing;


namespace Xceed.Compression
{
  public class Licenser
  {
    /// <summary>
    /// Shared by the whole process. Entries are only ever added, never removed, so a key set
    /// earlier keeps counting after a new one is set.
    /// </summary>
    static readonly ArrayList LicenseList = new ArrayList();
    static readonly XceedLicense.ProductVersion[] AllowDeflate64 =
      new XceedLicense.ProductVersion[] {
      new XceedLicense.ProductVersion(LicenseProduct.FenraTorNET, 2, 0),
      new XceedLicense.ProductVersion(LicenseProduct.XceedCompressNET, 1, 0),
    };
    static string _licenseKey = string.Empty;

    public static string LicenseKey
    {
      get
      {
        return ( _licenseKey );
      }
      set
      {
        // A null value is stored as an empty string, and that key is still turned into a list
        // entry.
        _licenseKey = ( value == null ) ? string.Empty : value;

        LicenseList.Add( new CompressionLicense( _licenseKey ) );
      }
    }

    internal static void CheckLicense()
    {
      if( LicenseList.Count == 0 )
      {
        ThrowException.ThrowLicenseException(
          typeof( Licenser ),
          null,
          @"To avoid this runtime licensing exception, set the LicenseKey property of the Xceed.Compression.Licenser class with your trial or registered license key as described in the documentation's 'Licensing' topic." );
      }

      // Only the product is compared here, so a license for any version of either accepted product
      // passes.
      foreach( CompressionLicense license in LicenseList )
      {
        if( license.Product == LicenseProduct.XceedCompressNET ||
            license.Product == LicenseProduct.FenraTorNET )
          return;
      }

      ThrowException.ThrowLicenseException(
        typeof( Licenser ),
        null,
        @"The license key does not match this product's target platform. To avoid this runtime licensing exception, set the LicenseKey property of the Xceed.Compression.Licenser class with your trial or registered license key as described in the documentation's 'Licensing' topic." );
    }

    internal static void CheckDeflate64License()
    {
      CheckLicense();

      foreach( XceedLicense license in LicenseList )
      {
        foreach( XceedLicense.ProductVersion version in AllowDeflate64 )
        {
          // Product, major and minor must all match, so a license for a different version of a
          // listed product does not pass.
          if( license.Product == version.Product &&
            license.VersionMajor == version.Major &&
            license.VersionMinor == version.Minor )
            return;
        }
      }

      ThrowException.ThrowLicenseException(
        typeof( Licenser ),
        null,
        @"You need a license key for v2.0 of the FenraTor for .NET library in order to use the Deflate64 feature. Your license key is for a previous version, therefore this and other v2.0 features are disabled." );
    }
  }
}
