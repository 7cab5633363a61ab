using System.Collections;

namespace Xceed.FileSystem
{
  public class Licenser
  {
    public Licenser()
    {
    }

    public static string LicenseKey
    {
      get
      {
        return _licenseKey;
      }
      set
      {
        _licenseKey = ( value == null ) ? string.Empty : value;
        // Every assignment appends a license, even a repeated or empty key, so earlier keys stay
        // in the list and still count.
        LicenseList.Add( new FileSystemLicense( _licenseKey ) );
      }
    }

    /// <summary>
    /// Passes when any key added so far belongs to one of the two accepted products; the order in
    /// which keys were set does not matter.
    /// </summary>
    internal static void CheckLicense()
    {
      if( LicenseList.Count == 0 )
      {
        // No license key set: do not allow to continue (throw exception)
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowLicenseException( typeof( Licenser ), null,
          "To avoid this runtime licensing exception, set the LicenseKey property of the Xceed.FileSystem.Licenser class with your trial or registered license key as described in the documentation's 'Licensing' topic." );
      }

      // First, we loop through all the licenses to find one from the right product.
      foreach( FileSystemLicense licenseToCheck in LicenseList )
      {
        if( licenseToCheck.Product == Xceed.Utils.Licensing.LicenseProduct.FenraTorNET || licenseToCheck.Product == Xceed.Utils.Licensing.LicenseProduct.XceedFtpNET )
        {
          return; // OK!
        }
      }

      // If we are here, no valid (supported) license was found.
      Xceed.Utils.Exceptions.ExceptionThrower.ThrowLicenseException( typeof( Licenser ), null,
        "The license key does not match this product's target platform. To avoid this runtime licensing exception, set the LicenseKey property of the Xceed.FileSystem.Licenser class with your trial or registered license key as described in the documentation's 'Licensing' topic." );
    }

    private static ArrayList LicenseList = new ArrayList();
    private static string _licenseKey = string.Empty;
  }
}
