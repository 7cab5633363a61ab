/*
 * Passes a license key to the base License class and, through two overrides, supplies the product
 * and version pairs the key is accepted for and the Licenser type as licensee.
 */
using System;

using Xceed.Utils.Licensing;

namespace Xceed.FileSystem
{
  internal class FileSystemLicense : License
  {
    public FileSystemLicense( String licenseKey )
      : base( licenseKey )
    {
    }

    protected override ProductVersion[] AllowedVersions
    {
      get
      {
        // A fresh array is built on every read, so changing one returned list never affects what
        // later reads get.
        return new ProductVersion[] 
        { 
          new ProductVersion( LicenseProduct.XceedFtpNETCF, 1, 0, false ),
          new ProductVersion( LicenseProduct.XceedFtpNET, 1, 0 ),

          new ProductVersion( LicenseProduct.FenraTorNETCF, 2, 0, false ),
          new ProductVersion( LicenseProduct.FenraTorNET, 2, 0 ),
          new ProductVersion( LicenseProduct.FenraTorNET, 1, 0 )
        };
      }
    }

    protected override Type LicenseeType
    {
      get
      {
        return typeof( Licenser );
      }
    }
  }
}
